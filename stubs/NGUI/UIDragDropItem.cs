// Stands in for NGUI's UIDragDropItem: an object a touch drags and lets go of. From UICamera's
// events it calls OnDragDropStart when the drag starts and OnDragDropRelease(surface) when the touch
// is lifted, the surface being the object under the touch (UICamera.hoveredObject).
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    /// <summary>Whether the item can be dragged.</summary>
    public bool interactable = true;

    protected UICamera.MouseOrTouch mTouch;
    protected bool mDragging;

    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable) return;
        if (isPressed) { if (mTouch == null) mTouch = UICamera.currentTouch; }
        else if (!mDragging) mTouch = null;
    }

    protected virtual void OnDragStart()
    {
        if (!interactable || !enabled || mTouch != UICamera.currentTouch) return;
        mDragging = true;
        OnDragDropStart();
    }

    protected virtual void OnDragEnd()
    {
        if (!mDragging || mTouch != UICamera.currentTouch) return;
        mDragging = false;
        mTouch = null;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart() { }

    protected virtual void OnDragDropRelease(GameObject surface) { }
}
