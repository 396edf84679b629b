/*
 * Event object that carries a single Type in an internal field.
 */
using System;

class EventTemp : IEvent
{
    internal Type type;

    public EventTemp(Type type)
    {
        this.type = type;
    }
}
