using UnityEngine;

/// <summary>
/// 技能：伤害
/// </summary>
public class SkillDamage : ASkill
{
    public SkillDamage()
    {
    }

    /// <summary>
    /// 临界值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private int ReferenceValue(int level)
    {
        // Steps every two levels: 1–2 give 1, 3–4 give 2.
        return Mathf.CeilToInt(level / 2f);
    }

    #region 变量设置

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillDamage", this);
    }

    /// <summary>
    /// 属于攻击技能
    /// </summary>
    public override SkillType SkillClassify
    {
        get { return SkillType.ATK; }
    }

    #endregion 变量设置

    #region 获取返回值

    /// <summary>
    /// T:当前等级的值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetValue(int level)
    {
        // Capped only when the endless cap is set; recursion depth equals level.
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        int valueRef = 0;
        float value = 0;
        if (level == 1)
        {
            value = BaseValue;
        }
        else if (level > 1)
        {
            value = GetValue(level - 1);
        }
        else
        {
            value = 0;
        }

        // Adds level - 1 on top of the previous value, so the value is the integer part of
        // BaseValue plus n(n-1)/2. Base 10 gives 10, 11, 13, 16.
        valueRef = level - 1;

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
            // Levels share prices in pairs: level 2 costs 5 + 20 = 25, and levels 3 and 4 both
            // cost 20 + 40 = 60.
            crystal = (int)Mathf.Pow(ReferenceValue(level), 2f) * 5 + ReferenceValue(level) * 20;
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
            // Built from the previous price, which already includes the discount, and rounded up
            // to a multiple of 10. With base 50 and no discount the prices run 50, 60, 70, 90.
            // Recursion depth equals tempLevel.
            gold = Mathf.CeilToInt((GetTempLevelGolds(tempLevel - 1) + 5 * (tempLevel - 1)) / 10f) * 10;
        }
        else
        {
            gold = 0;
        }
        gold = Mathf.CeilToInt(gold * (1 - PlayerActorData.Instance().UpgradeDisCount / 100f));
        return gold;
    }

    #endregion 获取返回值
}
