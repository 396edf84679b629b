/*
 * An area is a sub-scene of a world, loaded additively on top of it through the base class, with
 * its path taken from its SceneTable. When loading completes it runs LoadTable, which replaces the
 * point-entity map with a new, empty one, so entries are dropped on each reload.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 区域
/// </summary>
public class Area : AGameScene<SceneTable>
{
    private int worldId;

    private Dictionary<PointType, List<AMonoEntity>> pointEntities;

    public Area(int worldId, SceneTable table) : base(table)
    {
        this.worldId = worldId;
    }

    /// <summary>
    /// Returns null until the first load completes, because the dictionary is only created in
    /// LoadTable.
    /// </summary>
    internal Dictionary<PointType, List<AMonoEntity>> GetpointEntities()
    {
        return pointEntities;
    }

    protected override void LoadingDone(AsyncOperation async)
    {
        base.LoadingDone(async);

        LoadTable();
    }

    protected override void UnLoadingDone(AsyncOperation async)
    {
        base.UnLoadingDone(async);
    }

    public override AsyncOperation Enter()
    {
        LoadScene();
        // Returns the stored operation even when LoadScene returned early because a load was
        // already held, so a repeat Enter yields the earlier operation.
        return loadingAsync;
    }

    public override AsyncOperation Exit()
    {
        UnLoadScene();
        return unLoadingAsync;
    }

    public override void GetSave()
    {
    }

    public override void LoadTable()
    {
        pointEntities = new Dictionary<PointType, List<AMonoEntity>>();
    }

    protected override string GetScenePath()
    {
        Debug.Log(Table.GetScenePath());
        return Table.GetScenePath();
    }
}
