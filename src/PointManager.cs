/*
 * Indexes the ScenePointInfo components under this object by point type and id, and tracks which
 * ids of each type are free. Awake sets the static instance and runs SetUp, so Instance() returns
 * null until that object has awoken. InUse and UnUse move an id out of the free list and back in.
 * GetPointGroupIdsFromType hands out a copy of the free ids for a type.
 */
using System.Collections.Generic;
using UnityEngine;

internal class PointManager : MonoBehaviour
{
    private static PointManager instance;
    private Dictionary<PointType, Dictionary<int, ScenePointInfo>> pointsInfo;

    private Dictionary<PointType, List<int>> EmptyPoints = new Dictionary<PointType, List<int>>();

    public PointManager()
    {
    }

    internal static PointManager Instance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
        SetUp();
    }

    internal void SetUp()
    {
        pointsInfo = new Dictionary<PointType, Dictionary<int, ScenePointInfo>>();
        EmptyPoints = new Dictionary<PointType, List<int>>();
        // The true argument includes points on inactive children. Every point starts out free, and
        // a second point with the same type and id makes Dictionary.Add throw.
        var points = GetComponentsInChildren<ScenePointInfo>(true);
        foreach (var item in points)
        {
            item.SetManager(this);
            int id = item.id;

            if (!pointsInfo.ContainsKey(item.Type))
            {
                pointsInfo.Add(item.Type, new Dictionary<int, ScenePointInfo>());
            }
            if (!EmptyPoints.ContainsKey(item.Type))
            {
                EmptyPoints.Add(item.Type, new List<int>());
            }
            pointsInfo[item.Type].Add(id, item);

            EmptyPoints[item.Type].Add(id);

        }
    }

    internal bool IsFree(ScenePointInfo pointGroup)
    {
        // Throws KeyNotFoundException for a type that has no points under this object.
        return EmptyPoints[pointGroup.Type].Contains(pointGroup.id);
    }

    internal void UnUse(ScenePointInfo pointGroup)
    {
        // The IsFree checks make UnUse and InUse idempotent, so an id never appears twice in a
        // free list.
        if (!IsFree(pointGroup))
        {
            EmptyPoints[pointGroup.Type].Add(pointGroup.id);
        }
    }

    internal void InUse(ScenePointInfo pointGroup)
    {
        if (IsFree(pointGroup))
        {
            EmptyPoints[pointGroup.Type].Remove(pointGroup.id);
        }
    }

    private Dictionary<PointType, Dictionary<int, ScenePointInfo>> GetPointInfo()
    {
        return pointsInfo;
    }

    internal ScenePointInfo GetPointGroup(PointType pointType, int id)
    {
        return GetPointInfo()[pointType][id];
    }

    internal List<int> GetPointGroupIdsFromType(PointType pointType)
    {
        return new List<int>(EmptyPoints[pointType]);
    }
}
