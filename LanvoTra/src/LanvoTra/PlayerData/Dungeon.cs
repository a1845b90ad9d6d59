/*
 * Keeps one dungeon's state on the client: teams of troop objects keyed by id, the current
 * group-war order and battle phase, and a fixed set of return slots. Lookups by TO_ID walk every
 * team in dictionary order and stop at the first hit. Dungeon and instance ids come from
 * GetVarValue on the InventoryBase side, and the mode comes from the CSV table row for that
 * instance id. InitDunReturnType must run before the return slots are read or written, because the
 * slots are created there. Reset empties the teams but leaves the return slots alone.
 */
namespace LanvoTra.PlayerData
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class Dungeon : InventoryBase
    {
        /// <summary>
        /// GetDunTeam keys this by a DungeonTeamType value cast to a number, and GetNewDunTeam by a
        /// raw id, so both share one key space.
        /// </summary>
        private Dictionary<long, DunTeam> m_teamDic = new Dictionary<long, DunTeam>();

        private GWarDun_Order _m_gwarDun_Order;
        private GWarDun_BattleState _m_gwardun_battlestate;

        public GWarDun_Order M_GWarDun_Order
        {
            get { return _m_gwarDun_Order; }
            set { _m_gwarDun_Order = value; }
        }

        public GWarDun_BattleState M_GWarDun_BattleState
        {
            get { return _m_gwardun_battlestate; }
            set { _m_gwardun_battlestate = value; }
        }


        public bool IsWaitingSecondGWar()
        {
            // True only in the after-battle phase of the first order; every other pairing,
            // including order one in any other phase, gives false.
            if (M_GWarDun_Order == GWarDun_Order.GWarDun_Order_One && M_GWarDun_BattleState == GWarDun_BattleState.DunState_After)
                return true;
            return false;
        }
        /// <summary>
        /// 获取一个指定的编队(新的编队或者原来的编队)
        /// </summary>
        public DunTeam GetNewDunTeam(long teamID, out Boolean IsNew)
        {
            // The first call for an id creates a team, links it back to this dungeon and stores
            // it, with IsNew true. Later calls return that same instance with IsNew false.
            if (m_teamDic.ContainsKey(teamID))
            {
                IsNew = false;
                return m_teamDic[teamID];
            }
            else
            {
                DunTeam result = new DunTeam();
                result.OwnerDungeon = this;
                m_teamDic.Add(teamID, result);
                IsNew = true;
                return result;
            }
        }

        /// <summary>
        /// 根据编队类型获取编队
        /// </summary>
        public DunTeam GetDunTeam(DungeonTeamType teamType)
        {
            // The enum goes through int to Int64, so it matches a key added through GetNewDunTeam
            // with the same number. Returns null when no such team exists yet.
            Int64 teamID =  (int)teamType;
            if (m_teamDic.ContainsKey(teamID))
            {
                return m_teamDic[teamID];
            }

            return null;
        }

        /// <summary>
        /// 获取当前副本ID
        /// </summary>
        public Int64 GetDunID()
        {
            return GetVarValue(16103L);
        }

		public Int64 GetDunOID()
		{
			return GetVarValue(16102L);
		}

		public DUNGEON_TYPE GetMode()
		{
			// Reads the DG_MODE column of the "Dungeon" table in the row for GetDunOID, then
			// narrows it to Int32 before casting to the enum.
			return (DUNGEON_TYPE)(Int32)CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MODE", GetDunOID());
		}

        /// <summary>
        /// 根据TO_ID获取它不在的编队
        /// </summary>
        public DunTeam GetOtherDunTeamByTO_ID(Int64 TO_ID)
        {
            foreach (DunTeam team in m_teamDic.Values)
            {


                // Picks the first team, in dictionary order, that has no troop for
                // DungeonManager.Instance.PlayerTOID. If the player is in no team, the first team
                // is returned.
                DunTroopsObject tmpObj = team.GetDunTroopObject(DungeonManager.Instance.PlayerTOID);// 连我自己都不在的就是 对手
                if (tmpObj == null)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("GetOtherDunTeamByTO_ID AID: " + TO_ID);
                    }
                    return team;
                }
            }

            return null;
        }

        /// <summary>
        /// 根据TO_ID获取它在的编队
        /// </summary>
        public DunTeam GetDunTeamByTO_ID(Int64 TO_ID)
        {
            foreach (DunTeam team in m_teamDic.Values)
            {
                DunTroopsObject tmpObj = team.GetDunTroopObject(TO_ID);
                if (tmpObj != null)
                {
                    return team;
                }
            }

            return null;
        }

        /// <summary>
        /// 根据TO_ID获取副本内的某一个军团
        /// </summary>
        public DunTroopsObject GetDunTroopsObject(Int64 TO_ID)
        {
            // Returns the troop from the first team that holds it, or null when no team does.
            foreach (DunTeam team in m_teamDic.Values)
            {
                DunTroopsObject tmpObj = team.GetDunTroopObject(TO_ID);
                if (tmpObj != null)
                {
                    return tmpObj;
                }
            }

            return null;
        }
        /// <summary>
        /// 获取副本内的所有军团
        /// </summary>
        public List<DunTroopsObject> GetListDunTroopsObject()
        {
            // Builds a new list on each call, with teams concatenated in dictionary order. It is
            // empty when there are no teams.
            List<DunTroopsObject> result = new List<DunTroopsObject>();
            foreach (DunTeam team in m_teamDic.Values)
            {
                result.AddRange(team.GetListDunTroopObject());
            }

            return result;
        }
      
        public void Reset()
        {
            IsAlreadySelect = false;
            // Each team is reset before the dictionary is cleared. The return slots,
            // DunReturnCount and the war order and phase are not touched here.
            System.Collections.IDictionaryEnumerator etor = (System.Collections.IDictionaryEnumerator)m_teamDic.GetEnumerator();
            while (etor.MoveNext())
            {
                ((DunTeam)etor.Value).Reset();
            }
            m_teamDic.Clear();
        }

        private long mDunReturnCount;
        public long DunReturnCount
        {
            get { return mDunReturnCount; }
            set { mDunReturnCount = value; }
        }
        private List<DunReturnInfo> m_dunReturnList = new List<DunReturnInfo>();
        public void InitDunReturnType()
        {
            // The first call creates five zeroed slots. Later calls zero the existing objects in
            // place, so references already taken through GetDunReturnList or GetDunReturnInfo stay
            // valid.
            if (m_dunReturnList.Count <= 0)
            {
                for (int i = 0; i < 5; ++i)
                {
                    DunReturnInfo tmpItem = new DunReturnInfo();
                    tmpItem.type = (NikeShopItemType)0;
                    tmpItem.TO_ID = 0;
                    tmpItem.Par1 = 0;
                    tmpItem.AID = 0;
                    tmpItem.ItemCount = 0;
                    m_dunReturnList.Add(tmpItem);
                }
            }
            else
            {
                int count = m_dunReturnList.Count;
                for (int i = 0; i < count; i++)
                {
                    m_dunReturnList[i].type = (NikeShopItemType)0;
                    m_dunReturnList[i].TO_ID = 0;
                    m_dunReturnList[i].Par1 = 0;
                    m_dunReturnList[i].AID = 0;
                    m_dunReturnList[i].ItemCount = 0;
                }
            }
            mDunReturnCount = 0;
        }
        public List<DunReturnInfo> GetDunReturnList()
        {
            // Hands out the live list, so changes through it affect this dungeon's slots.
            return m_dunReturnList;
        }
        public DunReturnInfo GetDunReturnInfo(int index)
        {

            // Any out-of-range index gives null. Before InitDunReturnType has run, the list is
            // empty, so every index does.
            if (index >= 0 && index < m_dunReturnList.Count)
            {
                return m_dunReturnList[index];
            }
            return null;
        }
        public void UpdateDunReturnInfo(int index, NikeShopItemType type, long TO_ID, long Par1, long ItemCount)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("UpdateDunReturnInfo " + index + "  type: " + type + "  TO_ID: " + TO_ID + "  Par1: " + Par1 + "  ItemCount: " + ItemCount);
            }
            // An out-of-range index is ignored and leaves DunReturnCount unchanged.
            if (index >= 0 && index < m_dunReturnList.Count)
            {
                m_dunReturnList[index].type = type;
                m_dunReturnList[index].TO_ID = TO_ID;
                m_dunReturnList[index].Par1 = Par1;
                m_dunReturnList[index].ItemCount = ItemCount;
                Int64 AID = 0;
                if (CSUtils.IsDebug())
                {
                    Debug.Log("UpdateDunReturnInfo " + index + "   type: " + type + "  " + Par1);
                }
                // The AID is read from the troop with that TO_ID. If no team holds the troop, the
                // AID stays 0.
                DunTroopsObject tmpObj = GetDunTroopsObject(TO_ID);
                if (tmpObj != null)
                {
                    tmpObj.GetData(16304L, out AID);
                }
                m_dunReturnList[index].AID = AID;
				// The flag is set on the default dungeon from DungeonManager, which may be a
				// different instance from this one.
				if (AID == CSPlayer.Instance.GetMyAID()) {
					DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect = true;
				}
                // Counts every accepted update, not distinct slots. Updating index 1 twice adds 2.
                DunReturnCount++;
            }
        }

        private Boolean _isAlreadySelect;
        /// <summary>
        /// 是否已经随机选择一次了（需要服务器告诉客户端）
        /// </summary>
        public Boolean IsAlreadySelect
        {
            get
            {
                return _isAlreadySelect;
            }
            set
            {
                _isAlreadySelect = value;
            }
        }

        /// <summary>
        /// 获取自己的军团附近的一个军团
        /// </summary>
        /// <param name="exceptTOID">忽略的军团</param>
        public DunTroopsObject GetNearestTroopsObject(Int64 myTO_ID, Int64 exceptTOID)
        {
            DunTroopsObject myTroopsObj = GetDunTroopsObject(myTO_ID);
            // Without the caller's own troop there is no position to measure from, so the result
            // is null.
            if (myTroopsObj == null)
            {
                return null;
            }
            Vector3 myPos = myTroopsObj.GetCurPos();

            // Teams are asked in dictionary order, and the first team that yields a candidate
            // wins. Candidates are not compared across teams.
            System.Collections.IDictionaryEnumerator etor = (System.Collections.IDictionaryEnumerator)m_teamDic.GetEnumerator();
            while (etor.MoveNext())
            {
                DunTroopsObject tmp = ((DunTeam)etor.Value).GetNearestTroopsObject(myTO_ID, myPos, exceptTOID);
                if(tmp != null)
                {
                    return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取自己的军团附近的一个敌方军团
        /// </summary>
        public DunTroopsObject GetNearestEnemyTroopsObject(Int64 myTO_ID, Int64 exceptTOID)
        {
            DunTroopsObject myTroopsObj = GetDunTroopsObject(myTO_ID);
            if (myTroopsObj == null)
            {
                return null;
            }
            Vector3 myPos = myTroopsObj.GetCurPos();
            // The enemy team is whichever team GetOtherDunTeamByTO_ID picks, and only that team is
            // searched.
            DunTeam tmpTeam = GetOtherDunTeamByTO_ID(myTO_ID);
            if (tmpTeam != null)
            {
                return tmpTeam.GetNearestTroopsObject(myTO_ID, myPos, exceptTOID);
            }

            return null;
        }
    }
}
