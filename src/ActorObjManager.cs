/*
 * Builds enemy and player actor objects by combining an actor, actor data and an avatar, and ticks
 * every actor object in use. Callers go through the lazily created Instance(). Both create methods
 * take an ActorObject from ActorObjectManager and attach the three parts, then call BindingAvatar
 * and BindingData. Update steps the in-use objects, and RecoveryAAllActorObject passes every
 * entity to DestroyAllEntity.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorObjManager
{
    private static ActorObjManager instance;
    private ObjectEntityManager actorObjectManager;

    public ActorObjManager()
    {
    }

    public static ActorObjManager Instance()
    {
        if (instance == null)
        {
            instance = new ActorObjManager();
        }
        return instance;
    }

    /// <summary>
    /// Created on first read for the ActorObject type; every create, update and recovery call in
    /// this class goes through this one instance.
    /// </summary>
    internal ObjectEntityManager ActorObjectManager
    {
        get
        {
            if (actorObjectManager == null)
            {
                actorObjectManager = new ObjectEntityManager(typeof(ActorObject));
            }
            return actorObjectManager;
        }
    }

    internal ActorObject CreatEnemy(int id, Vector3 position, Vector3 rotate)
    {
        ActorObject actorObject = null;

        BeastActorData beastActorData = ActorDataManager.Instance().CreatBeastData();

        BeastActor beastActor = ActorManager.Instance().CreatEnermy();

        AAvatar avatar = AvatarManager.Instance().Creat(id, position, rotate);

        // All three Set calls run before BindingAvatar and BindingData, in the same order as in
        // CreatPlayer.
        actorObject = (ActorObject)ActorObjectManager.Creat();
        actorObject.SetActor(beastActor);
        actorObject.SetActorData(beastActorData);
        actorObject.SetAvatar(avatar);
        actorObject.BindingAvatar();
        actorObject.BindingData();

        return actorObject;
    }

    internal ActorObject CreatPlayer(Vector3 position, Vector3 rotate)
    {
        ActorObject actorObject = (ActorObject)ActorObjectManager.Creat();

        // Every player object gets the same shared PlayerActorData instance, while each enemy gets
        // new data from CreatBeastData.
        PlayerActorData playerActorData = PlayerActorData.Instance();

        PlayerActor playerActor = ActorManager.Instance().CreatPlayer();
        AAvatar avatar = AvatarManager.Instance().Creat(101, position, rotate);

        actorObject.SetActor(playerActor);
        actorObject.SetActorData(playerActorData);
        actorObject.SetAvatar(avatar);
        actorObject.BindingAvatar();
        actorObject.BindingData();

        return actorObject;
    }

    public void Update(float deltatime)
    {
        // Loops over a copy of the in-use list, so an update that creates or recycles actor
        // objects does not alter the collection being enumerated.
        var entities = new List<AObjectEntity>(ActorObjectManager.GetInUseList());
        foreach (var entity in entities)
        {
            ((ActorObject)entity).Update(deltatime);
        }
    }

    internal void RecoveryAAllActorObject()
    {
        ActorObjectManager.DestroyAllEntity();
    }
}
