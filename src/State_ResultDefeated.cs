/*
 * Shows the defeat panel and offers four ways out: restart, upgrade screen, return to menu or
 * revive. Every way out except revive closes the curtain first and does its work in the curtain's
 * callback. All four call Clear, which recovers the actors, resets the helpers and wipes player
 * match data. The restart and revive paths create a fresh player themselves, while the other two
 * leave that to their target state.
 */
using ObdeRia.Singleton;
using UnityEngine;

class State_ResultDefeated : StateMachines.AState
{
    UI_ResultDefeated uI_Result;
    StateMachines.AState next;
    public State_ResultDefeated()
    {
       
    }

    public override StateMachines.IState NextState => next;

    public override void ExitState()
    {
        UIManager.Instance.CloseUI("UI_ADRequest");
        UIManager.Instance.CloseUI("UI_Lose");
        UIManager.Instance.CloseUI("UI_PlayerInfo");
    }

    public override void InitState()
    {
        uI_Result = UIManager.Instance.GetUI<UI_ResultDefeated>("UI_Lose");

        SoundManager.Instance.PlaySound(SFXEnum.GameFailed, uI_Result.transform.position);

        uI_Result.SetAction(ReturnMenu, ReStart, LevelUp,Reborn);

        UIManager.Instance.CloseUI("UI_ADRequest");
    }

    void ReStart()
    {
      
        UI_CurtainCall uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        // Inside the callback the change to State_LevelUpToInGame is requested first; then the
        // curtain reopens, Clear runs and a new player is created.
        uI_CurtainCall.Play(true, () => {

            next = new State_LevelUpToInGame();

            MoviePlayer.Instance.Play(MovieType.LevelUpToInGame);

            stateMachine.ChangeState(this);

            uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
            uI_CurtainCall.Play(false, null);

            Clear();

            var player = ActorObjManager.Instance().CreatPlayer(Vector3.zero, Vector3.zero);
            GameData.Instance().Player = player;

        });

    }

    void LevelUp()
    {
        // The flag is cleared before the curtain starts, not inside its callback.
        GameData.inGame = false;
        UI_CurtainCall uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        uI_CurtainCall.Play(true, () => {

            Clear();

            next = new State_LoadingToLevelUp();

            stateMachine.ChangeState(this);

            uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
            uI_CurtainCall.Play(false, null);
        });

    }

    void Reborn()
    {
        // No curtain is used here. Clear and the new player come before ChangeState, so
        // State_Reborn starts with a fresh player.
        next = new State_Reborn();
        Clear();
        var player = ActorObjManager.Instance().CreatPlayer(Vector3.zero, Vector3.zero);
        GameData.Instance().Player = player;
        stateMachine.ChangeState(this);
    }

    void ReturnMenu(){
        // The curtain is reopened before the cleanup and the state change, all within the same
        // callback.
        GameData.inGame = false;
        UI_CurtainCall uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        uI_CurtainCall.Play(true, () => {

            uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
            uI_CurtainCall.Play(false, null);

            //界面关闭处理
            Clear();
            //跳转到主界面
            next = new State_LoadingToLobby();
            MoviePlayer.Instance.Play(MovieType.LoadingToLobby);
            stateMachine.ChangeState(this);
        });
    }

    /// <summary>
    /// Besides the resets also done in State_Game.ExitState, this recovers every actor and resets
    /// the PlayerInfo match data.
    /// </summary>
    private void Clear()
    {
        ParaDrop.Instance.Reset();
        Helicopter.Instance.Reset();

        ActorObjManager.Instance().RecoveryAAllActorObject();
        SkillManager.Instance().ResetTempSkillLevel();
        BulletManager.Instance().RecycleAllBullet();
        EffectManager.Instance().CleatEffect();
        SoundManager.Instance.Clear();

        PlayerInfo.Instance().ResetGameData();
        UI_BeastInfo.Current.DestroyAllInfo();
        UI_EffectManager.Instance.Recycle();
    }

    public override void UpdateState(float deltaTime)
    {
    }
}
