using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commander info sub-panel (skill and ability summary) for the commander the info window shows
/// (key value): its name, level, exp, grade and reinforce level; its reinforce button turns the commander list to
/// choosing this commander's materials.
/// </summary>
public class CSG3_30 : CSSlideWindow
{
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g3_30_0_1_Name", Onxxx_g3_30_0_1_Name);
        SpecialControlHandler.Add("g3_30_0_2_Level", Onxxx_g3_30_0_2_Level);
        SpecialControlHandler.Add("g3_30_0_3_Exp", Onxxx_g3_30_0_3_Exp);
        SpecialControlHandler.Add("g3_30_0_4_Grade", Onxxx_g3_30_0_4_Grade);
        SpecialControlHandler.Add("g3_30_0_5_1_Name", Onxxx_g3_30_0_5_1_Name);
        SpecialControlHandler.Add("g3_30_0_6_Enchant", Onxxx_g3_30_0_6_Enchant);
        EventButtonAdder("g3_30_0_5_ReinforceBtn", "OnClick_g3_30_0_5_ReinforceBtn");
    }

    private string Onxxx_g3_30_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
    }

    private string Onxxx_g3_30_0_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
    }

    // The commander's exp and the exp its next level needs.
    private string Onxxx_g3_30_0_3_Exp(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_KeyValue);
        if (commander == null)
        {
            return string.Empty;
        }
        return "EXP " + commander.GetVarValue((long)ENUM_COMMANDERINFO.VAR_EXP) + " / " + commander.GetVarValue((long)ENUM_COMMANDERINFO.VAR_EXP_REQ);
    }

    private string Onxxx_g3_30_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return new string('★', (int)CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue));
    }

    private string Onxxx_g3_30_0_6_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The level, and the points held toward the next.
        return CSUtils.GetLocalString("CSCMDBasicInfo__1") + " +" + CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue)
            + " (" + CSCMDBasicInfo.Instance.GetCMDCurEnchantMastery(a_KeyValue) + ")";
    }

    private string Onxxx_g3_30_0_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__5");
    }

    // As g7_4 reopens it after a reinforce: the list's materials for the commander g3_7 shows.
    private void OnClick_g3_30_0_5_ReinforceBtn()
    {
        CSG3_1 g3_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1") as CSG3_1;
        if (g3_1 != null)
        {
            g3_1.OnResetSelectKeyList();
            g3_1.OnUpdateSort(LanvoTra.CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            g3_1.OnOpenUI(LanvoTra.CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
        }
    }
}
