using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's top bar: level, gold, the player's name, and the message, free-war and shared-server
/// buttons (GlobalInfo refreshes the last two on their period vars).
/// </summary>
public class CSG2_1 : CSHUDController
{
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_1_1_1_2_1_Name", Onxxx_g2_1_1_1_2_1_Name);
        SpecialControlHandler.Add("g2_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g2_1_1_5_MessageBtn", "OnClickMail");
        EventButtonAdder("g2_1_2_0_FreeWarBtn", "OnClick_g2_1_2_0_FreeWarBtn");
        EventButtonAdder("g2_1_2_1_ShareServerBtn", "OnClick_g2_1_2_1_ShareServerBtn");
    }

    /// <summary>The free-war request, as g24_1's free-war tile sends it; its answer opens the next screen.</summary>
    void OnClick_g2_1_2_0_FreeWarBtn()
    {
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
    }

    /// <summary>The server-cooperation hub.</summary>
    void OnClick_g2_1_2_1_ShareServerBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g47_1");
    }

    string Onxxx_g2_1_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetMyAID());
    }

    /// <summary>Registers the control's badge (CSAlarmManager's method of the control's name).</summary>
    string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }
}
