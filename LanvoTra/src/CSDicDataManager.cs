using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// Look-up dictionaries built once from the CSV tables when CSVDataParser loads them (sound
/// names, tooltips, special missions, quest messages, replays, nation groups, daily dungeons),
/// plus the "new" marks on commanders and items the player has just gained.
/// </summary>
public class CSDicDataManager : TSingleton<CSDicDataManager>
{
    private Dictionary<string, long> m_SoundIndexH = new Dictionary<string, long>();
    private Dictionary<string, Dictionary<string, long>> m_TooltipH = new Dictionary<string, Dictionary<string, long>>();
    private Dictionary<long, List<long>> m_SpecialMissionH = new Dictionary<long, List<long>>();
    private Dictionary<long, List<long>> m_QuestMessageH = new Dictionary<long, List<long>>();
    // episode -> chapter -> replay TIDs
    private Dictionary<long, Dictionary<long, List<long>>> m_ReplayH = new Dictionary<long, Dictionary<long, List<long>>>();
    private Dictionary<long, List<long>> m_NationGroupH = new Dictionary<long, List<long>>();
    private List<long> m_EasyNationList = new List<long>();
    private List<long> m_FabricationItemList = new List<long>();
    private List<long> m_ConstellationGIDList = new List<long>();
    private Dictionary<long, string> m_MessageSystemNameH = new Dictionary<long, string>();
    private List<string> m_UIOpenList = new List<string>();
    private List<long> m_DailyDungeonList = new List<long>();
    private Dictionary<long, List<long>> m_DailyDungeonSubH = new Dictionary<long, List<long>>();
    private Dictionary<long, List<long>> m_DailyDungeonTroopsH = new Dictionary<long, List<long>>();
    private HashSet<long> m_NewCommanderH = new HashSet<long>();
    private HashSet<long> m_NewItemH = new HashSet<long>();

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private static void AddTo(Dictionary<long, List<long>> dic, long key, long value)
    {
        List<long> list;
        if (!dic.TryGetValue(key, out list))
            dic[key] = list = new List<long>();
        if (!list.Contains(value))
            list.Add(value);
    }

    #region Table settings
    public void SetSoundIndex(string prefab, long soundIndex) { m_SoundIndexH[prefab] = soundIndex; }

    /// <summary>0 for a name the Sound table does not know.</summary>
    public long GetSoundIndex(string name)
    {
        long index;
        return name != null && m_SoundIndexH.TryGetValue(name, out index) ? index : 0;
    }

    public bool IsTooltipSameKEY(string prefab) { return m_TooltipH.ContainsKey(prefab); }
    public void SetTooltipControl(string prefab, Dictionary<string, long> controls) { m_TooltipH[prefab] = controls; }

    public void SetSpecialMission(long GID, List<long> missionTIDs) { m_SpecialMissionH[GID] = missionTIDs; }

    public List<long> GetSpecialMission(long GID)
    {
        List<long> list;
        return m_SpecialMissionH.TryGetValue(GID, out list) ? list : null;
    }

    public void SetInitQuestMessageGID(Dictionary<long, List<long>> questMessageTIDs) { m_QuestMessageH = questMessageTIDs; }

    public List<long> GetQuestMessageTIDList(long GID)
    {
        List<long> list;
        return m_QuestMessageH.TryGetValue(GID, out list) ? list : null;
    }

    public void SetInitReplayTID(Dictionary<long, Dictionary<long, List<long>>> replayTIDs) { m_ReplayH = replayTIDs; }

    /// <summary>The first replay of each chapter of the episode, in chapter order.</summary>
    public List<long> GetReplayTIDList_Chapter(long episodeType)
    {
        List<long> list = new List<long>();
        Dictionary<long, List<long>> chapters;
        if (m_ReplayH.TryGetValue(episodeType, out chapters))
        {
            List<long> keys = new List<long>(chapters.Keys);
            keys.Sort();
            foreach (long chapter in keys)
                list.Add(chapters[chapter][0]);
        }
        return list;
    }

    /// <summary>Every replay of the chapter the given replay opens.</summary>
    public List<long> GetReplayTIDList_Stage(long episodeType, long chapterReplayTID)
    {
        Dictionary<long, List<long>> chapters;
        if (m_ReplayH.TryGetValue(episodeType, out chapters))
        {
            foreach (List<long> stages in chapters.Values)
            {
                if (stages.Contains(chapterReplayTID))
                    return stages;
            }
        }
        return new List<long>();
    }

