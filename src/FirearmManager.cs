/*
 * Holds the single lazily created ObjectEntityManager for Firearm entities and ticks each firearm
 * in use on every Update call.
 */
using System.Collections.Generic;

internal class FirearmManager
{
    private static FirearmManager instance;
    private ObjectEntityManager objectManager;

    public FirearmManager()
    {
    }

    public static FirearmManager Instance()
    {
        if (instance == null)
        {
            instance = new FirearmManager();
        }
        return instance;
    }

    internal ObjectEntityManager ObjectEntityManager
    {
        get
        {
            if (objectManager == null)
            {
                objectManager = new ObjectEntityManager(typeof(Firearm));
            }
            return objectManager;
        }
    }

    public void Update(float deltatime)
    {
        // Iterates a copy of the in-use list, so firearms created or removed during an update do
        // not change the loop.
        var entities = new List<AObjectEntity>(ObjectEntityManager.GetInUseList());
        foreach (var entity in entities)
        {
            ((Firearm)entity).Update(deltatime);
        }
    }
}
