using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A window built from its view. Its controls are the objects carrying UIContents, known by name;
/// InitUIManager registers a handler per control name and binds buttons, toggles and popup lists to
/// the window's methods by name. OnMsg2 refreshes the controls through their handlers.
/// </summary>
public partial class UIManager2 : MonoBehaviour
{
    /// <summary>
    /// Fills one control: returns what the control shows, and how (a label's text, a sprite's name,
    /// a texture, or nothing).
    /// </summary>
    public delegate string ProcessSpecialControlFn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par);

    private enum BindType { Button, ButtonParam, ButtonParamGameObject, Toggle, PopupList }

    private struct Binding
    {
        public BindType Type;
        public string Method;
        public int Param;
    }

    protected Dictionary<string, ProcessSpecialControlFn> SpecialControlHandler = new Dictionary<string, ProcessSpecialControlFn>();
    private readonly Dictionary<string, Binding> m_DicBinding = new Dictionary<string, Binding>();
    private bool m_IsInit;
    private long m_KeyName;
    private long m_KeyValue;
    private bool m_IsRefreshPending;
    // Each control's last refresh, by a count: a refresh of many controls skips those that a
    // handler's own message refreshed meanwhile (with the key it meant for them).
    private readonly Dictionary<UIContents, long> m_RefreshedAt = new Dictionary<UIContents, long>();
    private long m_RefreshCount;
    // The controls a refresh of the shown window passed over while they were hidden (a tab's page).
    private readonly HashSet<UIContents> m_Unfilled = new HashSet<UIContents>();

    #region MonoBehaviour
    protected virtual void OnDestroy()
    {
        Release();
    }
    #endregion

    #region Init
    /// <summary>Runs InitUIManager once, when UIPrefabManager first opens the window.</summary>
    public void InitWindow()
    {
        if (m_IsInit)
        {
            return;
        }
        m_IsInit = true;
        InitUIManager();
    }

    protected virtual void InitUIManager()
    {
    }

    /// <summary>Drops the handlers and bindings; the controls stay as they are.</summary>
    public void Release()
    {
        SpecialControlHandler.Clear();
        m_DicBinding.Clear();
    }

    /// <summary>Called by UIPrefabManager.UIReset before the window is closed.</summary>
    public virtual void Reset()
    {
    }
    #endregion

    #region Event binding
    protected void EventButtonAdder(string a_Control, string a_Method)
    {
        AddBinding(a_Control, BindType.Button, a_Method, 0);
    }

    /// <summary>The method gets a_Param (and the button's GameObject if it takes two parameters),
    /// so several buttons can share one method.</summary>
    protected void EventButtonAdder(string a_Control, string a_Method, int a_Param)
    {
        AddBinding(a_Control, BindType.ButtonParam, a_Method, a_Param);
    }

    /// <summary>The method gets the clicked button's GameObject (a grid row's own button).</summary>
    protected void EventButtonAdder_ParamGameObject(string a_Control, string a_Method)
    {
        AddBinding(a_Control, BindType.ButtonParamGameObject, a_Method, 0);
    }

    /// <summary>The method (int a_Param, GameObject a_GO) runs on every change of the toggle.</summary>
    protected void EventToggleAdder(string a_Control, string a_Method, int a_Param)
    {
        AddBinding(a_Control, BindType.Toggle, a_Method, a_Param);
    }

    /// <summary>The method (GameObject a_GO) runs when the popup list's choice changes.</summary>
    protected void EventPopupListAdder(string a_Control, string a_Method)
    {
        AddBinding(a_Control, BindType.PopupList, a_Method, 0);
    }

    private void AddBinding(string a_Control, BindType a_Type, string a_Method, int a_Param)
    {
        m_DicBinding[a_Control] = new Binding { Type = a_Type, Method = a_Method, Param = a_Param };
        foreach (Transform t in FindAll(transform, a_Control))
        {
            Bind(t.gameObject, m_DicBinding[a_Control]);
        }
    }

    /// <summary>Binds the controls of a subtree made after InitUIManager (a grid's new row).</summary>
    public void BindControls(GameObject a_Root)
    {
        foreach (Transform t in a_Root.GetComponentsInChildren<Transform>(true))
        {
            Binding binding;
            if (m_DicBinding.TryGetValue(t.name, out binding))
            {
                Bind(t.gameObject, binding);
            }
            else if (t.GetComponent<UIToggle>() != null && a_Root != gameObject)
            {
                UIToggle toggle = t.GetComponent<UIToggle>();
                toggle.onChange.Clear();
                EventDelegate.Add(toggle.onChange, () => ToggleEventHandlerOnlyGrid(0, toggle.gameObject));
            }
        }
    }

    private void Bind(GameObject a_GO, Binding a_Binding)
    {
        switch (a_Binding.Type)
        {
            case BindType.Button:
            case BindType.ButtonParam:
            case BindType.ButtonParamGameObject:
                UIButton button = a_GO.GetComponent<UIButton>();
                if (button != null)
                {
                    object[] args = a_Binding.Type == BindType.Button ? null
                        : a_Binding.Type == BindType.ButtonParam ? new object[] { a_Binding.Param, a_GO }
                        : new object[] { a_GO };
                    button.onClick.Clear();
                    EventDelegate.Add(button.onClick, () => CallMethod(a_Binding.Method, args));
                }
                break;
            case BindType.Toggle:
                UIToggle toggle = a_GO.GetComponent<UIToggle>();
                if (toggle != null)
                {
                    toggle.onChange.Clear();
                    EventDelegate.Add(toggle.onChange, () => CallMethod(a_Binding.Method, new object[] { a_Binding.Param, a_GO }));
                }
                break;
            case BindType.PopupList:
                UIPopupList popup = a_GO.GetComponent<UIPopupList>();
                if (popup != null)
                {
                    popup.onChange.Clear();
                    EventDelegate.Add(popup.onChange, () => CallMethod(a_Binding.Method, new object[] { a_GO }));
                }
                break;
        }
    }

    /// <summary>Calls the window's method (private or public, here or in a base class) by name. A
    /// method taking fewer parameters gets the first ones; a numeric parameter is converted.</summary>
    internal void CallMethod(string a_Method, object[] a_Args)
    {
        int count = a_Args == null ? 0 : a_Args.Length;
        for (int take = count; take >= 0; take--)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] pars = method.GetParameters();
                    if (method.Name == a_Method && pars.Length == take)
                    {
                        object[] args = new object[take];
                        for (int i = 0; i < take; i++)
                        {
                            Type parType = pars[i].ParameterType;
                            args[i] = parType.IsEnum && a_Args[i] is IConvertible ? Enum.ToObject(parType, a_Args[i])
                                : parType.IsPrimitive && a_Args[i] is IConvertible ? Convert.ChangeType(a_Args[i], parType) : a_Args[i];
                        }
                        method.Invoke(this, args);
                        return;
                    }
                }
            }
        }
        Debug.LogError(GetType().Name + " has no method " + a_Method);
    }
    #endregion

    /// <summary>The language changed (NGUI's Localization broadcast): the window's texts are read again.</summary>
    protected virtual void OnLocalize()
    {
        RefreshChildren(gameObject);
    }

    #region Messages
    /// <summary>
    /// UI_UPDATE refreshes every control with the given key; UI_UPDATE_IN_CHILDRENS the control named
    /// a_Par and those under it, which keep the key; UI_UPDATE_PAR_GAMEOBJECT that control alone;
    /// UI_DISABLEACTIVE_GAMEOBJECT hides that control.
    /// </summary>
    public virtual void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        switch (a_MessageID)
        {
            case UIMessage.UI_UPDATE:
                SetKey(a_KeyName, a_KeyValue);
                RefreshChildren(gameObject);
                break;
            case UIMessage.UI_UPDATE_IN_CHILDRENS:
                SetKey(a_KeyName, a_KeyValue);
                foreach (Transform t in FindAll(transform, a_Par))
                {
                    // A control's subtree keeps the key (a list's rows keep their own), so a later
                    // refresh of the window shows it as given (g27_1's day tiles, each its own day).
                    foreach (UIContents contents in t == transform ? new UIContents[0] : t.GetComponentsInChildren<UIContents>())
                    {
                        if (!contents.HasKey() || contents.GetComponentInParent<NGUIGridBuilder>() == null)
                        {
                            contents.SetKey(a_KeyName, a_KeyValue);
                        }
                    }
                    RefreshChildren(t.gameObject);
                }
                break;
            case UIMessage.UI_UPDATE_PAR_GAMEOBJECT:
                SetKey(a_KeyName, a_KeyValue);
                foreach (Transform t in FindAll(transform, a_Par))
                {
                    RefreshControl(t.gameObject);
                }
                break;
            case UIMessage.UI_DISABLEACTIVE_GAMEOBJECT:
                foreach (Transform t in FindAll(transform, a_Par))
                {
                    t.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>Takes the key now and refreshes the window at the end of the frame (before it is
    /// drawn), unless it has been refreshed whole by then.</summary>
    internal void RefreshAtEndOfFrame(string a_Name, long a_KeyName, long a_KeyValue)
    {
        SetKey(a_KeyName, a_KeyValue);
        m_IsRefreshPending = true;
        StartCoroutine(RefreshPending(a_Name));
    }

    private System.Collections.IEnumerator RefreshPending(string a_Name)
    {
        yield return new WaitForEndOfFrame();
        if (m_IsRefreshPending)
        {
            OnMsg2(a_Name, UIMessage.UI_UPDATE, m_KeyName, m_KeyValue, a_Name);
        }
    }

    /// <summary>The window's key: the one it was opened (or last updated) with.</summary>
    private void SetKey(long a_KeyName, long a_KeyValue)
    {
        m_KeyName = a_KeyName;
        m_KeyValue = a_KeyValue;
        UIContents contents = GetComponent<UIContents>();
        if (contents != null)
        {
            contents.SetKey(a_KeyName, a_KeyValue);
        }
    }

    /// <summary>Refreshes the one control.</summary>
    protected void RefreshControl(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UpdateContents(a_GO.GetComponent<UIContents>(), null);
        }
    }

    /// <summary>Refreshes all of the window's shown controls.</summary>
    protected void Refresh()
    {
        RefreshChildren(gameObject);
    }

    /// <summary>Refreshes the shown controls of a subtree (its root included), each with its key; a hidden
    /// one of the shown window is filled when it is shown.</summary>
    public void RefreshChildren(GameObject a_Root)
    {
        if (a_Root == null)
        {
            return;
        }
        if (a_Root == gameObject)
        {
            m_IsRefreshPending = false;
        }
        long begun = m_RefreshCount;
        foreach (UIContents contents in a_Root.GetComponentsInChildren<UIContents>())
        {
            long at;
            if (!m_RefreshedAt.TryGetValue(contents, out at) || at <= begun)
            {
                UpdateContents(contents, null);
            }
        }
        if (gameObject.activeInHierarchy)
        {
            foreach (UIContents contents in a_Root.GetComponentsInChildren<UIContents>(true))
            {
                long at;
                if (!contents.gameObject.activeInHierarchy && (!m_RefreshedAt.TryGetValue(contents, out at) || at <= begun))
                {
                    m_Unfilled.Add(contents);
                }
            }
        }
    }

    /// <summary>A control is shown (UIContents.OnEnable): one that a refresh passed over while it was
    /// hidden is filled now, but a list's rows, which their list fills.</summary>
    internal void OnControlShown(UIContents a_Contents)
    {
        if (m_Unfilled.Remove(a_Contents) && a_Contents.GetComponentInParent<NGUIGridBuilder>() == null && a_Contents.GetComponentInParent<UIReuseGrid>() == null)
        {
            UpdateContents(a_Contents, null);
        }
    }

    /// <summary>Refreshes the shown controls of a subtree with the given key, whatever their own.</summary>
    protected void UpdateContentsOnOneObject(GameObject a_Root, long a_KeyName, long a_KeyValue, List<long> a_Par)
    {
        if (a_Root == null)
        {
            return;
        }
        foreach (UIContents contents in a_Root.GetComponentsInChildren<UIContents>())
        {
            UpdateContents(contents, new long[] { a_KeyName, a_KeyValue }, a_Par);
        }
    }

    /// <summary>Runs the control's handler with its key (or the one given) and parameters, and shows its
    /// result; a list control then makes its rows.</summary>
    private void UpdateContents(UIContents a_Contents, long[] a_Key, List<long> a_Par = null)
    {
        if (a_Contents == null)
        {
            return;
        }
        m_RefreshedAt[a_Contents] = ++m_RefreshCount;
        m_Unfilled.Remove(a_Contents);
        GameObject go = a_Contents.gameObject;
        bool own = a_Contents.HasKey() && go != gameObject;
        long keyName = a_Key != null ? a_Key[0] : own ? a_Contents.GetKeyname() : m_KeyName;
        long keyValue = a_Key != null ? a_Key[1] : own ? a_Contents.GetKeyValue() : m_KeyValue;

        ProcessSpecialControlFn handler;
        if (SpecialControlHandler.TryGetValue(go.name, out handler))
        {
            ScriptNameType resultType;
            string result = handler(go, keyName, keyValue, out resultType, a_Par ?? new List<long>(a_Contents.GetParamList()));
            ShowResult(go, result, resultType);
        }
        else if (go.GetComponent<UILabel>() != null)
        {
            // A label without a handler shows its text from the UI string table, its @GLO[...]@
            // tokens filled from the player's data.
            ScriptNameType resultType;
            string result = LanvoTra.StringManager.Instance.GetStringFromUITable(go.name, a_Par ?? new List<long>(a_Contents.GetParamList()), keyName, keyValue, out resultType, null, false);
            ShowResult(go, result, resultType);
        }

        NGUIGridBuilder builder = go.GetComponent<NGUIGridBuilder>();
        if (builder != null)
        {
            UpdateGridControls(go, builder, keyValue);
        }
    }

    private static void ShowResult(GameObject a_GO, string a_Result, ScriptNameType a_ResultType)
    {
        switch (a_ResultType)
        {
            case ScriptNameType.StringName:
                UILabel label = a_GO.GetComponent<UILabel>();
                if (label != null && a_Result != null)
                {
                    label.text = a_Result;
                }
                break;
            case ScriptNameType.ImageName:
                // An empty name is no image: the sprite is cleared.
                if (a_Result != null)
                {
                    TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, a_Result);
                }
                break;
            case ScriptNameType.TextureName:
                UITexture texture = a_GO.GetComponent<UITexture>();
                if (texture != null && !string.IsNullOrEmpty(a_Result))
                {
                    texture.mainTexture = Resources.Load<Texture>(a_Result);
                }
                break;
        }
    }

    /// <summary>Called for a list control on each refresh; the window adds its rows here.</summary>
    public virtual void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
    }

    /// <summary>Called when a toggle of a grid row with no binding of its own changes.</summary>
    protected virtual void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
    }
    #endregion

    #region Controls
    protected GameObject FindGameObject(string a_Name)
    {
        return GetGameObject(a_Name);
    }

    protected GameObject GetGameObject(string a_Name)
    {
        Transform t = GetUIGameObject(a_Name);
        return t == null ? null : t.gameObject;
    }

    /// <summary>The first object of the window with this name, hidden ones included (the window itself
    /// answers to its own name).</summary>
    public Transform GetUIGameObject(string a_Name)
    {
        List<Transform> found = FindAll(transform, a_Name);
        return found.Count > 0 ? found[0] : null;
    }

    public bool GetUIGameObject(string a_Name, out Transform a_Transform)
    {
        a_Transform = GetUIGameObject(a_Name);
        return a_Transform != null;
    }

    /// <summary>The named control's UIContents (the window's own for its name).</summary>
    protected UIContents GetUIContents(string a_Name)
    {
        Transform t = GetUIGameObject(a_Name);
        return t == null ? null : t.GetComponent<UIContents>();
    }

    private static List<Transform> FindAll(Transform a_Root, string a_Name)
    {
        List<Transform> found = new List<Transform>();
        foreach (Transform t in a_Root.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == a_Name)
            {
                found.Add(t);
            }
        }
        return found;
    }
    #endregion

    #region Title and parameters
    /// <summary>The window's title, shown on the top HUD it opens (CSOpenUIManager.OnOpenUI_TopHUD).</summary>
    public string Title { get; private set; }

    protected void SetTitle(string a_Title)
    {
        Title = a_Title;
    }

    /// <summary>Hands the window what it shows beyond its key (a quest dialog's quest and event).</summary>
    public virtual void InitParameter(object a_Param)
    {
    }
    #endregion

    #region Progress
    /// <summary>Counts the label's number from a_From to a_To over a_Duration seconds, after a_Delay.</summary>
    protected void UpdateProgressNumberLabel(GameObject a_GO, float a_From, float a_To, float a_Duration, float a_Delay)
    {
        UILabel label = a_GO == null ? null : a_GO.GetComponent<UILabel>();
        if (label != null)
        {
            StartCoroutine(Animate(a_From, a_To, a_Duration, a_Delay, value => label.text = ((long)value).ToString()));
        }
    }

    /// <summary>Runs a_Set with the value going from a_From to a_To over a_Duration seconds, after
    /// a_Delay; it ends on a_To.</summary>
    private static System.Collections.IEnumerator Animate(float a_From, float a_To, float a_Duration, float a_Delay, Action<float> a_Set)
    {
        a_Set(a_From);
        if (a_Delay > 0f)
        {
            yield return new WaitForSeconds(a_Delay);
        }
        for (float time = 0f; time < a_Duration; time += Time.deltaTime)
        {
            a_Set(Mathf.Lerp(a_From, a_To, time / a_Duration));
            yield return null;
        }
        a_Set(a_To);
    }
    #endregion

    /// <summary>The back button closes the window; windows that must stay override it.</summary>
    public virtual void OnBackButton()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(name);
    }

    /// <summary>A window's chat button (g3_1's and g22_1's top bar bind it) opens the chat.</summary>
    protected void OnClickChatting()
    {
        CSChatManager.Instance.Set_Active_ChatUI(true);
    }
}
