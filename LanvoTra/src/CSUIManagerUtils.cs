using UnityEngine;

/// <summary>UI helpers shared by the windows.</summary>
public partial class CSUIManagerUtils : TSingleton<CSUIManagerUtils>
{
    // A request that blocks the UI gives it back after this long if no answer comes.
    private const float REQUEST_TIMEOUT = 5f;

    // The grade stars' sprites: a star, and an awakened one.
    private const string STAR_SPRITE = "Common_1033";
    private const string AWAKE_STAR_SPRITE = "Common_1034";

    // The tooltip pop-ups a press on an icon opens (text, commander, item...).
    private static readonly string[] TOOLTIP_UI = { "s4_1", "s4_3", "s4_4", "s4_5", "s4_6" };

    // The lobby's base windows (the HUD, its quest guide and buff marks) and the mission and mailbox windows.
    private static readonly string[] LOBBY_UI = { "g2_1", "g2_2", "g2_3", "g2_4", "g2_5" };
    private static readonly string[] MISSION_UI = { "g29_2", "g29_3", "g29_4", "g29_5", "g29_6", "g29_7" };
    private const string MAILBOX_UI = "g2_9";

    private GameObject m_InputBlocker;

    /// <summary>Set once a list the UI waits for has come from the server.</summary>
    public bool IsNetworkReceived { get; set; }

    /// <summary>
    /// Whether the extra helper slot a_Slot (1 = the first after the free ones) is bought. The client
    /// keeps no record of bought slots (the server's cheer-up slot answer is not read), so none is.
    /// </summary>
    public bool IsOpenHelperSlotBuy(long a_Slot)
    {
        return false;
    }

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

    #region Refresh
    // Redraws each of the windows that is open, with its own key (the g29_x windows keep their
    // mission group in it).
    private bool RefreshWindows(params string[] a_Names)
    {
        bool refreshed = false;
        foreach (string name in a_Names)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(name))
            {
                UIContents contents = TSingleton<UIPrefabManager>.Instance.GetUIManager(name).GetComponent<UIContents>();
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", name, UIMessage.UI_UPDATE, contents == null ? 0 : contents.GetKeyname(), contents == null ? 0 : contents.GetKeyValue(), name);
                refreshed = true;
            }
        }
        return refreshed;
    }

    public void UpdateHUD()
    {
        RefreshWindows(LOBBY_UI);
    }

    public void UpdateQuestGuideUI()
    {
        RefreshWindows(LOBBY_UI);
    }

    public void UpdateHotTimeIcon()
    {
        RefreshWindows(LOBBY_UI);
    }

    public void UpdatePriBuffIcon()
    {
        RefreshWindows(LOBBY_UI);
    }

    /// <summary>A mission quest has changed (a_QuestTID, 0 for any): the mission windows and the lobby's marks redraw.</summary>
    public void UpdateMissionUI(long a_QuestTID = 0)
    {
        RefreshWindows(MISSION_UI);
        RefreshWindows(LOBBY_UI);
    }

    /// <summary>The mailbox's list redraws (a mail's attachment was taken).</summary>
    public void RefreshList()
    {
        RefreshWindows(MAILBOX_UI);
    }

    /// <summary>Redraws the lobby once play has started; whether a lobby window was open.</summary>
    public bool IsForceRefresh()
    {
        return RefreshWindows(LOBBY_UI);
    }
    #endregion

    #region Requests
    /// <summary>After asking for another player's info (input blocked): input comes back if no answer
    /// arrives in time.</summary>
    public void ResetUserRequestDelayed()
    {
        CancelInvoke("ResetUserRequest");
        Invoke("ResetUserRequest", REQUEST_TIMEOUT);
    }

    private void ResetUserRequest()
    {
        PreventInput(false);
    }

    /// <summary>The player's info has come: the timeout is dropped.</summary>
    public void CancelResetUserRequest()
    {
        CancelInvoke("ResetUserRequest");
    }

    /// <summary>The guild's member list has come: its request's timeout is dropped.</summary>
    public void CancelResetGuildRequest()
    {
        CancelInvoke("ResetGuildRequest");
    }
    #endregion

    /// <summary>
    /// Shows a_Grade of the grid's star sprites (the others hidden), the first a_Awake of them
    /// awakened; an empty sprite name takes the common star (or awakened star).
    /// </summary>
    public void UpdateStarGrid(GameObject a_GO, long a_Grade, long a_Awake, string a_StarSprite, string a_AwakeSprite)
    {
        if (a_GO == null)
        {
            return;
        }
        string star = string.IsNullOrEmpty(a_StarSprite) ? STAR_SPRITE : a_StarSprite;
        string awakeStar = string.IsNullOrEmpty(a_AwakeSprite) ? AWAKE_STAR_SPRITE : a_AwakeSprite;
        UISprite[] stars = a_GO.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(i < a_Grade);
            if (i < a_Grade)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(stars[i].gameObject, i < a_Awake ? awakeStar : star);
            }
        }
        UIGrid grid = a_GO.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }
}
