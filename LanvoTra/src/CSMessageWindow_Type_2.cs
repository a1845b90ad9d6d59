/*
 * A confirm/cancel message window. Both buttons report the window's key name and their own name to
 * MsgSystem2. The back button acts as cancel, but only for the window whose key matches the
 * battle-exit warning's message number.
 */
using UnityEngine;

public class CSMessageWindow_Type_2 : UIManager2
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

    public override void OnBackButton()
    {
        // Looks up the MESGS_NUMBER of the SYS_BATTLE_EXIT_WARNING row; any other window ignores
        // the back button.
        long l_GT_NO = CSVDataParser.Instance.GetCSVIntData("MessageSystem", "MESGS_NUMBER", "SYS_BATTLE_EXIT_WARNING");

        UIContents l_uiContents = base.gameObject.GetComponent<UIContents>();
        if (l_uiContents != null)
        {
            if (l_uiContents.GetKeyname() == l_GT_NO) 
                OnTouch_9999_2_1_5_Btn();
        }
    }

    protected void InitButtonHandler()
    {
        // 확인 버튼
        EventButtonAdder("9999_2_1_4_Btn", "OnTouch_9999_2_1_4_Btn");

        // 취소 버튼
        EventButtonAdder("9999_2_1_5_Btn", "OnTouch_9999_2_1_5_Btn");
    }

    public void OnTouch_9999_2_1_4_Btn()
    {
        UIContents l_Contents = base.gameObject.GetComponent<UIContents>();
        if (l_Contents != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Contents.GetKeyname(), "9999_2_1_4_Btn");
        }
    }

    public void OnTouch_9999_2_1_5_Btn()
    {
        UIContents l_Contents = base.gameObject.GetComponent<UIContents>();
        if (l_Contents != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Contents.GetKeyname(), "9999_2_1_5_Btn");
        }
    }
}
