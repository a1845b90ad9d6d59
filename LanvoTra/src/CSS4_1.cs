using UnityEngine;

/// <summary>
/// Tooltip: one line of text (a resource's or a reward's description), shown above the other
/// windows on its own panel.
/// </summary>
public class CSS4_1 : UIManager2
{
    public void SetText(string a_Text)
    {
        GetUIGameObject("s4_1_1_Label").GetComponent<UILabel>().text = a_Text;
    }
}
