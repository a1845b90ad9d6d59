/*
 * A message window with left and right buttons. Setup wires both buttons and lifts the input
 * block. Each touch reports the window's key name and that button's name to MsgSystem2, so callers
 * tell the choices apart by button name.
 */
using UnityEngine;

public class CSMessageWindow_Type_4 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        InitButtonHandler();

        // 클릭 방지를 푼다.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    protected void InitButtonHandler()
    {
        // 왼쪽 버튼
        EventButtonAdder("9999_4_1_4_Btn", "OnTouch_9999_4_1_4_Btn");

        // 오른쪽 버튼
        EventButtonAdder("9999_4_1_5_Btn", "OnTouch_9999_4_1_5_Btn");
    }

    /// <summary>
    /// Nothing is reported when the window has no UIContents.
    /// </summary>
    void OnTouch_9999_4_1_4_Btn()
    {
        UIContents l_Contents = base.gameObject.GetComponent<UIContents>();
        if (l_Contents != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Contents.GetKeyname(), "9999_4_1_4_Btn");
        }
    }

    void OnTouch_9999_4_1_5_Btn()
    {
        UIContents l_Contents = base.gameObject.GetComponent<UIContents>();
        if (l_Contents != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Contents.GetKeyname(), "9999_4_1_5_Btn");
        }
    }
}
