using UnityEngine;

/// <summary>
/// 聚合比例控制。
/// </summary>
class BelroVexParameter
{
    /// <summary>
    /// 水晶产量基础倍率。
    /// </summary>
    internal static int CrystalOutputCountAdd;
    /// <summary>
    /// 水晶产量速率基础倍率。
    /// </summary>
    internal static float CrystalOutputSpeedRate = 1;
    
    /// <summary>
    /// 全技能解锁时间倍率。
    /// </summary>
    internal static float AllSkillUnlockTimeRate = 1;

    /// <summary>
    /// 全技能解锁所需资源倍率。
    /// </summary>
    internal static float AllSkillUnlockCostRate = 1;

    /// <summary>
    /// 每日赠送钻石倍率。
    /// </summary>
    internal static float EveryDayCrystalGiftRate = 1;
    /// <summary>
    /// 金币掉落倍率。
    /// </summary>
    internal static float GoldDropRate  =1;
}
