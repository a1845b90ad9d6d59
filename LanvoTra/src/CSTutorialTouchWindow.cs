using UnityEngine;

/// <summary>
/// A tutorial touch guide (c7_2, c7_3, ...): it sits over the control to touch, drawn just above
/// that control's panel.
/// </summary>
public abstract class CSTutorialTouchWindow : UIManager2
{
    public void OnOpenUI(UIPanel a_Panel, GameObject a_ControlTargetGO)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null && a_Panel != null)
        {
            panel.depth = a_Panel.depth + 1;
        }
        transform.position = a_ControlTargetGO.transform.position;
    }
}
