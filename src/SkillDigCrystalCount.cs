/*
 * Economy skill whose value grows by one per level from BaseValue. Its upgrade prices use
 * ReferenceValue, ceil(level / 4), which steps every four levels. ASkill calls these curves with
 * the current level to price upgrades, level 1 uses the configured base costs, and levels of 0 or
 * below cost 0. SaveConfig registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：挖矿晶体数量
/// </summary>
class SkillDigCrystalCount : ASkill
{
    public SkillDigCrystalCount()
    {
     
    }

    /// <summary>
    /// 临界值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private int ReferenceValue(int level)
    {
        return Mathf.CeilToInt(level / 4f);
    }

    #region 变量设置


    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillDigCrystalCount", this);
    }

    /// <summary>
    /// 属于经济技能
    /// </summary>
    public override SkillType SkillClassify
    {
        get { return SkillType.Economics; }
    }
    #endregion

    #region 获取返回值
    /// <summary>
    /// T:当前等级的值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetValue(int level)
    {
        // Clamped only when the skill may max out in endless mode. Otherwise the recursion takes
        // one call per level and yields BaseValue + (level - 1).
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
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

    /// <summary>
    /// T:当前等级下一级升级花费晶体
    /// </summary>
    /// <returns></returns>
    public override int GetLevelCrystals(int level)
    {
        int crystal = 0;
        if (level == 1)
        {
            crystal = BaseCrystalCost;
        }
        else if (level > 1)
        {
            // Level 2 costs 1 × 30 + 40 = 70, and level 5 costs 4 × 30 + 100 = 220.
            crystal = (int)Mathf.Pow(ReferenceValue(level), 2f) * 30 + level * 20;
        }
        else
        {
            crystal = 0;
        }

        return crystal;
    }

    /// <summary>
    /// T:当前等级临时等级升级花费
    /// </summary>
    /// <param name="tempLevel"></param>
    /// <returns></returns>
    public override int GetTempLevelGolds(int tempLevel)
    {
        int gold = 0;
        if (tempLevel == 1)
        {
            gold = BaseCoinCost;
        }
        else if (tempLevel > 1)
        {
            // The result is floored to a multiple of 10. Temp level 2 gives 80 + 45 - 30 = 95,
            // stored as 90, and temp level 5 gives 200 + 180 - 30 = 350, before the discount.
            gold = Mathf.FloorToInt((40 * tempLevel + (int)Mathf.Pow(ReferenceValue(tempLevel), 2f) * 45 - 30) / 10f) * 10;
        }
        else
        {
            gold = 0;
        }
        gold = Mathf.CeilToInt(gold * (1 - PlayerActorData.Instance().UpgradeDisCount / 100f));
        return gold;
    }
    #endregion
}
