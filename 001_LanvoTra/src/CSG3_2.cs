using System.Collections.Generic;

/// <summary>
/// Squad formation: commanders dragged onto the slots; slots 9 to 11 hold the helpers.
/// </summary>
public class CSG3_2 : UIManager2
{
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

    /// <summary>A commander dropped on a slot: the target commander gets it as a reinforcement.</summary>
    public void OnRequestPacket(long a_CmdUID, long a_ReinforcementUID, long a_SlotIndex)
    {
        List<long> list = new List<long>();
        list.Add(a_CmdUID);
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(a_ReinforcementUID, list);
        OnResetUI();
    }
}
