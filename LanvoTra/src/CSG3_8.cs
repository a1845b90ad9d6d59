/*
 * Skill panel of the commander info window. It has six slots, each with icon and name handlers
 * that read the skill TID from CSCMDBasicInfo for the commander in the row key. Each slot also has
 * a button that opens the g3_6 tooltip. A slot click takes the commander from the open g3_7
 * window's SelectUID, not from the row key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commander info sub-panel (skills) for the commander the info window shows (key value): the six
/// skill slots of CSCMDBasicInfo.GetSkillTID; a slot opens the skill tooltip (g3_6) on it.
/// </summary>
public class CSG3_8 : CSSlideWindow
{
    private const int SKILL_COUNT = 6;

    protected override void InitUIManager()
    {
        base.InitUIManager();
        for (int i = 1; i <= SKILL_COUNT; ++i)
        {
            // The loop variable is copied because a for loop shares one variable across all
            // iterations; without the copy every lambda would see 7.
            int index = i;
            SpecialControlHandler.Add("g3_8_0_" + i + "_1_Icon", (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) =>
            {
                a_ResultType = ScriptNameType.ImageName;
                return SkillData(a_KeyValue, index, "ASK_ICON", "PSK_ICON", false);
            });
            SpecialControlHandler.Add("g3_8_0_" + i + "_2_Name", (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) =>
            {
                a_ResultType = ScriptNameType.StringName;
                return SkillData(a_KeyValue, index, "ASK_NAME", "PSK_NAME", true);
            });
            // The slot number is passed to OnClick_g3_8_0_Btn as its int argument.
            EventButtonAdder("g3_8_0_" + i + "_Btn", "OnClick_g3_8_0_Btn", i);
        }
    }

    // Slots 1-5 are active skills, 6 the passive one (as CSG3_6 tells them apart).
    private static string SkillData(long a_CmdUID, int a_Index, string a_ActiveColumn, string a_PassiveColumn, bool a_IsName)
    {
        long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(a_CmdUID, a_Index);
        // A TID of 0 or below means an empty slot, which gets an empty icon and an empty name.
        if (skillTID <= 0)
        {
            return string.Empty;
        }
        // For example, a_Index 3 reads Skill_Active with the ASK column, while a_Index 6 reads
        // Skill_Passive with the PSK column.
        string table = a_Index < SKILL_COUNT ? "Skill_Active" : "Skill_Passive";
        string column = a_Index < SKILL_COUNT ? a_ActiveColumn : a_PassiveColumn;
        // Names are read through GetKoreanName and icons straight from the CSV data.
        return a_IsName ? CSVDataParser.Instance.GetKoreanName(table, column, skillTID) : CSVDataParser.Instance.GetCSVData(table, column, skillTID);
    }

    private void OnClick_g3_8_0_Btn(int a_Index, GameObject a_GO)
    {
        CSG3_7 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7") as CSG3_7;
        if (g3_7 == null)
        {
            // If g3_7 is not open, no tooltip opens.
            return;
        }
        long cmdUID = g3_7.SelectUID;
        long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(cmdUID, a_Index);
        if (skillTID <= 0)
        {
            return;
        }
        CSG3_6 g3_6 = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_6", true, false) as CSG3_6;
        if (g3_6 != null)
        {
            g3_6.OnOpenUI(LanvoTra.CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
            // The window type is set before InitUI receives the commander, the skill and the slot.
            g3_6.InitUI(cmdUID, skillTID, a_Index);
        }
    }
}
