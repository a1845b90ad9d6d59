using UnityEngine;

/// <summary>The scroll view a reuse grid sits in; its content moves by its own position.</summary>
public class UIReuseScrollView : MonoBehaviour
{
    private Vector3 m_StartPos;

    private void Awake()
    {
        m_StartPos = transform.localPosition;
    }

    /// <summary>Back to the top of the list.</summary>
    public void ResetPosition()
    {
        transform.localPosition = m_StartPos;
    }

    /// <summary>The content moved by the offset from the top of the list.</summary>
    public void MoveTo(Vector3 a_Offset)
    {
        transform.localPosition = m_StartPos + a_Offset;
    }
}
