/*
 * Holds the game's tuning constants and the table of daily crystal gifts, whose amounts scale with
 * BelroVexParameter.EveryDayCrystalGiftRate.
 */
using QFramework;
using UnityEngine;

/// <summary>
/// One daily gift tier: how many crystals it gives and how long the player waits for it.
/// </summary>
internal struct EveryDayGift
{
    /// <summary>
    /// 需要观看的视频时长。
    /// </summary>
    internal float EveryDayCrystalWaitTime;

    /// <summary>
    /// Amount already multiplied by the gift rate when the table is built.
    /// </summary>
    internal int EveryDayCrystalCount;
    /// <summary>
    /// Arguments come count first and wait time second, the reverse of the field order.
    /// </summary>
    public EveryDayGift(int everyDayCrystalCount, float everyDayCrystalWaitTime)
    {
        this.EveryDayCrystalCount = everyDayCrystalCount;
        this.EveryDayCrystalWaitTime = everyDayCrystalWaitTime;
    }
}
public static class GameDefine
{
    /// <summary>
    /// 每日的钻石奖励值。
    /// </summary>
    internal static EveryDayGift[] EveryDayGift
    {
        get
        {
            // The table is built on first read and cached, so the gift rate at that moment fixes
            // the amounts. Later changes to the rate do not rebuild it.
            if (m_EveryDayGift == null)
            {
                // With a rate of 1.5, the tiers give 75, 150 and 300 crystals, with waits of 60,
                // 300 and 1200.
                m_EveryDayGift = new EveryDayGift[]{
                    new EveryDayGift(Mathf.RoundToInt(50 * BelroVexParameter.EveryDayCrystalGiftRate),60),
                    new EveryDayGift(Mathf.RoundToInt(100 * BelroVexParameter.EveryDayCrystalGiftRate),60 * 5),
                    new EveryDayGift(Mathf.RoundToInt(200 * BelroVexParameter.EveryDayCrystalGiftRate),60 * 20),
                   };
            }
            // Every caller receives the same array instance, so writing an element changes it for
            // all readers.
            return m_EveryDayGift;
        }
    }

    /// <summary>
    /// Backing store for EveryDayGift; it stays null until the first read.
    /// </summary>
    private static EveryDayGift[] m_EveryDayGift;

    /// <summary>
    ///是否为测试状态
    /// </summary>
    public static bool isTest = true;

    /// <summary>
    /// 铜钱的价值
    /// </summary>
    public static int CopperValue = 5;
    /// <summary>
    /// 银币的值
    /// </summary>
    public static int SilverValue = 25;
    /// <summary>
    /// 金币的价值
    /// </summary>
    public static int GoldValue = 50;


    /// <summary>
    /// 大钻石的价值
    /// </summary>
    public static int LargeDiamondsValue = 10000;
    /// <summary>
    /// 中钻石的价值
    /// </summary>
    public static int MiddleDiamondsValue = 9999;
    /// <summary>
    /// 小钻石的价值
    /// </summary>
    public static int SamllDiamondsValue = 30;


    /// <summary>
    /// 升级按钮的冷却时间
    /// </summary>
    internal static float UpgradeClickCD = 0.3f;

    /// <summary>
    /// 游戏一般状态下的加速
    /// </summary>
    internal static float GameDefaultAddSpeedMultiple = 2;

    /// <summary>
    /// 山顶的移动弹道的加速倍数
    /// </summary>
    internal static int MountainSpeedMultiple = 3;

    /// <summary>
    /// 空投掉落的时间
    /// </summary>
    internal static float ParaDropTimeMin = 70;
    /// <summary>
    /// Paired with ParaDropTimeMin to give the range 70 to 90 for the drop time.
    /// </summary>
    internal static float ParaDropTimeMax = 90;

    /// <summary>
    /// 愤怒持续时间
    /// </summary>
    internal static float AngerDuringTime = 20;

    /// <summary>
    /// 愤怒的冷却时间
    /// </summary>
    internal static float AngerCoolDownTime = 50f;

    /// <summary>
    /// 阻击山顶加速效果持续时间
    /// </summary>
    internal static float MountainDuringTime = 8f;

    /// <summary>
    /// 阻击山顶技能冷却时间
    /// </summary>
    internal static float MountainAllDuringTime = 180;

    /// <summary>
    /// 单次使用山顶技能的时间
    /// </summary>
    internal static float MountainsingleDutingTime = 60;

    /// <summary>
    /// 解锁山顶阻击的时间
    /// </summary>
    internal static int UnlockMountainAddSpeedWaveIndex = 3;

    /// <summary>
    /// 解锁愤怒的时间
    /// </summary>
    internal static int UnlockAngerWaveIndex = 6;

    /// <summary>
    /// 解锁空投的时间
    /// </summary>
    internal static int UnlockParaDropWaveIndex = 9;

    /// <summary>
    /// 解锁复活的时间
    /// </summary>
    internal static int UnlockRebornWaveIndex = 2;

    /// <summary>
    /// 武器发射频率基础倍率。
    /// </summary>
    internal static float FireCDMultiple = 3;
}
