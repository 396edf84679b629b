/*
 * Plays the lobby music and runs the login panel's lobby entry, whose completion callback moves
 * the machine to State_Lobby.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_LevelUpToLobby : StateMachines.AState
{

    UI_Login uI_Lobby;

    public State_LevelUpToLobby()
    {
       
    }

    public override StateMachines.IState NextState => new State_Lobby();

    public override void ExitState()
    {
       
    }

    public override void InitState()
    {
        Debug.Log("State_LevelUpToLobby");

        uI_Lobby = UIManager.Instance.GetUI<UI_Login>("UI_Login");
        uI_Lobby.PlayBGM();

        // No player is created here, unlike in State_LoadingToLobby.
        uI_Lobby.EnterLobby(GoNext);
    }

    void GoNext(){

        stateMachine.ChangeState(this);
    }

    public override void UpdateState(float deltaTime)
    {

    }
}
