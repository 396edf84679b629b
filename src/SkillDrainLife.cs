/*
 * Toughness skill whose value grows by one per level from BaseValue. Its prices use
 * ReferenceValue, ceil(level / 3), which steps every three levels. ASkill calls these curves with
 * the current level to price upgrades, level 1 uses the configured base costs, and levels of 0 or
 * below cost 0. SaveConfig registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：吸血
/// </summary>
class SkillDrainLife : ASkill
{
    public SkillDrainLife()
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
        SkillManager.Instance().AddSkill("SkillDrainLife", this);
    }

    /// <summary>
    /// 属于防御技能
    /// </summary>
    public override SkillType SkillClassify
    {
        get { return SkillType.Toughness; }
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
            // ReferenceValue is applied twice, so the price changes rarely. Levels 2 to 9 cost 1 ×
            // 30 + 70 = 100, levels 10 to 18 cost 4 × 30 + 70 = 190, and level 19 costs 340.
            crystal = (int)Mathf.Pow(ReferenceValue(ReferenceValue(level)), 2f) * 30 + 70;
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
            // Temp level 2 costs 35 + 30 = 65, and temp level 4 costs 4 × 35 + 60 = 200, before
            // the percentage discount.
            gold = (int)Mathf.Pow(ReferenceValue(tempLevel), 2f) * 35 + tempLevel * 15;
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
