/*
 * Attack skill whose value grows by 0.25 per level from BaseValue. Its crystal price uses a
 * fractional ReferenceValue, and its gold price is a floored quadratic in the temp level. ASkill
 * calls these curves with the current level to price upgrades, level 1 uses the configured base
 * costs, and levels of 0 or below cost 0. SaveConfig registers the instance with SkillManager.
 */
using UnityEngine;

/// <summary>
/// 技能：爆破弹头
/// </summary>
public class SkillExplosiveBullets : ASkill
{
    

    public SkillExplosiveBullets()
    {

    }

    /// <summary>
    /// 临界值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private float ReferenceValue(int level) {
        // Steps by 0.5 every three levels: levels 1 to 3 give 1.5, levels 4 to 6 give 2, and
        // levels 7 to 9 give 2.5.
        return Mathf.CeilToInt(level / 3f) * 0.5f + 1;
    }

    #region 变量设置

    public override void SaveConfig()
    {
        SkillManager.Instance().AddSkill("SkillExplosiveBullets", this);
    }

    /// <summary>
    /// 属于攻击技能
    /// </summary>
    public override SkillType SkillClassify { get { return SkillType.ATK; } }
    #endregion

    #region 获取返回值
    /// <summary>
    /// T:当前等级的值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetValue(int level)
    {
        // Clamped only when the skill may max out in endless mode. Otherwise the recursion yields
        // BaseValue + 0.25 × (level - 1), so BaseValue 1 at level 5 gives 2.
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
            // The square is floored before multiplying. Level 2 gives 2.25, floored to 2, so it
            // costs 90; level 4 costs 170; and level 7 gives 6.25, floored to 6, so it costs 250.
            crystal = 10 + 40 * Mathf.FloorToInt(Mathf.Pow(ReferenceValue(level), 2f));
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
            // The result is floored to a multiple of 10. Temp level 2 gives 52 + 20 = 72, stored
            // as 70, and temp level 3 gives 117 + 30 = 147, stored as 140.
            gold = Mathf.FloorToInt((13 * Mathf.Pow(tempLevel, 2f) + 10 * tempLevel) / 10f) * 10;
        }
        else
        {
            gold = 0;
        }
        gold = Mathf.CeilToInt(gold * (1 - PlayerActorData.Instance().UpgradeDisCount/100f));
        return gold;
    }
    #endregion
}
