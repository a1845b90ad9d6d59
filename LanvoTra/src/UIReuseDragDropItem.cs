using UnityEngine;

/// <summary>
/// A reuse grid cell that can be dragged onto a drop surface (NGUI's drag and drop): when a drag
/// starts, the target window's start method gets the cell; when it is released, its drop method
/// gets the cell and the object under the touch. A cell that isn't interactable doesn't drag.
/// </summary>
public class UIReuseDragDropItem : UIDragDropItem
{
    // Kept on the template, so the cells cloned from it drag the same way.
    [SerializeField] private UIManager2 m_Target;
    [SerializeField] private string m_DragDropStartFn;
    [SerializeField] private string m_DropFn;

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

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        if (m_Target != null && !string.IsNullOrEmpty(m_DragDropStartFn))
        {
            m_Target.CallMethod(m_DragDropStartFn, new object[] { gameObject });
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (m_Target != null && surface != null && !string.IsNullOrEmpty(m_DropFn))
        {
            m_Target.CallMethod(m_DropFn, new object[] { gameObject, surface });
        }
        base.OnDragDropRelease(surface);
    }
}
