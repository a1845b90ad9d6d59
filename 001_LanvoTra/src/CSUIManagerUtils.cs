using UnityEngine;

/// <summary>UI helpers shared by the windows.</summary>
public class CSUIManagerUtils : TSingleton<CSUIManagerUtils>
{
    // The tooltip pop-ups a press on an icon opens (text, commander, item...).
    private static readonly string[] TOOLTIP_UI = { "s4_1", "s4_3", "s4_4", "s4_5", "s4_6" };

    private GameObject m_InputBlocker;

    /// <summary>Set once a list the UI waits for has come from the server.</summary>
    public bool IsNetworkReceived { get; set; }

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

    /// <summary>Closes every tooltip pop-up (as when the battle ends under a held press).</summary>
    public void OnCloseTooltipWindow()
    {
        foreach (string name in TOOLTIP_UI)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(name))
            {
                TSingleton<UIPrefabManager>.Instance.UIClose(name);
            }
        }
    }
}
