using UnityEngine;

/// <summary>
/// Notice popup: shows the notice text the server sent.
/// </summary>
public class CSG2_14 : UIManager2
{
    public void OnOpenUI(string a_NoticeText)
    {
        GetUIGameObject("g2_14_1_Label").GetComponent<UILabel>().text = a_NoticeText;
    }
}
