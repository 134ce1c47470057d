// Replacement of NGUI's UIButton, EventDelegate, UIButtonMessage, UIPlaySound and UIButtonScale. A click is NGUI's OnClick message.
using System.Collections.Generic;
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

    // Calls the parameterless method by name (private and inherited ones too), as the engine calls script messages.
    public void Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        Engine.CallMethod(mTarget, mMethodName, null, false, out _);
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
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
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
