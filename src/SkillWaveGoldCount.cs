using UnityEngine;

class SkillWaveGoldCount : ASkill
{
    public SkillWaveGoldCount() : base()
    {
    }

    private int ReferenceValue(int level)
    {
        // ceil(level / 6): levels 1–6 → 1, 7–12 → 2.
        return Mathf.CeilToInt(level / 6f);
    }

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillWaveGoldCount", this);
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
            // Adds 5 per level, e.g. BaseValue 10 at level 3 gives 20; levels of 0 or less give 0.
            a = GetValue(level - 1) + 5;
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
            // Levels 2–6 cost 30 crystals, 7–12 cost 60.
            t = ReferenceValue(level) * 30;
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
            // Level 2 → 30, level 7 → 110, before the discount.
            t = (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 10 + tempLevel * 10);
        }
        else
        {
            t = 0;
        }

        t = Mathf.CeilToInt(t * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return t;
    }
}
