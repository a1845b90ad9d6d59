using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks a window's control and carries its key: a grid row's controls get the row's key, a window's
/// root gets the key it was opened with. A control without a key of its own uses the window's.
/// </summary>
public class UIContents : MonoBehaviour
{
    private bool m_HasKey;
    private long m_KeyName;
    private long m_KeyValue;
    private List<long> m_Param = new List<long>();

    public bool HasKey() { return m_HasKey; }

    public long GetKeyname() { UIContents window = WindowKey(); return window == null ? m_KeyName : window.m_KeyName; }

    public long GetKeyValue() { UIContents window = WindowKey(); return window == null ? m_KeyValue : window.m_KeyValue; }

    /// <summary>For a control without a key of its own, the UIContents of its window, if that has one.</summary>
    private UIContents WindowKey()
    {
        UIManager2 window = m_HasKey ? null : GetComponentInParent<UIManager2>();
        UIContents contents = window == null ? null : window.GetComponent<UIContents>();
        return contents != null && contents != this && contents.m_HasKey ? contents : null;
    }

    /// <summary>A parameter of a reuse grid's cell; an unset one reads as DEF_INIT_VALUE.</summary>
    public long GetParam(int a_Index)
    {
        return (a_Index >= 0 && a_Index < m_Param.Count) ? m_Param[a_Index] : CSReadOnly.DEF_INIT_VALUE;
    }

    public List<long> GetParamList() { return m_Param; }

    public void SetParam(List<long> a_Param)
    {
        m_Param = new List<long>(a_Param);
    }

    private void OnEnable()
    {
        UIManager2 window = GetComponentInParent<UIManager2>();
        if (window != null)
        {
            window.OnControlShown(this);
        }
    }

    public void SetKey(long a_KeyName, long a_KeyValue)
    {
        m_HasKey = true;
        m_KeyName = a_KeyName;
        m_KeyValue = a_KeyValue;
    }
}
