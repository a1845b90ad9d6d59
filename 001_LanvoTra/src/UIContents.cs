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

    public bool HasKey() { return m_HasKey; }

    public long GetKeyname() { return m_KeyName; }

    public long GetKeyValue() { return m_KeyValue; }

    public void SetKey(long a_KeyName, long a_KeyValue)
    {
        m_HasKey = true;
        m_KeyName = a_KeyName;
        m_KeyValue = a_KeyValue;
    }
}
