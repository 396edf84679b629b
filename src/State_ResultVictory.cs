/*
 * Shows the victory panel, marks the player as having won, plays the success sound and routes the
 * panel's one action to ReturnMenu. ReturnMenu closes the curtain, changes to State_LoadingToLobby
 * and reopens the curtain. The match cleanup lives in ExitState rather than in the curtain
 * callback.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_ResultVictory : StateMachines.AState
{
    UI_ResultVictory uI_Result;
    public State_ResultVictory()
    {
       
    }

    public override StateMachines.IState NextState => new State_LoadingToLobby();

    public override void ExitState()
    {
        GameData.inGame = false;
        UIManager.Instance.CloseUI("UI_ADRequest");
        UIManager.Instance.CloseUI("UI_Win");
        SkillManager.Instance().ResetTempSkillLevel();
        ActorObjManager.Instance().RecoveryAAllActorObject();
        BulletManager.Instance().RecycleAllBullet();
        EffectManager.Instance().CleatEffect();
        SoundManager.Instance.Clear();

        PlayerInfo.Instance().ResetGameData();
        UI_BeastInfo.Current.DestroyAllInfo();
        UI_EffectManager.Instance.Recycle();
        ParaDrop.Instance.Reset();
        Helicopter.Instance.Reset();
    }

    public override void InitState()
    {
        // This flag switches the route that State_Lobby.InitState offers.
        PlayerInfo.Instance().IsWinGame = true;
        UIManager.Instance.CloseUI("UI_ADRequest");
        uI_Result = UIManager.Instance.GetUI<UI_ResultVictory>("UI_Win");
        SoundManager.Instance.PlaySound(SFXEnum.GameSuccess, uI_Result.transform.position);
        uI_Result.SetAction(ReturnMenu);
    }

    void ReturnMenu(){
        UI_CurtainCall uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        uI_CurtainCall.Play(true, () => {

            // NextState always builds a new State_LoadingToLobby, so there is no next field to set
            // here.
            stateMachine.ChangeState(this);

            uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
            uI_CurtainCall.Play(false, null);

        });
    }

    public override void UpdateState(float deltaTime)
    {

    }
}
