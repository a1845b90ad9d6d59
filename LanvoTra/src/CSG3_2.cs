using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Squad formation: commanders dragged onto the grid's cells (slots 0 to 8) or the helpers' slots 9 to 11.
/// </summary>
public class CSG3_2 : UIManager2
{
    /// <summary>The squad's main places, the cells of g3_2_2_1_2_1_Grid (positions 1 to 9).</summary>
    private const int MAIN_SLOT_COUNT = 9;

    #region Controls
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_2_2_1_2_1_1", Onxxx_g3_2_2_1_2_1_1);
        SpecialControlHandler.Add("g3_2_2_1_2_1_1_1_Name", Onxxx_g3_2_2_1_2_1_1_1_Name);
    }

    /// <summary>A cell per main place of the squad, keyed as OnDropItem reads them: key name the
    /// commander there, key value the slot index 0..8.</summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO.name != "g3_2_2_1_2_1_Grid")
        {
            return;
        }
        for (int slot = 0; slot < MAIN_SLOT_COUNT; slot++)
        {
            a_GridBuilder.AddData(slot, new LanvoTra.SortingData2 { VarName = GetCommanderAt(slot), KeyValue = slot });
        }
        a_GridBuilder.AddMakeTable(this);
    }

    /// <summary>A cell, on each refresh (g3_1's UpdateGridByKeyValue after a placement or a squad
    /// change), takes the commander now at its place as the key name of its controls.</summary>
    private string Onxxx_g3_2_2_1_2_1_1(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        long cmdUID = GetCommanderAt(a_KeyValue);
        foreach (UIContents contents in a_GO.GetComponentsInChildren<UIContents>(true))
        {
            contents.SetKey(cmdUID, a_KeyValue);
        }
        return null;
    }

    private string Onxxx_g3_2_2_1_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return a_KeyName > 0 ? CSCMDBasicInfo.Instance.GetCMDName(a_KeyName) : string.Empty;
    }

    /// <summary>The commander at the slot (0 to 11) of the squad g3_1 edits, or 0.</summary>
    private long GetCommanderAt(long a_SlotIndex)
    {
        CSG3_1 g3_1 = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
        long squadTID = g3_1 == null ? 0 : g3_1.SquadTID;
        LanvoTra.PlayerData.FormationPos squad = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(squadTID);
        long cmdUID = squad == null ? 0 : squad.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)a_SlotIndex));
        return cmdUID > 0 ? cmdUID : 0;
    }
    #endregion

    #region Drag and drop
    /// <summary>The helper in slot 9, 10 or 11: the key name of its slot group.</summary>
    public long GetHelperUID(long a_SlotIndex)
    {
        UIContents slot = GetUIContents("g3_2_2_1_3_" + (a_SlotIndex - 8));
        return slot == null ? 0 : slot.GetKeyname();
    }

    /// <summary>Shows the dragged commander against the slots.</summary>
    public void OnUpdateUI(long a_CmdUID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, a_CmdUID, gameObject.name);
    }

    /// <summary>Puts the slots back as they were before the drag.</summary>
    public void OnResetUI()
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, 0, gameObject.name);
    }

    /// <summary>A commander dropped on a slot of g3_1's squad: it takes the slot, or, dropped on the
    /// slot it holds, leaves the squad. Positions go as CSG10_5 sends them: 1 to 12 (10 to 12 the
    /// helpers), -1 out.</summary>
    public void OnRequestPacket(long a_CmdUID, long a_ReinforcementUID, long a_SlotIndex)
    {
        CSG3_1 g3_1 = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
        long squadTID = g3_1 == null ? 0 : g3_1.SquadTID;
        bool isThere = GetCommanderAt(a_SlotIndex) == a_CmdUID;
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(isThere ? -1 : a_SlotIndex + 1, a_CmdUID, squadTID);
        OnResetUI();
    }
    #endregion
}
