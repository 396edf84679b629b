/*
 * Passes straight from loading to the upgrade screen. It clears the in-game flag, creates the
 * player and stores it in GameData, and plays the loading-to-level-up movie. It then initialises
 * the level-up panel with its skill panel and hidden tips. Finally it requests the change to
 * State_LevelUp from inside InitState, without waiting for any callback.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_LoadingToLevelUp : StateMachines.AState
{

    UI_LevelUp uI_LevelUp;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;

    public State_LoadingToLevelUp()
    {
       
    }

    public override StateMachines.IState NextState => new State_LevelUp();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        GameData.inGame = false;
        Debug.Log("State_LobbyToLevelUp");

        // This state is also reached from State_ResultDefeated.LevelUp after Clear, so this new
        // player takes the place of the recovered one.
        var player = ActorObjManager.Instance().CreatPlayer(Vector3.zero, Vector3.zero);
        GameData.Instance().Player = player;

        MoviePlayer.Instance.Play(MovieType.LoadingToLevelUp);

        uI_LevelUp = UIManager.Instance.GetUI<UI_LevelUp>("UI_LevelUp");
        uI_LevelUp.Init();

        uI_SkillPanel = uI_LevelUp.GetComponentInChildren<UI_SkillPanel>(true);
        uI_SkillPanel.SetSkillAndUnlockCallBack(GetNextSkill,GetNowLeftUnlockNode);
        uI_SkillPanel.SetTipsCallBack(ShowSkillTips);
        uI_SkillPanel.Init();

        uI_TipsNote = uI_LevelUp.GetComponentInChildren<UI_TipsNote>(true);
        uI_TipsNote.gameObject.SetActive(false);

        // NextState builds a new State_LevelUp, whose own InitState wires the same panels again.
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
