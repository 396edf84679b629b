/*
 * Lazily created singleton that hands out a new BeastActorData on every CreatBeastData call, with
 * nothing cached.
 */
using UnityEngine;

internal class ActorDataManager
{

    private static ActorDataManager instance;

    internal static ActorDataManager Instance()
    {
        if (instance == null)
        {
            instance = new ActorDataManager();
        }
        return instance;
    }


    internal BeastActorData CreatBeastData()
    {
        return new BeastActorData();
    }
}
