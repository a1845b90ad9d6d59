// Stands in for Unity's coroutine types: the running routine and the yield instructions it can wait on.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done, m_EndOfFrame;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal Coroutine m_WaitingOn, m_Parent;

        /// <summary>Runs the routine to its next yield and records what it waits for: null (or any
        /// other value) the next frame, WaitForSeconds scaled time, WaitForEndOfFrame the frame's end,
        /// a Coroutine or an IEnumerator (started as one) its end.</summary>
        internal void Advance()
        {
            m_WaitingOn = null;
            m_EndOfFrame = false;
            while (true)
            {
                bool more;
                try { more = m_Routine.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); more = false; }
                if (!more || m_Done)
                {
                    Finish();
                    return;
                }
                object current = m_Routine.Current;
                if (current is IEnumerator nested && !(current is Coroutine))
                    current = m_Owner.StartCoroutine(nested);
                switch (current)
                {
                    case Coroutine child when !child.m_Done:
                        m_WaitingOn = child;
                        child.m_Parent = this;
                        return;
                    case Coroutine _:
                        continue;
                    case WaitForSeconds wait:
                        m_ResumeTime = Time.time + wait.m_Seconds;
                        m_ResumeFrame = Time.frameCount + 1;
                        return;
                    case WaitForEndOfFrame _:
                        m_EndOfFrame = true;
                        return;
                    default:
                        m_ResumeFrame = Time.frameCount + 1;
                        return;
                }
            }
        }

        private void Finish()
        {
            m_Done = true;
            EngineLoop.s_Coroutines.Remove(this);
            if (m_Parent != null && !m_Parent.m_Done && m_Parent.m_WaitingOn == this) m_Parent.Advance();
        }
    }
}
