/*
 * Death state used while a rebirth is still allowed. It stops ParaDrop and opens the ad request
 * page in reborn mode, where giving up ends the game and resurrecting asks GameMachine to revive.
 * GoNext runs later through GameMachine.AllMonsterDeadOver and revives the player.
 */
using StateMachines;
using UnityEngine;

public class GameDying : AGameState<GameMachine>
{
    public override IState NextState
    {
        get
        {
            return new GamePlay();
        }
    }

    public override void ExitState()
    {
    }

    public override void InitState()
    {
        ParaDrop.Instance.Play(false);
        var page = UIManager.Instance.GetUI<UI_ADRequest>("UI_ADRequest");
        page.InitInfo(UI_ADRequest.ShowEnum.Reborn);
        page.SetEvent(GiveUp, Resurrection);
    }
    private void Resurrection()
    {
        UMengEventTools.UseRebornTimes++;
        stateMachine.GameResurrection(GoNext);
        // Marks the rebirth as used, so GamePlay ends the game on the next death.
        stateMachine.isReborn = true;
    }
    private void GiveUp()
    {
        stateMachine.GameOver();
    }

    private void GoNext()
    {
        ((PlayerAvatar)GameData.Instance().Player.GetContainer()).Reborn();
        ParaDrop.Instance.Play(true);

        // This state's NextState is a new GamePlay.
        stateMachine.ChangeState(this);
    }

    public override void UpdateState(float deltaTime)
    {

    }
}
