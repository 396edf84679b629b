/*
 * Spawns avatar objects by avatar table id. It keeps one MonoEntityManager per table row, all
 * under a single GameObject that DontDestroyOnLoad keeps across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarManager
{
    private GameObject gobj;
    private static AvatarManager instance;
    private Dictionary<int, MonoEntityManager> manager;

    private AvatarManager()
    {
        gobj = new GameObject("AvatarManager");
        Object.DontDestroyOnLoad(gobj);
    }

    public static AvatarManager Instance()
    {
        if (instance == null)
        {
            instance = new AvatarManager();
        }
        return instance;
    }

    internal Dictionary<int, MonoEntityManager> GetManager()
    {
        if (manager == null)
        {
            // Built once, on the first call: one manager per id in the avatar table, created from
            // that row's Model, with its TrashCan parented under the persistent object.
            manager = new Dictionary<int, MonoEntityManager>();
            int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Avatar);
            foreach (var id in ids)
            {
                AvatarTable item = (AvatarTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Avatar, id);

                MonoEntityManager m = new MonoEntityManager(item.Model);

                m.TrashCan.parent = gobj.transform;

                manager.Add(id, m);
            }
        }
        return manager;
    }

    internal AAvatar Creat(int id, Vector3 position, Vector3 Rotate)
    {
        // The id must be a key of the avatar table, or the dictionary lookup throws. The spawned
        // avatar is named from the id, three dashes and the row's Name, so id 7 and Name Wolf give
        // 7---Wolf.
        AAvatar avatarObject = (AAvatar)GetManager()[id].Creat(gobj.transform, position, Rotate);
        AvatarTable item = (AvatarTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Avatar, id);
        avatarObject.Setup(item, id);
        avatarObject.transform.name = id + "---" + item.Name;

        return avatarObject;
    }
}
