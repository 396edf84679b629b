/*
 * Attack skill whose value grows by one per level from BaseValue. Its upgrade prices are stepped
 * by ReferenceValue, ceil(level / 4). ASkill calls these curves with the current level to price
 * upgrades, level 1 uses the configured base costs, and levels of 0 or below cost 0. SaveConfig
 * registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：爆头率
/// </summary>
public class SkillCriticalChance : ASkill
{
    public SkillCriticalChance()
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
        SkillManager.Instance().AddSkill("SkillCriticalChance", this);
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
        // Clamped only when the skill may max out in endless mode. The recursion takes one call
        // per level and yields BaseValue + (level - 1), so BaseValue 5 at level 4 gives 8.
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
            // Levels 2 to 4 cost 1 × 5 + 35 = 40; levels 5 to 8 cost 4 × 5 + 35 = 55.
            crystal = (int)Mathf.Pow(ReferenceValue(level), 2f) * 5 + 35;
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
            // The result is floored to a multiple of 10. Temp level 2 gives 65, stored as 60, and
            // temp level 5 gives 125 + 120 = 245, stored as 240; the percentage discount applies
            // afterwards.
            gold = Mathf.FloorToInt((25 * tempLevel + (int)Mathf.Pow(ReferenceValue(tempLevel), 3f) * 15) / 10f) * 10;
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
