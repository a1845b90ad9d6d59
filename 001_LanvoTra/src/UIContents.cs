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

    public long GetKeyname() { UIContents keyed = Keyed(); return keyed == null ? 0 : keyed.m_KeyName; }

    public long GetKeyValue() { UIContents keyed = Keyed(); return keyed == null ? 0 : keyed.m_KeyValue; }

    /// <summary>This control if it has a key, else the nearest parent with one (its row or its window).</summary>
    private UIContents Keyed()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIContents contents = t.GetComponent<UIContents>();
            if (contents != null && contents.m_HasKey)
            {
                return contents;
            }
        }
        return null;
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

    public void SetKey(long a_KeyName, long a_KeyValue)
    {
        m_HasKey = true;
        m_KeyName = a_KeyName;
        m_KeyValue = a_KeyValue;
    }
}
