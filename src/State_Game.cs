/*
 * Runs an active match. InitState counts the game, wires the in-game, skill and player-info panels
 * to local callbacks, and builds a GameMachine that is ticked on every UpdateState. It also starts
 * ore production and, once unlocked, the supply drop. GameMachine reports wave changes,
 * resurrection, failure and victory through those callbacks, which unlock features, reset endless
 * progress or pick the next state. Leaving through settings goes to StateGameToLevelUp, and a win
 * or loss goes to the matching result state after the in-game panel's exit finishes. ExitState
 * stops and resets the helpers and closes the in-game panels.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_Game : StateMachines.AState
{

    /// <summary>
    /// NextState returns this field, so it is assigned just before each ChangeState call and stays
    /// null until one of the exit paths runs.
    /// </summary>
    StateMachines.AState next;
    UI_Game uI_Game;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;
    UI_PlayerInfo uI_PlayerInfo;

    bool Exiting;
    GameMachine gameMachine;

    public State_Game()
    {
       
    }

    public override StateMachines.IState NextState => next;

    public override void ExitState()
    {
        ParaDrop.Instance.Play(false);
        ParaDrop.Instance.Reset();
        Helicopter.Instance.Reset();
        OreMountain.Instance.StopOre();

        UI_BeastInfo.Current.DestroyAllInfo();
        SkillManager.Instance().ResetTempSkillLevel();
        BulletManager.Instance().RecycleAllBullet();
        EffectManager.Instance().CleatEffect();
        SoundManager.Instance.Clear();
     
        UI_EffectManager.Instance.Recycle();
        // Depends on uI_PlayerInfo having been assigned in InitState.
        uI_PlayerInfo.Clear();

        UIManager.Instance.CloseUI("UI_Setup");
        UIManager.Instance.CloseUI("UITips_GoldLevelUp");
        UIManager.Instance.CloseUI("UI_PlayerInfo");
        UIManager.Instance.CloseUI("UI_InGame");
        UIManager.Instance.CloseUI("UI_ADRequest");
    }

    public override void InitState()
    {
        // Incremented on every entry, including re-entry from State_Reborn, so OnChangeWaveIndex
        // sees 1 during the first match and 2 or more after that.
        PlayerInfo.Instance().GameTimes++;
        Exiting = false;
        uI_PlayerInfo = UIManager.Instance.GetUI<UI_PlayerInfo>("UI_PlayerInfo");

        uI_Game = UIManager.Instance.GetUI<UI_Game>("UI_InGame");
        uI_Game.SetOpenSetting(OpenSetUp);
        uI_Game.SetAddSpeedCallBack(AddGameSpeed);
        uI_Game.Init();

        uI_SkillPanel = uI_Game.GetComponentInChildren<UI_SkillPanel>(true);
        uI_SkillPanel.SetSkillAndUnlockCallBack(GetNextSkill, GetNowLeftUnlockNode);
        uI_SkillPanel.SetTipsCallBack(ShowSkillTips);
        uI_SkillPanel.Init();

        uI_TipsNote = uI_Game.GetComponentInChildren<UI_TipsNote>(true);
        uI_TipsNote.gameObject.SetActive(false);

        // Reads the player that an earlier state stored in GameData, so a player must exist before
        // this state starts.
        GameData.Instance().Player.GetContainer().SetPlayerInfoDisplay(uI_PlayerInfo);

        gameMachine = new GameMachine(uI_Game);

        // The callbacks are attached right after construction, before the first UpdateState tick
        // can raise any event.
        gameMachine.SetWaveIndexCallBack(OnChangeWaveIndex);

        gameMachine.SetMachineEvent(Resurrection, Fail, Victory);

       
        OreMountain.Instance.Init();
        OreMountain.Instance.StartOre();

        // The drop starts only if it was unlocked in an earlier match, through OnChangeWaveIndex.
        if (PlayerInfo.Instance().IsUnLockParaDrop)
        {
            ParaDrop.Instance.Play(true);
        }
    }

    UnlockNode GetNowLeftUnlockNode(bool arg)
    {
        return SkillManager.Instance().GetNowLeftUnlockNode(arg);
    }

    private List<ISkill> GetNextSkill(SkillType arg)
    {
        return SkillManager.Instance().GetNextSkill(arg);
    }

    void ShowSkillTips(ISkill obj)
    {
        uI_TipsNote.ShowInfo(obj);
    }

    void OnChangeWaveIndex(int waveIndex)
    {
        // Features unlock only from the second match on. In the first match GameTimes is 1 and
        // every wave change is ignored; later, each wave index that equals one of the GameDefine
        // constants unlocks that one feature.
        if (PlayerInfo.Instance().GameTimes > 1)
        {
            if (waveIndex == GameDefine.UnlockMountainAddSpeedWaveIndex)
            {
                uI_PlayerInfo.UnlockCrystalAddSpeed();
            }

            if (waveIndex == GameDefine.UnlockAngerWaveIndex)
            {
                uI_PlayerInfo.UnlockAnger();
            }

            if (waveIndex == GameDefine.UnlockParaDropWaveIndex)
            {
                ParaDrop.Instance.UnLock();
            }

            if (waveIndex == GameDefine.UnlockRebornWaveIndex)
            {
                gameMachine.UnLockReborn();
            }
        }
    }

    void Victory()
    {
        GoNextResult(true);
    }

    /// <summary>
    /// In endless mode the run's wave, gold and skill progress are wiped before the helicopter
    /// clears the field, while normal mode keeps them. When the clear finishes, the machine is told
    /// that all monsters are dead and speed-up is turned off.
    /// </summary>
    void Resurrection()
    {
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Normal:
                break;
            case GameModel.Endless:
                PlayerInfo.Instance().EndlessWaveIndex = 0;
                PlayerInfo.Instance().EndlessGold = 0;
                SkillManager.Instance().EndlessSkill = string.Empty;
                break;
            default:
                break;
        }
        Helicopter.Instance.StartClear(() => {
            gameMachine.AllMonsterDeadOver();
            AddGameSpeed(false);
        });
    }

    void HelicopterClearUp()
    {

    }

    /// <summary>
    /// Applies the same endless-progress reset as Resurrection, then leaves through the defeat
    /// result.
    /// </summary>
    void Fail()
    {
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Normal:
                break;
            case GameModel.Endless:
                PlayerInfo.Instance().EndlessWaveIndex = 0;
                PlayerInfo.Instance().EndlessGold = 0;
                SkillManager.Instance().EndlessSkill = string.Empty;
                break;
            default:
                break;
        }

        GoNextResult(false);
    }

    void OpenSetUp()
    {
        UI_Setup uI_Setup = UIManager.Instance.GetUI<UI_Setup>("UI_Setup");
        // The settings panel's go-back button is routed to OpenCurtainCall, which abandons the
        // match.
        uI_Setup.SetGoBack(OpenCurtainCall);
    }

    void AddGameSpeed(bool isAddSpeed)
    {
        // The toggle is kept only in GameData.AddSpeed, not in this state.
        GameData.Instance().AddSpeed = isAddSpeed;
    }

    void OpenCurtainCall()
    {
        Exiting = true;
        next = new StateGameToLevelUp();
        stateMachine.ChangeState(this);
    }

    /// <summary>
    /// The result state and its movie are chosen at once, but the state change waits until
    /// uI_Game.Exit invokes its callback.
    /// </summary>
    void GoNextResult(bool result)
    {
        Exiting = true;
        if (result)
        {
            next = new State_ResultVictory();
            MoviePlayer.Instance.Play(MovieType.InGameToWin);

        }
        else
        {
            next = new State_ResultDefeated();
            MoviePlayer.Instance.Play(MovieType.InGameToLose);
        }
    
        uI_Game.Exit(()=> {
            stateMachine.ChangeState(this);
        });     
    }

    public override void UpdateState(float deltaTime)
    {
        gameMachine.Update(deltaTime);
      
    }

    internal void SetUpEnemys(List<int> EnemysIds)
    {
    }
}