    public void Init_EasyNation(long nationTID) { if (!m_EasyNationList.Contains(nationTID)) m_EasyNationList.Add(nationTID); }
    public void Init_FabricationItemSettings(long itemTID) { if (!m_FabricationItemList.Contains(itemTID)) m_FabricationItemList.Add(itemTID); }
    public void Init_ConstellationGIDSettings(long GID) { if (!m_ConstellationGIDList.Contains(GID)) m_ConstellationGIDList.Add(GID); }
    public void Init_MessageSystemNameSettings(long number, string key) { m_MessageSystemNameH[number] = key; }
    public void Init_UIOpenListNameSettings(string prefab) { if (!m_UIOpenList.Contains(prefab)) m_UIOpenList.Add(prefab); }

    /// <summary>Nations grouped by their NAT_INDEX (the nation group ID).</summary>
    public void Init_NationGroupSettings()
    {
        m_NationGroupH.Clear();
        CSVStream table = CSVDataParser.Instance.GetCSVTable("Nation");
        if (table == null)
            return;
        foreach (string key in table.GetKeyList())
            AddTo(m_NationGroupH, table.GetIntData(key, "NAT_INDEX"), CSVStream.GetLong(key));
    }

    public List<long> GetNationTIDListByGID(long nationGID)
    {
        List<long> list;
        return m_NationGroupH.TryGetValue(nationGID, out list) ? list : null;
    }

    // Nothing in the client reads a commander skill list or troop advice from here; both are
    // looked up in the tables directly.
    public void Init_CMDSkillList() { }
    public void Init_TroopsAdviceSettings() { }
    public void Init_ScenarioMissionDic() { }

    /// <summary>
    /// Daily dungeons: the nations of NAT_TYPE 4, filed under their weekday (NAT_INIT_TYPE), and
    /// each nation's formations (TroopsPosition rows with that TPOS_NAT).
    /// </summary>
    public void Init_DailyDungeonDic()
    {
        m_DailyDungeonList.Clear();
        m_DailyDungeonSubH.Clear();
        m_DailyDungeonTroopsH.Clear();
        CSVStream table = CSVDataParser.Instance.GetCSVTable("Nation");
        if (table == null)
            return;
        foreach (string key in table.GetKeyList())
        {
            if (table.GetIntData(key, "NAT_TYPE") != 4)
                continue;
            long day = table.GetIntData(key, "NAT_INIT_TYPE");
            if (!m_DailyDungeonList.Contains(day))
                m_DailyDungeonList.Add(day);
            long nationTID = CSVStream.GetLong(key);
            AddTo(m_DailyDungeonSubH, day, nationTID);
            m_DailyDungeonTroopsH[nationTID] = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", key);
        }
        m_DailyDungeonList.Sort();
    }

    public List<long> GetDailyDungeonList() { return new List<long>(m_DailyDungeonList); }
    public Dictionary<long, List<long>> GetDailyDungeonSubList() { return new Dictionary<long, List<long>>(m_DailyDungeonSubH); }
    public Dictionary<long, List<long>> GetDailyDungeonTroopsList() { return new Dictionary<long, List<long>>(m_DailyDungeonTroopsH); }

    /// <summary>The last quest still shown in progress for the nation the player last played; 0 if none.</summary>
    public long GetQuestIDInNation(long nationTID)
    {
        if (nationTID <= 0)
            return 0;
        List<long> quests = CSPlayer.Instance.GetPlayerNation().GetQuestIngListOnHUD();
        return quests == null || quests.Count == 0 ? 0 : quests[quests.Count - 1];
    }
    #endregion

    #region New marks
    /// <summary>Marks a commander the player has just gained; only newly created ones count.</summary>
    public void SetNewCommander(long cmdUID, bool isNew)
    {
        if (isNew)
            m_NewCommanderH.Add(cmdUID);
    }

    public bool IsNewCommander(long cmdUID) { return m_NewCommanderH.Contains(cmdUID); }
    public void OnRemoveNewCommander(long cmdUID) { m_NewCommanderH.Remove(cmdUID); }

    public void SetNewItem(long itemUID, bool isNew)
    {
        if (isNew)
            m_NewItemH.Add(itemUID);
    }
    #endregion
}
