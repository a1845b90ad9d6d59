/*
 * Screen that shows another player's information. UpdateUserInfo stores the player's AID and tab
 * and asks the screen to refresh itself. The list grid is then rebuilt from the commander IDs of
 * the nation that CSPlayer holds for that AID. The name and level labels are filled by
 * special-control handlers, which return empty text when the AID is not set or a commander cannot
 * be found.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>
/// Another player's information: the user (AID) and the tab shown; the user's name and level, and
/// a row per commander of that user (name, level) as the server sent them; back closes it.
/// </summary>
public class CSG25_1 : UIManager2
{
    private long m_AID;
    private long m_Tab;

    protected override void InitUIManager()
    {
        // Each control name is mapped to the handler that produces its text, and the back button
        // is wired to OnBackButton.
        SpecialControlHandler.Add("g25_1_0_1_Name", Onxxx_g25_1_0_1_Name);
        SpecialControlHandler.Add("g25_1_1_0_0_Name", Onxxx_g25_1_1_0_0_Name);
        SpecialControlHandler.Add("g25_1_1_0_1_Level", Onxxx_g25_1_1_0_1_Level);
        EventButtonAdder("g25_1_0_2_BackBtn", "OnBackButton");
    }

    public void UpdateUserInfo(long a_AID, int a_Tab)
    {
        m_AID = a_AID;
        m_Tab = a_Tab;
        // A UI_UPDATE message with the AID is sent to this screen's own object.
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, m_AID, gameObject.name);
    }

    public void UpdateTab()
    {
        // The stored tab goes to the children of g25_1_Tab, so UpdateUserInfo must run first or
        // m_Tab is still 0.
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_Tab, m_AID, "g25_1_Tab");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Only the list grid is built here; the method returns at once for any other grid.
        if (a_GO.name != "g25_1_1_List")
        {
            return;
        }
        a_GridBuilder.ClearAndDestroy(this);
        // An AID of 0 or below gives no player, and so no nation; the grid is then left empty, but
        // ReMakeTable still runs.
        LanvoTra.PlayerData.PlayerInfoManager player = m_AID > 0 ? CSPlayer.Instance.GetPlayerInfo(m_AID) : null;
        LanvoTra.PlayerData.Nation nation = player == null ? null : player.GetMyNation();
        if (nation != null)
        {
            foreach (long uid in nation.GetCommanderIDList())
            {
                // The commander UID is used both as the data key and as the row's KeyValue, and
                // the name and level handlers receive it as keyValue.
                a_GridBuilder.AddData(uid, new SortingData2 { KeyValue = uid });
            }
        }
        a_GridBuilder.ReMakeTable(this);
    }

    private string Onxxx_g25_1_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        if (m_AID <= 0)
        {
            return string.Empty;
        }
        // For example, a player named N at level 12 is shown as "N [Lv : 12]".
        return CSUsersInfo.Instance.GetPlayerName(m_AID) + " [Lv : " + CSUsersInfo.Instance.GetPlayerLevel(m_AID) + "]";
    }

    private string Onxxx_g25_1_1_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetCommander(keyValue) == null ? string.Empty : CSCMDBasicInfo.Instance.GetCMDName(keyValue);
    }

    private string Onxxx_g25_1_1_0_1_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(keyValue);
        // The text is "Lv. " followed by the commander's LEVEL value; an unknown commander gives
        // empty text.
        return commander == null ? string.Empty : "Lv. " + commander.GetVarValue((long)LanvoTra.CONSTANT.ENUM_COMMANDER.LEVEL);
    }
}
