/// <summary>
/// Squad formation: commanders dragged onto the slots; slots 9 to 11 hold the helpers.
/// </summary>
public class CSG3_2 : UIManager2
{
    /// <summary>The squad's slot carries its own key, its slot index (0, the first main slot), which
    /// OnDropItem reads; the helper slots' indices come from their names.</summary>
    protected override void InitUIManager()
    {
        GetUIContents("g3_2_2_1_2_1_1_0_BG").SetKey(0, 0);
    }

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
        LanvoTra.PlayerData.FormationPos squad = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(squadTID);
        bool isThere = squad != null && squad.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)a_SlotIndex)) == a_CmdUID;
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(isThere ? -1 : a_SlotIndex + 1, a_CmdUID, squadTID);
        OnResetUI();
    }
}
