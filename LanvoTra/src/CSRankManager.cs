/*
 * Lazily created store for ranking data sent by the server. Each arrival method decodes a packet
 * body with CInputBuffer as varints, reading until buf.Length() reaches strLength, and fills lists
 * of IDs in rank order together with dictionaries of records per ID. Whole boards replace their
 * list, while personal dungeon records and rank-manager 1v1 rows merge into what is already held.
 * ResetRank, ResetGDungeonList and ResetManToMan empty data before a fresh send. Getters return
 * null, 0 or an empty list when nothing is held.
 */
using System.Collections.Generic;
using DralaTec;
using LanvoTra;

/// <summary>
/// Rankings sent by the server: the fame and justice boards (all-time and weekly), the private
/// dungeon records, the chaos boards, the free-war seasons and the one-on-one (man-to-man) board.
/// Each packet body is a run of varint records; a record's fields arrive in the order the
/// INFO classes declare them.
/// </summary>
public class CSRankManager
{
    /// <summary>
    /// The fields are read in wire order Level, Time, Best and WeekBest, which is the order
    /// ReadPDun follows.
    /// </summary>
    public class PDunRank_INFO
    {
        public long Level;
        public long Time;   // ms
        public long Best;   // ms
        public long WeekBest; // ms
    }

    /// <summary>
    /// The subclass adds nothing, so ReadPDun fills either type the same way.
    /// </summary>
    public class PDunWeekRank_INFO : PDunRank_INFO
    {
    }

    public class ManToManRank_INFO
    {
        public long Order;
        public long Point;
    }

    public class ManToManHistory_INFO
    {
        public long Win;    // 0 lost, 1 won
        public long GainPoint;
        public long Time;   // ticks
    }

    public class FreeWarOneUserInfo
    {
        public string name;
        public long serverID;
        public long order;
        public long wincount;
        public long losecount;
        public long gainpoint;
    }

    /// <summary>One free-war season: its players' results keyed by AID, in rank order.</summary>
    public class FreeWarBasicInfo
    {
        /// <summary>
        /// m_AIDList holds the players in insertion order, and m_UserH holds their results.
        /// </summary>
        private List<long> m_AIDList = new List<long>();
        private Dictionary<long, FreeWarOneUserInfo> m_UserH = new Dictionary<long, FreeWarOneUserInfo>();

        /// <summary>The first maxCount players by rank.</summary>
        public List<long> GetFreeWarOneUserAIDList(int maxCount)
        {
            // The list is copied so sorting does not reorder the stored one, then sorted by order
            // ascending; an AID missing from m_UserH throws KeyNotFoundException.
            List<long> list = new List<long>(m_AIDList);
            list.Sort((a, b) => m_UserH[a].order.CompareTo(m_UserH[b].order));
            // For example, orders 3, 1, 2 with maxCount 2 give the AIDs of orders 1 and 2; a
            // maxCount at or above the count returns all, and a negative one makes GetRange throw.
            return list.Count > maxCount ? list.GetRange(0, maxCount) : list;
        }

        public FreeWarOneUserInfo GetFreeWarOneUserInfo(long AID)
        {
            FreeWarOneUserInfo info;
            return m_UserH.TryGetValue(AID, out info) ? info : null;
        }
    }

