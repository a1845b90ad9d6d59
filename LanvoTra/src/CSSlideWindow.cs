using UnityEngine;

/// <summary>
/// A window whose "<name>_0_Window" panel slides in from the right edge; closing slides it out
/// and then closes the window. The commander info sub-panels and side panels are of this kind.
/// </summary>
public abstract class CSSlideWindow : UIManager2
{
    private static readonly Vector3 HIDDEN_OFFSET = new Vector3(1000f, 0f, 0f);
    private const float SLIDE_TIME = 0.3f;

    private Vector3 m_ShownPos;

    protected override void InitUIManager()
    {
        Transform window = GetUIGameObject(gameObject.name + "_0_Window");
        if (window != null)
        {
            m_ShownPos = window.localPosition;
            window.localPosition = m_ShownPos + HIDDEN_OFFSET;
        }
    }

    /// <summary>Full open: the panel starts off-screen, is refilled, then slides in.</summary>
    public void OnOpenUI()
    {
        Transform window = GetUIGameObject(gameObject.name + "_0_Window");
        if (window != null)
        {
            window.localPosition = m_ShownPos + HIDDEN_OFFSET;
        }
        RefreshChildren(gameObject);
        OnOpenAction();
    }

    /// <summary>Slides the panel in; input waits for the slide.</summary>
    public void OnOpenAction()
    {
        Slide(m_ShownPos, false);
    }

    public void OnCloseAction()
    {
        Slide(m_ShownPos + HIDDEN_OFFSET, true);
    }

    private void Slide(Vector3 a_To, bool a_Close)
    {
        Transform window = GetUIGameObject(gameObject.name + "_0_Window");
        if (window == null || window.localPosition == a_To)
        {
            return;
        }
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        LeanTween.moveLocal(window.gameObject, a_To, SLIDE_TIME).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            if (a_Close)
            {
                TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
            }
        });
    }
}
