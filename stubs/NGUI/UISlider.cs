// Stands in for NGUI's UISlider: a 0..1 position whose change runs the onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : UIWidget
{
    public static UISlider current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float m_Value;

    public float value
    {
        get { return m_Value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (m_Value == v) return;
            m_Value = v;
            UISlider prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
}
