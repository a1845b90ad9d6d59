using UnityEngine;

/// <summary>UI helpers shared by the windows.</summary>
public class CSUIManagerUtils : TSingleton<CSUIManagerUtils>
{
    private GameObject m_InputBlocker;

    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Blocks touches on the UI (while a request is on its way) by showing a screen-wide blocker
    /// over the windows; false takes it away.
    /// </summary>
    public void PreventInput(bool a_IsPrevent)
    {
        if (m_InputBlocker == null)
        {
            m_InputBlocker = new GameObject("preventinput");
            m_InputBlocker.transform.SetParent(TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform, false);
        }
        m_InputBlocker.SetActive(a_IsPrevent);
    }
}
