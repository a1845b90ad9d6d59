// Stands in for UnityEngine.MonoBehaviour: scripts whose magic methods, coroutines and invokes the engine runs.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        #region Coroutines
        /// <summary>Runs the routine to its first yield now; the rest runs in later frames.
        /// Refused (null) while the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }

        /// <summary>Starts the named method (private or public) as a coroutine; StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return StartRoutine(EngineLoop.CallForResult(this, methodName, value) as IEnumerator, methodName);
        }

        private Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no routine."); return null; }
            if (m_Destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = this, m_Routine = routine, m_MethodName = methodName };
            EngineLoop.s_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(c => c.m_Owner == this && c.m_MethodName == methodName); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(c => c == routine); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(c => c.m_Owner == this); }
        #endregion

        #region Invoke
        /// <summary>Calls the named method after <paramref name="time"/> seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.Invocation { m_Owner = this, m_MethodName = methodName, m_Due = Time.time + time, m_Rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { EngineLoop.s_Invokes.RemoveAll(i => i.m_Owner == this && i.m_MethodName == methodName); }

        public bool IsInvoking(string methodName) { return EngineLoop.s_Invokes.Any(i => i.m_Owner == this && i.m_MethodName == methodName); }
        #endregion
    }
}
