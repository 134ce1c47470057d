// Stand-in for UnityEngine.GameObject (engine not rebuilt: a list of components under a Transform, active flags, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Prefab;
        internal bool m_Active = true;
        Transform m_Transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = (Transform)Engine.Attach(this, typeof(Transform));
            Engine.Objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is stored here. Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here. Unity logs an error and keeps the layer unchanged when the value
        /// is outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab
        {
            get { for (Transform t = m_Transform; t != null; t = t.parent) if (t.gameObject.m_Prefab) return true; return false; }
        }
        // In the scene and active: found by Find/FindObjectOfType, and (unless the host is loading) its scripts run.
        internal bool InScene => !m_Destroyed && activeInHierarchy && !IsPrefab;
        internal bool IsLive => InScene && !Engine.Loading;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Sync(this);
        }

        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => m_Components.FindAll(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_Transform.ChildList)
                if ((c = child.gameObject.GetComponentInChildren(type)) != null) return c;
            return null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (Transform child in m_Transform.ChildList) child.gameObject.CollectInChildren(type, includeInactive, list);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false, options);

        // "A/B/C": an active object named C whose parent is B under A (a leading "/" asks for A to be a root); a plain name anywhere.
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.InScene) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }
    }
}
