// Stands in for NGUI's UIProgressBar: a 0..1 value shown by its foreground sprite's fill, whose change runs the onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public UIWidget foregroundWidget;

    /// <summary>The knob moved along the bar, if any.</summary>
    public Transform thumb;

    private float m_Value = 1f;

    public float value
    {
        get { return m_Value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (m_Value == v) return;
            m_Value = v;
            ForceUpdate();
            UIProgressBar prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    /// <summary>Shows the value on the foreground sprite now.</summary>
    public void ForceUpdate()
    {
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null) sprite.fillAmount = m_Value;
    }
}
