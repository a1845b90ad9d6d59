using LanvoTra;
using UnityEngine;

/// <summary>The helpers that read the tables and the player's data.</summary>
public partial class CSUIManagerUtils
{
    /// <summary>The commander's grade stars, awakened ones first.</summary>
    public void UpdateCMDGradeGrid(GameObject a_GO, long a_CmdUID)
    {
        UpdateStarGrid(a_GO, CSCMDBasicInfo.Instance.GetCMDCurGrade(a_CmdUID), CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CmdUID), string.Empty, string.Empty);
    }

    /// <summary>How the mission repeats (the Mission table's MISSION_TYPE); NONE for a quest that isn't one.</summary>
    public MissionRepeatType GetMissionRepeatType(long a_QuestTID)
    {
        long type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, LanvoTra.PlayerData.Nation.Const_MissionType, a_QuestTID);
        return type >= (long)MissionRepeatType.Type_Day && type <= (long)MissionRepeatType.Type_Free ? (MissionRepeatType)type : MissionRepeatType.Type_NONE;
    }

    /// <summary>Whether the active skill aims at its user's own side (a buff or heal), by its ASK_TARGET.</summary>
    public bool IsBeneficialActiveSkill(long a_SkillID)
    {
        long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillID);
        return CSBattleObjectMgr.Instance.IsMyTeamTargetType(targetType);
    }

    /// <summary>How many commanders the squad sends to battle, on the troop's valid positions
    /// (a_TroopsTID 0: the squad's own).</summary>
    public long GetCurFormationCount(long a_SquadTID, long a_TroopsTID)
    {
        return CSPlayer.Instance.GetPlayerNation().GetResultFormationCount(a_SquadTID, a_TroopsTID);
    }

    /// <summary>How many commanders a squad may send: the player's level allows GetMaxSquadCount, a
    /// troop (a_TroopsTID above 0) no more than its valid positions.</summary>
    public long GetMaxFormationCount(long a_TroopsTID)
    {
        long max = CSPlayer.Instance.GetMaxSquadCount();
        return a_TroopsTID > 0 ? System.Math.Min(max, CSPlayer.Instance.GetPlayerNation().GetValidCommanderCount_Formation(a_TroopsTID)) : max;
    }

    /// <summary>Whether the squad can go to battle against the troop: it has a commander placed
    /// (a squad group, as the battle windows pass, stands for its selected squad); else the game's
    /// message says so.</summary>
    public bool OnCheckSquadFormationState(long a_SquadTID, long a_TroopsTID = 0)
    {
        long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(a_SquadTID);
        if (GetCurFormationCount(squadTID > 0 ? squadTID : a_SquadTID, a_TroopsTID) > 0)
            return true;
        MsgSystem2.Instance.OnMessage("SYS_SQUAD_EMPTY");
        return false;
    }

    /// <summary>A quest of the player's has changed: the alarm marks are brought up to date.</summary>
    public void OnUpdateAlarm()
    {
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }

    /// <summary>The squad group's name (the Squad table's row for the group, its squads being the
    /// rows after it).</summary>
    public string GetSquadGroupName(long a_SquadGID)
    {
        return CSVDataParser.Instance.GetKoreanName("Squad", "SQUAD_NAME", a_SquadGID);
    }

    /// <summary>The chat channel's name (this class's own local strings); empty for the others.</summary>
    public string GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                return CSUtils.GetLocalString("CSUIManagerUtils__1");
            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                return CSUtils.GetLocalString("CSUIManagerUtils__2");
            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                return CSUtils.GetLocalString("CSUIManagerUtils__3");
        }
        return string.Empty;
    }

    /// <summary>
    /// Opens the store (kept as the player's last shop and list). The cash store sells through the
    /// store's billing, which answers here that nothing is paid.
    /// </summary>
    public void OpenStore(BillingShopType a_ShopType, ShopListType a_ListType, bool a_IsStack)
    {
        CSPlayer.Instance.PrevShopType = a_ShopType;
        CSPlayer.Instance.PrevShopListType = a_ListType;
        TSingleton<SGBillingManager>.Instance.PurchaseStart(0);
    }

    #region Money
    // A money's name and description are this class's local strings by its id; its icons are
    // sprites named by its id.
    public string GetMoneyName(MoneyType a_Type)
    {
        return CSUtils.GetLocalString("CSUIManagerUtils__Money_" + (long)a_Type);
    }

    public string GetMoneyDesc(MoneyType a_Type)
    {
        return CSUtils.GetLocalString("CSUIManagerUtils__MoneyDesc_" + (long)a_Type);
    }

    /// <summary>The resource's tooltip text: its money description.</summary>
    public string GetResourceDesc(MoneyType a_Type)
    {
        return GetMoneyDesc(a_Type);
    }

    public string GetMoneyIconString(MoneyType a_Type)
    {
        return "Money_" + (long)a_Type;
    }

    public string GetMoneyBigIconString(MoneyType a_Type)
    {
        return "Money_Big_" + (long)a_Type;
    }
    #endregion
}
