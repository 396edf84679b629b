/*
 * Prepares the game at startup. It registers every monster and boss row of the avatar table with
 * LevelUtil, sets level 1, opens each panel listed in UIManager.loadStrings, and starts loading
 * the level's scene. The loading panel tracks that operation and calls GoNext, which sends a first
 * login to the lobby and any other login to the upgrade screen. ExitState then closes all panels
 * and fetches only the mask again.
 */
using UnityEngine;
using ObdeRia.Singleton;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

class State_Load : StateMachines.AState
{
    UI_Loading uI_Loading;
    StateMachines.AState next;
    public State_Load()
    {
        
    }

    public override StateMachines.IState NextState => next;

    public override void ExitState()
    {
        // Every panel opened through LoadAllUI is closed here, and then only the mask panel is
        // fetched again.
        UIManager.Instance.CloseAllUI();
        UIManager.Instance.GetUI("UI_Mask");
        Debug.Log("Over");
    }

    internal void LoadAllUI()
    {
        foreach (var item in UIManager.Instance.loadStrings)
        {
            UIManager.Instance.GetUI<AUIBase>(item);
        }
    }

    public override void InitState()
    {
        var ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Avatar);
        for (int i = 0; i < ids.Length; i++)
        {
            var table = (AvatarTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Avatar, ids[i]);

            // Rows with a negative EquivalentWeight are skipped entirely. Rows of zero or more are
            // registered by class, and player rows are read but not registered.
            if (table.EquivalentWeight < 0)
            {
                continue;
            }

            switch (table.AvatarClass)
            {
                case AvatarClass.Player:
                    break;
                case AvatarClass.Monster:
                    LevelUtil.Instance().SignMonsterInfo(table.ID, table.EquivalentWeight, table.MaxHp, table.X1, table.X2, table.Y1);
                    break;
                case AvatarClass.Boss:
                    LevelUtil.Instance().SignBossInfo(table.ID, table.EquivalentWeight, table.MaxHp);
                    break;
                default:
                    break;
            }
        }

        GameData.Instance().SetLevel(1);

        LoadAllUI();
        // The scene load starts after SetLevel(1) because the scene is chosen from NowLevel.
        var asyncOperation = GameSceneManager.Instance.EnterScene(GameData.Instance().NowLevel);
        uI_Loading = UIManager.Instance.GetUI<UI_Loading>("UI_Loading");
        uI_Loading.SetProgress(asyncOperation, GoNext);
    }

    void GoNext()
    {
        Debug.Log(PlayerInfo.Instance().LoginTimes);
        // For example, LoginTimes 1 leads to State_LoadingToLobby, while 2 or any other value
        // leads to State_LoadingToLevelUp.
        if(PlayerInfo.Instance().LoginTimes == 1)
        {
            next = new State_LoadingToLobby();
        }
        else
        {
            next = new State_LoadingToLevelUp();
        }
        stateMachine.ChangeState(this);
    }

    public override void UpdateState(float deltaTime)
    {

    }

}
