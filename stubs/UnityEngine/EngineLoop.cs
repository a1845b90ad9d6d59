// Plays the Unity engine's part: the scene's objects, the frame loop with its order of magic-method
// calls, coroutines and invokes, and the end-of-frame destroys. Tests and hosts drive it with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour m_Owner;
            internal string m_MethodName;
            internal float m_Due, m_Rate;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> s_SceneLoads = new List<AsyncOperation>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        /// <summary>Unity's default fixed timestep, and the clock of the fixed steps taken so far.</summary>
        private const float FixedDeltaTime = 0.02f;
        private static float s_FixedTime;

        #region Frame
        /// <summary>One frame: the clock moves by <paramref name="deltaTime"/> real seconds (scaled by
        /// Time.timeScale), then Start for new behaviours, the fixed steps that fell due (FixedUpdate, then
        /// rigidbodies move by their velocity), Update, coroutines and invokes, LateUpdate, OnGUI (one pass,
        /// answering the tap GUI.Press set), end-of-frame coroutines, the destroys that fell due, and a scene switch that is allowed.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Behaviour[] live = Live();
            foreach (Behaviour b in live)
                if (b.m_Live && !b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            // The fixed step is always 0.02 seconds here, unlike Unity, where Time.fixedDeltaTime
            // can change it.
            for (; s_FixedTime + FixedDeltaTime <= Time.time + 1e-4f; s_FixedTime += FixedDeltaTime)
            {
                foreach (Behaviour b in Live()) if (b.m_Started) Call(b, "FixedUpdate");
                // Bodies only move by their velocity here, while Unity's physics also applies
                // gravity, drag and collisions.
                foreach (GameObject go in s_Objects.ToArray())
                    if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body)
                        go.transform.position += body.velocity * FixedDeltaTime;
            }
            foreach (Behaviour b in Live()) if (b.m_Started) Call(b, "Update");
            ResumeCoroutines(false);
            RunInvokes();
            foreach (Behaviour b in Live()) if (b.m_Started) Call(b, "LateUpdate");
            GUI.BeginPass();
            foreach (Behaviour b in Live()) if (b.m_Started) Call(b, "OnGUI");
            GUI.EndPass();
            ResumeCoroutines(true);
            foreach (var pending in s_PendingDestroys.ToArray())
                if (pending.Value <= Time.time)
                {
                    s_PendingDestroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            s_SceneLoads.RemoveAll(load => load.TryActivate());
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy run) and sets the clock back to zero.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 10 && s_Objects.Count > 0; pass++)
                foreach (GameObject go in s_Objects.ToArray())
                    if (go.transform.m_Parent == null) DestroyNow(go);
            foreach (GameObject go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroys.Clear();
            s_SceneLoads.Clear();
            s_FixedTime = 0f;
            Time.Reset();
        }

        private static Behaviour[] Live()
        {
            return s_Objects.ToArray().SelectMany(g => g.m_Components.ToArray()).OfType<Behaviour>()
                .Where(b => b.m_Live && !b.m_Destroyed).ToArray();
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_WaitingOn != null || c.m_EndOfFrame != endOfFrame) continue;
                if (endOfFrame || (c.m_ResumeFrame <= Time.frameCount && c.m_ResumeTime <= Time.time)) c.Advance();
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i) || i.m_Due > Time.time) continue;
                if (i.m_Rate > 0f) i.m_Due += i.m_Rate;
                else s_Invokes.Remove(i);
                if (!Call(i.m_Owner, i.m_MethodName))
                    Debug.LogError("Trying to Invoke method: " + i.m_Owner.GetType().Name + "." + i.m_MethodName + " couldn't be called.");
            }
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines.FindAll(match)) c.m_Done = true;
            s_Coroutines.RemoveAll(match);
        }
        #endregion

        #region Activation
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy) return;
            if (wasActive) Deactivate(go);
            else Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (Behaviour b in go.m_Components.OfType<Behaviour>().ToArray()) Wake(b);
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }

        private static void Deactivate(GameObject go, bool root = true)
        {
            if (!root && !go.m_ActiveSelf) return;
            foreach (Behaviour b in go.m_Components.OfType<Behaviour>().ToArray())
            {
                if (b.m_Live) Disable(b);
                StopCoroutines(c => c.m_Owner == b);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) Deactivate(child.gameObject, false);
        }

        /// <summary>Awake the first time, then OnEnable if enabled.</summary>
        internal static void Wake(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.m_Enabled && !b.m_Live && !b.m_Destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.m_Live = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.m_Live = false;
            Call(b, "OnDisable");
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>OnDisable, then OnDestroy (for awoken behaviours) down the hierarchy; afterwards the
        /// objects compare equal to null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Deactivate(go);
                    DestroyTree(go);
                    go.transform.m_Parent?.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.m_Live) Disable(b);
                if (b.m_Awoken) Call(b, "OnDestroy");
                StopCoroutines(r => r.m_Owner == b);
                s_Invokes.RemoveAll(i => i.m_Owner == b);
            }
            c.m_Destroyed = true;
        }
        #endregion

        #region Magic methods
        /// <summary>Calls the named method (private or public, declared in the class or a base class)
        /// taking no argument; a returned IEnumerator runs as a coroutine. False if there is none.</summary>
        internal static bool Call(Object target, string methodName)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 0);
            if (m == null) return false;
            object result = Run(m, target, null);
            // Any magic method that returns an IEnumerator starts a coroutine here, while Unity
            // allows this only for some, such as Start, and reports an error for Update.
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>SendMessage's call: the method taking the value, or else taking nothing.</summary>
        internal static bool CallWithArg(Object target, string methodName, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 1);
            if (m != null) { Run(m, target, new[] { value }); return true; }
            return Call(target, methodName);
        }

        internal static object CallForResult(Object target, string methodName, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 1);
            if (m != null) return Run(m, target, new[] { value });
            m = FindMethod(target.GetType(), methodName, 0);
            return m == null ? null : Run(m, target, null);
        }

        private static object Run(MethodInfo m, Object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return s_Methods[key] = found;
        }
        #endregion
    }
}
