using UnityEngine;

/// <summary>
/// Item list for the commander's equipment: the selected item, scrolled into view.
/// </summary>
public class CSG3_13 : UIManager2
{
    public void SelectItem(long a_ItemUID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, a_ItemUID, gameObject.name);
    }

    /// <summary>Scrolls the list so the item's row shows.</summary>
    public void OnUpdateScroll(long a_ItemUID)
    {
        foreach (UIContents row in GetComponentsInChildren<UIContents>())
        {
            if (row.GetKeyValue() == a_ItemUID && row.gameObject != gameObject)
            {
                UIScrollView scroll = row.GetComponentInParent<UIScrollView>();
                if (scroll != null)
                {
                    scroll.ResetPosition();
                    scroll.transform.localPosition -= row.transform.localPosition;
                }
                return;
            }
        }
    }
}
