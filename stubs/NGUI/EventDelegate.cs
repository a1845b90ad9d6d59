// Stands in for NGUI's EventDelegate: a callback kept in a widget's event list, run when the event fires;
// either a delegate or a method of a target called by name with the values of its parameters.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>One argument of a method called by name.</summary>
    public class Parameter
    {
        public object value;
    }

    private readonly Callback m_Callback;
    private readonly MonoBehaviour m_Target;
    private readonly string m_MethodName;

    /// <summary>The arguments of the method called by name, one per parameter it takes.</summary>
    public Parameter[] parameters;

    public EventDelegate(Callback call) { m_Callback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_Target = target;
        m_MethodName = methodName;
        MethodInfo method = Method;
        parameters = new Parameter[method != null ? method.GetParameters().Length : 0];
    }

    private MethodInfo Method
    {
        get { return m_Target == null ? null : m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }
    }

    public void Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return;
        }
        MethodInfo method = Method;
        if (method == null) return;
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++) args[i] = parameters[i]?.value;
        method.Invoke(m_Target, args);
    }

    /// <summary>Delegates are equal when they call the same callback, or the same method of the same target.</summary>
    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null) return false;
        if (m_Callback != null || other.m_Callback != null) return m_Callback == other.m_Callback;
        return ReferenceEquals(m_Target, other.m_Target) && m_MethodName == other.m_MethodName;
    }

    public override int GetHashCode() { return m_Callback != null ? m_Callback.GetHashCode() : (m_MethodName ?? "").GetHashCode(); }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, new EventDelegate(callback));
    }

    /// <summary>Adds the delegate unless the list already holds an equal one.</summary>
    public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return null;
        EventDelegate found = list.Find(d => d.Equals(del));
        if (found != null) return found;
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}
