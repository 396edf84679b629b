/*
 * Re-enters a match after a defeat. It restarts the in-game panel's music and setup and reuses the
 * entry-from-level-up sequence, whose callback moves the machine to State_Game.
 * State_ResultDefeated.Reborn has already recreated the player.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_Reborn : StateMachines.AState
{

    UI_Game uI_Game;

    public State_Reborn()
    {
      
    }

    public override StateMachines.IState NextState => new State_Game();

    public override void ExitState()
    {
       
    }

    public override void InitState()
    {
        uI_Game = UIManager.Instance.GetUI<UI_Game>("UI_InGame");
        uI_Game.PlayBGM();
        uI_Game.Init();
        uI_Game.EnterFromLevelUp(GoNext);
    }

    void GoNext(){

        stateMachine.ChangeState(this);
    }


    public override void UpdateState(float deltaTime)
    {

    }
}
