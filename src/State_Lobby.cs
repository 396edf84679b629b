/*
 * Waits in the lobby while the standby movie plays. The route the login panel offers depends on
 * PlayerInfo.IsWinGame: before any win it leads into a match, and after a win it leads to the
 * upgrade screen. Each route assigns next inside the panel's exit callback, just before requesting
 * the state change.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_Lobby : StateMachines.AState
{

    StateMachines.AState next;
    UI_Login uI_Lobby;
    public State_Lobby()
    {
       
    }

    public override StateMachines.IState NextState => next;

    public override void ExitState()
    {
        // Setup is closed only if it is open, since OpenSetUp may never have been called.
        if (UIManager.Instance.IsOpend("UI_Setup"))
        {
            UIManager.Instance.CloseUI("UI_Setup");
        }
        UIManager.Instance.CloseUI("UI_Login");
    }

    public override void InitState()
    {
        uI_Lobby = UIManager.Instance.GetUI<UI_Login>("UI_Login");

        MoviePlayer.Instance.Play(MovieType.LobbyStandBy);

        // IsWinGame is set in State_ResultVictory.InitState. After a first victory the lobby no
        // longer calls Enter and offers only the level-up route.
        if (!PlayerInfo.Instance().IsWinGame)
        {
            uI_Lobby.Enter(LobbyToInGame);
            uI_Lobby.SetEvent(OpenSetUp, LobbyToInGame);
        }
        else
        {
            uI_Lobby.SetEvent(OpenSetUp, LobbyToLevelUp);
        }
       
    }

    void OpenSetUp()
    {
        UI_Setup uI_Setup = UIManager.Instance.GetUI<UI_Setup>("UI_Setup");
    }



    void LobbyToInGame()
    {
        uI_Lobby.ExitToInGame(() =>
        {
            Debug.Log("Exit");
            next = new State_LobbyToInGame();
            stateMachine.ChangeState(this);
        }, () => { MoviePlayer.Instance.Play(MovieType.LobbyToInGame); });
    }

    void InGameMovie()
    {
    }
    void LobbyToLevelUp()
    {
        uI_Lobby.ExitToLevelUp(() =>
        {
            Debug.Log("Exit");
            next = new State_LobbyToLevelUp();
            stateMachine.ChangeState(this);
        }, () => { });
    }
    public override void UpdateState(float deltaTime)
    {

    }
}
