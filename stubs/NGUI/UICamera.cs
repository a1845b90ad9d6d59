// Stands in for NGUI's UICamera: the event system that finds the NGUI object under a touch through its camera's colliders.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>A touch (or the mouse) and the object it is over.</summary>
    public class MouseOrTouch
    {
        public GameObject current;
    }

    private static readonly List<UICamera> s_All = new List<UICamera>();

    /// <summary>The touch being handled, while an event is sent.</summary>
    public static MouseOrTouch currentTouch;
    /// <summary>The object under the touch.</summary>
    public static GameObject hoveredObject;
    /// <summary>The camera of the last event.</summary>
    public static Camera currentCamera;
    /// <summary>Where the last hit of a UI raycast was.</summary>
    public static RaycastHit lastHit;
    /// <summary>The screen position of the last event.</summary>
    public static Vector2 lastEventPosition;

    /// <summary>Whether the touch being handled is over an NGUI object.</summary>
    public static bool isOverUI
    {
        get { return currentTouch != null && currentTouch.current != null; }
    }

    /// <summary>Turns the UI's touch handling on or off: every UI camera is enabled or disabled.</summary>
    public static void SetUIInputOnOff(bool on)
    {
        foreach (UICamera cam in s_All) cam.enabled = on;
    }

    /// <summary>Whether a UI collider (on the UI camera's layer) is under the screen point; the hit is kept in lastHit.</summary>
    public static bool Raycast(Vector3 inPos)
    {
        foreach (UICamera ui in s_All)
        {
            Camera cam = ui.GetComponent<Camera>();
            if (!ui.enabled || cam == null) continue;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(inPos), out hit, float.PositiveInfinity, 1 << ui.gameObject.layer))
            {
                lastHit = hit;
                currentCamera = cam;
                return true;
            }
        }
        return false;
    }

    /// <summary>A touch on the object: OnClick, unless its collider is off, which a touch passes through
    /// (an object without a collider takes it); true when sent.</summary>
    public static bool Click(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled) return false;
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>A touch on the label's printed text (its first match): the touch and its hit are set, as NGUI has them while it sends OnClick, and OnClick goes to the label's object.</summary>
    public static bool Tap(UILabel label, string printed)
    {
        Vector3 point;
        if (!label.FindPrinted(printed, out point)) return false;
        currentTouch = new MouseOrTouch { current = label.gameObject };
        lastHit = new RaycastHit { point = point };
        label.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        return true;
    }

    /// <summary>A touch that presses the object, drags it and is lifted over the surface, with NGUI's
    /// events in NGUI's order: OnPress(true), OnDragStart, OnDrag to the object; then, the surface
    /// under the touch, OnDragEnd and OnPress(false) to the object and OnDrop(object) to the surface.</summary>
    public static void Drag(GameObject dragged, GameObject surface)
    {
        currentTouch = new MouseOrTouch { current = dragged };
        hoveredObject = dragged;
        dragged.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        dragged.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
        dragged.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
        currentTouch.current = hoveredObject = surface;
        dragged.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
        dragged.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        surface.SendMessage("OnDrop", dragged, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        hoveredObject = null;
    }

    /// <summary>The camera of the UI camera that sees the layer.</summary>
    internal static Camera FindCameraForLayer(int layer)
    {
        foreach (UICamera ui in s_All)
            if (ui.gameObject.layer == layer) return ui.GetComponent<Camera>();
        return null;
    }

    private void Awake() { s_All.Add(this); }

    private void OnDestroy() { s_All.Remove(this); }
}
