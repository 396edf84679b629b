/*
 * A world is the top-level scene, loaded in single mode. It owns an Area for every id in its
 * table's AreaIds, all created in the constructor. EnterScene enters one of those areas; Exit
 * first exits every area whose load shows progress, then unloads the world scene itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 世界
/// </summary>
class World : AGameScene<WorldTable>
{
    public Dictionary<int, Area> areaDicts = new Dictionary<int, Area>();

    public World(WorldTable table) : base(table)
    {
        // Areas are built at construction, so a world's area map is filled before any scene loads;
        // a duplicate area id makes Add throw.
        LoadTable();
    }

    public override AsyncOperation Enter()
    {
        LoadScene(LoadSceneMode.Single);
        return loadingAsync;
    }

    public AsyncOperation EnterScene(int sceneID)
    {
        if (areaDicts.ContainsKey(sceneID))
        {
            return areaDicts[sceneID].Enter();
        }
        return null;
    }

    public override AsyncOperation Exit()
    {
        foreach(var item in areaDicts.Keys)
        {
            // Areas whose load shows no progress, including ones never entered or already exited,
            // are skipped.
            if (areaDicts[item].Loading > 0)
            {
                areaDicts[item].Exit();
            }
        }

        UnLoadScene();
        return unLoadingAsync;
    }

    public override void GetSave()
    {
    }

    public override void LoadTable()
    {
        Debug.Log("sceneIDs" + Table.AreaIds.Length);
        for (var i = 0; i < Table.AreaIds.Length; i++)
        {
            var item = Table.AreaIds[i];
            var sceneTable = (SceneTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Scene, item);
            var sceneInfo = new Area(Table.ID, sceneTable);

            areaDicts.Add(item, sceneInfo);
        }
    }

    protected override string GetScenePath()
    {
        Debug.Log(Table.ScenePath);
        return Table.ScenePath;
    }

}
