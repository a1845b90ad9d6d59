// Stands in for NGUI's UIScrollView: moves its content inside its panel by a 0..1 drag amount, in step with its scroll bar.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar verticalScrollBar;

    private Vector2 m_Drag;
    private Vector3 m_Offset;

    /// <summary>Whether the content is taller than the panel it sits in.</summary>
    public bool shouldMoveVertically
    {
        get { return Overflow.y > 0f; }
    }

    private Vector2 Overflow
    {
        get
        {
            UIPanel panel = GetComponent<UIPanel>();
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, false);
            float w = panel != null ? panel.width : Screen.width, h = panel != null ? panel.height : Screen.height;
            return new Vector2(Mathf.Max(0f, b.extents.x * 2f - w), Mathf.Max(0f, b.extents.y * 2f - h));
        }
    }

    /// <summary>Moves the content to the amount of its overflow (0 top/left .. 1 bottom/right).</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        m_Drag = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
        Vector2 over = Overflow;
        Vector3 offset = new Vector3(-over.x * m_Drag.x, over.y * m_Drag.y, 0f);
        transform.localPosition = transform.localPosition - m_Offset + offset;
        m_Offset = offset;
        if (updateScrollbars) UpdateScrollbars();
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
        UpdateScrollbars();
    }

    /// <summary>Keeps the content at its drag amount after it changed.</summary>
    public void UpdatePosition() { SetDragAmount(m_Drag.x, m_Drag.y, true); }

    /// <summary>Moves the content to where the scroll bar stands.</summary>
    public void OnScrollBar()
    {
        if (verticalScrollBar != null) SetDragAmount(m_Drag.x, verticalScrollBar.value, false);
    }

    private void UpdateScrollbars()
    {
        if (verticalScrollBar != null) verticalScrollBar.value = m_Drag.y;
    }
}
