// Stand-in for Unity's coroutines (Coroutine, YieldInstruction, WaitForSeconds): run after Update each frame by the host loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> All = new List<Coroutine>();
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        MonoBehaviour m_Owner;
        object m_Wait;
        float m_WaitUntil;
        int m_YieldFrame;
        internal bool Done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            if (routine == null) { co.Done = true; return co; }
            if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            owner.m_Coroutines.Add(co);
            All.Add(co);
            co.m_Stack.Push(routine);
            co.Resume();
            return co;
        }

        internal void Stop()
        {
            Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        // Runs until the next yield that waits (a nested IEnumerator runs inside; its end resumes the parent).
        void Resume()
        {
            while (!Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.ReportException(e); Stop(); return; }
                if (Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) m_WaitUntil = Time.time + w.Seconds;
                return;
            }
        }

        bool Ready()
        {
            if (Time.frameCount <= m_YieldFrame) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return Time.time >= m_WaitUntil;
                case WWW www: return www.DoneWithin(Host.FrameTime); // a frame lasts real time while a download is pending
                case Coroutine co: return co.Done;
                // Any other yielded object, even one Unity gives its own timing (such as
                // WaitForEndOfFrame or WaitForFixedUpdate), resumes here on the next frame's
                // coroutine pass after Update. Unity resumes those at the end of the frame or
                // after the fixed step.
                default: return true;
            }
        }

        internal static void AdvanceAll()
        {
            foreach (Coroutine co in All.ToArray())
            {
                if (co.Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
                if (co.Ready()) co.Resume();
            }
            All.RemoveAll(c => c.Done);
        }
    }
}
