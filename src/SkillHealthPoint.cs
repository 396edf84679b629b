/*
 * Toughness skill registered under its class name, whose value grows faster at higher levels.
 * ReferenceValue rises by 0.2 every two levels and feeds the value, crystal and gold formulas.
 * Crystal and gold costs are rounded down to multiples of 10, and gold is then cut by the upgrade
 * discount.
 */
using UnityEngine;

class SkillHealthPoint : ASkill
{
    public SkillHealthPoint() : base()
    {
    }
    /// <summary>
    /// 升级消耗参考值
    /// </summary>
    private float ReferenceValue(int level)
    {
        // Level 3 gives ceil(1.5) × 0.2 + 1 = 1.4; levels 1 and 2 give 1.2.
        return Mathf.CeilToInt(level / 2f) * 0.2f + 1;
    }

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillHealthPoint", this);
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
            // Rounded at every level. With BaseValue 100, level 2 gives 100 + 2 × 1.2 = 102.4, so
            // 102, and level 3 gives 102 + 3 × 1.4 = 106.2, so 106.
            value = Mathf.RoundToInt(GetValue(level - 1) + (level * ReferenceValue(level)));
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
            // At level 3 this is 30 + 1.4³ × 3 ≈ 38.2, which is rounded down to 30.
            crystal = Mathf.FloorToInt((30 + Mathf.Pow(ReferenceValue(level), 3) * level)/10)*10;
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
            // tempLevel 3 gives 3³ × 2 + 1.4² × 5 = 63.8, which is rounded down to 60 before the
            // discount.
            gold = Mathf.FloorToInt((Mathf.Pow(tempLevel, 3)*2 + Mathf.Pow(ReferenceValue(tempLevel), 2)*5)/10)*10;
        }
        else
        {
            gold = 0;
        }
        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
