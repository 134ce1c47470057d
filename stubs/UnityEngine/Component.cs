// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour, ScriptableObject and the script attributes (engine not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject s_Creating;
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_OnEnabled, m_Started;

        /// <summary>
        /// Attaches to whatever GameObject this thread is creating, or to none; in Unity, a
        /// component made with new belongs to no GameObject, and Unity warns against it.
        /// </summary>
        public Component() { m_GameObject = s_Creating; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        internal virtual bool IsEnabled => true;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);

        // Unity 4 shortcuts the scripts still use.
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Camera camera => GetComponent<Camera>();

        // Engine components copy their whole state on Instantiate; ticked by the frame loop after Update.
        internal virtual void CopyStateFrom(Component source) => Engine.CopyAllFields(source, this);
        internal virtual void EngineTick() { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.SyncComponent(this); }
        }
        internal override bool IsEnabled => m_Enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Engine.FillSerializedDefaults(o);
            Engine.CallMethod(o, "Awake", null, false, out _);
            Engine.CallMethod(o, "OnEnable", null, false, out _);
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Takes only one type, whereas Unity's RequireComponent also accepts two or three.
        /// </summary>
        public RequireComponent(Type t) { m_Type0 = t; }
    }
}
