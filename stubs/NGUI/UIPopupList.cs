// Stands in for NGUI's UIPopupList: a list of choices whose selected value runs the onChange list
// and shows on its textLabel, when it has one.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public UILabel textLabel;

    private string m_Selected;

    public string value
    {
        get { return m_Selected; }
        set { Set(value, true); }
    }

    public void Clear() { items.Clear(); }

    public void AddItem(string text) { items.Add(text); }

    /// <summary>Selects the value; onChange runs only when it changed and notify is set.</summary>
    public void Set(string value, bool notify)
    {
        if (m_Selected == value) return;
        m_Selected = value;
        if (textLabel != null) textLabel.text = value;
        if (!notify) return;
        UIPopupList prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}
