/*
 * Holds the client's shared lists of game servers and of the user's characters per server, filled
 * through AddGameServerData and AddUserCharacterData and emptied by the Reset methods.
 * GetGameServerList is the hub: it filters the raw server list for the current player, orders it
 * with StructSort and returns the IDs. The recommended, newest, first, previous-login and
 * my-server helpers each re-run it and pick from its result. Share servers are left out of that
 * list and are found by scanning the raw list instead. Lookups by server ID are linear scans.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace LanvoTra
{
    public class CSGlobalGameServerInfo
    {
        private bool IsInit = false;

        public class GameServerData
        {
            public long ServerID;  //服务器ID
            public string ServerName;  //服务器名字
            public bool useURL;  //联接方式，任务服务器地址
            public string ServerURL;  //服务器地址
            public long ServerIP;  //服务器IP地址
            public int ServerPort;  //服务器PORT
            public int ServerUserCount; //服务器人数
            /// <summary>
            /// GetGameServerList hides servers with value 5 or 3 here from non-GM players.
            /// </summary>
            public int ServerFlag;
            /// <summary>
            /// GetMyGameServerList keeps only servers where this is above zero, and
            /// GetGameServerList also passes it into the sort.
            /// </summary>
            public int playerLv;
            /// <summary>
            /// GetPreviousLoginServerID returns the first listed server that has this set to 1.
            /// </summary>
            public byte isLastPlayServer;
            /// <summary>
            /// Value 1 makes a server a candidate for GetRecommendedServerID, and value 2 makes it
            /// a candidate for GetNewServerID.
            /// </summary>
            public int ServerFlag2;
            public ServerRoleType ServerType;// 0：游戏服务器 1:共享服务器
        }

        public class UserCharacterData
        {
            private long _serverID;
            public long ServerID
            {
                get { return _serverID; }
                set { _serverID = value; }
            }

            private long _aID = 0; // 0 没有该区角色
            public long AID
            {
                get { return _aID; }
                set { _aID = value; }
            }

            private long _level = 0;
            public long Level
            {
                get { return _level; }
                set { _level = value; }
            }

            private string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
        }

        /// <summary>
        /// AddGameServerData refuses duplicate IDs, and GetGameServerData returns the first match.
        /// </summary>
        public List<GameServerData> GameServerList = new List<GameServerData>();
        public List<UserCharacterData> UserCharacterList = new List<UserCharacterData>();
        private static CSGlobalGameServerInfo instance;
        /// <summary>
        /// Created on first read and then shared by every caller, so both lists persist until
        /// reset.
        /// </summary>
        public static CSGlobalGameServerInfo Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CSGlobalGameServerInfo();
                }
                return CSGlobalGameServerInfo.instance;
            }
        }

        public void ResetGameServerList()
        {
            GameServerList.Clear();
        }

        /// <summary>
        /// Returns null rather than an empty list when no server survives the filters, so callers
        /// must check for null.
        /// </summary>
        public List<long> GetGameServerList()
        {
            List<long> list = null;
            StructSort var_Search = new StructSort();
            for (int i = 0, icnt = GameServerList.Count; i < icnt; i++)
            {
                long ServerID = GameServerList[i].ServerID;
                long isLastPlayServer = GameServerList[i].isLastPlayServer;
                long playerLv = GameServerList[i].playerLv;
                // GM accounts bypass these two status checks and still see such servers.
                if (!CSPlayer.Instance.IsGM())
                {
                    //服务器维护中
                    if (GameServerList[i].ServerFlag == 5)
                        continue;
                    //服务器已满
                    if (GameServerList[i].ServerFlag == 3)
                        continue;
                }

                //去掉共享服
                if (GameServerList[i].ServerType != ServerRoleType.GameServerType)
                    continue;

                // Unless the local bypass setting is on, servers are excluded by group of a
                // thousand: ServerID 16045 / 1000 = 16 matches 16001 / 1000 = 16, so every ID from
                // 16000 to 16999 is dropped.
                if (!LocalSave.Instance.getIsByPassTestPower())
                {
                    bool isExcept = false;
                    List<long> exceptList = this.GetExceptList();
                    for (int j = 0, jcnt = exceptList.Count; j < jcnt; j++)
                    {
                        long except = exceptList[j] / 1000;
                        long cur = ServerID / 1000;
                        if (except == cur)
                        {
                            isExcept = true;
                            break;
                        }
                    }
                    if (isExcept)
                    {
                        continue;
                    }
                }

                // The server ID is passed twice, followed by the last-played flag and the player
                // level as further sort inputs.
                var_Search.AddData(ServerID, ServerID, isLastPlayServer, playerLv);
            }

            // 1.先根据最近登陆的角色LV排序(当前登陆角色)
            // 2.排序遵从 服务器类型key  先对闭服排序，再对服务器id排序
            var_Search.Sort();

            //当前服务器状态不是闭服，最近登陆服优先于ID排序
            for (int i = 0; i < var_Search.GetSize(); i++)
            {
                // The loop breaks at the first entry whose KeySValue is at least 1000. Only when
                // every entry stays below 1000 does it reach the last index and call
                // SortDecendLPartFromLastResult over the whole size; a single entry with KeySValue
                // 500 triggers it at i = 0, and an empty sort does neither.
                if (var_Search.GetData(i).KeySValue >= 1000)
                {
                    break;
                }
                else if (i == var_Search.GetSize() - 1)
                {
                    var_Search.SortDecendLPartFromLastResult(var_Search.GetSize());
                }
            }

            LongSortingData var_Data = new LongSortingData();
            // Reset is called only after the IDs have been copied out; an empty sort leaves list
            // null.
            if (var_Search.GetSize() > 0)
            {
                list = new List<long>();
                for (int i = 0; i < var_Search.GetSize(); i++)
                {
                    var_Search.GetData(i, ref var_Data);
                    list.Add(var_Data.KeyValue);
                }
                var_Search.Reset();
            }
            return list;
        }

        public List<long> GetMyGameServerList()
        {
            // Keeps the filtered, sorted order and drops servers whose playerLv is 0 or less; an
            // empty list, never null, comes back when nothing qualifies.
            List<long> gameServerIdList = GetGameServerList();
            List<long> retGameServerIdList = new List<long>();
            if (gameServerIdList == null)
                return retGameServerIdList;
            for (int i = 0; i < gameServerIdList.Count; i++)
            {
                GameServerData serverData = Instance.GetGameServerData(gameServerIdList[i]);
                if (serverData.playerLv > 0)
                {
                    retGameServerIdList.Add(gameServerIdList[i]);
                }
            }
            return retGameServerIdList;
        }

        /// <summary>
        /// Returns 0 when no listed server has ServerFlag2 equal to 1; otherwise it returns a
        /// random candidate, so repeated calls can differ.
        /// </summary>
        public long GetRecommendedServerID()
        {
            long serverID = 0;

            List<long> gameServerIDList = GetGameServerList();
            List<long> recommendedServerIDList = new List<long>();
            if (gameServerIDList != null && gameServerIDList.Count > 0)
            {
                for (int i = 0, icnt = gameServerIDList.Count; i < icnt; i++)
                {
                    CSGlobalGameServerInfo.GameServerData data = Instance.GetGameServerData(gameServerIDList[i]);
                    if (data != null)
                    {
                        if (data.ServerType != ServerRoleType.GameServerType) continue; // 不是游戏服

                        if (data.ServerFlag2 == 1)
                        {
                            serverID = data.ServerID;
                            recommendedServerIDList.Add(serverID);
                        }
                    }
                }
            }
            // Random.Range with int bounds excludes the upper bound, so with 3 candidates the
            // index is 0, 1 or 2.
            if (recommendedServerIDList.Count > 0)
            {
                int cnt = recommendedServerIDList.Count;
                int index = UnityEngine.Random.Range(0, cnt);
                serverID = recommendedServerIDList[index];
            }
            return serverID;
        }

        // 最新服
        public long GetNewServerID()
        {
            // Same random pick as GetRecommendedServerID, but over servers with ServerFlag2 equal
            // to 2; returns 0 when there are none.
            long serverID = 0;

            List<long> gameServerIDList = GetGameServerList();
            List<long> newServerIDList = new List<long>();
            if (gameServerIDList != null && gameServerIDList.Count > 0)
            {
                for (int i = 0, icnt = gameServerIDList.Count; i < icnt; i++)
                {
                    CSGlobalGameServerInfo.GameServerData data = Instance.GetGameServerData(gameServerIDList[i]);
                    if (data != null)
                    {
                        if (data.ServerType != ServerRoleType.GameServerType) continue; // 不是游戏服

                        if (data.ServerFlag2 == 2)
                        {
                            serverID = data.ServerID;
                            newServerIDList.Add(serverID);
                        }
                    }
                }
            }
            if (newServerIDList.Count > 0)
            {
                int cnt = newServerIDList.Count;
                int index = UnityEngine.Random.Range(0, cnt);
                serverID = newServerIDList[index];
            }
            return serverID;
        }

        /// <summary>
        /// Takes the first game server of the sorted list, so the result follows StructSort's
        /// order; returns 0 when the list is null or empty.
        /// </summary>
        public long GetFirstServerID()
        {
            long serverID = 0;
            List<long> gameServerIDList = GetGameServerList();
            List<long> recommendedServerIDList = new List<long>();
            if (gameServerIDList != null && gameServerIDList.Count > 0)
            {
                for (int i = 0, icnt = gameServerIDList.Count; i < icnt; i++)
                {
                    CSGlobalGameServerInfo.GameServerData data = Instance.GetGameServerData(gameServerIDList[i]);
                    if (data != null)
                    {
                        if (data.ServerType != ServerRoleType.GameServerType) continue; // 不是游戏服

                        serverID = data.ServerID;
                        break;
                    }
                }
            }
            return serverID;
        }

        /// <summary>
        /// Scans in sorted order and returns the first server flagged as last played, or 0 if none
        /// is flagged.
        /// </summary>
        public long GetPreviousLoginServerID()
        {
            List<long> gameServerIDList = GetGameServerList();
            if (gameServerIDList != null && gameServerIDList.Count > 0)
            {
                for (int i = 0, icnt = gameServerIDList.Count; i < icnt; i++)
                {
                    CSGlobalGameServerInfo.GameServerData data = Instance.GetGameServerData(gameServerIDList[i]);
                    if ((data != null) && (data.isLastPlayServer == 1))
                    {
                        return data.ServerID;
                    }
                }
            }
            return 0;
        }

        #region 共享服
        /// <summary>
        /// As in the other ID getters, 0 stands for no share server here.
        /// </summary>
        public long GetShareGameServerID()
        {
            GameServerData data = GetShareGameServerData();
            if (data != null)
                return data.ServerID;
            return 0;
        }

        // 获取共享服数据
        public GameServerData GetShareGameServerData()
        {
            // Searches the raw GameServerList because GetGameServerList drops every non-game
            // server; the first share server found wins.
            for (int i = 0, icnt = GameServerList.Count; i < icnt; i++)
            {
                if (GameServerList[i].ServerType == ServerRoleType.ShareGameServerType)
                {
                    return (GameServerList[i]);
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Linear scan that returns the first match or null; the pickers use it to turn sorted IDs
        /// back into records.
        /// </summary>
        public GameServerData GetGameServerData(long ServerID)
        {
            for (int i = 0, icnt = GameServerList.Count; i < icnt; i++)
            {
                if (ServerID == GameServerList[i].ServerID)
                {
                    return GameServerList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false for null or for an ID already present, leaving the existing record
        /// unchanged; returns true after appending.
        /// </summary>
        public bool AddGameServerData(GameServerData serverData)
        {
            if (serverData == null)
                return false;

            GameServerData gameServerData = GetGameServerData(serverData.ServerID);
            if (gameServerData != null)
                return false;

            GameServerList.Add(serverData);

            return true;
        }

        public void ResetUserCharacterList()
        {
            UserCharacterList.Clear();
        }

        /// <summary>
        /// Unlike GetGameServerList, this applies no filters and returns an empty list, not null,
        /// when there are no characters.
        /// </summary>
        public List<long> GetUserCharacterList()
        {
            List<long> list = new List<long>();
            StructSort var_Search = new StructSort();
            for (int i = 0, icnt = UserCharacterList.Count; i < icnt; i++)
            {
                long serverID = UserCharacterList[i].ServerID;
                long Level = UserCharacterList[i].Level;
                long AID = UserCharacterList[i].AID;
                // The sort inputs here are the server ID twice, the character level and the AID.
                var_Search.AddData(serverID, serverID, Level, AID);
            }
            // 1.先根据最近登陆的角色LV排序(LV)
            // 2.排序遵从 服务器类型key  先对闭服排序，再对Lv排序
            var_Search.Sort();

            LongSortingData var_Data = new LongSortingData();
            for (int i = 0; i < var_Search.GetSize(); i++)
            {
                var_Search.GetData(i, ref var_Data);
                list.Add(var_Data.KeyValue);
            }
            var_Search.Reset();
            return list;
        }

        /// <summary>
        /// Returns the first character record for the server, or null if there is none.
        /// </summary>
        public UserCharacterData GetUserCharacterData(long ServerID)
        {
            for (int i = 0, icnt = UserCharacterList.Count; i < icnt; i++)
            {
                if (ServerID == UserCharacterList[i].ServerID)
                {
                    return UserCharacterList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Rejects null and a second record for the same ServerID by returning false; the first
        /// record stays.
        /// </summary>
        public bool AddUserCharacterData(UserCharacterData userCharacterData)
        {
            if (userCharacterData == null)
                return false;

            UserCharacterData gameServerData = GetUserCharacterData(userCharacterData.ServerID);
            if (gameServerData != null)
                return false;

            UserCharacterList.Add(userCharacterData);

            return true;
        }

        #region test
        /// <summary>
        /// Builds a fresh list on every call; GetGameServerList calls it once per server and
        /// compares each entry by ID divided by 1000.
        /// </summary>
        private List<long> GetExceptList()
        {
            List<long> list = new List<long>();
            list.Add(16001);
            list.Add(16002);
            list.Add(16003);
            return list;
        }
        #endregion

    }
}
