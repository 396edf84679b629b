/*
 * Economy skill whose multiplier grows by 0.1 per level from BaseValue. Its prices use
 * ReferenceValue, ceil(level / 3), combined with squared or cubed terms. ASkill calls these curves
 * with the current level to price upgrades, level 1 uses the configured base costs, and levels of
 * 0 or below cost 0. SaveConfig registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：掉落金币倍率
/// </summary>
class SkillDropCoinsMulti : ASkill
{
    public SkillDropCoinsMulti()
    {
    
    }

    /// <summary>
    /// 临界值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private int ReferenceValue(int level)
    {
        return Mathf.CeilToInt(level / 3f);
    }

    #region 变量设置


    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillDropCoinsMulti", this);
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
        // Clamped only when the skill may max out in endless mode; the recursion below takes one
        // call per level.
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        float value = 0;
        if (level == 1)
        {
            value = BaseValue;
        }
        else if (level > 1)
        {
            // Each step adds 0.1 and rounds to two decimals, which keeps float drift from building
            // up over the recursion. BaseValue 1 gives 1.1, 1.2, 1.3.
            value = Mathf.RoundToInt((GetValue(level - 1)+0.1f) * 100) / 100f;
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
            // Level 2 costs 1 × 15 + 20 × 4 = 95, and level 4 costs 4 × 15 + 20 × 16 = 380.
            crystal = (int)Mathf.Pow(ReferenceValue(level), 2f) * 15 + 20 * (int)Mathf.Pow(level,2);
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
            // Temp level 2 costs 75 + 25 = 100, and temp level 4 costs 75 + 25 × 8 = 275, before
            // the discount.
            gold = 75 + 25 * (int)Mathf.Pow(ReferenceValue(tempLevel), 3f);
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
