// Stands in for iTween: a value tween run by a component on the target, reporting to its methods by message each frame.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>The ease curves a tween can follow.</summary>
    public enum EaseType { linear, easeInQuart }

    private Hashtable m_Args;
    private float m_From, m_To, m_Delay, m_Time, m_Passed;
    private bool m_Loop;
    private bool m_Move, m_Local;
    private Vector3 m_StartPos, m_EndPos;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves a number from "from" to "to" over "time" seconds after "delay", sending "onupdate" each
    /// frame and "oncomplete" (with "oncompleteparams") at the end; "looptype" "loop" starts it again.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Args = args;
        tween.m_From = Number(args["from"]);
        tween.m_To = Number(args["to"]);
        tween.m_Delay = Number(args["delay"]);
        tween.m_Time = args.ContainsKey("time") ? Number(args["time"]) : 1f;
        tween.m_Loop = "loop".Equals(args["looptype"]);
    }

    /// <summary>Moves the object to "x"/"y"/"z" (the axes not given stay), in local space with "islocal",
    /// over "time" seconds after "delay", then sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" or the object.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry e in args) lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.m_Args = lower;
        tween.m_Move = true;
        tween.m_Local = true.Equals(lower["islocal"]);
        tween.m_Delay = Number(lower["delay"]);
        tween.m_Time = lower.ContainsKey("time") ? Number(lower["time"]) : 1f;
    }

    /// <summary>Ends every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.m_Components.OfType<iTween>().ToArray()) Destroy(tween);
    }

    private void Update()
    {
        if (m_Delay > 0f)
        {
            m_Delay -= Time.deltaTime;
            return;
        }
        if (m_Move && m_Passed == 0f)
        {
            m_StartPos = m_Local ? transform.localPosition : transform.position;
            m_EndPos = new Vector3(m_Args.ContainsKey("x") ? Number(m_Args["x"]) : m_StartPos.x,
                m_Args.ContainsKey("y") ? Number(m_Args["y"]) : m_StartPos.y, m_Args.ContainsKey("z") ? Number(m_Args["z"]) : m_StartPos.z);
        }
        m_Passed += Time.deltaTime;
        float t = m_Time > 0f ? Mathf.Clamp01(m_Passed / m_Time) : 1f;
        if (m_Move)
        {
            Vector3 p = m_StartPos + (m_EndPos - m_StartPos) * t;
            if (m_Local) transform.localPosition = p;
            else transform.position = p;
        }
        else Send("onupdate", m_From + (m_To - m_From) * t);
        if (t < 1f) return;
        Send("oncomplete", m_Args.ContainsKey("oncompleteparams") ? m_Args["oncompleteparams"] : null);
        if (m_Loop) m_Passed = 0f;
        else Destroy(this);
    }

    private void Send(string key, object value)
    {
        GameObject receiver = m_Args[key + "target"] as GameObject ?? gameObject;
        if (m_Args[key] is string method) receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    private static float Number(object value) { return value == null ? 0f : System.Convert.ToSingle(value); }
}
