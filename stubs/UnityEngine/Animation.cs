// Stand-in for UnityEngine.Animator (engine not rebuilt: clips are blank art; it keeps its parameters, and the host may add clip events).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        HashSet<string> m_Triggers = new HashSet<string>();
        List<(string trigger, float seconds, string method)> m_ClipEvents = new List<(string, float, string)>();
        List<(float left, string method)> m_Pending = new List<(float, string)>();

        public AnimatorUpdateMode updateMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            foreach (var e in m_ClipEvents)
                if (e.trigger == name) m_Pending.Add((e.seconds, e.method));
        }
        public void ResetTrigger(string name) => m_Triggers.Remove(name);
        public void SetInteger(string name, int value) => m_Ints[name] = value;

        // Host side: after SetTrigger(trigger), once that many seconds have passed, SendMessage(method) to this object, as the clip would.
        public void AddClipEvent(string trigger, float seconds, string method) => m_ClipEvents.Add((trigger, seconds, method));

        internal override void EngineTick()
        {
            if (m_Pending.Count == 0) return;
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            var due = new List<string>();
            for (int i = 0; i < m_Pending.Count; i++)
            {
                float left = m_Pending[i].left - dt;
                if (left <= 1e-6f) { due.Add(m_Pending[i].method); m_Pending.RemoveAt(i--); }
                else m_Pending[i] = (left, m_Pending[i].method);
            }
            foreach (string m in due) gameObject.SendMessage(m, SendMessageOptions.DontRequireReceiver);
        }
    }
}
