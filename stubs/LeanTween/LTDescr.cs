// Stands in for LeanTween's LTDescr: one tween's settings (delay, ease, repeats, callbacks) and its progress.
using System;
using UnityEngine;

public class LTDescr
{
    private static readonly AnimationCurve s_Punch = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.112586f, 0.9976035f), new Keyframe(0.3120486f, -0.1720615f), new Keyframe(0.4316337f, 0.07030682f), new Keyframe(0.5524869f, -0.03141804f), new Keyframe(0.6549395f, 0.003909959f), new Keyframe(0.770987f, -0.009817753f), new Keyframe(0.8838775f, 0.001939224f), new Keyframe(1f, 0f));
    private static readonly AnimationCurve s_Shake = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f), new Keyframe(0.75f, -1f), new Keyframe(1f, 0f));

    private static int s_NextId;

    internal readonly GameObject m_Target;
    internal readonly bool m_HasTarget;
    internal bool m_Cancelled;
    private readonly float m_Time;
    private readonly Func<Vector3> m_From;
    private readonly Action<Vector3> m_Apply;
    private Vector3 m_Start, m_To;
    private float m_Delay, m_Passed;
    private bool m_Started, m_DestroyOnComplete, m_PingPong;
    private int m_LoopCount;
    private LeanTweenType m_Ease = LeanTweenType.linear;
    private AnimationCurve m_Curve;
    private Action m_OnComplete;
    private Action<float> m_OnUpdate;

    internal LTDescr(GameObject target, float time, Vector3 to, Func<Vector3> from, Action<Vector3> apply)
    {
        m_Target = target;
        m_HasTarget = !ReferenceEquals(target, null);
        m_Time = time;
        m_To = to;
        m_From = from;
        m_Apply = apply;
        // Ids here are a plain running count from 1, unlike LeanTween, which packs a slot index
        // and a counter into uniqueId.
        uniqueId = ++s_NextId;
    }

    /// <summary>The tween's id, for LeanTween.cancel and isTweening.</summary>
    public int uniqueId { get; private set; }

    #region Settings
    public LTDescr setDelay(float delay) { m_Delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { m_Ease = easeType; m_Curve = null; return this; }
    public LTDescr setEase(AnimationCurve easeCurve) { m_Curve = easeCurve; return this; }
    public LTDescr setOnComplete(Action onComplete) { m_OnComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { m_OnUpdate = onUpdate; return this; }
    public LTDescr setTo(Vector3 to) { m_To = to; return this; }
    /// <summary>Destroys the tweened object once the tween has finished.</summary>
    public LTDescr setDestroyOnComplete(bool doesDestroy) { m_DestroyOnComplete = doesDestroy; return this; }
    /// <summary>Each loop starts again from the start value; with no repeat count it loops forever.</summary>
    public LTDescr setLoopClamp() { if (m_LoopCount == 0) m_LoopCount = -1; return this; }
    /// <summary>Plays the tween this many times in all; -1 repeats forever.</summary>
    public LTDescr setRepeat(int repeat) { m_LoopCount = repeat; return this; }
    /// <summary>Goes to the end value and back, for ever unless a repeat count is set.</summary>
    public LTDescr setLoopPingPong() { m_PingPong = true; if (m_LoopCount == 0) m_LoopCount = -1; return this; }
    /// <summary>Shoots past the end value and shakes back to the start.</summary>
    public LTDescr setEasePunch() { m_Curve = s_Punch; return this; }
    #endregion

    #region Frame
    /// <summary>Moves the tween by one frame; true once it has finished (its onComplete has run).</summary>
    internal bool Step(float deltaTime)
    {
        if (m_Delay > 0f)
        {
            m_Delay -= deltaTime;
            return false;
        }
        if (!m_Started)
        {
            m_Started = true;
            m_Start = m_From();
        }
        m_Passed += deltaTime;
        float ratio = m_Time > 0f ? Mathf.Clamp01(m_Passed / m_Time) : 1f;
        Vector3 val = m_Start + (m_To - m_Start) * Ease(ratio);
        m_Apply?.Invoke(val);
        m_OnUpdate?.Invoke(val.x);
        if (ratio < 1f) return false;
        if (m_LoopCount < 0 || --m_LoopCount > 0)
        {
            m_Passed = 0f;
            if (m_PingPong)
            {
                Vector3 end = m_To;
                m_To = m_Start;
                m_Start = end;
            }
            return false;
        }
        m_OnComplete?.Invoke();
        if (m_DestroyOnComplete) UnityEngine.Object.Destroy(m_Target);
        return true;
    }

    private float Ease(float t)
    {
        if (m_Curve != null) return m_Curve.Evaluate(t);
        switch (m_Ease)
        {
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (float)Math.Pow(1f - t, 4);
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeShake: return s_Shake.Evaluate(t);
            case LeanTweenType.easeSpring:
                return ((float)Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            default: return t;
        }
    }
    #endregion
}
