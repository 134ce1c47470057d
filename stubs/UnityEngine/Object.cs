// Stand-in for UnityEngine.Object (engine not rebuilt: identity, fake-null after Destroy, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Instance IDs here are positive and count up from 1 in creation order, clones included; in
    /// Unity, objects created at run time get negative IDs.
    /// </summary>
    public class Object
    {
        static int s_NextId;
        internal int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => m_Id;

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.m_Destroyed, bn = (object)b == null || b.m_Destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => (object)o != null && !o.m_Destroyed;
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && m_Destroyed;
        public override int GetHashCode() => m_Id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (Component c in Engine.Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed && c.gameObject.InScene) list.Add(c);
            return list.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);

        // Engine objects are made by Instantiate; the clone gets a fresh identity.
        internal Object CloneObject()
        {
            var o = (Object)MemberwiseClone();
            o.m_Id = ++s_NextId;
            return o;
        }
    }
}
