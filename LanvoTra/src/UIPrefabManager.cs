using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens windows from their views and keeps them by the name they were opened with; a closed window
/// is only hidden, so opening it again reuses it. The windows opened onto the stack take the back
/// button, the top one first.
/// </summary>
public class UIPrefabManager : TSingleton<UIPrefabManager>
{
    private readonly Dictionary<string, UIManager2> m_DicUI = new Dictionary<string, UIManager2>();
    private readonly List<string> m_UIStack = new List<string>();
    // Every kept window's name, the last opened last.
    private readonly List<string> m_OpenOrder = new List<string>();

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

    #region Open
    /// <summary>Opens (or shows again) the window and refreshes it with no key.</summary>
    public UIManager2 UIOpen(string a_Name, bool a_IsStack = true, bool a_IsSecondRoot = false)
    {
        return Open(a_Name, false, 0, 0, a_IsStack, a_IsSecondRoot ? TSingleton<CS2DAssetManager>.Instance.SecondRoot : TSingleton<CS2DAssetManager>.Instance.UIMainRoot);
    }

    /// <summary>Opens (or shows again) the window, which keeps the key and fills its controls with it.</summary>
    public UIManager2 UIValOpen(string a_Name, long a_KeyName, long a_KeyValue, bool a_IsStack = true)
    {
        return Open(a_Name, true, a_KeyName, a_KeyValue, a_IsStack, TSingleton<CS2DAssetManager>.Instance.UIMainRoot);
    }

    /// <summary>Opens a helper window beside the others, off the back button's stack.</summary>
    public UIManager2 AssistOpen(string a_Name, long a_KeyName, long a_KeyValue)
    {
        return Open(a_Name, true, a_KeyName, a_KeyValue, false, TSingleton<CS2DAssetManager>.Instance.AssistRoot);
    }

    private UIManager2 Open(string a_Name, bool a_HasKey, long a_KeyName, long a_KeyValue, bool a_IsStack, GameObject a_Root)
    {
        UIManager2 manager = GetUIManager(a_Name);
        bool isNew = manager == null;
        if (isNew)
        {
            GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenGO(a_Name);
            manager = go == null ? null : go.GetComponent<UIManager2>();
            if (manager == null)
            {
                Debug.LogError("UIPrefabManager: no window " + a_Name);
                if (go != null) Destroy(go);
                return null;
            }
            go.name = a_Name;
            go.transform.SetParent(a_Root.transform, false);
            m_DicUI[a_Name] = manager;
            manager.InitWindow();
        }
        // A window opened with a key keeps it on its root's UIContents.
        if (a_HasKey && manager.GetComponent<UIContents>() == null)
        {
            manager.gameObject.AddComponent<UIContents>();
        }
        manager.gameObject.SetActive(true);

        m_OpenOrder.Remove(a_Name);
        m_OpenOrder.Add(a_Name);
        m_UIStack.Remove(a_Name);
        if (a_IsStack)
        {
            m_UIStack.Add(a_Name);
        }

        // A new window takes its key now and its first refresh at the frame's end, after its opener
        // has handed it its data (a kept one is refreshed at once).
        if (isNew)
        {
            manager.RefreshAtEndOfFrame(a_Name, a_KeyName, a_KeyValue);
        }
        else
        {
            manager.OnMsg2(a_Name, UIMessage.UI_UPDATE, a_KeyName, a_KeyValue, a_Name);
        }
        manager.OnMsg2(a_Name, UIMessage.UI_OPEN_END, a_KeyName, a_KeyValue, a_Name);
        return manager;
    }

    /// <summary>Shows a kept window again as it was.</summary>
    public void UIActivate(string a_Name)
    {
        UIManager2 manager = GetUIManager(a_Name);
        if (manager != null)
        {
            manager.gameObject.SetActive(true);
        }
    }
    #endregion

    #region Close
    /// <summary>Hides the window; it is kept for the next open.</summary>
    public void UIClose(string a_Name)
    {
        UIManager2 manager = GetUIManager(a_Name);
        RemoveUIStack(a_Name);
        if (manager != null)
        {
            manager.OnMsg2(a_Name, UIMessage.MSG_CLOSE, 0, 0, a_Name);
            manager.gameObject.SetActive(false);
        }
    }

    /// <summary>Resets the window (its Reset), then hides it.</summary>
    public void UIReset(string a_Name)
    {
        UIManager2 manager = GetUIManager(a_Name);
        if (manager != null)
        {
            manager.Reset();
            UIClose(a_Name);
        }
    }

