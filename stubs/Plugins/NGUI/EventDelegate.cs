// Stand-in for the NGUI plug-in: EventDelegate, the callback lists of buttons, toggles, inputs and
// tweens. A delegate set in a prefab (as in the editor) names a component and one of its methods
// without parameters: "(mTarget=path, mMethodName=Name)" in a layout. Not NGUI's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField]
    private MonoBehaviour mTarget = null;
    [SerializeField]
    private string mMethodName = null;

    private Callback mCallback;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null)
        {
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null));
        }
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// <summary>
    /// Runs every delegate of the list in order. A callback may change the list while it runs:
    /// whatever then stands at the current place runs next.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
            }
            if (i < list.Count && list[i] == del)
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Adds the callback unless the list already holds it; returns its delegate.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}
