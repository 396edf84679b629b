/*
 * Lazily created singleton that owns two pools, one making PlayerActor objects and one making
 * BeastActor objects. CreatPlayer and CreatEnermy each take an object from their pool and cast it
 * to the matching type.
 */
using UnityEngine;

internal class ActorManager
{

    private static ActorManager instance;


    private ObjectEntityManager player;

    private ObjectEntityManager enemy;

    public ActorManager()
    {
        player = new ObjectEntityManager(typeof(PlayerActor));
        enemy = new ObjectEntityManager(typeof(BeastActor));
    }

    public static ActorManager Instance()
    {
        if (instance == null)
        {
            instance = new ActorManager();
        }
        return instance;
    }

    internal PlayerActor CreatPlayer()
    {
        return (PlayerActor)player.Creat();
    }

    internal BeastActor CreatEnermy()
    {
        return (BeastActor)enemy.Creat();
    }


}
