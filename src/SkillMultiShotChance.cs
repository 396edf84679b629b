/*
 * ATK skill registered under its class name, whose value rises by 1 per level from BaseValue. Both
 * costs use a quarter-level step. Crystals grow with the step, and gold for temporary levels grows
 * with the level plus the step squared, then the upgrade discount is applied.
 */
using UnityEngine;

public class SkillMultiShotChance : ASkill
{
    public SkillMultiShotChance() : base()
    {
    }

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

    /// <summary>
    /// Capped at MaxLevel only with IsCanMaxEndlessMode. It gives BaseValue + level - 1, and 0 for
    /// level 0 or below.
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
            // Level 5 gives 25 + 40 × ceil(5/4) = 105; levels 2 to 4 cost 65.
            crystal = 25 + 40 * ReferenceValue(level);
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
            // tempLevel 5 gives 25 × 5 + 2² × 15 = 185 before the discount.
            gold = 25 * tempLevel + (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 15);
        }
        else
        {
            gold = 0;
        }

        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
