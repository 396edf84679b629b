/*
 * Toughness skill registered under its class name. From level 2 its value is simply twice the
 * level, while level 1 uses BaseValue. Crystal and gold costs grow with the square of a
 * third-level step, and gold is cut by the upgrade discount percentage.
 */
using UnityEngine;

class SkillHealthRegen : ASkill
{
    public SkillHealthRegen() : base()
    {
    }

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
            // Does not build on BaseValue: level 5 gives 10 whatever level 1 gives.
            value = level * 2;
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
            // Level 5 gives ceil(5/3) = 2, so 45 + 15 × 4 = 105.
            crystal = 45 +  15 * (int)(Mathf.Pow(ReferenceValue(level), 2));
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
            // tempLevel 5 gives 70 × 5 + 2² × 30 = 470 before the discount.
            gold = 70*tempLevel+ (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 30);
        }
        else
        {
            gold = 0;
        }

        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
