/*
 * Jewel decomposition screen. Six rows each show the nth jewel of the player's nation and stamp
 * that jewel's UID on the row's toggle, so the selection is held by the toggles. The button opens
 * g4_12, and OnSendPacketConfirm collects the ticked toggles with a UID above 0, closes this
 * screen and sends them in one request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Jewel decomposition: the inventory's jewels, each on a toggle keyed by its UID; the button opens
/// the confirm dialog (g4_12), which sends the ticked ones.
/// </summary>
public class CSG4_19 : UIManager2
{
    private const int ROW_COUNT = 6;

    protected override void InitUIManager()
    {
        for (int i = 1; i <= ROW_COUNT; ++i)
        {
            // The row number is copied per iteration because a for loop shares one variable, so
            // without the copy every handler would see 7.
            int row = i;
            SpecialControlHandler.Add("g4_19_0_" + i + "_1_Name", (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) =>
            {
                a_ResultType = ScriptNameType.StringName;
                List<long> jewels = CSPlayer.Instance.GetPlayerNation().GetListJewelUID();
                // For example, with 4 jewels, rows 1 to 4 take jewels[0] to jewels[3], while rows
                // 5 and 6 get 0, an empty name and toggle key 0, so they are never sent.
                long itemUID = row <= jewels.Count ? jewels[row - 1] : 0;
                // The row's toggle carries the jewel it ticks.
                UIContents toggle = a_GO.transform.parent.GetComponent<UIContents>();
                if (toggle != null)
                {
                    toggle.SetKey(0, itemUID);
                }
                return itemUID > 0 ? CSItemBasicInfo.Instance.GetItemName(itemUID) : string.Empty;
            });
        }
        SpecialControlHandler.Add("g4_19_0_7_1_Name", Onxxx_g4_19_0_7_1_Name);
        EventButtonAdder("g4_19_0_7_DecompBtn", "OnClick_g4_19_0_7_DecompBtn");
    }

    private string Onxxx_g4_19_0_7_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The seventh row's label shows the local string CSG4_12__2.
        return CSUtils.GetLocalString("CSG4_12__2");
    }

    private void OnClick_g4_19_0_7_DecompBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_12", true, false);
    }

    public void OnSendPacketConfirm()
    {
        List<long> list = new List<long>();
        foreach (UIToggle toggle in GetComponentsInChildren<UIToggle>())
        {
            UIContents row = toggle.GetComponent<UIContents>();
            if (toggle.value && row != null && row.GetKeyValue() > 0)
            {
                list.Add(row.GetKeyValue());
            }
        }
        // If nothing is ticked, the screen stays open and no request is sent.
        if (list.Count > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(list);
        }
    }
}
