/*
 * Upgrade rules for an Economics skill registered under its class name. Its value rises by 1 per
 * level from BaseValue, and permanent levels cost crystals by a third-level step. Temporary levels
 * cost a flat 50 gold per level, with no upgrade discount applied.
 */
using UnityEngine;

class SkillGoldDiscounts : ASkill
{
    public SkillGoldDiscounts() : base()
    {
    }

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

    /// <summary>
    /// Capped at MaxLevel only with IsCanMaxEndlessMode. Level 3 gives BaseValue + 2, and level 0
    /// or below gives 0.
    /// </summary>
    public override float GetValue(int level)
    {
        if (level > MaxLevel && IsCanMaxEndlessMode)
        {
            level = MaxLevel;
        }
        float value = 0;
        if (level == 1)
        {
            value = BaseValue;
        }
        else if (level > 1)
        {
            value = GetValue(level - 1) + 1;
        }
        else
        {
            value = 0;
        }

        return value;
    }

    public override int GetLevelCrystals(int level)
    {
        int crystal = 0;
        if (level == 1)
        {
            crystal = BaseCrystalCost;
        }
        else if (level > 1)
        {
            // Level 4 gives ceil(4/3) = 2, so 2 × 35 + 25 = 95; levels 2 and 3 cost 60.
            crystal = ReferenceValue(level) * 35 + 25;
        }
        else
        {
            crystal = 0;
        }

        return crystal;
    }
    public override int GetTempLevelGolds(int tempLevel)
    {
        int gold = 0;
        if (tempLevel == 1)
        {
            gold = BaseCoinCost;
        }
        else if (tempLevel > 1)
        {
            gold = 50 * tempLevel;
        }
        else
        {
            gold = 0;
        }

        return gold;
    }
}
