/*
 * Stores one reuse-grid row: a key name, a key value, and a growable list of long parameters.
 * Missing slots and padded slots both read as CSReadOnly.DEF_INIT_VALUE.
 */
using System.Collections.Generic;

/// <summary>A reuse grid row's data: a key and numbered parameters (an unset one reads as DEF_INIT_VALUE).</summary>
public class UIReuseContentsData : IReuseCellData
{
    private long m_KeyName;
    private long m_KeyValue;
    private readonly List<long> m_Param = new List<long>();

    public void SetKeyName(long a_KeyName) { m_KeyName = a_KeyName; }

    public void SetKeyValue(long a_KeyValue) { m_KeyValue = a_KeyValue; }

    public long GetKeyName() { return m_KeyName; }

    public long GetKeyValue() { return m_KeyValue; }

    /// <summary>
    /// On an empty list, SetParam(7, 2) adds three padding entries and then overwrites the last
    /// one, leaving [pad, pad, 7]. A negative index skips the loop and throws on the assignment.
    /// </summary>
    public void SetParam(long a_Value, int a_Index = 0)
    {
        while (m_Param.Count <= a_Index)
        {
            m_Param.Add(CSReadOnly.DEF_INIT_VALUE);
        }
        m_Param[a_Index] = a_Value;
    }

    public long GetParam(int a_Index)
    {
        return (a_Index >= 0 && a_Index < m_Param.Count) ? m_Param[a_Index] : CSReadOnly.DEF_INIT_VALUE;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so edits made through it change this row.
    /// </summary>
    public List<long> GetParamList() { return m_Param; }
}
