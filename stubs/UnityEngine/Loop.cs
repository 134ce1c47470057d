// Stand-in for Unity's player loop (engine not rebuilt): lifecycle messages, SendMessage, Destroy, Instantiate and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static bool Loading;
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static double s_FixedAccumulator;
        // Messages from native plug-ins (UnitySendMessage): sent to the named object at the start of the next frame.
        static readonly List<(string obj, string method)> s_PluginMessages = new List<(string, string)>();

        /// <summary>
        /// The stub keeps only the object and method names. Unity's native UnitySendMessage also
        /// takes a string message, which it passes to the method as its argument.
        /// </summary>
        internal static void UnitySendMessage(string objectName, string methodName) => s_PluginMessages.Add((objectName, methodName));

        // ---- components and lifecycle ----

        internal static Component Attach(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: " + type + " is not a component type");
            Component.s_Creating = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { Component.s_Creating = null; }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Components.Add(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            // Only the first type named by each RequireComponent is honoured here. Unity's
            // attribute can name up to three types and adds each missing one.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
            Component c = Attach(go, type);
            if (c is MonoBehaviour) FillSerializedDefaults(c);
            SyncComponent(c);
            return c;
        }

        // Bring every component under go in line with its state: Awake once when live, OnEnable/OnDisable on changes.
        internal static void Sync(GameObject go)
        {
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray()) SyncComponent(c);
        }

        // go, then its children depth first.
        internal static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.ChildList) Collect(t.gameObject, list);
        }

        internal static void SyncComponent(Component c)
        {
            if (c.m_Destroyed || c.m_GameObject == null || c.m_GameObject.m_Destroyed) return;
            GameObject go = c.m_GameObject;
            if (!go.activeInHierarchy && c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (Loading) return;
            if (go.IsLive && !c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            bool want = c.m_Awoken && !c.m_Destroyed && go.IsLive && c.IsEnabled;
            if (want && !c.m_OnEnabled) { c.m_OnEnabled = true; Call(c, "OnEnable"); }
            else if (!want && c.m_OnEnabled) { c.m_OnEnabled = false; Call(c, "OnDisable"); }
        }

        // ---- message methods ----

        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The methods of that name on the most derived script type that declares one (private and base ones included).
        static MethodInfo[] FindMethods(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                var ms = Array.FindAll(t.GetMethods(Declared), m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                if (ms.Length > 0) { found = ms; break; }
            }
            if (!typeof(MonoBehaviour).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type)) found = Array.Empty<MethodInfo>();
            s_Methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component c, string name) => CallMethod(c, name, null, false, out _);

        internal static object CallMethod(object target, string name, object value, bool hasArg, out bool found)
        {
            MethodInfo[] ms = FindMethods(target.GetType(), name);
            found = ms.Length > 0;
            if (!found) return null;
            MethodInfo m = null;
            foreach (MethodInfo x in ms)
            {
                ParameterInfo[] ps = x.GetParameters();
                if (ps.Length == 0 && m == null) m = x;
                if (ps.Length == 1 && hasArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { m = x; break; }
            }
            if (m == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": wrong number or type of parameters");
                return null;
            }
            object result;
            try { result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Host.ReportException(e.InnerException ?? e); return null; }
            if (result is IEnumerator routine && target is MonoBehaviour mb) return mb.StartCoroutine(routine);
            return result;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                CallMethod(c, name, value, hasArg, out bool found);
                any |= found;
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Objects.RemoveAll(o => o.m_Destroyed);
            Components.RemoveAll(c => c.m_Destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c.m_OnEnabled && !c.m_Destroyed) { c.m_OnEnabled = false; Call(c, "OnDisable"); }
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c.m_Awoken && !c.m_Destroyed) { c.m_Awoken = false; Call(c, "OnDestroy"); }
                go.transform.parent?.ChildList.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) Kill(c);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c.m_OnEnabled) { c.m_OnEnabled = false; Call(c, "OnDisable"); }
                if (c.m_Awoken) Call(c, "OnDestroy");
                Kill(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            c.m_Destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object o = original.CloneObject();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = CloneTree(src, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var (s, d) in pairs)
            {
                if (d is MonoBehaviour mb) { mb.m_Enabled = ((MonoBehaviour)s).m_Enabled; CopySerialized(s, d, map, 0); }
                else d.CopyStateFrom(s);
            }
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            Sync(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.m_Active = src.activeSelf;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component d = c is Transform ? go.transform : Attach(go, c.GetType());
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.ChildList)
                CloneTree(child.gameObject, map, pairs).transform.Link(go.transform);
            return go;
        }

        // Unity's serializer: public or [SerializeField] instance fields, not [NonSerialized], of serializable types.
        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array whose elements are themselves arrays or lists passes this check
            // recursively. Unity's serializer does not serialize such nested collections and
            // leaves them out.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            // A List of arrays or Lists is also accepted here through the recursion. Unity skips
            // such fields when serializing.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return IsSerializableClass(t);
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
            && !t.IsPrimitive && t != typeof(string) && !t.IsEnum && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.");

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopySerialized(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (type.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Type et = type.GetElementType();
                Array n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return n;
            }
            if (v is IList list && type.IsGenericType)
            {
                Type et = type.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(type);
                foreach (object e in list) n.Add(CopyValue(e, et, map, depth + 1));
                return n;
            }
            if (depth > 7) return null;
            object copy = NewInstance(type);
            CopySerialized(v, copy, map, depth + 1);
            return copy;
        }

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        // As Unity's serializer leaves a fresh script: null lists, arrays and [Serializable] class fields become empty ones.
        internal static void FillSerializedDefaults(object o, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v != null)
                {
                    if (IsSerializableClass(t) && !typeof(Object).IsAssignableFrom(t)) FillSerializedDefaults(v, depth + 1);
                    continue;
                }
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerializableClass(t) && !typeof(Object).IsAssignableFrom(t))
                {
                    object n = NewInstance(t);
                    FillSerializedDefaults(n, depth + 1);
                    f.SetValue(o, n);
                }
            }
        }

        // Engine components: every field below Component, as it is; a List, HashSet or Dictionary is copied (not shared).
        internal static void CopyAllFields(object src, object dst)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsInitOnly) f.SetValue(dst, CopyCollection(f.GetValue(src), f.FieldType));
        }

        static object CopyCollection(object v, Type type)
        {
            if (v == null || !type.IsGenericType) return v;
            Type g = type.GetGenericTypeDefinition();
            return g == typeof(List<>) || g == typeof(HashSet<>) || g == typeof(Dictionary<,>) ? Activator.CreateInstance(type, v) : v;
        }

        // ---- the frame ----

        internal static void Step()
        {
            Time.BeginFrame(Host.FrameTime);
            Input.BeginFrame();
            var messages = s_PluginMessages.ToArray();
            s_PluginMessages.Clear();
            foreach (var (obj, method) in messages) GameObject.Find(obj)?.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            ForEachBehaviour(null);
            s_FixedAccumulator += Time.deltaTime;
            float fdt = Time.fixedDeltaTime;
            while (Time.timeScale > 0f && fdt > 0f && s_FixedAccumulator >= fdt - 1e-6)
            {
                s_FixedAccumulator -= fdt;
                Time.s_InFixedStep = true;
                try
                {
                    ForEachBehaviour("FixedUpdate");
                    Physics2D.Step(fdt);
                }
                finally { Time.s_InFixedStep = false; }
            }
            ForEachBehaviour("Update");
            Coroutine.AdvanceAll();
            foreach (Component c in Components.ToArray())
                if (c.m_OnEnabled && !c.m_Destroyed) c.EngineTick();
            ForEachBehaviour("LateUpdate");
            ProcessDestroys();
            Input.EndFrame();
        }

        // Calls Start where it is due, then the named phase (null: Starts only) on every enabled script of a live object.
        static void ForEachBehaviour(string phase)
        {
            foreach (Component c in Components.ToArray())
            {
                if (!(c is MonoBehaviour) || !c.m_OnEnabled || c.m_Destroyed || !c.m_GameObject.IsLive) continue;
                if (!c.m_Started)
                {
                    c.m_Started = true;
                    Call(c, "Start");
                    if (!c.m_OnEnabled || c.m_Destroyed || !c.m_GameObject.IsLive) continue;
                }
                if (phase != null) Call(c, phase);
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            Objects.Clear();
            Components.Clear();
            s_PendingDestroy.Clear();
            s_PluginMessages.Clear();
            Coroutine.All.Clear();
            s_FixedAccumulator = 0;
            Loading = false;
        }

        internal static void EndLoad()
        {
            Loading = false;
            foreach (GameObject go in Objects.ToArray())
                foreach (Component c in go.m_Components.ToArray()) SyncComponent(c);
        }
    }
}
