/*
 * Runs a level frame by frame. Each UpdateState first checks whether the player died, then either
 * moves to GameDying or ends the game. Otherwise it counts down the current wave and spawns each
 * slot group once its time has passed. When the wave time is used up, it fetches the next wave
 * from GameData and updates the wave and day display. When GameData has no more waves, the level
 * is won once no avatar other than the player is left alive. InitState and ExitState resume and
 * pause OreMountain and the anger timer on UI_PlayerInfo.
 */
using StateMachines;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物攻击玩家状态
/// </summary>
        public class GamePlay : AGameState<GameMachine>
{
    /// <summary>
    /// Seconds left in the current wave. It starts at 0, so the first update fetches the first
    /// wave.
    /// </summary>
    private float waveTime;

    private LevelTable.Wave wave;
    /// <summary>
    /// Copy of the wave's slots. Entries are removed as they spawn, so each group spawns only once.
    /// </summary>
    private Dictionary<float, List<int>> SlotDic;
    //UI
    private UI_PlayerInfo uI_PlayerInfo;

    public override IState NextState
    {
        get
        {
            return new GameDying();
        }
    }

    public override void ExitState()
    {
        UMengEventTools.GameOverWave = GameData.Instance().nowWaveIndex;
        OreMountain.Instance.Pause();
        uI_PlayerInfo.AngeryTimePlay(false);
        UIManager.Instance.CloseUI("UI_ADRequest");
    }

    public override void InitState()
    {
        uI_PlayerInfo = UIManager.Instance.GetUI<UI_PlayerInfo>("UI_PlayerInfo");
        OreMountain.Instance.Continue();
        uI_PlayerInfo.AngeryTimePlay(true);

        Debug.Log("GamePlay");
    }

    public override void UpdateState(float deltaTime)
    {
        //当前玩家是否死亡
        if (GameData.Instance().Player.GetContainer().Dead)
        {
            //根据本场游戏能否复活，进入不同状态
            if (!stateMachine.isReborn && PlayerInfo.Instance().IsUnLockReborn)
            {
                stateMachine.ChangeState(this);
            }
            else
            {
                PlayerInfo.Instance().MaxWaveIndex = GameData.Instance().nowWaveIndex;
                stateMachine.GameOver();
            }
            // Nothing else runs on the frame the player is found dead.
            return;
        }
        //关卡配置
        if (waveTime > 0)
        {
            LightSwitch.Instance.SwitchLightState(wave.DayType);
            ((PlayerAvatar)GameData.Instance().Player.GetContainer()).TurnTheLightOnHouse(wave.DayType);
            // Uses GameData.DeltaTime rather than the deltaTime argument, so the speed-up
            // multiplier also applies to wave time.
            waveTime -= GameData.Instance().DeltaTime;

            // With WaveTime 20 and 15 seconds left, pastTime is 5 and the progress bar gets 0.25.
            float pastTime = wave.WaveTime - waveTime;//经过时间

            stateMachine.uI_Game.UpdateWaveTime(pastTime / wave.WaveTime);

            // Iterates over a copy of the keys, because removing from SlotDic while enumerating it
            // would throw.
            List<float> Slots = new List<float>(SlotDic.Keys);

            foreach (var timeSlot in Slots)
            {
                // A slot keyed 5.01 spawns on the first frame when pastTime reaches 5.01. Slots
                // with an empty list are never removed.
                if (timeSlot <= pastTime && wave.Slots[timeSlot].Count > 0)
                {
                    SetUpEnemys(wave.Slots[timeSlot]);
                    SlotDic.Remove(timeSlot);
                }
            }
        }
        else
        {

            // Read before GetNextWave, which moves NowDay to the new wave's day, so the two can be
            // compared.
            int DayIndex = GameData.Instance().NowDay;
            wave = GameData.Instance().GetNextWave();
            if (wave != null)
            {
                stateMachine.OnChangeWave(GameData.Instance().nowWaveIndex + 1);
                bool isJumpDay = DayIndex != wave.DayIndex;

                SlotDic = new Dictionary<float, List<int>>(wave.Slots);
                // Uses integer division, so WaveIndex 20 or 40 shows 20 instead of 0, WaveIndex 25
                // shows 5, and waves below 20 show their own index.
                if (Mathf.Clamp01(wave.WaveIndex / 20) != 0 && wave.WaveIndex % 20 == 0)
                {
                    stateMachine.uI_Game.UpdateDayAndWaveIndex(wave.DayIndex, 20);
                }
                else
                {
                    stateMachine.uI_Game.UpdateDayAndWaveIndex(wave.DayIndex, wave.WaveIndex % 20);
                }
                waveTime = wave.WaveTime;

                // No wave gold is given while the day was still 0, as ResetData leaves it, so the
                // first wave fetched gives none.
                if (DayIndex > 0)
                {
                    //第一波不算，之后加钱
                    Debug.Log("第二波加钱");
                    PlayerInfo.Instance().AddCoin(PlayerActorData.Instance().WavesGoldCount, GameData.Instance().Player.GetContainer().transform.position, true);
                }
                if (isJumpDay)
                {
                    stateMachine.uI_Game.NextDayTips(wave.DayIndex);
                }
            }
            else
            {
                // Checked every frame once the waves run out. Any non-player avatar that is in use
                // and not dead delays victory.
                bool isVictory = true;
                foreach (var manager in AvatarManager.Instance().GetManager())
                {
                    foreach (AMonoEntity item in manager.Value.GetInUseList())
                    {
                        if (item != GameData.Instance().Player.GetContainer() && !((AAvatar)item).Dead)
                        {
                            isVictory = false;
                        }
                    }
                }
                if (isVictory)
                {

                    PlayerInfo.Instance().MaxWaveIndex = GameData.Instance().nowWaveIndex;
                    stateMachine.GameVictory();
                }
            }
        }
    }

