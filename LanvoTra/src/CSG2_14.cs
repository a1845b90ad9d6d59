using UnityEngine;

/// <summary>
/// Notice popup: shows the notice text the server sent; its button closes it.
/// </summary>
public class CSG2_14 : UIManager2
{
    protected override void InitUIManager()
    {
        EventButtonAdder("g2_14_2_CloseBtn", "OnClick_g2_14_2_CloseBtn");
    }

    public void OnOpenUI(string a_NoticeText)
    {
        GetUIGameObject("g2_14_1_Label").GetComponent<UILabel>().text = a_NoticeText;
    }

    private void OnClick_g2_14_2_CloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
}
