// Stands in for LeanTween: tweens of an object's position, rotation or a value, moved on each frame of the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
    private static LeanTween s_Runner;

    #region Tweens
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, to, () => gameObject.transform.position, v => gameObject.transform.position = v);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, to, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v);
    }

    /// <summary>Moves the object's world y to the value.</summary>
    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.position.y, 0f, 0f),
            v => t.position = new Vector3(t.position.x, v.x, t.position.z));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.x, 0f, 0f),
            v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.y, 0f, 0f),
            v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z));
    }

    /// <summary>Turns the object by up to <paramref name="add"/> degrees about the local axis, from its rotation when the tween starts.</summary>
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        Quaternion start = t.localRotation;
        return Add(gameObject, time, new Vector3(add, 0f, 0f), () => { start = t.localRotation; return Vector3.zero; },
            v => t.localRotation = start * AngleAxis(v.x, axis));
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(from, 0f, 0f), null);
    }

    /// <summary>Fades the object's NGUI widget to the alpha.</summary>
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        // Only an NGUI UIWidget is faded here, and an object without one is left alone, unlike
        // LeanTween, which changes the alpha of the renderer's material colour.
        UIWidget w = gameObject.GetComponent<UIWidget>();
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(w != null ? w.alpha : 1f, 0f, 0f),
            v => { if (w != null) w.alpha = v.x; });
    }

    /// <summary>Turns the object about its z axis to the angle (degrees).</summary>
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localEulerAngles.z, 0f, 0f),
            v => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, v.x));
    }

    /// <summary>Changes the value, passing it to the callback each frame.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    }

    /// <summary>Turns the object about its x axis to the angle (degrees).</summary>
    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localEulerAngles.x, 0f, 0f),
            v => t.localEulerAngles = new Vector3(v.x, t.localEulerAngles.y, t.localEulerAngles.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, to, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);
    }

    /// <summary>Runs the callback once the delay has passed.</summary>
    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    /// <summary>Runs the callback once the delay has passed; cancelled with the object.</summary>
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject, delayTime, Vector3.zero, () => Vector3.zero, null).setOnComplete(callback);
    }

    public static bool isTweening(int uniqueId)
    {
        return s_Tweens.Exists(d => d.uniqueId == uniqueId && !d.m_Cancelled);
    }

    public static void cancel(int uniqueId)
    {
        s_Tweens.RemoveAll(d => d.uniqueId == uniqueId);
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in s_Tweens) if (d.m_Target == gameObject) d.m_Cancelled = true;
        s_Tweens.RemoveAll(d => d.m_Cancelled);
    }
    #endregion

    #region Frame
    private static LTDescr Add(GameObject target, float time, Vector3 to, Func<Vector3> from, Action<Vector3> apply)
    {
        if (s_Runner == null)
        {
            s_Tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr(target, time, to, from, apply);
        s_Tweens.Add(d);
        return d;
    }

    private void Update()
    {
        foreach (LTDescr d in s_Tweens.ToArray())
            if (d.m_Cancelled || (d.m_HasTarget && d.m_Target == null) || d.Step(Time.deltaTime)) s_Tweens.Remove(d);
    }

    private void OnDestroy()
    {
        if (s_Runner != this) return;
        s_Tweens.Clear();
        s_Runner = null;
    }

    private static Quaternion AngleAxis(float degrees, Vector3 axis)
    {
        float half = degrees * (float)Math.PI / 360f, s = (float)Math.Sin(half);
        Vector3 n = axis.normalized;
        return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }
    #endregion
}
