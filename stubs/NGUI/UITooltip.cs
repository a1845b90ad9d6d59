// Stands in for NGUI's UITooltip: the shared tooltip window.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    private static UITooltip s_Instance;

    private void Awake() { s_Instance = this; }

    private void OnDestroy() { if (s_Instance == this) s_Instance = null; }

    /// <summary>Hides the tooltip window.</summary>
    public static void Hide()
    {
        if (s_Instance == null) return;
        s_Instance.gameObject.SetActive(false);
    }
}
