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
    /// closes. The confirm button (N_1_4) of a question (9999_2, 9999_4) then answers yes to the
    /// window that asked, the shown one opened last that takes an OnUpdateConfirm, through it.
    /// </summary>
    public void OnButtonTouched(long a_TBLIndex, string a_Control)
    {
        string[] parts = a_Control.Split('_');
        if (parts.Length < 2)
        {
            return;
        }
        TSingleton<UIPrefabManager>.Instance.UIDelete(POPUP_PATH + parts[0] + "_" + parts[1] + "_popup");
        UIManager2 asker = TSingleton<UIPrefabManager>.Instance.GetTopUIManager(ui => ui.GetType().GetMethod("OnUpdateConfirm", System.Type.EmptyTypes) != null);
        if ((parts[1] == "2" || parts[1] == "4") && a_Control.EndsWith("_1_4_Btn") && asker != null)
        {
            asker.gameObject.SendMessage("OnUpdateConfirm", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
