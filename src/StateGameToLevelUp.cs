/*
 * Tears down a running match after the player leaves it from the settings panel, and leads to
 * State_LevelUp. InitState resets the drop and helicopter helpers, temporary skill levels,
 * bullets, effects, sound and the in-game panels, then closes the curtain. Once the curtain has
 * closed, GoBackLobby recovers every actor, requests the state change, resets player match data,
 * plays the level-up movie, spawns a fresh player and reopens the curtain.
 */
using ObdeRia.Singleton;
using UnityEngine;

class StateGameToLevelUp : StateMachines.AState
{

    UI_CurtainCall uI_CurtainCall;                           
                             
    public StateGameToLevelUp()
    {

    }

    public override StateMachines.IState NextState => new State_LevelUp();

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        //ExitGame
        ParaDrop.Instance.Reset();
        Helicopter.Instance.Reset();

        SkillManager.Instance().ResetTempSkillLevel();
        BulletManager.Instance().RecycleAllBullet();
        EffectManager.Instance().CleatEffect();
        SoundManager.Instance.Clear();

        UI_BeastInfo.Current.DestroyAllInfo();
        UI_EffectManager.Instance.Recycle();

        UIManager.Instance.CloseUI("UI_Setup");
        UIManager.Instance.CloseUI("UITips_GoldLevelUp");
        UIManager.Instance.CloseUI("UI_PlayerInfo");
        uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        // Passing true with a callback holds back the rest of the transition until the curtain
        // reports that it has finished closing.
        uI_CurtainCall.Play(true, () => {
            GoBackLobby();
        });
    }

    void GoBackLobby()
    {
        ActorObjManager.Instance().RecoveryAAllActorObject();
        // The state change is requested before the player data reset and the new player below,
        // which still run afterwards in this method.
        stateMachine.ChangeState(this);

        GameData.inGame = false;
        PlayerInfo.Instance().ResetGameData();
        UnityEngine.Debug.Log("State_LobbyToLevelUp");
        MoviePlayer.Instance.Play(MovieType.LoadingToLevelUp);

        // A new player is created with both vectors zero and stored in GameData, where State_Game
        // later reads it.
        var player = ActorObjManager.Instance().CreatPlayer(Vector3.zero, Vector3.zero);
        GameData.Instance().Player = player;

        uI_CurtainCall = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
        uI_CurtainCall.Play(false, null);

    }

    public override void UpdateState(float deltaTime)
    {
    }
}
