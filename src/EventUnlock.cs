/*
 * Event that carries an unlock target Type, a DateTime, and a flag saying whether it is unlocked.
 */
using System;

class EventUnlock : IEvent
{
    public Type UnlockType;
    public DateTime DateTime;
    public bool isUnlock;

    public EventUnlock(Type unlockType, DateTime DateTime, bool isUnlock)
    {
        this.UnlockType = unlockType;
        this.DateTime = DateTime;
        this.isUnlock = isUnlock;
    }
}
