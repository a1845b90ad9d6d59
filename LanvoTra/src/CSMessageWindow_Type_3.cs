/*
 * A one-button message window; setup wires the confirm button and lifts the input block, and a
 * touch reports this window's key name and the button name to MsgSystem2, ignored if no UIContents
 * is present.
 */
using UnityEngine;

public class CSMessageWindow_Type_3 : UIManager2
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
        // 확인 버튼
        EventButtonAdder("9999_3_1_4_Btn", "OnTouch_9999_3_1_4_Btn");
    }

    void OnTouch_9999_3_1_4_Btn()
    {
        UIContents l_Content = base.gameObject.GetComponent<UIContents>();
        if (l_Content != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Content.GetKeyname(), "9999_3_1_4_Btn");
        }
    }
}
