/*
 * Keeps, per bullet id, a template loaded from Resources and a MonoEntityManager built from it. It
 * hands out bullets by id and lists the active ones of a given component type. The Templates
 * getter fills both dictionaries together, so GetManager stays empty until Templates has been read
 * once. Until then GetBullet returns null for every id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager
{
    private Dictionary<int, AMonoEntity> templates;
    private static BulletManager instance;
    private Dictionary<int, MonoEntityManager> manager;

    public BulletManager()
    {
    }

    internal Dictionary<int, AMonoEntity> Templates
    {
        get
        {
            if (templates == null)
            {
                templates = new Dictionary<int, AMonoEntity>();
                int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Bullet);
                foreach (var item in ids)
                {

                    BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item);
                    string path = bulletTable.Path();
                    // Loads the component at the path from the bullet table row; the same template
                    // object is stored in Templates and used to build the manager for that id.
                    AMonoEntity template = Resources.Load<AMonoEntity>(path);
                    MonoEntityManager pool = new MonoEntityManager(template);
                    Templates.Add(item, template);
                    GetManager().Add(item, pool);

                }

            }
            return templates;
        }
    }

    public static BulletManager Instance()
    {
        if (instance == null)
        {
            instance = new BulletManager();
        }
        return instance;
    }

    internal Dictionary<int, MonoEntityManager> GetManager()
    {
        if (manager == null)
        {
            manager = new Dictionary<int, MonoEntityManager>();

        }
        return manager;
    }

    internal List<IBullet> GetNowBullet(System.Type type)
    {
        List<IBullet> bullets = new List<IBullet>();
        foreach (var item in Templates)
        {
            // Compares the exact runtime type of each template, so a template whose class derives
            // from type is not matched.
            if (item.Value.GetType() == type)
            {
                var insuse = new List<AMonoEntity>(GetManager()[item.Key].GetInUseList());
                foreach (var inuse in insuse)
                {
                    bullets.Add((IBullet)inuse);
                }
            }
        }
        return bullets;
    }

    internal IBullet GetBullet(int id)
    {
        IBullet bullet = null;
        if (GetManager().ContainsKey(id))
        {
            // The new bullet is created under that manager's own TrashCan transform.
            bullet = (IBullet)GetManager()[id].Creat(GetManager()[id].TrashCan);
        }
        return bullet;
    }

    internal void RecycleAllBullet()
    {
        foreach (var item in GetManager().Values)
        {
            item.DestroyAllEntity();
        }
    }
}
