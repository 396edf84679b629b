/*
 * Economics skill registered under its class name, whose value rises by 5 per level from
 * BaseValue. Crystal cost steps up every six levels. Gold cost for temporary levels adds the
 * squared step to 10 per level, then applies the upgrade discount.
 */
using UnityEngine;

class SkillWaveGoldCount : ASkill
{
    public SkillWaveGoldCount() : base()
    {
    }

    private int ReferenceValue(int level)
    {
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
            // Gives BaseValue + 5 × (level - 1), so BaseValue 10 at level 3 gives 20; level 0 or
            // below gives 0.
            value = GetValue(level - 1) + 5;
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
            // Levels 2 to 6 cost 30 crystals and levels 7 to 12 cost 60.
            crystal = ReferenceValue(level) * 30;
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
            // tempLevel 7 gives 2² × 10 + 7 × 10 = 110 before the discount.
            gold = (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 10 + tempLevel * 10);
        }
        else
        {
            gold = 0;
        }

        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
