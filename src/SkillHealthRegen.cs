using UnityEngine;

class SkillHealthRegen : ASkill
{
    public SkillHealthRegen() : base()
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
        SkillManager.Instance().AddSkill("SkillHealthRegen", this);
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
        {
            level = MaxLevel;
        }
        float t = 0;
        if (level == 1)
        {
            t = BaseValue;
        }
        else if (level > 1)
        {
            // From level 2 on, the value is level × 2 and no longer depends on BaseValue, e.g.
            // level 5 → 10.
            t = level * 2;
        }
        else
        {
            t = 0;
        }

        return t;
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
            // Levels 2–3 cost 60, 4–6 cost 105, 7–9 cost 180.
            t = 45 +  15 * (int)(Mathf.Pow(ReferenceValue(level), 2));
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
            // Level 2 → 170, level 4 → 400, before the discount.
            t = 70*tempLevel+ (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 30);
        }
        else
        {
            t = 0;
        }

        t = Mathf.CeilToInt(t * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return t;
    }
}
