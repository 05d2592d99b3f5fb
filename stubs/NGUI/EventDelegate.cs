// Stand-in for NGUI's EventDelegate and NGUITools: callbacks kept in lists, and the helpers the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

// A callback held in a list (button clicks, toggle changes, tween ends).
public class EventDelegate
{
    public delegate void Callback();

    // Dropped from its list after it has run once through Execute(list).
    public bool oneShot;

    readonly Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    // There is a callback, and the object it belongs to, if an engine object, still exists.
    public bool isValid
    {
        get
        {
            if (m_callback == null)
            {
                return false;
            }
            UnityEngine.Object owner = m_callback.Target as UnityEngine.Object;
            return ReferenceEquals(owner, null) || owner;
        }
    }

    // Runs the callback; returns whether there was one to run.
    public bool Execute()
    {
        if (!isValid)
        {
            return false;
        }
        m_callback();
        return true;
    }

    // Equal when they wrap the same method on the same target (what Add uses to skip duplicates).
    public override bool Equals(object obj)
    {
        if (obj is Callback)
        {
            return Equals(m_callback, obj);
        }
        EventDelegate other = obj as EventDelegate;
        return other != null && Equals(m_callback, other.m_callback);
    }

    public override int GetHashCode()
    {
        return m_callback == null ? 0 : m_callback.GetHashCode();
    }

    // Runs the delegates of the list in order, then drops the one-shot ones that ran. A callback
    // may change the list: one it removed does not run, one it added waits for the next time.
    // An exception is logged and the next delegate still runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null || !list.Exists(d => ReferenceEquals(d, del)))
            {
                continue;
            }
            try
            {
                del.Execute();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            if (del.oneShot)
            {
                list.RemoveAll(d => ReferenceEquals(d, del));
            }
        }
    }

    // Adds a delegate for the callback unless an equal one is already there; returns the one in the list.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, new EventDelegate(callback));
    }

    public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null || del == null)
        {
            return null;
        }
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(del))
            {
                return d;
            }
        }
        list.Add(del);
        return del;
    }

    // Empties the list, then adds the delegate.
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        if (del != null)
        {
            list.Add(del);
        }
    }
}

public static class NGUITools
{
    // Instantiates the prefab under the parent, placed at the parent's origin with no rotation and
    // unit scale, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = parent != null
            ? UnityEngine.Object.Instantiate(prefab, parent.transform)
            : UnityEngine.Object.Instantiate(prefab);
        Transform t = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        if (parent != null)
        {
            go.layer = parent.layer;
        }
        return go;
    }

    // The first T on the object itself or on one of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans == null ? null : FindInParents<T>(trans.gameObject);
    }
}
