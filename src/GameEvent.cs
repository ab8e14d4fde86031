/*
 * Holds an event key and two arbitrary parameters set at construction; the getters are explicit
 * IEvent implementations, so callers reach them only through IEvent.
 */
using System;

public class GameEvent : IEvent
{
    private uint key;
    private Object param1;
    private Object param2;

    public GameEvent(uint k, System.Object p1, System.Object p2)
    {
        key = k;
        param1 = p1;
        param2 = p2;
    }

    uint IEvent.GetKey()
    {
        return key;
    }

    System.Object IEvent.GetParam1()
    {
        return param1;
    }

    System.Object IEvent.GetParam2()
    {
        return param2;
    }
}
