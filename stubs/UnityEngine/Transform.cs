// Stand-in for UnityEngine.Transform (engine not rebuilt: a plain hierarchy of local position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> ChildList = new List<Transform>();
        Transform m_Parent;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => ChildList.Count;
        public Transform GetChild(int index) => ChildList[index];
        public IEnumerator GetEnumerator() => ChildList.ToArray().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == m_Parent) return;
            for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Link(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.Sync(gameObject);
        }

        internal void Link(Transform p)
        {
            m_Parent?.ChildList.Remove(this);
            m_Parent = p;
            p?.ChildList.Add(this);
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        /// <summary>
        /// Read-only here, unlike Unity's eulerAngles, which can also be set; this stub has no
        /// localEulerAngles either.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - localPosition;
            v = Quaternion.Inverse(localRotation) * v;
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // "a/b/c" below this transform, inactive children included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.ChildList) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        internal override void CopyStateFrom(Component source)
        {
            var s = (Transform)source;
            localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale;
        }
    }
}