    /// <summary>
    /// 刷新敌人
    /// </summary>
    private void SetUpEnemys(List<int> EnemysIds)
    {
        List<GameObject> GameObject_Enemys = new List<GameObject>();

        List<int> spawnArea = PointManager.Instance().GetPointGroupIdsFromType(PointType.Enemy);
        // Returns without spawning when there is no enemy point group.
        if (spawnArea.Count == 0)
            return;
        int spawnAreaIndex = spawnArea[UnityEngine.Random.Range(0, spawnArea.Count)];//随机选图（区域）
        PointGroup point = (PointGroup)PointManager.Instance().GetPointGroup(PointType.Enemy, spawnAreaIndex);
        List<Transform> spawnTransforms = point.GetTransforms();
        // The group's own transform counts as one more spawn point.
        spawnTransforms.Add(point.GetTransform());
        //创建器
        var enemyCount = EnemysIds.Count;
        // The caller only passes non-empty lists, so enemyCount is at least 1 here. With more
        // points than enemies, enemies are spread with stride points / enemies from a random
        // start. For example, 10 points and 3 enemies give stride 3, and a start at 8 uses points
        // 8, 2 and 5.
        if (spawnTransforms.Count > enemyCount)
        {
            int spawnTransformSize = spawnTransforms.Count / enemyCount;
            int randomAdd = Random.Range(0, spawnTransforms.Count);

            foreach (var 敌人Id in EnemysIds)
            {
                //将所有点位中的怪物均匀分布
                Transform transform = null;
                try
                {
                    transform = spawnTransforms[randomAdd];
                }
                catch (System.Exception)
                {
                    throw;
                }
                ActorObject enemy = ActorObjManager.Instance().CreatEnemy(敌人Id, transform.position, transform.eulerAngles);
                UI_BeastInfo.Current.AddBeastInfo(enemy.GetContainer());
                // Boss spawns play the PitPat sound at the origin.
                if (enemy.GetContainer().avatarClass == AvatarClass.Boss)
                {
                    SoundManager.Instance.PlaySound(SFXEnum.PitPat, Vector3.zero);
                }
                GameObject_Enemys.Add(enemy.GetContainer().gameObject);
                // Steps by the stride and wraps past the last point: from 8 with stride 3 and 10
                // points, the next index is 8 + 3 - 10 + 1 = 2.
                if (randomAdd + spawnTransformSize < spawnTransforms.Count - 1)
                {
                    randomAdd += spawnTransformSize;
                }
                else
                {
                    randomAdd = randomAdd + spawnTransformSize - spawnTransforms.Count + 1;
                }
            }
        }
        else
        {
            // With no more points than enemies, each point gets one enemy in list order, so 5
            // points and 8 ids spawn only the first 5 ids.
            for (int i = 0; i < spawnTransforms.Count; i++)
            {
                //将所有点位中的怪物均匀分布
                ActorObject enemy = ActorObjManager.Instance().CreatEnemy(EnemysIds[i], spawnTransforms[i].position, spawnTransforms[i].eulerAngles);
                UI_BeastInfo.Current.AddBeastInfo(enemy.GetContainer());
                if (enemy.GetContainer().avatarClass == AvatarClass.Boss)
                {
                    SoundManager.Instance.PlaySound(SFXEnum.PitPat, Vector3.zero);
                }
                GameObject_Enemys.Add(enemy.GetContainer().gameObject);
            }
        }
    }
}
