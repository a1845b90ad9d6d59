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
    }
}
