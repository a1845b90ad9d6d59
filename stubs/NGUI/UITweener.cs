// Stands in for NGUI's UITweener: the base of NGUI tweens, moving a 0..1 factor over engine frames, once, looped or back and forth.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;

    private float m_Factor, m_Delay = -1f;
    private float m_Amount = 1f;

    /// <summary>Where the tween stands, 0..1; setting it shows that point.</summary>
    public float tweenFactor
    {
        get { return m_Factor; }
        set { m_Factor = Mathf.Clamp01(value); Sample(m_Factor); }
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        m_Amount = System.Math.Abs(m_Amount) * (forward ? 1f : -1f);
        m_Delay = delay;
        enabled = true;
    }

    /// <summary>Back to the start of the direction it plays in, shown on its next frame.</summary>
    public void ResetToBeginning()
    {
        m_Factor = m_Amount < 0f ? 1f : 0f;
        m_Delay = delay;
        Sample(m_Factor);
    }

    protected virtual void Update()
    {
        if (m_Delay > 0f)
        {
            m_Delay -= Time.deltaTime;
            return;
        }
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        m_Factor += step * m_Amount;
        if (style == Style.Loop && m_Factor > 1f) m_Factor -= 1f;
        else if (style == Style.PingPong && (m_Factor > 1f || m_Factor < 0f))
        {
            m_Factor = m_Factor > 1f ? 2f - m_Factor : -m_Factor;
            m_Amount = -m_Amount;
        }
        if (style == Style.Once && (m_Factor >= 1f || m_Factor <= 0f))
        {
            m_Factor = Mathf.Clamp01(m_Factor);
            Sample(m_Factor);
            enabled = false;
            return;
        }
        Sample(m_Factor);
    }

    /// <summary>Shows the tween at the factor.</summary>
    protected abstract void Sample(float factor);
}
