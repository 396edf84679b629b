/*
 * Shows the upgrade screen between matches. InitState wires the level-up panel's buttons to local
 * handlers and points its skill panel at SkillManager lookups. The two start handlers choose
 * normal or endless mode and then hand over to State_LevelUpToInGame. The state change waits for
 * the panel's exit callback, and InGameMovie is passed separately for the panel to invoke.
 * ExitState closes the level-up panel.
 */
using ObdeRia.Singleton;
using System.Collections.Generic;
using UnityEngine;

class State_LevelUp : StateMachines.AState
{

    /// <summary>
    /// Assigned inside the exit callbacks just before ChangeState, because NextState returns it.
    /// </summary>
    StateMachines.AState next;
    UI_LevelUp uI_LevelUp;
    UI_SkillPanel uI_SkillPanel;
    UI_TipsNote uI_TipsNote;
    public State_LevelUp()
    {
       
    }

    public override StateMachines.IState NextState => next;

    public override void ExitState()
    {
        UIManager.Instance.CloseUI("UI_LevelUp");
    }

    public override void InitState()
    {
        // Cleared here as well as in the states that lead here, so the flag is false whichever
        // path arrives.
        GameData.inGame = false;

        uI_LevelUp = UIManager.Instance.GetUI<UI_LevelUp>("UI_LevelUp");
        uI_LevelUp.SetEvent(OpenSetUp, StartGame, StartEndLessGame, OpenGuide);
        uI_LevelUp.Init();

        uI_SkillPanel = uI_LevelUp.GetComponentInChildren<UI_SkillPanel>(true);
        uI_SkillPanel.SetSkillAndUnlockCallBack(GetNextSkill,GetNowLeftUnlockNode);
        uI_SkillPanel.SetTipsCallBack(ShowSkillTips);
        uI_SkillPanel.Init();

        uI_TipsNote = uI_LevelUp.GetComponentInChildren<UI_TipsNote>(true);
        uI_TipsNote.gameObject.SetActive(false);
    }

    void OpenGuide(bool open)
    {
        uI_SkillPanel.OpenGuide(open);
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

    void StartEndLessGame()
    {
        Debug.Log("StartEndlessGame");
        // The mode is set before the exit starts because State_Game reads GameData.GameModel when
        // a match fails or resurrects.
        GameData.Instance().GameModel = GameModel.Endless;

        uI_LevelUp.ExitToInGame(() => {        
            next = new State_LevelUpToInGame();
            stateMachine.ChangeState(this);
        }, InGameMovie);
    }

    void StartGame()
    {
        GameData.Instance().GameModel = GameModel.Normal;
        Debug.Log("StartGame");
        uI_LevelUp.ExitToInGame(() =>
        {
            next = new State_LevelUpToInGame();
            stateMachine.ChangeState(this);
        }, InGameMovie);
    }

    void InGameMovie()
    {
        MoviePlayer.Instance.Play(MovieType.LevelUpToInGame);
    }

    void OpenSetUp()
    {
        // Only fetches the settings panel; unlike in State_Game, no go-back callback is attached
        // here.
        UI_Setup uI_Setup = UIManager.Instance.GetUI<UI_Setup>("UI_Setup");
    }

    public override void UpdateState(float deltaTime)
    {
      
    }
}
