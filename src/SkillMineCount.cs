/*
 * Toughness skill registered under its class name, whose value equals its level. Crystal cost adds
 * a third-level step to a per-level price. Gold cost for temporary levels does the same with the
 * step squared, then applies the upgrade discount.
 */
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
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        // Unlike the cost methods, there is no branch for level 1 or below, so level 0 returns 0
        // and a negative level is returned unchanged.
        return level;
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
            // Level 4 gives 30 × ceil(4/3) + 35 × 4 = 60 + 140 = 200.
            crystal = 30 * ReferenceValue(level) + 35 * level;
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
            // tempLevel 4 gives 110 × 3 + 2² × 30 = 450 before the discount.
            gold = 110*(tempLevel-1) + (int)(Mathf.Pow(ReferenceValue(tempLevel), 2) * 30);
        }
        else
        {
            gold = 0;
        }

        gold = Mathf.CeilToInt(gold * (1 - (PlayerActorData.Instance().UpgradeDisCount / 100f)));
        return gold;
    }
}
