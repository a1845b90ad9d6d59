using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// The state of one battle: its battle-wide vars, the commanders in it (left side = the player's
/// own commanders), whose turn comes next (the action list), each side's 3 x 3 field map, the
/// commanders' values from before the battle, and the skills the troop position bans.
/// Field positions run 1 to 9 (rows of three); 10 to 12 are the support slots.
/// </summary>
public class CSBattleData : InventoryBase
{
    private const long PositionVar = 14202;
    private const long ActionPointVar = 14207;
    private const int LastFieldPosition = 9;

    public Dictionary<long, CSBattleObject> m_BattleObjectTable = new Dictionary<long, CSBattleObject>();
    /// <summary>Commander IDs in turn order; the first acts now.</summary>
    public List<long> m_ActionList = new List<long>();
    public Dictionary<SGDirection_Battle, CSBattleMap> _dic_BattleMap = new Dictionary<SGDirection_Battle, CSBattleMap>();

    private Dictionary<long, long> m_ActionPointH = new Dictionary<long, long>();
    private Dictionary<long, long> m_UsedActionPointH = new Dictionary<long, long>();
    private Dictionary<long, Dictionary<ENUMLIST, long>> m_OldValueH = new Dictionary<long, Dictionary<ENUMLIST, long>>();
    private List<long> m_BanSkillIDs = new List<long>();

    public CSBattleData()
    {
        _dic_BattleMap[SGDirection_Battle.SGB_Left] = new CSBattleMap();
        _dic_BattleMap[SGDirection_Battle.SBG_Right] = new CSBattleMap();
    }

    /// <summary>Position 1 to 9 to its cell: x is the column, y the row.</summary>
    public static void GetMapIndex(int position, out int xIndex, out int yIndex)
    {
        xIndex = (position - 1) % CSBattleMap.MAX_CELL_W;
        yIndex = (position - 1) / CSBattleMap.MAX_CELL_W;
    }

    public void InitBattleData()
    {
        Clear();
        m_BattleObjectTable.Clear();
        m_ActionList.Clear();
        m_ActionPointH.Clear();
        m_UsedActionPointH.Clear();
        m_OldValueH.Clear();
        m_BanSkillIDs.Clear();
        foreach (CSBattleMap map in _dic_BattleMap.Values)
            map.Init();
    }

    #region Vars
    public bool GetVarValue(long var, out long value)
    {
        return GetData(var, out value);
    }

    public bool PopVarValue(long var, out long value)
    {
        return PopData(var, out value);
    }

    public void UpdateVarValue(int var, long value)
    {
        bool IsNew;
        Update(var, value, out IsNew);
    }
    #endregion

    #region Battle objects
    public CSBattleObject AddNewBattleObject(long cmdID)
    {
        CSBattleObject battleObject = GetBattleObject(cmdID);
        if (battleObject == null)
        {
            battleObject = new CSBattleObject(cmdID);
            m_BattleObjectTable.Add(cmdID, battleObject);
        }
        return battleObject;
    }

    public CSBattleObject GetBattleObject(long cmdID)
    {
        CSBattleObject battleObject;
        return m_BattleObjectTable.TryGetValue(cmdID, out battleObject) ? battleObject : null;
    }

    public void DeleteBattleObjectData(long cmdID)
    {
        m_BattleObjectTable.Remove(cmdID);
        m_ActionList.Remove(cmdID);
    }

    /// <summary>The player's own commanders fight on the left.</summary>
    public bool IsLeftCommander(long cmdID)
    {
        return CSPlayer.Instance.GetPlayerNation().GetCommander(cmdID) != null;
    }

    public bool IsSameTeam(CSBattleObject a, CSBattleObject b)
    {
        return a != null && b != null && IsLeftCommander(a.CMDID) == IsLeftCommander(b.CMDID);
    }

    public bool IsMyTeamTargetType(long targetType)
    {
        return CSBattleObjectMgr.Instance.IsMyTeamTargetType(targetType);
    }

    private long GetPosition(CSBattleObject battleObject)
    {
        long position;
        return battleObject.GetVarValue(PositionVar, out position) ? position : 0;
    }

    /// <summary>A side's commanders in table order; onFieldOnly leaves out support slots and reinforcements.</summary>
    private List<long> GetSide(bool isLeft, bool onFieldOnly)
    {
        List<long> list = new List<long>();
        foreach (KeyValuePair<long, CSBattleObject> pair in m_BattleObjectTable)
        {
            if (IsLeftCommander(pair.Key) != isLeft)
                continue;
            long position = GetPosition(pair.Value);
            if (!onFieldOnly || (position >= 1 && position <= LastFieldPosition))
                list.Add(pair.Key);
        }
        return list;
    }

    public List<long> GetList_BattleObect_Origin(SGTarget target)
    {
        return GetSide(target == SGTarget.HIMSELF, false);
    }

    public List<long> GetPlayerBOList()
    {
        return GetSide(true, false);
    }

    public List<long> GetCommander_ExceptBOReinforcementsList(bool isLeft = true)
    {
        return GetSide(isLeft, true);
    }

