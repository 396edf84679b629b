/*
 * Holds skill-use counts and the final wave of a round in static fields. GameOverType sends them
 * with the outcome as one Umeng GameOver event, then zeroes them for the next round.
 */
using System.Collections.Generic;
using UnityEngine;
public class UMengEventTools
{
    /// <summary>
    /// Nothing in this class increments these counters; GameOverType only reads and zeroes them.
    /// </summary>
    internal static int UseAddMountainTimes = 0;
    internal static int UseRebornTimes = 0;
    internal static int UseRequestHelicopterTimes = 0;
    //游戏结束时候的波数
    internal static int GameOverWave = 0;

    internal static int UseAngerTimes = 0;

    /// <summary>
    /// Outcome kinds, whose names rather than numbers are sent as GameOverType.
    /// </summary>
    internal enum GameOverEnumType
    {
        GameFailedToLevelUp,
        GameFailedToReGame,
        GamePlayToLevelUp,
        GameVictory,
    }

    internal static void GameOverType(GameOverEnumType overEnumType)
    {
        // All values are sent as strings, built from the counters and the current GameData model.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("GameOverType", overEnumType.ToString());
        dic.Add("GameModel", GameData.Instance().GameModel.ToString());
        dic.Add("GameOverWave", GameOverWave.ToString());

        dic.Add("UseAngerTimes", UseAngerTimes.ToString());
        dic.Add("UseAddMountainTimes", UseAddMountainTimes.ToString());
        dic.Add("UseRebornTimes", UseRebornTimes.ToString());
        dic.Add("UseRequestHelicopterTimes", UseRequestHelicopterTimes.ToString());

        Umeng.Analytics.Event("GameOver", dic);

        // Resetting after the send means the event carries the round's totals and the next round
        // counts from zero; GameOverWave is reset as well.
        UseAngerTimes = 0;
        UseAddMountainTimes = 0;
        UseRebornTimes = 0;
        UseRequestHelicopterTimes = 0;
        GameOverWave = 0;
    }

    private enum UMengEventType
    {
        UserLoading, //用户启动游戏并进入游戏准备界面的玩家
        GameProcess,  //完成一局游戏的玩家（以游戏结算界面的展示为准）
        InGameUpgrade,  //游戏内升级的玩家
        OutGameUpgrade,  //永久升级界面升级的玩家
        ClearItem, //清除游戏内全部阻碍物的玩家
        ClickScreen, //点击屏幕的玩家
        EverydayAward, //每日奖励界面的展示量（每界面展示的标准为页面上的奖励按钮显示全部加载出来；商店界面的展示量（展示的标准为商店界面显示出价格）
        OneGameOverWaveIndex, //每局的波数
        FirstVictoryCostCrystal,  //每次战胜该关卡需要的水晶数
        FirstVictoryCostTime, //每次战胜该关卡需要的时间
        FirstVictoryPlayTimes, //每次战胜该关卡玩了几次
        UpgradeTimeEverySkill, //用该技能通关的，或者失败的时候技能升级了几次
        FirstVictorySkillState, //该关卡第一次战胜时候的技能状态， 包括各个技能的解锁状态，技能的组合状态
        UnlockSkillState, //第一次失败的时候的技能状态，包括各个技能的解锁状态，技能的组合状态
        EveryWaveClickLeisure, //没有技能的惩罚玩家每波的点击数
        EveryWaveClickSkill,  //有技能的奖励游戏每波的点击数
        ClickSkillInfoTimes,  //点击技能按钮的玩家
        PressSkillInfoTimes, //长按各个技能看信息的玩家
    }
}
