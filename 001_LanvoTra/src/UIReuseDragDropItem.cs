using UnityEngine;

/// <summary>
/// A reuse grid cell that can be dragged onto a drop surface: when a drag starts, the target
/// window's start method gets the cell; when it ends, its drop method gets the cell and the object
/// under the touch. A cell that isn't interactable doesn't drag.
/// </summary>
public class UIReuseDragDropItem : MonoBehaviour
{
    public bool interactable = true;

    // Kept on the template, so the cells cloned from it drag the same way.
    [SerializeField] private UIManager2 m_Target;
    [SerializeField] private string m_DragDropStartFn;
    [SerializeField] private string m_DropFn;
    private bool m_IsDragging;

    public void SetTarget(UIManager2 a_Target)
    {
        m_Target = a_Target;
    }

    public void SetDragDropStartFn(string a_Method)
    {
        m_DragDropStartFn = a_Method;
    }

    public void SetDropFn(string a_Method)
    {
        m_DropFn = a_Method;
    }

    void OnDragStart()
    {
        if (!interactable || m_Target == null)
        {
            return;
        }
        m_IsDragging = true;
        if (!string.IsNullOrEmpty(m_DragDropStartFn))
        {
            m_Target.CallMethod(m_DragDropStartFn, new object[] { gameObject });
        }
    }

    void OnDragEnd()
    {
        if (!m_IsDragging)
        {
            return;
        }
        m_IsDragging = false;
        GameObject surface = UICamera.currentTouch != null ? UICamera.currentTouch.current : null;
        if (surface != null && !string.IsNullOrEmpty(m_DropFn))
        {
            m_Target.CallMethod(m_DropFn, new object[] { gameObject, surface });
        }
    }
}
