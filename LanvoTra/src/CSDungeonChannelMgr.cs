/*
 * Keeps a process-wide table of dungeon channel records keyed by channel id, plus a paged list of
 * those ids used for display. Adding or deleting a channel through the public methods rebuilds the
 * paged list from the table, so the two stay in step. A user-list update works on the stored
 * record in place and does not trigger a rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//================================================================================
// CSDungeonChannelMgr 
// 던젼 채널 정보를 관리하는 매니져
//================================================================================

public class CSDungeonChannelMgr {
    /// <summary>
    /// Holds one dungeon channel; Init empties only the user list and leaves the other fields as
    /// they were.
    /// </summary>
    public class DunChannelInfo {
        public long channelID;
        public long dungeonID;
        public long LeaderAID;   // 방장의 ID
        public string channelName;
        public List<long> UserList = new List<long>();
        public long password;
        public DunChannelInfo() {

        }
        public void Init() {
            UserList.Clear();
        }
    };

    static private CSDungeonChannelMgr instance;
    /// <summary>
    /// The single manager is created on first access and reused after that.
    /// </summary>
    static public CSDungeonChannelMgr Instance {
        get {
            if (instance == null) {
                instance = new CSDungeonChannelMgr();
            }
            return instance;
        }
    }


    /// <summary>
    /// Keys are boxed long channel ids, so a lookup with an int key would not match an existing
    /// entry.
    /// </summary>
    public Hashtable ChannelInfoHashTable_Dun = new Hashtable();



    // RoundTable시를 위한 데이터 
    int m_OpenPageDungenChInven = 10;
    PageDataInven m_DunChInven = new PageDataInven();  //PageData 던전 채널 인벤토리  

    public PageDataInven GetDunChInven()
    {
        return m_DunChInven;
    }

    public void InitDunChInven()
    {
        LanvoTra.StructSort lSort = new LanvoTra.StructSort();
        // Collects every channel id and sorts it, using the id as both the sort key and the value.
        foreach (DictionaryEntry Pair in ChannelInfoHashTable_Dun)
        {
            DunChannelInfo lQuest = (DunChannelInfo)Pair.Value;
            lSort.AddData(lQuest.channelID, lQuest.channelID);
           
        }
        lSort.Sort(true, true);

        //===============================================================
        // 정렬된 데이터를 인벤토리에  입력 시킴 
        //===============================================================
        m_DunChInven.ClearData();
        m_DunChInven.OnePageItemCount = m_OpenPageDungenChInven;
        m_DunChInven.CurPageNumber = 1;

        LanvoTra.LongSortingData tSortAnimal = new LanvoTra.LongSortingData();

        int index = 0;
        for (int i = 0; i < lSort.GetSize(); i++)
        {
            lSort.GetData(i, ref tSortAnimal);
            // The channel id fills both the text column and the value column of each row.
            m_DunChInven.AddData(index, 0, tSortAnimal.KeyValue.ToString(), tSortAnimal.KeyValue, LanvoTra.SortingDataType.EnCotractAnimal);
            index++;
        }

        // Integer division gives a page count: 25 rows at 10 per page give (24/10)+1 = 3, and 0
        // rows give (-1/10)+1 = 1.
        m_DunChInven.MaxPageCount = ((m_DunChInven.GetRowSize() - 1) / m_DunChInven.OnePageItemCount) + 1;
    }

    //-----------------------------------------------------
    #region 채널 정보 관련 

    



    public void ResetChannelInfo_Dun() {
        ChannelInfoHashTable_Dun.Clear();
    }
    public long CountChannelInfoOnMe_Dun() {
        return ChannelInfoHashTable_Dun.Count;
    }

    // 해당 채널을 목록에서 제거한다. 
    void DeleteChannelInfo_DunOnly(DunChannelInfo info) {
        ChannelInfoHashTable_Dun.Remove(info.channelID);
    }

    // 새로운 채널 정보를 등록한다. 
    // 이미 같은 키가 있으면 무조건 덮어 씌운다. 
    public void AddChannelInfo_Dun(DunChannelInfo info) {
        // Removing the old entry first keeps Hashtable.Add from throwing on a duplicate id.
        DeleteChannelInfo_DunOnly(info);
        ChannelInfoHashTable_Dun.Add(info.channelID, info);
        InitDunChInven();
    }

    // 해당 채널을 완전히 삭제 
    public void DeleteChannelInfo_Dun(DunChannelInfo info) {
        ChannelInfoHashTable_Dun.Remove(info.channelID);
        InitDunChInven();
    }

    public bool FindChannelInfo_Dun(long channelID, out DunChannelInfo info) {

        if (ChannelInfoHashTable_Dun.ContainsKey(channelID)) {
            info = (DunChannelInfo)ChannelInfoHashTable_Dun[channelID];
            return true;
        } else {
            // On a miss, the caller gets an empty record with id 0 instead of null.
            info = new DunChannelInfo();
            info.channelID = 0;
            return false;
        }
    }

    public void UpdateDunUserList(List<LanvoTra.VarDataPair> DataList, long firstValue) {

        // This object is replaced by the out argument of the lookup whether or not the id is
        // found.
        DunChannelInfo newDataN = new DunChannelInfo();
        newDataN.UserList.Clear();

        // On a hit, newDataN becomes the stored room, whose list is replaced by these ids.
        if (Instance.FindChannelInfo_Dun(firstValue, out newDataN))
        {
            newDataN.UserList.Clear();

            for (int ss = 0; ss < DataList.Count; ss++)
            {
                LanvoTra.VarDataPair vdp = DataList[ss];
                // Only the Value of each pair is kept, as a user id.
                newDataN.UserList.Add(vdp.Value);
            }
        }
        else{
            // An unknown channel id leaves the table unchanged, and a message is logged only in
            // debug builds.
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError  없는 던젼 리스트 정보가 왔음  ");
        }
    }

    #endregion

   
}
