/*
 * Starts a match from the lobby. It marks the game as running and resets match data, then starts
 * the in-game panel and its music. It also wires the skill panel to SkillManager and hides the
 * tips. It then waits for the panel's lobby entry sequence to call GoNext, which moves the machine
 * to State_Game.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_LobbyToInGame : StateMachines.AState
{

    UI_Game uI_Game;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;
    public State_LobbyToInGame()
    {
       
    }

    public override StateMachines.IState NextState => new State_Game();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        UnityEngine.Debug.Log("State_LobbyToInGame");

        GameData.inGame = true;
        // Unlike State_LevelUpToInGame, this path does not reset gold.
        GameData.Instance().ResetData();

        uI_Game = UIManager.Instance.GetUI<UI_Game>("UI_InGame");
        uI_Game.Init();
        uI_Game.PlayBGM();

        //获取技能
        uI_SkillPanel = uI_Game.GetComponentInChildren<UI_SkillPanel>(true);
        uI_SkillPanel.SetSkillAndUnlockCallBack(GetNextSkill, GetNowLeftUnlockNode);
        uI_SkillPanel.SetTipsCallBack(ShowSkillTips);
        uI_SkillPanel.Init();

        uI_TipsNote = uI_Game.GetComponentInChildren<UI_TipsNote>(true);
        uI_TipsNote.gameObject.SetActive(false);

        // The change to State_Game happens only once the entry sequence calls GoNext.
        uI_Game.EnterFromLobby(GoNext);
    }

    void GoNext(){

        stateMachine.ChangeState(this);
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


    public override void UpdateState(float deltaTime)
    {

    }

}