    private static CSRankManager instance = null;
    public static CSRankManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSRankManager();
            return instance;
        }
    }

    // AIDs (or club IDs) in rank order, per board.
    private List<long> m_FameRank = new List<long>();
    private List<long> m_JusticeRank = new List<long>();
    private List<long> m_WeekFameRank = new List<long>();
    private List<long> m_WeekJusticeRank = new List<long>();
    private List<long> m_PVPRank = new List<long>();
    private List<long> m_ChaosPlayerRank = new List<long>();
    private List<long> m_ChaosGuildRank = new List<long>();
    /// <summary>
    /// Maps an ActionPointType, stored as long, to the player's rank.
    /// </summary>
    private Dictionary<long, long> m_ActMyRank = new Dictionary<long, long>();

    private Dictionary<long, PDunRank_INFO> m_PDunRankH = new Dictionary<long, PDunRank_INFO>();
    // dungeon ID -> AIDs in rank order, and (dungeon ID, AID) -> record
    private Dictionary<long, List<long>> m_PDunWeekListH = new Dictionary<long, List<long>>();
    private Dictionary<long, Dictionary<long, PDunWeekRank_INFO>> m_PDunWeekH = new Dictionary<long, Dictionary<long, PDunWeekRank_INFO>>();

    /// <summary>
    /// A SortedDictionary keeps season numbers ascending, so LastKey finds the newest season.
    /// </summary>
    private SortedDictionary<long, FreeWarBasicInfo> m_FreeWarH = new SortedDictionary<long, FreeWarBasicInfo>();
    private SortedDictionary<long, FreeWarBasicInfo> m_ShareFreeWarH = new SortedDictionary<long, FreeWarBasicInfo>();

    private List<long> m_ManToManRankList = new List<long>();
    private Dictionary<long, ManToManRank_INFO> m_ManToManRankH = new Dictionary<long, ManToManRank_INFO>();
    private List<long> m_ManToManAttackList = new List<long>();
    private Dictionary<long, ManToManHistory_INFO> m_ManToManAttackH = new Dictionary<long, ManToManHistory_INFO>();
    private List<long> m_ManToManDefenseList = new List<long>();
    private Dictionary<long, ManToManHistory_INFO> m_ManToManDefenseH = new Dictionary<long, ManToManHistory_INFO>();

    public bool IsOpenChaosUI { get; set; }
    public bool IsOpenLobbyChaosUI { get; set; }
    public long WeekFameAccScore { get; set; }
    public long WeekJusticeAccScore { get; set; }

    #region Boards
    /// <summary>Reads a board of IDs in rank order into list, replacing it.</summary>
    private static void ReadIDList(List<long> list, int strLength, byte[] strContents)
    {
        // The list is cleared first, so a shorter board leaves no old entries behind.
        list.Clear();
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        // Each ID is one varint; an empty body leaves the board empty.
        while (buf.Length() < strLength)
            list.Add(buf.ReadVarint64());
    }

    public void OnArrivedFameRank(int strLength, byte[] strContents) { ReadIDList(m_FameRank, strLength, strContents); }
    public void OnArrivedJusticeRank(int strLength, byte[] strContents) { ReadIDList(m_JusticeRank, strLength, strContents); }
    public void OnArrivedWeekFameRank(int strLength, byte[] strContents) { ReadIDList(m_WeekFameRank, strLength, strContents); }
    public void OnArrivedWeekJusticeRank(int strLength, byte[] strContents) { ReadIDList(m_WeekJusticeRank, strLength, strContents); }
    public void OnArrivedPVPRank(int strLength, byte[] strContents) { ReadIDList(m_PVPRank, strLength, strContents); }
    public void OnReciveChaosPlayerRankList(int strLength, byte[] strContents) { ReadIDList(m_ChaosPlayerRank, strLength, strContents); }
    public void OnReciveChaosGuildRankList(int strLength, byte[] strContents) { ReadIDList(m_ChaosGuildRank, strLength, strContents); }

    /// <summary>The player's own rank per action land: (ActionPointType, rank) records.</summary>
    public void OnArrivedGDungeonRankList(int strLength, byte[] strContents)
    {
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        // Records merge into what is held, and a type that arrives again overwrites its earlier
        // rank.
        while (buf.Length() < strLength)
        {
            long type = buf.ReadVarint64();
            m_ActMyRank[type] = buf.ReadVarint64();
        }
    }

    public void ResetGDungeonList()
    {
        m_ActMyRank.Clear();
    }

    /// <summary>0 when the player is unranked.</summary>
    public long GetActMyRank(ActionPointType type)
    {
        long rank;
        return m_ActMyRank.TryGetValue((long)type, out rank) ? rank : 0;
    }

    /// <summary>The server recomputed the boards; par1 names the board, 0 for all.</summary>
    public void ResetRank(long rankType)
    {
        // rankType 1 clears fame, 2 clears justice and 3 clears dungeon data, while 0 clears all
        // three; other values clear nothing, and the PVP and chaos boards are never touched here.
        if (rankType == 0 || rankType == 1) { m_FameRank.Clear(); m_WeekFameRank.Clear(); }
        if (rankType == 0 || rankType == 2) { m_JusticeRank.Clear(); m_WeekJusticeRank.Clear(); }
        if (rankType == 0 || rankType == 3) { m_PDunRankH.Clear(); m_PDunWeekListH.Clear(); m_PDunWeekH.Clear(); }
    }
    #endregion

    #region Private dungeon
    /// <summary>The player's records: (dungeon ID, level, time, best, week best).</summary>
    public void OnArrivedPDunRank(int strLength, byte[] strContents)
    {
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        while (buf.Length() < strLength)
        {
            long dunID = buf.ReadVarint64();
            PDunRank_INFO info = new PDunRank_INFO();
            ReadPDun(buf, info);
            // Records merge by dungeon ID, and a later record for the same dungeon replaces the
            // earlier one.
            m_PDunRankH[dunID] = info;
        }
    }

    /// <summary>A dungeon's weekly board: dungeon ID, then (AID, level, time, best, week best) in rank order.</summary>
    public void OnArrivedPDunWeekRank(int strLength, byte[] strContents)
    {
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        // The dungeon ID is read once before the loop; a body with nothing after it stores an
        // empty board.
        long dunID = buf.ReadVarint64();
        List<long> list = new List<long>();
        Dictionary<long, PDunWeekRank_INFO> infoH = new Dictionary<long, PDunWeekRank_INFO>();
        while (buf.Length() < strLength)
        {
            long AID = buf.ReadVarint64();
            PDunWeekRank_INFO info = new PDunWeekRank_INFO();
            ReadPDun(buf, info);
            list.Add(AID);
            infoH[AID] = info;
        }
        // The whole board for this dungeon is replaced, not merged.
        m_PDunWeekListH[dunID] = list;
        m_PDunWeekH[dunID] = infoH;
    }

    private static void ReadPDun(CInputBuffer buf, PDunRank_INFO info)
    {
        info.Level = buf.ReadVarint64();
        info.Time = buf.ReadVarint64();
        info.Best = buf.ReadVarint64();
        info.WeekBest = buf.ReadVarint64();
    }

    public PDunRank_INFO GetPDunRank(long dunID)
    {
        PDunRank_INFO info;
        return m_PDunRankH.TryGetValue(dunID, out info) ? info : null;
    }

    public List<long> GetPDunWeekRkList(long dunID)
    {
        List<long> list;
        // The empty list returned for an unknown dungeon is not stored, so adding to it changes
        // nothing.
        return m_PDunWeekListH.TryGetValue(dunID, out list) ? list : new List<long>();
    }

    public PDunWeekRank_INFO GetPDunWeekRank(long AID, long dunID)
    {
        Dictionary<long, PDunWeekRank_INFO> infoH;
        PDunWeekRank_INFO info = null;
        // This is a two-level lookup, so the result is null when either the dungeon or the AID is
        // missing.
        if (m_PDunWeekH.TryGetValue(dunID, out infoH))
            infoH.TryGetValue(AID, out info);
        return info;
    }
    #endregion

    #region Free war
    public FreeWarBasicInfo GetFreeWarBasicInfo(long seasonNum)
    {
        FreeWarBasicInfo info;
        return m_FreeWarH.TryGetValue(seasonNum, out info) ? info : null;
    }

    public FreeWarBasicInfo GetShareFreeWarBasicInfo(long seasonNum)
    {
        FreeWarBasicInfo info;
        return m_ShareFreeWarH.TryGetValue(seasonNum, out info) ? info : null;
    }

    public long GetLatestFreeWarBasicNumber()
    {
        return LastKey(m_FreeWarH);
    }

    public long GetLatestShareFreeWarBasicNumber()
    {
        return LastKey(m_ShareFreeWarH);
    }

    private static long LastKey(SortedDictionary<long, FreeWarBasicInfo> dic)
    {
        // Returns 0 when there is no season; for example, keys 2, 5 and 7 give 7.
        long last = 0;
        foreach (long key in dic.Keys)
            last = key;
        return last;
    }

    public FreeWarOneUserInfo GetFreeWarOneUserInfo(long seasonNum, long AID)
    {
        FreeWarBasicInfo info = GetFreeWarBasicInfo(seasonNum);
        // Returns null when the season is not held.
        return info == null ? null : info.GetFreeWarOneUserInfo(AID);
    }
    #endregion

    #region Man to man
    /// <summary>The 1v1 lists are sent again: all three start empty.</summary>
    public void ResetManToMan()
    {
        // Each list is cleared together with its dictionary, so the two stay in step.
        m_ManToManRankList.Clear();
        m_ManToManRankH.Clear();
        m_ManToManAttackList.Clear();
        m_ManToManAttackH.Clear();
        m_ManToManDefenseList.Clear();
        m_ManToManDefenseH.Clear();
    }

    /// <summary>Ranking rows: (AID, order, point), appended in rank order.</summary>
    public void OnArrivedManToManRank(int strLength, byte[] strContents)
    {
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        // Rows are appended without clearing, so ResetManToMan must run before a fresh send, or
        // the rows repeat in the list.
        while (buf.Length() < strLength)
        {
            long AID = buf.ReadVarint64();
            ManToManRank_INFO info = new ManToManRank_INFO();
            info.Order = buf.ReadVarint64();
            info.Point = buf.ReadVarint64();
            m_ManToManRankList.Add(AID);
            m_ManToManRankH[AID] = info;
        }
    }

    public void OnArrivedManToManAttack(int strLength, byte[] strContents) { ReadManToManHistory(m_ManToManAttackList, m_ManToManAttackH, strLength, strContents); }
    public void OnArrivedManToManDefense(int strLength, byte[] strContents) { ReadManToManHistory(m_ManToManDefenseList, m_ManToManDefenseH, strLength, strContents); }

    /// <summary>History rows: (opponent AID, win, gain point, time), appended newest first.</summary>
    private static void ReadManToManHistory(List<long> list, Dictionary<long, ManToManHistory_INFO> infoH, int strLength, byte[] strContents)
    {
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        while (buf.Length() < strLength)
        {
            long key = buf.ReadVarint64();
            ManToManHistory_INFO info = new ManToManHistory_INFO();
            info.Win = buf.ReadVarint64();
            info.GainPoint = buf.ReadVarint64();
            info.Time = buf.ReadVarint64();
            // Each key is listed once, so a later row for the same opponent replaces the record
            // but keeps its first position.
            if (!infoH.ContainsKey(key))
                list.Add(key);
            infoH[key] = info;
        }
    }

    /// <summary>
    /// These getters return the stored lists themselves, so callers see later changes and any edit
    /// they make changes the store.
    /// </summary>
    public List<long> GetManToManRankList() { return m_ManToManRankList; }
    public List<long> GetManToManAttackList() { return m_ManToManAttackList; }
    public List<long> GetManToManDefenseList() { return m_ManToManDefenseList; }

    public ManToManRank_INFO GetManToManRankInfo(long AID)
    {
        ManToManRank_INFO info;
        return m_ManToManRankH.TryGetValue(AID, out info) ? info : null;
    }

    public ManToManHistory_INFO GetManToManAttackInfo(long key)
    {
        ManToManHistory_INFO info;
        return m_ManToManAttackH.TryGetValue(key, out info) ? info : null;
    }

    public ManToManHistory_INFO GetManToManDefenseInfo(long key)
    {
        ManToManHistory_INFO info;
        return m_ManToManDefenseH.TryGetValue(key, out info) ? info : null;
    }
    #endregion
}
