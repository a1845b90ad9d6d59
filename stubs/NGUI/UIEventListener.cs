// Stands in for NGUI's UIEventListener: the click and press events an object gets, as delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    private void OnClick() { onClick?.Invoke(gameObject); }

    private void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
}
