using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commander equipment sub-panel of the info window: the item slots, one of them selected. Each
/// slot shows the item the commander (key value) has in it; a slot opens the list of the items
/// that fit it (g3_13).
/// </summary>
public class CSG3_10 : CSSlideWindow
{
    private const int SLOT_COUNT = 6;

    private LanvoTra.ItemSlotPosition m_SelectSlot;

    protected override void InitUIManager()
    {
        base.InitUIManager();
        for (int i = 1; i <= SLOT_COUNT; ++i)
        {
            int slot = i;
            SpecialControlHandler.Add("g3_10_0_" + i + "_1_Name", (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) =>
            {
                a_ResultType = ScriptNameType.StringName;
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_KeyValue);
                LanvoTra.PlayerData.ItemComponent item = commander == null ? null : commander.GetItemBySlot(slot);
                return item == null ? string.Empty : CSItemBasicInfo.Instance.GetItemName_TID(item.GetItemTID());
            });
            EventButtonAdder("g3_10_0_" + i + "_Btn", "OnClick_g3_10_0_Btn", i);
        }
    }

    public void SelectItemSlot(LanvoTra.ItemSlotPosition a_Slot)
    {
        m_SelectSlot = a_Slot;
        // A plain refresh: UI_UPDATE_IN_CHILDRENS would leave this commander on the slots' controls,
        // and the next commander the window is opened with would not reach them.
        Refresh();
    }

    private void OnClick_g3_10_0_Btn(int a_Slot, GameObject a_GO)
    {
        SelectItemSlot((LanvoTra.ItemSlotPosition)a_Slot);
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_13", a_Slot, GetUIContents(gameObject.name).GetKeyValue(), false);
    }
}
