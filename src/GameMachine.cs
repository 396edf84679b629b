/*
 * Runs the game's states, starting in GamePlay, and links them to the UI through callbacks set
 * after construction. States report wave changes, loss, victory and revive requests through its
 * methods. GameOver and GameVictory close the machine only if their callback is set.
 * GameResurrection keeps a one-shot callback that AllMonsterDeadOver runs and then clears, and
 * isReborn, set by GameDying, stops GamePlay from offering a second rebirth.
 */
using System;
using UnityEngine;

public class GameMachine : StateMachines.StateMachine
{
    internal UI_Game uI_Game;

    /// <summary>
    /// 复活回调
    /// </summary>
    private Action action_Resurrection;

    /// <summary>
    /// 失败回调
    /// </summary>
    private Action action_Fail;

    /// <summary>
    /// 胜利回调;
    /// </summary>
    private Action action_Victory;

    /// <summary>
    /// 波次改变回调
    /// </summary>
    private Action<int> waveCallBack;


    /// <summary>
    /// 是否已复活
    /// </summary>
    internal bool isReborn;

    /// <summary>
    /// Starts in GamePlay right away; the callbacks stay unset until SetMachineEvent and
    /// SetWaveIndexCallBack are called.
    /// </summary>
    internal GameMachine(UI_Game uI_Game)
    {
        this.uI_Game = uI_Game;
        StartStateMachine(new GamePlay());
    }

    /// <summary>
    /// 设置波次改变回调
    /// </summary>
    /// <param name="waveCallBack"></param>
    internal void SetWaveIndexCallBack(Action<int> waveCallBack)
    {
        this.waveCallBack = waveCallBack;
    }

    internal void SetMachineEvent(Action action_Resurrection, Action action_Fail, Action action_Victory)
    {
        this.action_Resurrection = action_Resurrection;
        this.action_Fail = action_Fail;
        this.action_Victory = action_Victory;
    }

    private Action AllMonsterDead;
    internal void GameResurrection(Action AllMonsterDead)
    {
        // Stored before action_Resurrection runs, so a callback that reaches AllMonsterDeadOver at
        // once still finds it.
        this.AllMonsterDead = AllMonsterDead;
        if (action_Resurrection != null)
        {
            action_Resurrection();
        }
    }

    /// <summary>
    /// 波次改变
    /// </summary>
    /// <param name="waveIndex">波次下标</param>
    internal void OnChangeWave(int waveIndex)
    {
        if (waveCallBack != null)
        {
            waveCallBack(waveIndex);
        }
    }

    internal void AllMonsterDeadOver()
    {
        Debug.Log("所有怪物都死了");
        if (AllMonsterDead != null)
        {
            AllMonsterDead();
            // Cleared after one run, so later calls do nothing until GameResurrection stores a new
            // callback.
            AllMonsterDead = null;
        }
    }

    /// <summary>
    /// 游戏失败
    /// </summary>
    internal void GameOver()
    {
        // With no fail callback the machine is not closed.
        if (action_Fail != null)
        {
            action_Fail();
            CloseStateMachine();
        }
    }
    internal void GameVictory()
    {
        if (action_Victory != null)
        {
            action_Victory();
            CloseStateMachine();
        }
    }
    /// <summary>
    /// Only ever sets the flag to true; GamePlay checks this flag before offering a rebirth.
    /// </summary>
    internal void UnLockReborn()
    {
        if (!PlayerInfo.Instance().IsUnLockReborn)
        {
            PlayerInfo.Instance().IsUnLockReborn = true;
        }
    }
}
