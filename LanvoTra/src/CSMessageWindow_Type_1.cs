/*
 * A one-button message window. Setup wires the confirm button and lifts the input block; a touch
 * reports this window's key name and the button name to MsgSystem2. SetTitle and SetText write
 * label text, doing nothing when the label object or its UILabel is missing. The back button is
 * ignored.
 */
using UnityEngine;

public class CSMessageWindow_Type_1 : UIManager2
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
    }

    protected void InitButtonHandler()
    {
        // 확인 버튼
        EventButtonAdder("9999_1_1_4_Btn", "OnTouch_9999_1_1_4_Btn");
    }

    public void OnTouch_9999_1_1_4_Btn()
    {
        // Without a UIContents the touch is dropped and nothing is reported.
        UIContents l_Contents = base.gameObject.GetComponent<UIContents>();
        if (l_Contents != null)
        {
            MsgSystem2.Instance.OnButtonTouched(l_Contents.GetKeyname(), "9999_1_1_4_Btn");
        }
    }

    public void SetTitle(string str)
    {
        GameObject go = GetGameObject("9999_1_1_1_1_Label");
        if (go == null)
        {
            return;
        }

        UILabel label = go.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        label.text = str;
    }

    public void SetText(string str)
    {
        GameObject go = GetGameObject("9999_1_1_2_1_Label");
        if (go == null)
        {
            return;
        }

        UILabel label = go.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        label.text = str;
    }
}
