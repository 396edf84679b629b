/*
 * Attack skill whose range grows by 0.25 per level from BaseValue. Its prices use ReferenceValue,
 * ceil(level / 4), which steps every four levels. ASkill calls these curves with the current level
 * to price upgrades, level 1 uses the configured base costs, and levels of 0 or below cost 0.
 * SaveConfig registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：射程
/// </summary>
public class SkillFiringRadiu : ASkill
{
    public SkillFiringRadiu()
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
        SkillManager.Instance().AddSkill("SkillFiringRadiu", this);
    }

    /// <summary>
    /// 属于攻击技能
    /// </summary>
    public override SkillType SkillClassify
    {
        get { return SkillType.ATK; }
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
        // one call per level and yields BaseValue + 0.25 × (level - 1).
        if (level > MaxLevel && IsCanMaxEndlessMode)
            level = MaxLevel;
        float value = 0;
        if (level == 1)
        {
            value = BaseValue;
        }
        else if (level > 1)
        {
            value = GetValue(level - 1) + 0.25f;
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
            // Levels 2 to 4 cost 10 + 40 = 50; levels 5 to 8 cost 10 + 160 = 170.
            crystal = 10 + 40 * (int)Mathf.Pow(ReferenceValue(level), 2f);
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
            // Temp level 2 costs 20 + 40 = 60, and temp level 5 costs 50 + 160 = 210, before the
            // percentage discount.
            gold = 10 * tempLevel + 40 * (int)Mathf.Pow(ReferenceValue(tempLevel), 2f);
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