    /// <summary>A side's commanders on the field in turn order.</summary>
    public List<long> GetBattleObjectList(bool isLeft)
    {
        List<long> side = GetSide(isLeft, true);
        List<long> list = m_ActionList.FindAll(side.Contains);
        list.AddRange(side.FindAll(id => !list.Contains(id)));
        return list;
    }

    public CSBattleMap GetBattleMap(SGDirection_Battle direction)
    {
        return _dic_BattleMap[direction];
    }

    /// <summary>Moves the commander's cell on its side's map, then lets the battle controller move its icon.</summary>
    public void UpdateBattleIconPosition(long cmdID, long oldPosition, long newPosition, long skillID)
    {
        CSBattleMap map = GetBattleMap(IsLeftCommander(cmdID) ? SGDirection_Battle.SGB_Left : SGDirection_Battle.SBG_Right);
        int xIndex, yIndex;
        map.SetMapInfoInit((int)oldPosition);
        GetMapIndex((int)newPosition, out xIndex, out yIndex);
        map.SetMapInfoRed(xIndex, yIndex, cmdID);
        CSBattleObjectMgr.Instance.GetBattleController().CommanderChangePosition(cmdID, oldPosition, newPosition, skillID);
    }

    /// <summary>
    /// Gives every commander on the field its side's support buffs, from the commanders in the
    /// support slots 10 to 12.
    /// </summary>
    public void MakeSupportorData()
    {
        foreach (bool isLeft in new[] { true, false })
        {
            long[] supporters = new long[3];
            foreach (long cmdID in GetSide(isLeft, false))
            {
                long position = GetPosition(m_BattleObjectTable[cmdID]);
                if (position >= (long)CSFormInfo.Position_Def.SUP_1 && position <= (long)CSFormInfo.Position_Def.SUP_3)
                    supporters[position - (long)CSFormInfo.Position_Def.SUP_1] = cmdID;
            }
            foreach (long cmdID in GetSide(isLeft, true))
                m_BattleObjectTable[cmdID].Add_Buff_Support(supporters[0], supporters[1], supporters[2]);
        }
    }
    #endregion

    #region Turns
    /// <summary>The server's turn order: (commander, action points) pairs, the next to act first.</summary>
    public void UpdateActionList(List<VarDataPair> actionList)
    {
        m_ActionList.Clear();
        foreach (VarDataPair pair in actionList)
        {
            long previous;
            if (m_ActionPointH.TryGetValue(pair.Var, out previous))
                m_UsedActionPointH[pair.Var] = previous;
            m_ActionPointH[pair.Var] = pair.Value;
            m_ActionList.Add(pair.Var);
        }
    }

    /// <summary>AP: action points now; USED_AP: before the last update; BLUECOUNT: action counts (var 14207).</summary>
    public long GetBattleObjectValue(long cmdID, eBTActionList type)
    {
        long value = 0;
        switch (type)
        {
            case eBTActionList.AP:
                m_ActionPointH.TryGetValue(cmdID, out value);
                break;
            case eBTActionList.USED_AP:
                m_UsedActionPointH.TryGetValue(cmdID, out value);
                break;
            case eBTActionList.BLUECOUNT:
                CSBattleObject battleObject = GetBattleObject(cmdID);
                if (battleObject != null)
                    battleObject.GetVarValue(ActionPointVar, out value);
                break;
        }
        return value;
    }
    #endregion

    #region Values before the battle
    public void SetCMDOldValue(long cmdID, ENUMLIST var, long value)
    {
        Dictionary<ENUMLIST, long> values;
        if (!m_OldValueH.TryGetValue(cmdID, out values))
            m_OldValueH[cmdID] = values = new Dictionary<ENUMLIST, long>();
        values[var] = value;
    }

    /// <summary>0 when none was kept.</summary>
    public long GetOldValue(long cmdID, ENUMLIST var)
    {
        Dictionary<ENUMLIST, long> values;
        long value = 0;
        if (m_OldValueH.TryGetValue(cmdID, out values))
            values.TryGetValue(var, out value);
        return value;
    }
    #endregion

    #region Banned skills
    /// <summary>
    /// The skills the attacked troop's position bans: its TroopsPosition TPOS_BATTLE_BANSKILL row
    /// of the BanSkill table, slots BS_1 to BS_15.
    /// </summary>
    public void InitTroopsBanSkillIDList()
    {
        m_BanSkillIDs.Clear();
        DunTroopsObject troops = DungeonManager.Instance.GetDunTroopsObject(CSBattleObjectMgr.Instance.TroopsObjectID);
        if (troops == null)
            return;
        long banSkillRow = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", troops.GetVarValue(16305L));
        if (banSkillRow <= 0)
            return;
        for (int i = 1; i <= 15; i++)
        {
            long skillID = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + i, banSkillRow);
            if (skillID > 0)
                m_BanSkillIDs.Add(skillID);
        }
    }

    public bool IsSkillUsableOnThisTroopPos(long skillID)
    {
        return !m_BanSkillIDs.Contains(skillID);
    }
    #endregion
}
