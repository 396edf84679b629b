/*
 * Bridges the upgrade screen and a new match. It clears gold and match data, marks the game as
 * running, and starts the in-game panel and its music. It also wires the skill panel to
 * SkillManager and hides the tips. The panel's entry-from-level-up sequence then calls GoNext,
 * which moves the machine to State_Game.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_LevelUpToInGame : StateMachines.AState
{

    UI_Game uI_Game;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;

    public State_LevelUpToInGame()
    {
       
    }

    public override StateMachines.IState NextState => new State_Game();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        // Gold is zeroed on this path; State_LobbyToInGame does not zero it.
        PlayerInfo.Instance().Golds = 0;
        GameData.inGame = true;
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

        // The state change happens only when the entry sequence invokes GoNext.
        uI_Game.EnterFromLevelUp(GoNext);
    }

    void GoNext()
    {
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
