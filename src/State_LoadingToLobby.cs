/*
 * Creates the player and plays the loading-to-lobby movie. It then stops the login panel's
 * countdown, starts its music and runs the lobby entry, whose callback moves the machine to
 * State_Lobby. Both result states' return-to-menu paths lead here.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_LoadingToLobby : StateMachines.AState
{

    UI_Login uI_Lobby;

    public State_LoadingToLobby()
    {
       
    }

    public override StateMachines.IState NextState => new State_Lobby();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        GameData.inGame = false;
        var player = ActorObjManager.Instance().CreatPlayer(Vector3.zero, Vector3.zero);
        GameData.Instance().Player = player;

        MoviePlayer.Instance.Play(MovieType.LoadingToLobby);

        uI_Lobby = UIManager.Instance.GetUI<UI_Login>("UI_Login");
        uI_Lobby.CloseCountDown();
        uI_Lobby.PlayBGM();
        uI_Lobby.EnterLobby(GoNext);
    }

    void GoNext(){

        stateMachine.ChangeState(this);
    }

    public override void UpdateState(float deltaTime)
    {

    }

}
