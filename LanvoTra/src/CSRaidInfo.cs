/*
 * Holds raid ranking and guild raid data for the client in a singleton that is created on first
 * use. Each Parse method walks a byte buffer one record at a time, reading varints with a new
 * DralaTec.CInputBuffer per record, and updates or adds entries in one of five dictionaries. The
 * list getters load the stored values into a StructSort, sort them, and return only the keys in
 * sorted order. Per-user deal data can only be attached to raids that were parsed earlier, and
 * InitMyGuildRaidUserList then merges it across raids. ClearRaidInfo empties every store, and
 * RequestRankList clears them before sending a new raid info request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LanvoTra;

public class CSRaidInfo
{
    /// <summary>
    /// One player's entry in the personal raid ranking, keyed by AID in m_raidPersonalInfo.
    /// </summary>
    public class RaidPersonalGlobalInfo
    {
        public long AID;
        public long dealPoint;
    }
    /// <summary>
    /// One guild's entry in the guild raid ranking, keyed by GEID in m_raidGuildInfo; curStep is
    /// the second sort key after dealPoint.
    /// </summary>
    public class RaidGuildGlobalInfo
    {
        public long GEID;
        public long dealPoint;
        public int TroopPosID;
        public int curStep;
    }

    /// <summary>
    /// One user's deal totals. It is used both for a single raid's entries and for the merged
    /// per-user totals that InitMyGuildRaidUserList builds across all raids.
    /// </summary>
    public class MyGuildRaidUserDealPoint
    {
        public long AID;
        public long dealPoint;
        public long firstDealPoint;
        public int attackCount;
    }
    /// <summary>
    /// One raid of the player's guild, keyed by REID. Its user list is filled only by
    /// ParseMyGuildRaidInfoUserDealPointList, which appends, so one AID can appear more than once.
    /// </summary>
    public class MyGuildRaidInfo
    {
        public long REID;
        public int TroopPosID;
        public long CallerAID;
        public long LastAID;
        public int curStep;
        public int finishingType;
        public long spawnTime;
        //누적 딜량 확인
        public List<MyGuildRaidUserDealPoint> m_myGuildraidInfoUserDealPoint = new List<MyGuildRaidUserDealPoint>();
        /// <summary>
        /// Returns the AIDs of this raid's user entries, ordered by StructSort with dealPoint as
        /// the first key and attackCount as the second. A user listed twice appears twice.
        /// </summary>
        public List<long> GetMyGuildraidInfoUserDealPoint()
        {
            StructSort sortData = new StructSort();
            foreach (MyGuildRaidUserDealPoint raidInfo in m_myGuildraidInfoUserDealPoint)
            {         
                sortData.AddData(raidInfo.AID, raidInfo.dealPoint, raidInfo.attackCount, 0);
            }
            sortData.Sort(false, false, false); //dealPoint => key1, attackCount => key2 정렬
            List<long> GEIDInfoList = new List<long>();
            for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
            {
                LongSortingData data = new LongSortingData();
                sortData.GetData(i, ref data);
                GEIDInfoList.Add(data.KeyValue); //정렬된 AID 리스트 담기
            }
            sortData.Reset();   //StructSort 초기화      
            return GEIDInfoList;
        }
        public void Clear()
        {
            m_myGuildraidInfoUserDealPoint.Clear();
        }
    }

    static CSRaidInfo instance = null;
    /// <summary>
    /// Lazily creates the single shared instance on first access, so all callers share the same
    /// dictionaries.
    /// </summary>
    public static CSRaidInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSRaidInfo();
            }
            return instance;
        }
    }

    public bool IsOpenRaidUI
    {
        get;
        set;
    }

    public bool IsOpenJewelRaidUI
    {
        get;
        set;
    }

    Dictionary<long, RaidPersonalGlobalInfo> m_raidPersonalInfo = new Dictionary<long, RaidPersonalGlobalInfo>(); //개인순위
    Dictionary<long, RaidGuildGlobalInfo> m_raidGuildInfo = new Dictionary<long, RaidGuildGlobalInfo>();     //길드순위
    /// <summary>
    /// Keyed by REID. The user lists inside these entries are cleared by ClearRaidInfo before the
    /// dictionary itself is cleared.
    /// </summary>
    Dictionary<long, MyGuildRaidInfo> m_myGuildraidInfo = new Dictionary<long, MyGuildRaidInfo>();     //길드레이드정보
    /// <summary>
    /// Merged per-user totals across all guild raids, built by InitMyGuildRaidUserList and rebuilt
    /// in sorted insertion order.
    /// </summary>
    Dictionary<long, MyGuildRaidUserDealPoint> _myGuildRaidUserDic = new Dictionary<long, MyGuildRaidUserDealPoint>();     //길드레이드 유저정보 인메모리 담기
    /// <summary>
    /// AID to first deal point, written by ParseRaidFirstDPPerSonalOrderList in sorted order.
    /// </summary>
    Dictionary<long, long> _raidFirstDPPersonalOrderDic = new Dictionary<long, long>();     //최초딜값 유저정보 인메모리 담기

    /// <summary>
    /// Each record is an AID varint followed by a dealPoint varint. A known AID has its dealPoint
    /// overwritten, and a new AID gets a fresh entry.
    /// </summary>
    public void ParseRaidPersonalRankList(int length, byte[] buffer)
    {
        int offset = 0;
        while (length > 0)
        {
            // Each record gets a fresh reader that starts at the current offset, so Length()
            // counts only that record's bytes.
            DralaTec.CInputBuffer inputBuf = new DralaTec.CInputBuffer(buffer, offset);

            long AID = inputBuf.ReadVarint64();
            if (m_raidPersonalInfo.ContainsKey(AID))
            {
                RaidPersonalGlobalInfo info = m_raidPersonalInfo[AID];
                info.AID = AID;
                info.dealPoint = inputBuf.ReadVarint64();
            }
            else
            {
                RaidPersonalGlobalInfo info = new RaidPersonalGlobalInfo();
                info.AID = AID;
                info.dealPoint = inputBuf.ReadVarint64();
                m_raidPersonalInfo.Add(AID, info);
            }
            // Both values move by the bytes just consumed. The loop ends once the remaining length
            // reaches zero or below.
            offset += inputBuf.Length();
            length -= inputBuf.Length();
        }
        // The logged value is the leftover length, which is zero or negative after the loop.
        if (CSUtils.IsDebug())
            Debug.Log("ParseRaidPersonalRankList buffer length: " + length);
    }

    /// <summary>
    /// Returns AIDs in the order StructSort gives for dealPoint as the only key. It builds a new
    /// list on each call.
    /// </summary>
    public List<long> GetRaidPersonalInfoList()
    {
        StructSort sortData = new StructSort();
        foreach (RaidPersonalGlobalInfo raidInfo in m_raidPersonalInfo.Values)
        {         
            sortData.AddData(raidInfo.AID, raidInfo.dealPoint, 0, 0);
        }
        sortData.Sort(false, false, false); //dealPoint => key1 정렬
        List<long> GEIDInfoList = new List<long>();
        for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
        {
            LongSortingData data = new LongSortingData();
            sortData.GetData(i, ref data);
            GEIDInfoList.Add(data.KeyValue);    //정렬된 유저키값 리스트 담기
        }
        sortData.Reset();   //StructSort 초기화
        return GEIDInfoList;
    }

    /// <summary>
    /// A linear scan over the values. Because every entry is stored under its own AID, this finds
    /// the same entry a key lookup would.
    /// </summary>
    public RaidPersonalGlobalInfo GetRaidPersonalInfo(long aID)
    {
        foreach(RaidPersonalGlobalInfo info in m_raidPersonalInfo.Values)
        {
            if(info.AID == aID)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Each record holds GEID, dealPoint (64-bit), TroopPosID and curStep (32-bit) in that order.
    /// The same fields are read for both new and existing guilds, so the reader stays aligned
    /// either way.
    /// </summary>
    public void ParseRaidGuildRankList(int length, byte[] buffer)
    {
        int offset = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuf = new DralaTec.CInputBuffer(buffer, offset);

            long GEID = inputBuf.ReadVarint64();
            if (m_raidGuildInfo.ContainsKey(GEID))
            {
                RaidGuildGlobalInfo info = m_raidGuildInfo[GEID];
                info.GEID = GEID;
                info.dealPoint = inputBuf.ReadVarint64();
                info.TroopPosID = inputBuf.ReadVarint32();
                info.curStep = inputBuf.ReadVarint32();
            }
            else
            {
                RaidGuildGlobalInfo info = new RaidGuildGlobalInfo();
                
                info.GEID = GEID;
                info.dealPoint = inputBuf.ReadVarint64();
                info.TroopPosID = inputBuf.ReadVarint32();
                info.curStep = inputBuf.ReadVarint32();

                m_raidGuildInfo.Add(GEID, info);
            }
            offset += inputBuf.Length();
            length -= inputBuf.Length();
            if (CSUtils.IsDebug())
                Debug.Log(" ParseRaidGuildRankList GEID:" + m_raidGuildInfo[GEID].GEID + " dealPoint: " + m_raidGuildInfo[GEID].dealPoint);
        }
        if (CSUtils.IsDebug())
            Debug.Log("ParseRaidGuildRankList buffer length: " + length);
    }

    /// <summary>
    /// Returns GEIDs sorted with dealPoint as the first key and curStep as the second, so guilds
    /// with equal damage are ordered by step.
    /// </summary>
    public List<long> GetRaidGuildInfoList()
    {
        StructSort sortData = new StructSort();
        foreach (RaidGuildGlobalInfo raidInfo in m_raidGuildInfo.Values)
        {         
            sortData.AddData(raidInfo.GEID, raidInfo.dealPoint, raidInfo.curStep, 0);
        }
        sortData.Sort(false, false, false); //dealPoint => key1, curStep => key2 정렬
        List<long> GEIDInfoList = new List<long>();
        for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
        {
            LongSortingData data = new LongSortingData();
            sortData.GetData(i, ref data);
            GEIDInfoList.Add(data.KeyValue);    //정렬된 길드키값 리스트 담기
        }
        sortData.Reset();   //StructSort 초기화
        return GEIDInfoList;
    }

    /// <summary>
    /// A linear scan by GEID. It returns null when the guild has not been parsed yet.
    /// </summary>
    public RaidGuildGlobalInfo GetGetRaidGuildInfo(long guildID)
    {
        foreach (RaidGuildGlobalInfo info in m_raidGuildInfo.Values)
        {
            if (info.GEID == guildID)
            {
                return info;
            }
        }
        return null;
    }
    //----------------------------------------------------------------------------같은 길드정보
    public MyGuildRaidInfo GetGuildRaidInfo(long REID)
    {
        // Returns null for an REID that ParseMyGuildRaidInfoList has not stored.
        if (m_myGuildraidInfo.ContainsKey(REID))
        {
            return m_myGuildraidInfo[REID];
        }
        return null;
    }

    /// <summary>
    /// Returns the raid with the latest spawnTime whose troop position belongs to the given nation.
    /// It returns null when the nation ID is zero or below, or when no match has a spawnTime above
    /// zero.
    /// </summary>
    public MyGuildRaidInfo GetLastRaidInfoByNationGID(long a_NationGID)
    {
        MyGuildRaidInfo myGuildRaidInfo = null;
        if (a_NationGID <= 0)
            return myGuildRaidInfo;

        List<long> raidGuildInfoList = new List<long>();
        foreach (var raidInfo in m_myGuildraidInfo.Values)
        {
            // Two CSV lookups map a raid to its nation: TroopPosID gives a TroopsPosition row's
            // TPOS_NAT value, and that value gives a Nation row's NAT_INDEX.
            long TroopsPos_Index = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", raidInfo.TroopPosID);
            long NationGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", TroopsPos_Index);
            if (a_NationGID == NationGID)
            {
                raidGuildInfoList.Add(raidInfo.REID);
            }
        }
        long maxspawnTime = 0;
 
        for (int i = 0; i < raidGuildInfoList.Count; ++i)
        {
            long raidListData = raidGuildInfoList[i];
            long spawnTime = m_myGuildraidInfo[raidListData].spawnTime;

            // The comparison is strict, so on equal spawn times the first match found is kept. For
            // example, with spawn times 100, 250 and 250, the first raid at 250 is returned.
            if (spawnTime > maxspawnTime)
            {
                myGuildRaidInfo = m_myGuildraidInfo[raidListData];
                maxspawnTime = spawnTime;
            }
        }

        return myGuildRaidInfo;
    }

    //누적 딜값 리스트 
    public MyGuildRaidUserDealPoint GetMyGuildRaidUserDealPoint(long raidEID, long aID)
    {
        // Returns the first entry for this AID in the raid's user list, or null if the raid or the
        // user is missing.
        MyGuildRaidInfo guildRaidInfo = GetGuildRaidInfo(raidEID);

        if (guildRaidInfo != null)
        {
            int Count = guildRaidInfo.m_myGuildraidInfoUserDealPoint.Count;
            for (int i = 0; i < Count; ++i)
            {
                if (guildRaidInfo.m_myGuildraidInfoUserDealPoint[i].AID == aID)
                {
                    return guildRaidInfo.m_myGuildraidInfoUserDealPoint[i];
                }
            }
        }
        return null;
    }
    //누적 딜값 확인
    public void ParseMyGuildRaidInfoUserDealPointList(int length, byte[] buffer)
    {
        // Each record is REID, AID (64-bit), then dealPoint, attackCount and firstDealPoint
        // (32-bit), and each record is appended to that raid's user list.
        int offset = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuf = new DralaTec.CInputBuffer(buffer, offset);

            long reid = inputBuf.ReadVarint64();

            // The raid must already have been stored by ParseMyGuildRaidInfoList.
            MyGuildRaidInfo myGuildReaidInfo = GetGuildRaidInfo(reid);
            if(myGuildReaidInfo == null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("ParseMyGuildRaidInfoUserDealPointList reid not exist " + reid);

                // An unknown REID stops parsing, and all remaining records in the buffer are
                // dropped.
                break;
            }
              
            MyGuildRaidUserDealPoint info = new MyGuildRaidUserDealPoint();

            info.AID = inputBuf.ReadVarint64();
            info.dealPoint = inputBuf.ReadVarint32();
            info.attackCount = inputBuf.ReadVarint32();
            info.firstDealPoint = inputBuf.ReadVarint32();

            offset += inputBuf.Length();
            length -= inputBuf.Length();
            // Entries are appended without checking for an existing AID, so parsing the same data
            // twice without ClearRaidInfo doubles the entries.
            myGuildReaidInfo.m_myGuildraidInfoUserDealPoint.Add(info);

            if (CSUtils.IsDebug())
                Debug.Log(" MyGuildUserDealPoint REID" + reid + " aid:" + info.AID + " dealPoint: " + info.dealPoint + " attackCount:" + info.attackCount);
        }
        if (CSUtils.IsDebug())
            Debug.Log("ParseMyGuildUserDealPoint buffer length: " + length);
    }
    //최초딜값 리스트 받기
    public void ParseRaidFirstDPPerSonalOrderList(int length, byte[] buffer)
    {
        // Records are gathered into a StructSort first, so the dictionary below is filled in
        // sorted order rather than in buffer order.
        StructSort sortData = new StructSort();
        int offset = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuf = new DralaTec.CInputBuffer(buffer, offset);

            long AID = inputBuf.ReadVarint64();
            int firstDealPoint = inputBuf.ReadVarint32();

            sortData.AddData(AID, firstDealPoint, 0, 0);
            if (CSUtils.IsDebug())
                Debug.Log("ParseRaidFirstDPPerSonalOrderList " + AID + " :"+ firstDealPoint);

            offset += inputBuf.Length();
            length -= inputBuf.Length();
        }

        sortData.Sort(false, false, false);

        for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
        {
            LongSortingData data = new LongSortingData();
            sortData.GetData(i, ref data);
            // An AID that is already present keeps its slot and gets the new value. A new AID is
            // added after the existing ones.
            if (_raidFirstDPPersonalOrderDic.ContainsKey(data.KeyValue))
            {
                _raidFirstDPPersonalOrderDic[data.KeyValue] = data.Key1;
            }
            else
            {
                _raidFirstDPPersonalOrderDic.Add(data.KeyValue, data.Key1);
            }
        }
        sortData.Reset();   //StructSort 초기화

        if (CSUtils.IsDebug())
            Debug.Log("ParseRaidFirstDPPerSonalOrderList buffer length: " + length);
    }


    /// <summary>
    /// Each record is REID, TroopPosID, CallerAID, LastAID, curStep, finishingType and spawnTime,
    /// in that order. Existing raids are updated in place, so their user lists survive a refresh.
    /// </summary>
    public void ParseMyGuildRaidInfoList(int length, byte[] buffer)
    {
        int offset = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuf = new DralaTec.CInputBuffer(buffer, offset);
            long reid = inputBuf.ReadVarint64();
            MyGuildRaidInfo info;
            if (m_myGuildraidInfo.ContainsKey(reid))
            {
                info = m_myGuildraidInfo[reid];
                info.REID = reid;
                info.TroopPosID = inputBuf.ReadVarint32();
                info.CallerAID = inputBuf.ReadVarint64();
                info.LastAID = inputBuf.ReadVarint64();
                info.curStep = inputBuf.ReadVarint32();
                info.finishingType = inputBuf.ReadVarint32();
                info.spawnTime = inputBuf.ReadVarint64();
            }
            else
            {
                info = new MyGuildRaidInfo();
                info.REID = reid;
                info.TroopPosID = inputBuf.ReadVarint32();
                info.CallerAID = inputBuf.ReadVarint64();
                info.LastAID = inputBuf.ReadVarint64();
                info.curStep = inputBuf.ReadVarint32();
                info.finishingType = inputBuf.ReadVarint32();
                info.spawnTime = inputBuf.ReadVarint64();
                m_myGuildraidInfo.Add(reid, info);
            }


            offset += inputBuf.Length();
            length -= inputBuf.Length();

            MyGuildRaidInfo raidInfo = m_myGuildraidInfo[reid];
            if (CSUtils.IsDebug())
                Debug.Log(" ParseMyGuildRaidInfoList GEID:" + raidInfo.REID + " TroopPosID: " + raidInfo.TroopPosID);
            if (CSUtils.IsDebug())
                Debug.Log(" CallerAID:" + raidInfo.CallerAID + " LastAID: " + raidInfo.LastAID);
            if (CSUtils.IsDebug())
                Debug.Log(" curStep :" + raidInfo.curStep + " finishingType: " + raidInfo.finishingType);
            
            // The spawn time is converted to a DateTime only for the debug log below.
            DateTime spawnTime = CSUtils.GetConvertedDateTimeFromLong(raidInfo.spawnTime);
            if (CSUtils.IsDebug())
                Debug.Log(" spawnTime :" + spawnTime.ToString());
        }
        if (CSUtils.IsDebug())
            Debug.Log("ParseMyGuildRaidInfoList buffer length: " + length);
    }

    /// <summary>
    /// Returns REIDs ordered by StructSort with spawnTime as the only key.
    /// </summary>
    public List<long> GetMyGuildRaidInfoList()
    {
        StructSort sortData = new StructSort();
        foreach (MyGuildRaidInfo raidInfo in m_myGuildraidInfo.Values)
        {
            sortData.AddData(raidInfo.REID, raidInfo.spawnTime, 0, 0);
        }
        sortData.Sort(false, false, false); //spawnTime => key1 정렬
        List<long> GEIDInfoList = new List<long>();
        for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
        {
            LongSortingData data = new LongSortingData();
            sortData.GetData(i, ref data);
            GEIDInfoList.Add(data.KeyValue); //정렬된 길드레이드ID 리스트 담기
        }
        sortData.Reset();   //StructSort 초기화
        return GEIDInfoList;
    }

    /// <summary>
    /// Merges each user's entries from every raid into _myGuildRaidUserDic by summing dealPoint and
    /// attackCount and keeping the largest firstDealPoint. It then rebuilds the dictionary in
    /// StructSort order. The dictionary is not cleared first, so leftover totals from an earlier
    /// call are added to.
    /// </summary>
    public void InitMyGuildRaidUserList()
    {
        StructSort sortData = new StructSort();

        foreach (MyGuildRaidInfo myGuildraidInfo in m_myGuildraidInfo.Values)
        {
            foreach (MyGuildRaidUserDealPoint dealPointInfo in myGuildraidInfo.m_myGuildraidInfoUserDealPoint)
            {
                // Example: AID 5 has (deal 100, attacks 2, first 30) in raid A and (deal 50,
                // attacks 1, first 40) in raid B. The merged entry is deal 150, attacks 3, first
                // 40.
                if (_myGuildRaidUserDic.ContainsKey(dealPointInfo.AID))
                {
                    _myGuildRaidUserDic[dealPointInfo.AID].dealPoint += dealPointInfo.dealPoint;
                    _myGuildRaidUserDic[dealPointInfo.AID].attackCount += dealPointInfo.attackCount;
                    _myGuildRaidUserDic[dealPointInfo.AID].firstDealPoint = System.Math.Max(_myGuildRaidUserDic[dealPointInfo.AID].firstDealPoint, dealPointInfo.firstDealPoint);
                }
                else
                {
                    MyGuildRaidUserDealPoint userInfo = new MyGuildRaidUserDealPoint();
                    userInfo.AID = dealPointInfo.AID;
                    userInfo.dealPoint = dealPointInfo.dealPoint;
                    userInfo.attackCount = dealPointInfo.attackCount;
                    userInfo.firstDealPoint = dealPointInfo.firstDealPoint;
                    _myGuildRaidUserDic.Add(dealPointInfo.AID, userInfo);
                }
            }

        }

        // Sort keys are dealPoint, then firstDealPoint, then attackCount. AddData's arguments come
        // back as KeyValue, Key1, Key2 and Key3.
        foreach (MyGuildRaidUserDealPoint info in _myGuildRaidUserDic.Values)
        {
            sortData.AddData(info.AID, info.dealPoint, info.firstDealPoint, info.attackCount);
        }

        sortData.Sort(false, false, false);
        // The dictionary is emptied and refilled from the sorted data, so its entries are replaced
        // by new objects in sorted insertion order.
        _myGuildRaidUserDic.Clear();
        for (int i = 0, iCount = sortData.GetSize(); i < iCount; ++i)
        {
            LongSortingData data = new LongSortingData();
            sortData.GetData(i, ref data);
            MyGuildRaidUserDealPoint info = new MyGuildRaidUserDealPoint();
            info.AID = data.KeyValue;
            info.dealPoint = data.Key1;
            info.firstDealPoint = data.Key2;
            info.attackCount = (int)data.Key3;
            _myGuildRaidUserDic.Add(info.AID, info);
        }
        sortData.Reset();   //StructSort 초기화
    }

    /// <summary>
    /// Sums the merged dealPoint values. It is zero until InitMyGuildRaidUserList has run.
    /// </summary>
    public long GetTotalMyGuildDealCount()
    {
        long total = 0;
        foreach (MyGuildRaidUserDealPoint info in _myGuildRaidUserDic.Values)
        {
            total += info.dealPoint;
        }
        return total;
    }

    /// <summary>
    /// Empties every store. Each raid's user list is cleared first, so any MyGuildRaidInfo a caller
    /// still holds is emptied as well.
    /// </summary>
    public void ClearRaidInfo()
    {
        _raidFirstDPPersonalOrderDic.Clear();
        m_raidPersonalInfo.Clear();
        m_raidGuildInfo.Clear();
        foreach (MyGuildRaidInfo info in m_myGuildraidInfo.Values)
        {
            info.Clear();
        }
        m_myGuildraidInfo.Clear();
        _myGuildRaidUserDic.Clear();
    }

    /// <summary>
    /// Keeps only the merged users whose guild ID from CSPlayer matches the local player's guild.
    /// </summary>
    public List<long> GetMyGuildRaidInfoByAIDList()
    {     
        List<long> myGuildByAID = new List<long>();
        foreach(long aID in _myGuildRaidUserDic.Keys)
        {
            long guildID = CSPlayer.Instance.Get_GuildID(aID);
            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            if(guildID == myGuildID)
            {
                myGuildByAID.Add(aID);
            }
        }
        return myGuildByAID;
    }

    /// <summary>
    /// Looks up the merged totals, so it returns null until InitMyGuildRaidUserList has run.
    /// </summary>
    public MyGuildRaidUserDealPoint GetmyGuildRaidInfoByAID(long aID)
    {      
        if (_myGuildRaidUserDic.ContainsKey(aID))
        {
            return _myGuildRaidUserDic[aID];
        }
        return null;
    }

    /// <summary>
    /// Copies the AIDs in the dictionary's enumeration order.
    /// </summary>
    public List<long> GetRaidFirstDPPersonalOrderList()
    {

        List<long> raidFirstPoints = new List<long>();
        foreach (long AID in _raidFirstDPPersonalOrderDic.Keys)
        {
            raidFirstPoints.Add(AID);
        }
        return raidFirstPoints;
    }

    /// <summary>
    /// Returns 0 for an unknown AID.
    /// </summary>
    public long GetRaidFirstPoint(long aID)
    {
        if (_raidFirstDPPersonalOrderDic.ContainsKey(aID))
        {
            return _raidFirstDPPersonalOrderDic[aID];
        }
        return 0;
    }

    /// <summary>
    /// Uses the first-deal dictionary first, then the merged per-user totals, and returns 0 if
    /// neither has the local player.
    /// </summary>
    public long GetMyRaidFirstPoint()
    {
        long myAid = CSPlayer.Instance.GetMyAID();
        if (_raidFirstDPPersonalOrderDic.ContainsKey(myAid))
        {
            return _raidFirstDPPersonalOrderDic[myAid];
        }
        MyGuildRaidUserDealPoint myGuildReaidDealInfo = GetmyGuildRaidInfoByAID(myAid);
        if(myGuildReaidDealInfo != null)
        {
            return myGuildReaidDealInfo.firstDealPoint;
        }
        return 0;
    }

    /// <summary>
    /// Clears all stored raid data before sending the request, so the getters return empty results
    /// until the new data is parsed.
    /// </summary>
    public void RequestRankList()
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestRaidRankList");
        Instance.ClearRaidInfo();
        TSingleton<CSGamePacket>.Instance.RequestRaidInfo(12);
    }
}
