using LanvoTra;
using UnityEngine;

/// <summary>The helpers that read the tables and the player's data, which come in with the
/// interlocked group.</summary>
public partial class CSUIManagerUtils
{
    // A squad's formation holds its commanders at these positions.
    private const int FORMATION_POS_COUNT = 12;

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

    /// <summary>How many commanders the player's squad has placed (a_AID 0: the player).</summary>
    public long GetCurFormationCount(long a_SquadTID, long a_AID)
    {
        LanvoTra.PlayerData.FormationPos formPos = CSPlayer.Instance.GetPlayerInfo(a_AID).GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
        if (formPos == null)
        {
            return 0;
        }
        long count = 0;
        for (int i = 0; i < FORMATION_POS_COUNT; i++)
        {
            if (formPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i)) > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>Whether the squad can go to battle: it has a commander placed.</summary>
    public bool OnCheckSquadFormationState(long a_SquadTID, long a_AID)
    {
        return GetCurFormationCount(a_SquadTID, a_AID) > 0;
    }

    /// <summary>A quest of the player's has changed: the alarm marks are brought up to date.</summary>
    public void OnUpdateAlarm()
    {
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }
}
