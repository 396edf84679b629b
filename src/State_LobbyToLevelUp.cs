/*
 * Moves from the lobby to the upgrade screen. It clears the in-game flag, plays the
 * lobby-to-level-up movie, and initialises the level-up panel with its skill panel and hidden
 * tips. It then requests the change to State_LevelUp at the end of InitState, without waiting for
 * a callback.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_LobbyToLevelUp : StateMachines.AState
{

    UI_LevelUp uI_LevelUp;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;

    public State_LobbyToLevelUp()
    {
       
    }

    public override StateMachines.IState NextState => new State_LevelUp();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        GameData.inGame = false;

        UnityEngine.Debug.Log("State_LobbyToLevelUp");

        MoviePlayer.Instance.Play(MovieType.LobbyToLevelUp);

        uI_LevelUp = UIManager.Instance.GetUI<UI_LevelUp>("UI_LevelUp");
        uI_LevelUp.Init();

        uI_SkillPanel = uI_LevelUp.GetComponentInChildren<UI_SkillPanel>(true);
        uI_SkillPanel.SetSkillAndUnlockCallBack(GetNextSkill, GetNowLeftUnlockNode);
        uI_SkillPanel.SetTipsCallBack(ShowSkillTips);
        uI_SkillPanel.Init();

        uI_TipsNote = uI_LevelUp.GetComponentInChildren<UI_TipsNote>(true);
        uI_TipsNote.gameObject.SetActive(false);

        // No player is created here, unlike in State_LoadingToLevelUp.
        stateMachine.ChangeState(this);
    }

    void ShowSkillTips(ISkill obj)
    {
        uI_TipsNote.ShowInfo(obj);
    }

    UnlockNode GetNowLeftUnlockNode(bool arg)
    {
        return SkillManager.Instance().GetNowLeftUnlockNode(arg);
    }

    private List<ISkill> GetNextSkill(SkillType arg)
    {
        return SkillManager.Instance().GetNextSkill(arg);
    }

    public override void UpdateState(float deltaTime)
    {
    
    }
}
