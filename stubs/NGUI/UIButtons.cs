// Stand-in for NGUI's UIButton, EventDelegate, UIButtonMessage, UIPlaySound and UIButtonScale. A click is NGUI's OnClick message.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target { get { return mTarget; } }
    public string methodName { get { return mMethodName; } }

    // Calls the parameterless method by name (private and inherited ones too); false if there is none.
    public bool Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, null);
                return true;
            }
        }
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (current != null || !enabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    // On a click, sends functionName with this button's object as argument to the target (this object when none).
    void OnClick()
    {
        if (!enabled || trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;
        GameObject to = target != null ? target : gameObject;
        to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIPlaySound : MonoBehaviour
{
}

public class UIButtonScale : MonoBehaviour
{
}
