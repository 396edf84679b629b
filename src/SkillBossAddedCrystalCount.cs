/*
 * Economy skill whose value and upgrade prices follow fixed curves over level. ReferenceValue,
 * ceil(level / 4), adds a step that rises every four levels. ASkill prices Upgrade and TempUpgrade
 * by calling these curves with the current level, level 1 uses the configured base costs, and
 * levels of 0 or below cost 0. SaveConfig registers the instance with SkillManager under its class
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能：额外晶体数量
/// </summary>
class SkillBossAddedCrystalCount : ASkill
{
    List<int> LevelValues = new List<int>();
    public SkillBossAddedCrystalCount()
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
        SkillManager.Instance().AddSkill("SkillBossAddedCrystalCount", this);
    }

    /// <summary>
    /// 属于经济技能
    /// </summary>
    public override SkillType SkillClassify
    {
        get { return SkillType.Economics; }
    }

    public override string ToString()
    {
        return base.ToString();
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
        // The clamp applies only when the skill may max out in endless mode; otherwise MaxLevel is
        // int.MaxValue there and level passes through unchanged. The recursion below then takes
        // one call per level.
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        int valueRef = 0;
        valueRef = ReferenceValue(level - 1);

        float value = 0;
        if (level == 1)
        {
            value = BaseValue;
        }
        else if (level > 1)
        {
            value = GetValue(level - 1) + 10;
        }
        else
        {
            value = 0;
        }

        // ReferenceValue(level - 1) is added at every recursion step, so it accumulates. With
        // BaseValue 5 the values run 5, 16, 27, 38, 49, then 61 at level 6, where the step reaches
        // 2.
        return valueRef + (int)value;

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
            // Level 2 costs 25 × (1 + 2) = 75, and level 5 costs 25 × (2 + 5) = 175.
            crystal = 25 * (ReferenceValue(level) + level);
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
            // The step counts as at least 2, so temp level 2 costs 15 × (2 + 4) = 90 before the
            // discount.
            gold = 15 * (Mathf.Max(ReferenceValue(tempLevel), 2) + (int)(Mathf.Pow(tempLevel, 2f)));
        }
        else
        {
            gold = 0;
        }
        // UpgradeDisCount is a percentage off, rounded up: 90 with 25 gives 67.5, charged as 68.
        gold = Mathf.CeilToInt(gold * (1 - PlayerActorData.Instance().UpgradeDisCount / 100f));
        return gold;
    }
    #endregion
}