    /// <summary>Destroys the window and forgets it.</summary>
    public void UIDelete(string a_Name)
    {
        UIManager2 manager = GetUIManager(a_Name);
        RemoveUIStack(a_Name);
        m_OpenOrder.Remove(a_Name);
        m_DicUI.Remove(a_Name);
        if (manager != null)
        {
            manager.OnMsg2(a_Name, UIMessage.UI_RELEASE, 0, 0, a_Name);
            manager.transform.SetParent(null, false);
            Destroy(manager.gameObject);
        }
    }

    public void RemoveUIStack(string a_Name)
    {
        m_UIStack.Remove(a_Name);
    }

    /// <summary>Destroys every window, as on a scene change, but those on the assist root: the chat
    /// (s1_1, s1_7), which CSChatManager opens and binds once and s1_1's OnDestroy would release;
    /// and the quest dialog c7_1 while it is shown, whose end the next battle waits for.</summary>
    public void AllUICleanup()
    {
        Transform assist = TSingleton<CS2DAssetManager>.Instance.AssistRoot.transform;
        bool isDialogShown = TSingleton<QuestDialogManager>.Instance.IsShowingDialog();
        foreach (string name in new List<string>(m_DicUI.Keys))
        {
            UIManager2 manager = GetUIManager(name);
            if (manager == null || (manager.transform.parent != assist && !(isDialogShown && name == "c7_1")))
            {
                UIDelete(name);
            }
        }
        m_UIStack.Clear();
    }

    /// <summary>The back button goes to the window on top of the stack.</summary>
    public void OnBackButton()
    {
        for (int i = m_UIStack.Count - 1; i >= 0; i--)
        {
            UIManager2 manager = GetUIManager(m_UIStack[i]);
            if (manager != null && manager.gameObject.activeSelf)
            {
                manager.OnBackButton();
                return;
            }
            m_UIStack.RemoveAt(i);
        }
    }
    #endregion

    #region Query
    /// <summary>The kept window (shown or hidden), or null.</summary>
    public UIManager2 GetUIManager(string a_Name)
    {
        UIManager2 manager;
        if (a_Name != null && m_DicUI.TryGetValue(a_Name, out manager))
        {
            if (manager != null)
            {
                return manager;
            }
            m_DicUI.Remove(a_Name);
        }
        return null;
    }

    /// <summary>The shown window opened last (of those that match), or null.</summary>
    public UIManager2 GetTopUIManager(System.Predicate<UIManager2> a_Match = null)
    {
        for (int i = m_OpenOrder.Count - 1; i >= 0; i--)
        {
            UIManager2 manager = GetUIManager(m_OpenOrder[i]);
            if (manager != null && manager.gameObject.activeSelf && (a_Match == null || a_Match(manager)))
            {
                return manager;
            }
        }
        return null;
    }

    public bool IsUIManger(string a_Name)
    {
        return GetUIManager(a_Name) != null;
    }

    public bool IsUIActivate(string a_Name)
    {
        UIManager2 manager = GetUIManager(a_Name);
        return manager != null && manager.gameObject.activeSelf;
    }

    public GameObject GetUIControlObject(string a_Name, string a_Control)
    {
        UIManager2 manager = GetUIManager(a_Name);
        Transform control = manager == null ? null : manager.GetUIGameObject(a_Control);
        return control == null ? null : control.gameObject;
    }
    #endregion

    #region Messages
    /// <summary>Sends the message to the kept window of that name (a_Root names the UI root it sits under).</summary>
    public void SendMsg(string a_Root, string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        UIManager2 manager = GetUIManager(a_Name);
        if (manager != null)
        {
            manager.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
        }
    }

    /// <summary>The same, the parameter given as a list (its first entry, a control's name, is passed on).</summary>
    public void SendMsg(string a_Root, string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, params object[] a_Pars)
    {
        SendMsg(a_Root, a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Pars.Length > 0 ? a_Pars[0] as string : null);
    }

    /// <summary>Has the window rebuild the rows of its list control.</summary>
    public void UpdateGrid(string a_Name, string a_Grid, long a_KeyValue = 0)
    {
        GameObject grid = GetUIControlObject(a_Name, a_Grid);
        NGUIGridBuilder builder = grid == null ? null : grid.GetComponent<NGUIGridBuilder>();
        if (builder != null)
        {
            GetUIManager(a_Name).UpdateGridControls(grid, builder, a_KeyValue);
        }
    }

    /// <summary>Refills the rows of the list control as they are, each with its own key.</summary>
    public void UpdateGridByKeyValue(string a_Name, string a_Grid, long a_KeyValue)
    {
        GameObject grid = GetUIControlObject(a_Name, a_Grid);
        NGUIGridBuilder builder = grid == null ? null : grid.GetComponent<NGUIGridBuilder>();
        if (builder != null)
        {
            for (int i = 0; i < builder.GetChildCount(); i++)
            {
                GetUIManager(a_Name).RefreshChildren(builder.GetChild(i));
            }
        }
    }
    #endregion
}
