// Stands in for NGUI's UIToggle: a checked state whose change runs the onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool m_Value;

    public bool value
    {
        get { return m_Value; }
        set
        {
            if (m_Value == value) return;
            m_Value = value;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
}
