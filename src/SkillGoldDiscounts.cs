using UnityEngine;

class SkillGoldDiscounts : ASkill
{
    public SkillGoldDiscounts() : base()
    {
    }

    /// <summary>
    /// ceil(level / 3): levels 1–3 → 1, 4–6 → 2.
    /// </summary>
    private int ReferenceValue(int level)
    {
        return Mathf.CeilToInt(level / 3f);
    }

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillGoldDiscounts", this);
    }


    public override SkillType SkillClassify
    {
        get
        {
            return SkillType.Economics;
        }
    }

    public override float GetValue(int level)
    {
        // Above MaxLevel the level is capped only when IsCanMaxEndlessMode is set.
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
            // BaseValue + (level − 1), e.g. BaseValue 2 at level 5 gives 6; levels of 0 or less
            // give 0.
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
            // Levels 2–3 cost 60 crystals, 4–6 cost 95.
            t = ReferenceValue(level) * 35 + 25;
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
            // Linear, e.g. 150 gold at level 3; unlike the other skills, UpgradeDisCount is not
            // applied.
            t = 50 * tempLevel;
        }
        else
        {
            t = 0;
        }

        return t;
    }
}
