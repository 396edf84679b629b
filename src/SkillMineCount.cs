using UnityEngine;

class SkillMineCount : ASkill
{
    public SkillMineCount() : base()
    {
    }
    private int ReferenceValue(int level)
    {
        return Mathf.CeilToInt(level / 3f);
    }
    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillMineCount", this);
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
        // Above MaxLevel the level is capped only when IsCanMaxEndlessMode is set.
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        // The value is the level itself; BaseValue is not used, and levels of 0 or less come back
        // unchanged.
        return level;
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
            // Level 2 → 100 crystals, level 4 → 200.
            t = 30 * ReferenceValue(level) + 35 * level;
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
            // Level 2 → 140, level 4 → 450, before the discount.
            t = 110*(tempLevel-1) + (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 30);
        }
        else
        {
            t = 0;
        }

        t = Mathf.CeilToInt(t * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return t;
    }
}
