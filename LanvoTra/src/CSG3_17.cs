/*
 * Holds no selection of its own: the count label and the confirm button both read the chosen
 * materials from the commander list window g3_1 each time they run. The button checks that the
 * list exists and has at least one material before asking the list to send, so the panel only
 * makes sense while g3_1 is open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commander reinforce panel for the target commander (key value); it slides in beside the
/// commander list: the target, how many materials the list has chosen, and the button that sends
/// the reinforce (CSG3_1.OnSendPacket), or says that no material is chosen.
/// </summary>
public class CSG3_17 : CSSlideWindow
{
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g3_17_1_3_1_Name", Onxxx_g3_17_1_3_1_Name);
        SpecialControlHandler.Add("g3_17_1_3_2_Count", Onxxx_g3_17_1_3_2_Count);
        SpecialControlHandler.Add("g3_17_1_4_1_1_Name", Onxxx_g3_17_1_4_1_1_Name);
        EventButtonAdder("g3_17_1_4_1_ConfirmBtn", "OnClick_g3_17_1_4_1_ConfirmBtn");
    }

    /// <summary>
    /// Looked up on every call, not cached, so a closed or reopened g3_1 is seen as it is now; the
    /// cast gives null when no g3_1 of this type is found.
    /// </summary>
    private static CSG3_1 CommanderList()
    {
        return TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1") as CSG3_1;
    }

    private string Onxxx_g3_17_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // A key value of 0 or less leaves the label empty; otherwise it reads as the name followed
        // by " Lv." and the level.
        return a_KeyValue > 0 ? CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue) + " Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue) : string.Empty;
    }

    private string Onxxx_g3_17_1_3_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        CSG3_1 g3_1 = CommanderList();
        // Without the list the count shows 0, so the label reads the prefix, " 0 / ", and the
        // maximum.
        long count = g3_1 == null ? 0 : g3_1.GetSelectKEYListUID().Count;
        return CSUtils.GetLocalString("CSG3_1__6") + " " + count + " / " + CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX;
    }

    private string Onxxx_g3_17_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__5");
    }

    private void OnClick_g3_17_1_4_1_ConfirmBtn()
    {
        CSG3_1 g3_1 = CommanderList();
        if (g3_1 == null)
        {
            // With no list open, a click does nothing and shows no message.
            return;
        }
        if (g3_1.GetSelectKEYListUID().Count == 0)
        {
            MsgSystem2.Instance.OnMessage("SYS_CMD_REINFORCE_NO_MATERIAL");
            return;
        }
        g3_1.OnSendPacket();
    }
}
