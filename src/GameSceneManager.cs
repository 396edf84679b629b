/*
 * A singleton created on first access that survives scene loads and holds one World per
 * World-table id, tracking the current world and area. EnterWorld exits the previous world before
 * entering the new one. EnterScene finds the world that owns an area id, enters that world and
 * then the area. currentWorld changes even for an unknown id, while currentArea changes only when
 * a world owns the id. GetNowSceneArea returns null unless the pair matches an existing area.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡的管理类
/// </summary>
class GameSceneManager : MonoBehaviour
{
    #region 变量

    private static GameSceneManager instance;

    private int currentWorld;

    private int currentArea;

    //世界可能有多个

    private Dictionary<int, World> worlds;
    #endregion

    public static GameSceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The first access builds a host GameObject, keeps it across scene loads and fills
                // the world map.
                var gameObject = new GameObject("GameSceneManager");
                instance = gameObject.AddComponent<GameSceneManager>();
                DontDestroyOnLoad(gameObject);
                instance.Setup();
            }
            return instance;
        }
    }

    private void Setup()
    {
        worlds = new Dictionary<int, World>();
        // One World per id in the table; Dictionary.Add throws on a duplicate id. Each World's
        // constructor builds its own areas.
        var ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.World);

        foreach (int item in ids)
        {
            var table = (WorldTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.World, item);
            worlds.Add(item, new World(table));
        }
    }

    public AsyncOperation EnterWorld(int worldID)
    {
        AsyncOperation asyncOperation = null;

        // Re-entering the current world returns null only once its load has reached progress 1.
        // While it is still loading, the call falls through to Enter, which starts nothing new and
        // returns the same operation.
        if (worldID == currentWorld)
        {
            if (worlds.ContainsKey(currentWorld) && worlds[currentWorld].Loading >= 1)
            {
                return null;
            }
        }
        else
        {
            // On the first call currentWorld is still 0, so this exits a world only if one has id
            // 0.
            ExitWorld(currentWorld);
        }

        if (worlds.ContainsKey(worldID))
        {
            asyncOperation = worlds[worldID].Enter();
        }

        // Set even when worldID has no World; in that case the method returns null.
        currentWorld = worldID;


        return asyncOperation;
    }

    public AsyncOperation ExitWorld(int worldID)
    {
        if (worlds.ContainsKey(worldID))
        {
            return worlds[worldID].Exit();
        }
        return null;
    }

    public AsyncOperation ExitWorld()
    {
        return ExitWorld(currentWorld);
    }
    public AsyncOperation EnterScene(int sceneID)
    {
        World world = null;
        // Worlds are scanned in dictionary order, and the first whose area map holds the id is
        // used. EnterWorld's result is discarded, and the area load is requested right away
        // without waiting for the world.
        foreach (var item in worlds.Keys)
        {
            if (worlds[item].areaDicts.ContainsKey(sceneID))
            {
                EnterWorld(item);
                world = worlds[item];
                break;
            }
        }
        if (world != null)
        {
            currentArea = sceneID;
            return world.EnterScene(sceneID);
        }
        return null;
    }

    public Area GetNowSceneArea()
    {
        if (worlds.ContainsKey(currentWorld) && worlds[currentWorld].areaDicts.ContainsKey(currentArea))
        {
            return worlds[currentWorld].areaDicts[currentArea];
        }
        else
        {
            return null;
        }
    }
}
