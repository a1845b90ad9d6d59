using UnityEngine;

/// <summary>
/// The system messages, shown in the message windows (Internal/UI/2D/9999_N_popup, N the window
/// type). Each window reports its key (the message's number in the MessageSystem table) and the
/// touched button here.
/// </summary>
public partial class MsgSystem2 : TSingleton<MsgSystem2>
{
    private const string POPUP_PATH = "Internal/UI/2D/";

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
    /// A touched button answers the message: its window (named by the button's "9999_N" prefix)
    /// closes.
    /// </summary>
    public void OnButtonTouched(long a_TBLIndex, string a_Control)
    {
        string[] parts = a_Control.Split('_');
        if (parts.Length < 2)
        {
            return;
        }
        TSingleton<UIPrefabManager>.Instance.UIDelete(POPUP_PATH + parts[0] + "_" + parts[1] + "_popup");

        // The confirm button of a two-button window (its first button) answers the window that
        // asked through CSNoticeWrapper: its OnUpdateConfirm runs.
        UIManager2 asker = TSingleton<UIPrefabManager>.Instance.GetUIManager(m_Asker);
        m_Asker = null;
        if (asker != null && (parts[1] == "2" || parts[1] == "4") && a_Control.EndsWith("_4_Btn"))
        {
            asker.gameObject.SendMessage("OnUpdateConfirm", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The window whose notice (CSNoticeWrapper.OnMessage) the open message answers; any other
    // message forgets it.
    private string m_Asker;

    public void SetAsker(string a_UI)
    {
        m_Asker = a_UI;
    }
}
