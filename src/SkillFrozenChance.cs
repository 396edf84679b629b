/*
 * Upgrade rules for one Toughness skill, registered in SkillManager under its class name by
 * SaveConfig. The value starts at BaseValue and rises by 1 per level. Crystal costs for permanent
 * levels and gold costs for temporary levels both come from a quarter-level step, and gold costs
 * are then cut by PlayerActorData's upgrade discount percentage.
 */
using UnityEngine;

class SkillFrozenChance : ASkill
{
    public SkillFrozenChance() : base()
    {
    }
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

    /// <summary>
    /// Level is capped at MaxLevel only when IsCanMaxEndlessMode is set. The recursion gives
    /// BaseValue + level - 1, so BaseValue 5 at level 4 gives 8; level 0 or below gives 0.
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
            // The step is applied twice: level 20 gives ceil(20/4) = 5, then ceil(5/4) = 2, so the
            // cost is 2² × 25 + 25 = 125.
            crystal = (int)(Mathf.Pow(ReferenceValue(ReferenceValue(level)), 2)) * 25 + 25;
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
            // tempLevel 20 gives 2² × 55 + 15 × 20 = 520, and a 10 percent discount then makes it
            // 468.
            gold = (int)(Mathf.Pow(ReferenceValue(ReferenceValue(tempLevel)), 2)) * 55 + 15 * tempLevel;
        }
        else
        {
            gold = 0;
        }

        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
