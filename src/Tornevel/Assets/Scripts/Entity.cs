/*
 * Routes named signals between game objects. A signal sent to a GameObject goes to its Entity if
 * it has one, and otherwise straight to a Msg_-prefixed method through SendMessage. An Entity with
 * parentObject set forwards everything to that object instead. Otherwise it finds the first entry
 * in signals with the same name and calls its inspector-set listeners by reflection. Only when no
 * entry matches does it fall back to SendMessage on its own object.
 */
using UnityEngine;

using System;
using System.Reflection;
using UnityEngine.Events;

[Serializable]
public struct Signal
{
    public string name;
    public UnityEvent method;
}

public class Entity : MonoBehaviour
{
    public GameObject parentObject;
    public Signal[] signals;


    public void Signal(string name)
    {
        if (parentObject != null)
        {
            parentObject.Signal(name);
            return;
        }

        foreach (var signal in signals)
        {
            if (signal.name == name)
            {
                var method = signal.method;
                // Only persistent listeners are read. Each one is called through a public
                // parameterless method of that name, so an argument configured for it in the
                // inspector is not passed.
                for (int i = 0; i < method.GetPersistentEventCount(); i++)
                {
                    var target = method.GetPersistentTarget(i);
                    var methodName = method.GetPersistentMethodName(i);

                    var mi = target.GetType().GetMethod(methodName, new Type[] { });
                    if (mi != null)
                    {
                        mi.Invoke(target, null);
                    }
                }

                // A matching entry ends the search even if none of its listeners resolved to a
                // method, so the SendMessage fallback is skipped.
                return;
            }
        }

        // DontRequireReceiver keeps a signal that no script handles from logging an error.
        gameObject.SendMessage("Msg_" + name, SendMessageOptions.DontRequireReceiver);
    }

    public void Signal<T>(string name, T args)
    {
        if (parentObject != null)
        {
            parentObject.Signal<T>(name, args);
            return;
        }

        foreach (var signal in signals)
        {
            if (signal.name == name)
            {
                var method = signal.method;
                for (int i = 0; i < method.GetPersistentEventCount(); i++)
                {
                    var target = method.GetPersistentTarget(i);
                    var methodName = method.GetPersistentMethodName(i);

                    // A method taking one T argument is tried first. Failing that, a parameterless
                    // method of the same name is called without the argument.
                    var mi = target.GetType().GetMethod(methodName, new Type[] { typeof(T) });
                    if (mi != null)
                    {
                        mi.Invoke(target, new object[] { args });
                    }
                    else
                    {
                        mi = target.GetType().GetMethod(methodName, new Type[] { });
                        if (mi != null)
                        {
                            mi.Invoke(target, null);
                        }
                    }
                }

                return;
            }
        }

        gameObject.SendMessage("Msg_" + name, args, SendMessageOptions.DontRequireReceiver);
    }

    public bool HasSignal(string name)
    {
        foreach (var signal in signals)
        {
            if (signal.name == name)
            {
                return true;
            }
        }

        return false;
    }
}

public static class EntityExtentions
{
    /// <summary>
    /// Without an Entity, every script on the object that defines the Msg_ method receives the
    /// message.
    /// </summary>
    public static void Signal(this GameObject gobj, string name)
    {
        var e = gobj.GetComponent<Entity>();
        if (e != null)
        {
            e.Signal(name);
        }
        else
        {
            gobj.SendMessage("Msg_" + name, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void Signal<T>(this GameObject gobj, string name, T args)
    {
        var e = gobj.GetComponent<Entity>();
        if (e != null)
        {
            e.Signal<T>(name, args);
        }
        else
        {
            gobj.SendMessage("Msg_" + name, args, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static bool HasSignal(this GameObject gobj, string name)
    {
        var e = gobj.GetComponent<Entity>();

        // Objects without an Entity report false, even if a Msg_ method would still receive the
        // signal.
        return e != null && e.HasSignal(name);
    }
}
