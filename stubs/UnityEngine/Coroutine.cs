// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// In Unity this class is a CustomYieldInstruction, polled as an enumerator; here it is a plain
    /// YieldInstruction that Coroutine.Advance matches by type.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, RealTime, Fixed, EndOfFrame, Other, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Wait m_Wait;
        internal float m_Until;
        internal Coroutine m_Other;
        internal AsyncOperation m_Async;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        /// <summary>True when the coroutine may go on in the given phase.</summary>
        internal bool Ready(Wait phase)
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case Wait.Frame: return phase == Wait.Frame;
                case Wait.Time: return phase == Wait.Frame && Time.time >= m_Until;
                case Wait.RealTime: return phase == Wait.Frame && Time.realtimeSinceStartup >= m_Until;
                case Wait.Fixed: return phase == Wait.Fixed;
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.Other: return phase == Wait.Frame && (m_Other == null || m_Other.m_Done);
                case Wait.Async: return phase == Wait.Frame && m_Async.isDone;
            }
            return false;
        }

        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Owner == null || !m_Owner.gameObject.activeInHierarchy) { Stop(); return; }
                var top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) { m_Wait = Wait.Time; m_Until = Time.time + ws.m_Seconds; }
                else if (y is WaitForSecondsRealtime wr) { m_Wait = Wait.RealTime; m_Until = Time.realtimeSinceStartup + wr.m_Seconds; }
                else if (y is WaitForFixedUpdate) m_Wait = Wait.Fixed;
                else if (y is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
                else if (y is Coroutine other) { m_Wait = Wait.Other; m_Other = other; }
                else if (y is AsyncOperation op) { m_Wait = Wait.Async; m_Async = op; }
                else m_Wait = Wait.Frame;
                return;
            }
        }
    }
}
