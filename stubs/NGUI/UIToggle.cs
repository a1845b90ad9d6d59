// Stands in for NGUI's UIToggle: a checked state whose change runs the onChange list, flipped by a click; of a group only one is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    private static readonly List<UIToggle> s_List = new List<UIToggle>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>Toggles sharing a group number above 0 switch each other off.</summary>
    public int group;

    /// <summary>The state it starts in (the prefab's), taken when it wakes unless set before; no onChange runs for it.</summary>
    public bool startsActive;

    private bool m_Value;
    private bool m_IsSet;

    public bool value
    {
        get { return m_Value; }
        set
        {
            m_IsSet = true;
            if (m_Value == value) return;
            m_Value = value;
            if (value && group != 0)
                foreach (UIToggle other in s_List.ToArray())
                    if (other != this && other.group == group) other.value = false;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    /// <summary>The enabled toggle of the group that is on, or null.</summary>
    public static UIToggle GetActiveToggle(int group)
    {
        return s_List.Find(t => t.group == group && t.value);
    }

    /// <summary>A click flips it; one of a group that is on stays on.</summary>
    private void OnClick()
    {
        if (enabled && (group == 0 || !value)) value = !value;
    }

    private void Awake() { if (!m_IsSet) m_Value = startsActive; }

    private void OnEnable() { s_List.Add(this); }

    private void OnDisable() { s_List.Remove(this); }
}
