using UnityEngine;

class SkillFrozenChance : ASkill
{
    public SkillFrozenChance() : base()
    {
    }
    /// <summary>
    /// ceil(level / 4): levels 1–4 → 1, 5–8 → 2.
    /// </summary>
    private int ReferenceValue(int level)
    {
        return Mathf.CeilToInt(level / 4f);
    }

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillFrozenChance", this);
    }


    public override SkillType SkillClassify
    {
        get
        {
            return SkillType.Toughness;
        }
    }

    public override float GetValue(int level)
    {
        // Above MaxLevel the level is capped only when IsCanMaxEndlessMode is set; otherwise the
        // value keeps rising.
        if (level > MaxLevel && IsCanMaxEndlessMode)
        {
            level = MaxLevel;
        }
        float a = 0;
        if (level == 1)
        {
            a = BaseValue;
        }
        else if (level > 1)
        {
            // Adds 1 per level with one recursive call per level, e.g. BaseValue 5 at level 4
            // gives 8. Levels of 0 or less give 0.
            a = GetValue(level - 1) + 1;
        }
        else
        {
            a = 0;
        }

        return a;
    }

    public override int GetLevelCrystals(int level)
    {
        int t = 0;
        if (level == 1)
        {
            t = BaseCrystalCost;
        }
        else if (level > 1)
        {
            // The reference is applied twice: levels 2–16 cost 50, 17–32 cost 125 and 33 costs
            // 250. Crystal prices get no discount.
            t = (int)(Mathf.Pow(ReferenceValue(ReferenceValue(level)), 2)) * 25 + 25;
        }
        else
        {
            t = 0;
        }

        return t;
    }
    public override int GetTempLevelGolds(int tempLevel)
    {
        int t = 0;
        if (tempLevel == 1)
        {
            t = BaseCoinCost;
        }
        else if (tempLevel > 1)
        {
            // Level 2 costs 85 and level 17 costs 475, before the discount.
            t = (int)(Mathf.Pow(ReferenceValue(ReferenceValue(tempLevel)), 2)) * 55 + 15 * tempLevel;
        }
        else
        {
            t = 0;
        }

        // UpgradeDisCount is a percentage and the result is rounded up, e.g. 85 at 10 gives 77.
        // This applies to level 1 as well.
        t = Mathf.CeilToInt(t * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return t;
    }
}
