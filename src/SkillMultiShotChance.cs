using UnityEngine;

public class SkillMultiShotChance : ASkill
{
    public SkillMultiShotChance() : base()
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
        SkillManager.Instance().AddSkill("SkillMultiShotChance", this);
    }


    public override SkillType SkillClassify
    {
        get
        {
            return SkillType.ATK;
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
            // BaseValue + (level − 1) with one recursive call per level, e.g. BaseValue 3 at level
            // 4 gives 6.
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
            // Levels 2–4 cost 65 crystals, 5–8 cost 105.
            t = 25 + 40 * ReferenceValue(level);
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
            // Level 2 → 65, level 5 → 185, before the discount.
            t = 25 * tempLevel + (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 15);
        }
        else
        {
            t = 0;
        }

        t = Mathf.CeilToInt(t * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return t;
    }
}
