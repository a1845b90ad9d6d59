using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item list for the commander's equipment: the inventory items that fit the slot (key name), the
/// selected item scrolled into view; an item opens its equip window (g3_35) for that slot.
/// </summary>
public class CSG3_13 : UIManager2
{
    private const int ROW_COUNT = 6;

    protected override void InitUIManager()
    {
        for (int i = 1; i <= ROW_COUNT; ++i)
        {
            int row = i;
            SpecialControlHandler.Add("g3_13_0_" + i + "_1_Name", (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) =>
            {
                a_ResultType = ScriptNameType.StringName;
                long itemUID = ItemAt(a_KeyName, row);
                return itemUID > 0 ? CSItemBasicInfo.Instance.GetItemName(itemUID) : string.Empty;
            });
            EventButtonAdder("g3_13_0_" + i + "_Btn", "OnClick_g3_13_0_Btn", i);
        }
    }

    // The row's item: the inventory's items that fit the slot and sit on no commander.
    private static long ItemAt(long a_Slot, int a_Row)
    {
        List<long> items = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(a_Slot);
        return a_Row <= items.Count ? items[a_Row - 1] : 0;
    }

    private void OnClick_g3_13_0_Btn(int a_Row, GameObject a_GO)
    {
        UIContents contents = GetUIContents(gameObject.name);
        long slot = contents == null ? 0 : contents.GetKeyname();
        long itemUID = ItemAt(slot, a_Row);
        if (itemUID > 0)
        {
            // Its stat list is built by its opener, as the first commit's openers call UpdateList (g46_7).
            CSG3_35 g3_35 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_35", slot, itemUID, false) as CSG3_35;
            if (g3_35 != null)
            {
                g3_35.UpdateList();
            }
        }
    }

    public void SelectItem(long a_ItemUID)
    {
        UIContents contents = GetUIContents(gameObject.name);
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, contents == null ? 0 : contents.GetKeyname(), a_ItemUID, gameObject.name);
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
