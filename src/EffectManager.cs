/*
 * Keeps one effect pool per EffectType, built lazily from the prefab array set in the inspector.
 * Awake keeps the first instance and carries it across scene loads, and Instance() returns null
 * until that happens. Creat takes an effect from the matching pool and places it. CleatEffect
 * clears the particles of every effect still in use but does not return them to their pools.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{

    private static EffectManager instance;

    [SerializeField]
    private AMonoEntity[] effectGameObjects;

    private Dictionary<EffectType, MonoEntityManager> manager;

    public static EffectManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    internal Dictionary<EffectType, MonoEntityManager> Manager
    {
        get
        {
            if (manager == null)
            {
                manager = new Dictionary<EffectType, MonoEntityManager>();
                // Each prefab needs a distinct EffectType, because Add throws on a duplicate. An
                // entry that is not EffectGameObjectAllTime is cast to EffectGameObjectOnce, which
                // throws if it is neither.
                foreach (var item in effectGameObjects)
                {
                    if (item is EffectGameObjectAllTime)
                    {
                        EffectGameObjectAllTime effect = (EffectGameObjectAllTime)item;
                        MonoEntityManager pool = new MonoEntityManager(effect);
                        // Parenting each pool's TrashCan under this object keeps it alive with the
                        // manager across scene loads.
                        pool.TrashCan.parent = transform;
                        manager.Add(effect.EffectType, pool);
                    }
                    else
                    {
                        EffectGameObjectOnce effect = (EffectGameObjectOnce)item;
                        MonoEntityManager pool = new MonoEntityManager(effect);
                        pool.TrashCan.parent = transform;
                        manager.Add(effect.EffectType, pool);
                    }
                }
            }
            return manager;
        }
    }

    internal AMonoEntity Creat(EffectType effect, Vector3 position, Vector3 rotation)
    {
        // An EffectType that has no registered prefab throws KeyNotFoundException here.
        AMonoEntity effectGameObject = Manager[effect].Creat(position, rotation);
        effectGameObject.transform.position = position;
        return effectGameObject;
    }

    internal void CleatEffect()
    {
        foreach (var item in Manager.Values)
        {
            // Looping over a copy lets the pool's in-use list change during the Clear calls
            // without breaking the enumeration.
            List<AMonoEntity> IUEntities = new List<AMonoEntity>(item.GetInUseList());
            foreach (var entity in IUEntities)
            {
                if (entity is EffectGameObjectOnce)
                {
                    ((EffectGameObjectOnce)entity).Clear();
                }
                if (entity is EffectGameObjectAllTime)
                {
                    ((EffectGameObjectAllTime)entity).Clear();
                }
            }
        }
    }

}
