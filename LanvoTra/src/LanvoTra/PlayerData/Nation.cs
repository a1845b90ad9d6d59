/*
 * Holds one player's nation-side client data. It keeps keyed tables of commanders, inventory
 * items, quests, buffs, buildings, squad formations, shops, tactic slots, reputations and special
 * missions. Most tables are filled through get-or-create Add methods that return the stored record
 * plus an IsNew flag, and callers then fill the record's values. Queries read values from these
 * records by numeric var ids and combine them with rows from CSVDataParser tables, such as
 * TroopsPosition and ValidPosition for squad slot rules and Item for item types. Some derived
 * state is kept in step only by specific calls: AddFinishedQuest updates the finished-mission
 * records and per-type counts, and DeleteItem triggers UpdateSpiritCondition, which updates
 * SpiritItemCountDic, IsSpiritCondition and the alarm refresh. Reset empties the record tables but
 * leaves the finished-mission records, the spirit counts and NationID as they were.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
namespace LanvoTra.PlayerData
{
	/// <summary>
	/// The Add methods below share one contract. An existing record for the key comes back with
	/// IsNew false. Otherwise an empty record is stored under the key and returned with IsNew true.
	/// A key therefore never maps to two records, and filling the new record is left to the caller.
	/// </summary>
	public class Nation : InventoryBase
	{
		/////////////////////////////////////////////////////////
		//Variables.
		public static readonly string Const_Mission = "Mission";
		public static readonly string Const_MissionType = "MISSION_TYPE";
		public static readonly string Const_MissionInitType = "MISSION_INIT_TYPE";
		/// <summary>
		/// Commanders keyed by commander id. Items equipped on a commander live inside its
		/// Commander record, not in m_ItemComponentData, which is why the item lookups further down
		/// scan both tables.
		/// </summary>
		public Dictionary<long, Commander> m_CommanderData;
		/// <summary>
		/// Inventory items keyed by item UID. AddNewItem also writes the UID into the item under
		/// var id 2, and IsStorageItemInventory and GetSameItemUIDList read it back from there.
		/// </summary>
		public Dictionary<long, ItemComponent> m_ItemComponentData;
        public Dictionary<long, TroopsPos> m_TroopsPosDataHT;
		public Dictionary<long, UserCommand> m_UserCommandDataHT;
        public Dictionary<long, UserBuilding> m_BuildingInfoDataHT;
        /// <summary>
        /// Squad formations keyed by squad TID. Each record holds one value per formation or
        /// reinforce slot, which the squad methods read through GetEnum_Fin_Pos_Cmd.
        /// </summary>
        public Dictionary<long, FormationPos> m_FormationPosDataHT;
        /// <summary>
        /// In-progress and completed quest records keyed by quest TID. The value stored under 807
        /// is what the quest methods compare with QuestFlagType.
        /// </summary>
        public Dictionary<long, QuestIng> m_QuestIngDataHT;
        public Dictionary<long, ChampHistory> m_ChampHistoryDataHT;
		public Dictionary<long, PlayerBuf> m_PlayerBufDataHT;
        public Dictionary<long, StarEffect> m_StarEffectDataHT;
        public Dictionary<long, CSNikeShopItem> m_NikeShopDataHT;
        public Dictionary<long, CSSpiritShopItem> m_SpiritShopDataHT;
        public Dictionary<long, CSLuckyTempleItem> m_LuckyTempleDataHT;
        public Dictionary<long, CSChance> m_ChanceDataHT;
        public Dictionary<long, CSTactSlot> m_TactSlotDataHT;
        public Dictionary<long, CSReputation> m_ReputationDataHT;
        public Dictionary<long, BItemLog> m_BItemLogHT;
        /// <summary>
        /// Special mission records keyed by GID. GetSpecialMissionGIDList reports only positive
        /// keys from this table.
        /// </summary>
        public Dictionary<long, SMission> m_SMissionHT;

        private Dictionary<long, CSPrivateBuff> m_PrivateBuffData;
        /// <summary>
        /// Reused result buffer for GetQuestIngListOnHUD. Each call clears and refills it, so a
        /// list a caller keeps from an earlier call changes underneath it.
        /// </summary>
        private List<long> m_GuideList;
        /// <summary>
        /// Quests that AddFinishedQuest has seen at QUEST_ION_COMPLETE and not yet at
        /// QUEST_COMPLETE, keyed by the TID stored in the quest under 802. The next field holds the
        /// matching count per MissionRepeatType.
        /// </summary>
        public Dictionary<long, QuestIng> m_FinishedMission;
        public Dictionary<MissionRepeatType, int> m_FinishedMissionCountDic;

        /// <summary>
        /// Mirrors whether m_FinishedMission is non-empty. It is only recomputed at the end of
        /// AddFinishedQuest, so it stays stale after a Reset or after an early return in that
        /// method.
        /// </summary>
        private bool m_IsHavingFinishedQuest;
        /// <summary>
        /// Item TID mapped to the held amount, only for TIDs in [81000, 90000) whose amount meets
        /// the ITEM_SIPRIT_AMOUNT requirement. Only UpdateSpiritCondition writes it.
        /// </summary>
        public Dictionary<long, long> SpiritItemCountDic;
        /// <summary>
        /// True while SpiritItemCountDic was non-empty at the last in-range UpdateSpiritCondition
        /// call.
        /// </summary>
        public bool IsSpiritCondition;
        private long _nationID;

        /// <summary>
        /// Creates every collection up front so the lookup methods can call ContainsKey and
        /// GetEnumerator without null checks. A new table field needs its own line here, and a line
        /// in Reset if it should be emptied there.
        /// </summary>
        public Nation():base()
		{
            SpiritItemCountDic = new Dictionary<long, long>();
            m_CommanderData= new Dictionary<long, Commander>();
            m_ItemComponentData = new Dictionary<long, ItemComponent>();
            m_TroopsPosDataHT = new Dictionary<long, TroopsPos>();
            m_UserCommandDataHT = new Dictionary<long, UserCommand>();
            m_BuildingInfoDataHT = new Dictionary<long, UserBuilding>();
            m_FormationPosDataHT = new Dictionary<long, FormationPos>();
            m_QuestIngDataHT = new Dictionary<long, QuestIng>();
            m_ChampHistoryDataHT = new Dictionary<long, ChampHistory>();
            m_PlayerBufDataHT = new Dictionary<long, PlayerBuf>();
            m_StarEffectDataHT = new Dictionary<long, StarEffect>();
            m_NikeShopDataHT = new Dictionary<long, CSNikeShopItem>();
            m_SpiritShopDataHT = new Dictionary<long, CSSpiritShopItem>();
            m_LuckyTempleDataHT = new Dictionary<long, CSLuckyTempleItem>();
            m_ChanceDataHT = new Dictionary<long, CSChance>();
            m_TactSlotDataHT = new Dictionary<long, CSTactSlot>();
            m_ReputationDataHT = new Dictionary<long, CSReputation>();

            m_BItemLogHT = new Dictionary<long, BItemLog>();
            m_SMissionHT = new Dictionary<long, SMission>();
            m_PrivateBuffData = new Dictionary<long, CSPrivateBuff>();
            m_GuideList = new List<long>();
            m_FinishedMission = new Dictionary<long,QuestIng>();
            m_FinishedMissionCountDic = new Dictionary<MissionRepeatType,int>();
		}

        #region PrivateBuff

        /// <summary>
        /// Get-or-create for private buffs. The out flag lets the caller tell a first insertion
        /// from an update. Unlike the PlayerBuf path, creating a private buff triggers no side
        /// effects.
        /// </summary>
        public CSPrivateBuff GetNewPrivateBuff(long a_Key, out bool IsNew)
        {
            if (m_PrivateBuffData.ContainsKey(a_Key))
            {
                IsNew = false;
                return m_PrivateBuffData[a_Key];
            }

            CSPrivateBuff AddBuff = new CSPrivateBuff();
            m_PrivateBuffData.Add(a_Key, AddBuff);

            IsNew = true;
            return AddBuff;
        }

        /// <summary>
        /// Plain lookup that returns null for an unknown key. It never inserts, unlike
        /// GetNewPrivateBuff.
        /// </summary>
        public CSPrivateBuff GetPrivateBuff(long a_Key)
        {
            if (m_PrivateBuffData.ContainsKey(a_Key))
            {
                return m_PrivateBuffData[a_Key];
            }

            return null;
        }

        /// <summary>
        /// Returns the keys of private buffs that pass two checks. IsRestTime must accept the
        /// buff's value under 1855, and the buff's PriBuff row must have PRIBUFF_SHOW equal to 1.
        /// Buffs stored as null are skipped.
        /// </summary>
        public List<long> GetPrivateBuffIDList()
        {
            List<long> list = new List<long>();

            // Dictionary's enumerator implements IDictionaryEnumerator, so Key and Value come back
            // as object and are cast back. The same pattern is used throughout this class.
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_PrivateBuffData.GetEnumerator();
            while (iter.MoveNext())
            {
                CSPrivateBuff e = (CSPrivateBuff)iter.Value;
                if (e != null)
                {
                    long time = e.GetVarValue(1855);
                    if (CSTimeManager.Instance.IsRestTime(time))		// 시간이 남아야 노출시킬 수 있다
                    {
                        // The PriBuff row is looked up by the dictionary key, not by anything
                        // inside the record. A buff with time left whose row has PRIBUFF_SHOW 0
                        // stays hidden from this list.
                        long showType = CSVDataParser.Instance.GetCSVIntData("PriBuff", "PRIBUFF_SHOW", (long)iter.Key);
                        if (showType == 1)		// 노출시키는가?
                        {
                            list.Add((long)iter.Key);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Checks only the time condition and ignores PRIBUFF_SHOW. It can therefore return true
        /// while GetPrivateBuffIDList returns an empty list. The loop keeps going after a hit, but
        /// the result only depends on whether any buff passes.
        /// </summary>
        public bool IsExistPrivateBuff()
        {
            bool isExist = false;

            if (m_PrivateBuffData.Count > 0)
            {
                IDictionaryEnumerator iter = (IDictionaryEnumerator)m_PrivateBuffData.GetEnumerator();
                while (iter.MoveNext())
                {
                    CSPrivateBuff e = (CSPrivateBuff)iter.Value;
                    if (e != null)
                    {
                        long time = e.GetVarValue(1855);
                        if (CSTimeManager.Instance.IsRestTime(time))		// 시간이 남아야 노출시킬 수 있다
                        {
                            isExist = true;
                        }
                    }
                }
            }

            return isExist;
        }

        #endregion

		/// <summary>
		/// Empties the per-record tables listed below. m_FinishedMission,
		/// m_FinishedMissionCountDic, m_IsHavingFinishedQuest, SpiritItemCountDic,
		/// IsSpiritCondition and NationID keep their values across this call.
		/// </summary>
		public void Reset()
		{
			m_CommanderData.Clear();
			m_ItemComponentData.Clear();
            m_TroopsPosDataHT.Clear();
			m_UserCommandDataHT.Clear();
            m_BuildingInfoDataHT.Clear();
            m_FormationPosDataHT.Clear();
            m_QuestIngDataHT.Clear();
            m_ChampHistoryDataHT.Clear();
			m_PlayerBufDataHT.Clear();
            m_StarEffectDataHT.Clear();
            m_NikeShopDataHT.Clear();
            m_LuckyTempleDataHT.Clear();

            m_BItemLogHT.Clear();
            m_SMissionHT.Clear();
            m_PrivateBuffData.Clear();

            m_SpiritShopDataHT.Clear();
            m_ChanceDataHT.Clear();
            m_TactSlotDataHT.Clear();
            m_ReputationDataHT.Clear();
		}

		/// <summary>
		/// Get-or-create for player buffs. Only a newly created MERCENARY-type buff (per the PBuff
		/// table's PBUFF_TYPE) asks CSStipendInfo to reset the stipend for that buff id. Returning
		/// an existing buff has no side effect.
		/// </summary>
		public PlayerBuf AddNewPlayerBuf(long BuffID, List<VarDataPair> DataList, out bool IsNew)
		{
			PlayerBuf buf = GetPlayerBuf(BuffID);	
			
			// 이미 존재한다면? Old Data
			if (buf != null)
			{
				IsNew = false;
				return buf;
			}

			PlayerBuf NewBuf = new PlayerBuf();
			m_PlayerBufDataHT.Add(BuffID, NewBuf);
			
			// 새로 생성된 데이터 이다.
			// 용병급여 일경우 값 리플래시
			long BuffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
			// The type comes from the PBuff table by buff id, so the record itself need not be
			// filled yet when this check runs.
			if (BuffType == (long)CSEnum.PBUFF_TYPE.MERCENARY)
			{
				CSStipendInfo.Instance.ResetStipendByBuffID(BuffID);
			}

			if(CSUtils.IsDebug())
				Debug.Log("AddNewPlayerBuf : " + BuffID);

			IsNew = true;
			return NewBuf;
		}

		/// <summary>
		/// Returns false and does nothing for an unknown id. For a MERCENARY-type buff the stipend
		/// is reset before the entry is removed, mirroring the reset done on creation.
		/// </summary>
		public bool DeletePlayerBuf(long BuffID)
		{
			if (m_PlayerBufDataHT.ContainsKey(BuffID))
			{
				long BuffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
				if (BuffType == (long)CSEnum.PBUFF_TYPE.MERCENARY)
				{
					CSStipendInfo.Instance.ResetStipendByBuffID(BuffID);
				}

				m_PlayerBufDataHT.Remove(BuffID);				
				return true;
			}
			
			return false;
		}

		// 종결버프 초기화
		public void InitGWarBufList()
		{
			// Removes every buff whose PBuff type is FINESSE. Removing entries from a Dictionary
			// while enumerating it can invalidate the enumerator, so the keys are collected first
			// and deleted in a second pass.
			List<long> removeList = new List<long>();

			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_PlayerBufDataHT.GetEnumerator();
			while (iter.MoveNext())
			{
				long BuffTID = (long)iter.Key;
				long BuffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffTID);
				if (BuffType == (long)CSEnum.PBUFF_TYPE.FINESSE)
				{
					removeList.Add(BuffTID);
				}
			}

			// Deleting through DeletePlayerBuf keeps the same type checks and removal path as
			// single deletions.
			for (int i = 0, size = removeList.Count; i < size; ++i)
			{
				DeletePlayerBuf(removeList[i]);
			}
		}


		/// <summary>
		/// Returns true when m_ChampHistoryDataHT holds at least one entry, whatever the entries
		/// contain.
		/// </summary>
		public bool IsHavingQuestCom()
		{
            if (m_ChampHistoryDataHT.Count > 0)
            {
                return true;
            }           

            return false;
		}

		/// <summary>
		/// Get-or-create for champion history keyed by the given id, with the shared IsNew
		/// contract.
		/// </summary>
		public ChampHistory AddChampHistory(long CMDOID, out bool IsNew)
		{
			ChampHistory history = GetChampHistory(CMDOID);
			
			// 이미 있다면
			if (history != null)
			{
				IsNew = false;
				return history;
			}
			
			ChampHistory NewHistory = new ChampHistory();
			m_ChampHistoryDataHT.Add(CMDOID, NewHistory);
			
			IsNew = true;
			return NewHistory;
		}

		public ChampHistory GetChampHistory(long CMDOID)
		{
			if (m_ChampHistoryDataHT.ContainsKey(CMDOID))
				return m_ChampHistoryDataHT[CMDOID];
			return null;
		}

		public PlayerBuf GetPlayerBuf(long BuffID)
		{
			if (m_PlayerBufDataHT.ContainsKey(BuffID))
			{
				PlayerBuf buf = m_PlayerBufDataHT[BuffID];
				return buf;
			}
			return null;
		}

		/// <summary>
		/// Returns a new list of the player buff keys sorted ascending, so callers get a stable
		/// order that does not depend on dictionary enumeration order.
		/// </summary>
		public List<long> GetPlayerBufList()
		{
			List<long> BufList = new List<long>();
			
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_PlayerBufDataHT.GetEnumerator();
			while (iter.MoveNext())
			{
				BufList.Add((long)iter.Key);
			}    		

			BufList.Sort();
			return BufList;
		}
		
		public void RequestCompleteQuest(long QuestID)
		{			
		}

        /// <summary>
        /// Get-or-create for quest records keyed by quest TID. A new record starts empty, so
        /// GetQuestState reports QUEST_COLLECT for it until its 807 value is filled with a positive
        /// number.
        /// </summary>
        public QuestIng AddNewQuestIng(long QuestID, List<VarDataPair> DataList, out bool IsNew)
        {            
            QuestIng Quest = GetQuestIng(QuestID);

            //구조체 생성
            if (Quest != null)
            {
                IsNew = false;
                return Quest;
            }

            QuestIng NewQuest = new QuestIng();
            m_QuestIngDataHT.Add(QuestID, NewQuest);

            IsNew = true;
            return NewQuest;
        }

		/// <summary>
		/// 진행중인 퀘스트인지 체크
		/// </summary>
		/// <param name="a_questTID"></param>
		/// <returns></returns>
		public bool IsQuestIng(long a_questTID)
		{
			// Only QUEST_IN_PROGRESS counts. Both a missing record and any other state value give
			// false.
			QuestIng questIng = GetQuestIng(a_questTID);
			if (questIng != null)
			{
				long state = 0;
				questIng.GetData(807, out state);
				if (state == (long)QuestFlagType.QUEST_IN_PROGRESS)
					return true;
			}

			return false;
		}

		/// <summary>
		/// 퀘스트 진행 상태 가져옴.
		/// </summary>
		/// <param name="a_questTID"></param>
		/// <returns></returns>
		public QuestFlagType GetQuestState(long a_questTID)
		{
			// Defaults to QUEST_COLLECT, both for an unknown TID and for a stored value of 0 or
			// less. For example, a stored value of 0 gives QUEST_COLLECT, while a positive value
			// is cast straight to QuestFlagType.
			QuestFlagType state = QuestFlagType.QUEST_COLLECT;

			QuestIng questIng = GetQuestIng(a_questTID);
			if (questIng != null)
			{
				long _state = 0;
				questIng.GetData(807, out _state);

				if (_state > 0)
				{
					state = (QuestFlagType)_state;
				}
			}

			return state;
		}

        /// <summary>
        /// Plain lookup that returns null when the TID has no record.
        /// </summary>
        public QuestIng GetQuestIng(long QuestID)
        {
           if(m_QuestIngDataHT.ContainsKey(QuestID))
              return m_QuestIngDataHT[QuestID];                    
           return null;
        }

        /// <summary>
        /// 진행중인 퀘스트 리스트를 받아온다
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, QuestIng> GetQuestList()
        {
            // Hands out the live dictionary, not a copy. Callers that add or remove entries change
            // this nation's data. Calling AddNewQuestIng or DeleteQuestIng while a caller
            // enumerates it can break that enumeration.
            return m_QuestIngDataHT;
        }

		/// <summary>
		/// Builds the TID list for one mission repeat type. Each quest gets a rank from its state:
		/// 2 for in progress, 1 for QUEST_ION_COMPLETE, 3 for anything else. StructSort then orders
		/// the quests by these ranks and the TID.
		/// </summary>
		public List<long> GetMissionQuestTIDList(MissionRepeatType a_reqRepeatType)
		{
			List<long> at_questTIDList = new List<long>();

			StructSort s_sort = new StructSort();
			
			long questTID;
			long flag;
			QuestIng s_Quest;
			
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_QuestIngDataHT.GetEnumerator();
			while (iter.MoveNext())
			{
				questTID = (long)iter.Key;

				// Quest TIDs below 20000 never enter this list. The same cutoff is used in
				// GetMissionQuestTID and AddFinishedQuest.
				if (questTID < 20000)
					continue;

				flag = 0;
				s_Quest = (QuestIng)iter.Value;
				s_Quest.GetData(807, out flag);
				//미션 - 진행중인. 완료된, 완료미션만
				if (CSUIManagerUtils.Instance.GetMissionRepeatType(questTID) == a_reqRepeatType)
				{
					long subFlag = 0;
					
					// The rank is picked from the stored state. For example, a QUEST_ION_COMPLETE
					// quest gets 1 and a QUEST_COMPLETE quest falls into the default rank 3.
					switch (flag)
					{
					case (long)QuestFlagType.QUEST_IN_PROGRESS:		// 진행중인
						{
							subFlag = 2;
						}
						break;
					case (long)QuestFlagType.QUEST_ION_COMPLETE:	// 완료된
						{
							subFlag = 1;
						}
						break;
					default:									// 완료미션만
						{
							subFlag = 3;
						}
						break;
					}
					
					// set free
					if (a_reqRepeatType == MissionRepeatType.Type_Free && flag == (long)QuestFlagType.QUEST_COMPLETE)
					{
						// For Type_Free only, quests already at QUEST_COMPLETE are dropped instead
						// of being ranked 3. Other repeat types keep them.
						continue;
					}
					
					// The TID is passed both as the key and as a secondary sort value, with the
					// rank as the primary sort value. The key is what comes back out of the sort.
					s_sort.AddData(questTID, subFlag, questTID, 0);
				}
			}
			
			// set sort
			s_sort.Sort(true, true, false);
			
			// set queue
			LongSortingData s_Data = new LongSortingData();
			// Reads the entries back in sorted order and keeps only their keys, which are the
			// quest TIDs.
			for (int i = 0; i < s_sort.GetSize(); ++i)
			{
				s_sort.GetData(i, ref s_Data);
				
				long resultQuestTID = s_Data.KeyValue;
				at_questTIDList.Add(resultQuestTID);
			}
			
			// Clears the sorter's data before the list is returned. The sorter is local, so
			// nothing carries over between calls.
			s_sort.Reset();

			return at_questTIDList;
		}

		/// <summary>
		/// Returns the first quest TID of at least 20000 whose repeat type matches, whatever its
		/// state, or 0 if none matches. With several matches, which one is first depends on
		/// dictionary enumeration order.
		/// </summary>
		public long GetMissionQuestTID(MissionRepeatType a_reqRepeatType)
		{
			long at_questTID = 0;

			long questTID;
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_QuestIngDataHT.GetEnumerator();
			while (iter.MoveNext())
			{
				questTID = (long)iter.Key;
				
				if (questTID < 20000)
					continue;
				
				
				//미션 - 진행중인. 완료된, 완료미션만
				if (CSUIManagerUtils.Instance.GetMissionRepeatType(questTID) == a_reqRepeatType)
				{
					at_questTID = questTID;
					break;
				}
			}

			return at_questTID;
		}

        /// <summary>
        /// 월드 HUD에 표현할 가이드 퀘스트
        /// </summary>
        /// <returns></returns>
        public List<long> GetQuestIngListOnHUD()
        {
            // Clearing the shared buffer first means the result only holds quests that qualify on
            // this call.
            m_GuideList.Clear();
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_QuestIngDataHT.GetEnumerator();            

            while(iter.MoveNext())
            {
                long key = (long)iter.Key;
                long flag;

                // GetData's return value is checked, so a record without a value under 807 is
                // skipped instead of being compared with an unset number.
                if(((QuestIng)iter.Value).GetData(807, out flag) && flag == (long)QuestFlagType.QUEST_IN_PROGRESS)
                {
                    long GuideType = CSVDataParser.Instance.GetCSVIntData("Scenario", "SCENARIO_GUIDE_TYPE", key);
                    long messageTpos = CSVDataParser.Instance.GetCSVIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", key);

                    // An in-progress quest appears on the HUD only if its Scenario row has guide
                    // type 1 and a positive start message id. For example, guide type 1 with
                    // message id 0 is left out.
                    if (GuideType == 1
                        && messageTpos > 0)
                    {
                        m_GuideList.Add(key);
                    }
                }
            }

            return m_GuideList;
        }

        /// <summary>
        /// 퀘스트 삭제
        /// </summary>
        /// <param name="QuestID"></param>
        public void DeleteQuestIng(long QuestID)
        {
            // Removing an unknown TID is a no-op. m_FinishedMission is not touched here, so a
            // finished-mission record outlives the deletion of its quest.
            if (m_QuestIngDataHT.ContainsKey(QuestID))
            {
                m_QuestIngDataHT.Remove(QuestID);
            }
        }

        /// <summary>
        /// Get-or-create for user commands with the shared IsNew contract. An existing command is
        /// returned unchanged.
        /// </summary>
        public UserCommand AddNewUserCommand(long UserCommandID, List<VarDataPair> DataList, out bool IsNew)
		{
			UserCommand Command = GetUserCommand(UserCommandID);
			
			// 이미 명령이 있을 경우 일단 리턴한다
			if (Command != null)
			{
				IsNew = false;
				return Command;
			}
			
			UserCommand NewCommand = new UserCommand();
			m_UserCommandDataHT.Add(UserCommandID, NewCommand);
			IsNew = true;
			return NewCommand;
		}

        public UserCommand GetUserCommand(long UserCommandID)
        {
            if (m_UserCommandDataHT.ContainsKey(UserCommandID))
                return m_UserCommandDataHT[UserCommandID];
            return null;
        }

        /// <summary>
        /// Treats both QUEST_ION_COMPLETE and QUEST_COMPLETE as complete. QUEST_IN_PROGRESS and a
        /// missing record both give false.
        /// </summary>
        public bool IsQuestCompleteByQuestIng(long QuestID)
        {
           QuestIng Quest = GetQuestIng(QuestID);

            if (Quest != null)
            {
                long QuestState;
                Quest.GetData(807, out QuestState);
                // 퀘스트 완료 상태 이거나 
                if (QuestState == (long)QuestFlagType.QUEST_ION_COMPLETE
                    || QuestState == (long)QuestFlagType.QUEST_COMPLETE)
                {
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Read-only view of the flag that AddFinishedQuest maintains. It is not recomputed on
		/// read.
		/// </summary>
		public bool IsHavingFinishedQuest { get { return m_IsHavingFinishedQuest; } }
		
		/// <summary>
		/// Returns 0 for a repeat type that AddFinishedQuest has never counted.
		/// </summary>
		public int GetFinishedMissionCount(MissionRepeatType type)
		{
			int count = 0;
			if (m_FinishedMissionCountDic.ContainsKey(type))
			{
				count = m_FinishedMissionCountDic[type];
			}
			return count;
		}
		
		/// <summary>
		/// Tracks quests that are done but not yet settled. Example for one TID: QUEST_ION_COMPLETE
		/// adds the TID and raises its type count from 0 to 1. A repeat call changes nothing.
		/// QUEST_COMPLETE then removes the TID and lowers the count back to 0. Null quests, TIDs
		/// below 20000 and Type_NONE quests return early.
		/// </summary>
		public void AddFinishedQuest(QuestIng quest)
		{
			if (quest == null)
				return;
			
			long flag;
			quest.GetData(807, out flag);
			
			long QuestTID;
			// The TID is read from the record under 802, not passed in. The dedupe below and the
			// repeat-type lookup both depend on that value being filled.
			quest.GetData(802, out QuestTID);
			
			// Exception quest.
			if (QuestTID < 20000)
				return;
			
			MissionRepeatType type = CSUIManagerUtils.Instance.GetMissionRepeatType(QuestTID);
			// Quests whose repeat type resolves to Type_NONE are ignored entirely, so they never
			// reach the count table.
			if (type == MissionRepeatType.Type_NONE)
				return;
			
			if (flag == (long)QuestFlagType.QUEST_ION_COMPLETE)
			{
				// Counting happens only on first insertion, so the count per type equals the
				// number of distinct recorded TIDs of that type.
				if (!m_FinishedMission.ContainsKey(QuestTID))
				{
					m_FinishedMission[QuestTID] = quest;
					
					if (m_FinishedMissionCountDic.ContainsKey(type))
					{
						int value = m_FinishedMissionCountDic[type];
						
						m_FinishedMissionCountDic[type] = ++value;
					}
					else
					{
						m_FinishedMissionCountDic[type] = 1;
					}
				}
			}
			else if (flag == (long)QuestFlagType.QUEST_COMPLETE)
			{
				// A COMPLETE state for a TID that was never recorded changes nothing. The count is
				// only lowered while it is above zero, so it cannot go negative. A type with no
				// count entry gets an explicit 0.
				if (m_FinishedMission.ContainsKey(QuestTID))
				{
					m_FinishedMission.Remove(QuestTID);
					
					
					if (m_FinishedMissionCountDic.ContainsKey(type))
					{
						int value = m_FinishedMissionCountDic[type];
						
						if (value > 0)
						{
							m_FinishedMissionCountDic[type] = --value;
						}
					}
					else
					{
						m_FinishedMissionCountDic[type] = 0;
					}
				}
			}
			
			
			// 완료 목록에 있는지 확인.
			if (m_FinishedMission.Count > 0)
				m_IsHavingFinishedQuest = true;
			else
				m_IsHavingFinishedQuest = false;
			
			
		}
        
        /// <summary>
        /// Get-or-create for troop position records keyed by the given id, with the shared IsNew
        /// contract.
        /// </summary>
        public TroopsPos AddNewTroopsPos(long TroopsPosID, List<VarDataPair> DataList, out bool IsNew)
        {
            TroopsPos TroopsPos = GetTroopsPos(TroopsPosID);

            if (TroopsPos != null)
            {
                IsNew = false;
                return TroopsPos;
            }

            TroopsPos NewTroopsPos = new TroopsPos();
            m_TroopsPosDataHT.Add(TroopsPosID, NewTroopsPos);
            IsNew = true;
            return NewTroopsPos;
        }

        public TroopsPos GetTroopsPos(long TroopsPosID)
        {
            if (m_TroopsPosDataHT.ContainsKey(TroopsPosID))
                return m_TroopsPosDataHT[TroopsPosID];
            return null;
        }

        /// <summary>
        /// Returns each record's value under 402 instead of the dictionary keys, so the result
        /// follows the record contents and dictionary enumeration order.
        /// </summary>
        public List<long> GetTroopsPosList()
        {
            List<long> TroopsPosList = new List<long>();
            IDictionaryEnumerator Iter = (IDictionaryEnumerator)m_TroopsPosDataHT.GetEnumerator();
            while (Iter.MoveNext())
            {                
                long id;
                ((TroopsPos)Iter.Value).GetData(402, out id);                
                TroopsPosList.Add(id);  
            }
            return TroopsPosList;
        }

        /// <summary>
        /// Get-or-create for buildings keyed by building UID, with the shared IsNew contract.
        /// </summary>
        public UserBuilding AddNewUserBuilding(long UserBuildingUID, List<VarDataPair> DataList, out bool IsNew)
        {
            UserBuilding Building = GetUserBuilding(UserBuildingUID);

            if (Building != null)
            {
                IsNew = false;
                return Building;
            }

            UserBuilding NewUserBuilding = new UserBuilding();
            m_BuildingInfoDataHT.Add(UserBuildingUID, NewUserBuilding);
            IsNew = true;
            return NewUserBuilding;
        }

        public UserBuilding GetUserBuilding(long UserBuildingUID)
        {
            if (m_BuildingInfoDataHT.ContainsKey(UserBuildingUID))
                return m_BuildingInfoDataHT[UserBuildingUID];
            return null;
        }

        /// <summary>
        /// Removing an unknown UID is a no-op.
        /// </summary>
        public void DeleteBuilding(long UserBuildingUID)
        {            
           if (m_BuildingInfoDataHT.ContainsKey(UserBuildingUID))
           { 
              m_BuildingInfoDataHT.Remove(UserBuildingUID);
           }
        }
        
        /// <summary>
        /// 건물 건설 GID로 건물 UID를 검색 
        /// </summary>
        /// <param name="a_buildingGID"></param>
        /// <returns></returns>
        public long GetBuilingUIDByGID(long a_buildingGID)
        {
            // Finds a building by group id. Each building's value under 602 is rounded down to a
            // multiple of 1000 and compared with the given id. The first match returns its value
            // under 603, and no match returns 0.
            UserBuilding a_UserBuilding;
            long building_ID = 0;
            long building_UID = 0;
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_BuildingInfoDataHT.GetEnumerator();
            while (iter.MoveNext())
            {
                a_UserBuilding = (UserBuilding)iter.Value;
                a_UserBuilding.GetData(602, out building_ID);
                a_UserBuilding.GetData(603, out building_UID);

                // Example: a value of 12345 minus 12345 % 1000 gives 12000, so it matches
                // a_buildingGID 12000. A value of 11999 gives 11000 and does not match.
                if (building_ID - (building_ID % 1000) == a_buildingGID)
                {
                    return building_UID;
                }
            }

            return 0;
        }        

        /// <summary>
        /// The existence check goes through GetFormationPosBySquad_ID, which never finds keys of 0
        /// or less. Repeating such a key therefore reaches Dictionary.Add twice, and the second
        /// call throws ArgumentException.
        /// </summary>
        public FormationPos AddNewFormationPos(long a_squardID, List<VarDataPair> DataList, out bool IsNew)
        {
            FormationPos FormationPos = GetFormationPosBySquad_ID(a_squardID);

            if (FormationPos != null)
            {
                IsNew = false;
                return FormationPos;
            }

            FormationPos NewFormationPos = new FormationPos();
            m_FormationPosDataHT.Add(a_squardID, NewFormationPos);
            IsNew = true;
            return NewFormationPos;
        }

        /// <summary>
        /// Get-or-create for star effects keyed by star GID, with the shared IsNew contract.
        /// </summary>
        public StarEffect AddStarEffect(long StarGID, List<VarDataPair> DataList, out bool IsNew)
        {
            StarEffect Effect = GetStarEffectByGID(StarGID);

            if (Effect != null)
            {
                IsNew = false;
                return Effect;
            }

            StarEffect NewEffect = new StarEffect();
            m_StarEffectDataHT.Add(StarGID, NewEffect);

            IsNew = true;
            return NewEffect;
        }

        public StarEffect GetStarEffectByGID(long StarGID)
        {
            if (m_StarEffectDataHT.ContainsKey(StarGID))
                return m_StarEffectDataHT[StarGID];
            return null;
        }

        /// <summary>
        /// Reads the squad formation's value under 517. Returns 0 when the squad TID is 0 or less
        /// or has no formation.
        /// </summary>
        public long GetStarEffectTID(long a_SquadTID)
        {
            FormationPos Squad = GetFormationPosBySquad_ID(a_SquadTID);

            if (Squad != null)
            {
                long EffectTID;
                Squad.GetData(517, out EffectTID);
                return EffectTID;
            }

            return 0;
        }

        /// <summary>
        /// Collects each star effect's value under 1003, in dictionary enumeration order. Values
        /// are not deduplicated.
        /// </summary>
        public List<long> GetStarEffectIDList()
        {
            List<long> Iter = new List<long>();
            IDictionaryEnumerator a_Iter = (IDictionaryEnumerator)m_StarEffectDataHT.GetEnumerator();
            while (a_Iter.MoveNext())
            {
                StarEffect Effect = GetStarEffectByGID((long)a_Iter.Key);
                long EffectID;
                Effect.GetData(1003, out EffectID);
                Iter.Add(EffectID);
            }

            return Iter;
        }

        /// <summary>
        /// Like GetStarEffectIDList, but skips keys of 0 or less and any record whose 1003 value
        /// equals its own key. For example, key 50 with value 50 is skipped, and key 50 with value
        /// 77 contributes 77.
        /// </summary>
        public List<long> GetStarEffectListTIDBySquadID(long a_Squad_ID)
        {
            List<long> Iter = new List<long>();
            IDictionaryEnumerator a_Iter = (IDictionaryEnumerator)m_StarEffectDataHT.GetEnumerator();
            while (a_Iter.MoveNext())
            {
                long GID = (long)a_Iter.Key;

                if (GID > 0)
                {
                    StarEffect Effect = GetStarEffectByGID(GID);

                    if (Effect != null)
                    {
                        long EffectID;
                        Effect.GetData(1003, out EffectID);

                        if (GID != EffectID)
                        {
                            Iter.Add(EffectID);
                        }

                    }
                }
            }

            return Iter;
        }

        /// <summary>
        /// 분대편성 정보 얻기.
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// <returns></returns>
        public FormationPos GetFormationPosBySquad_ID(long a_SquadTID)
        {
            // Squad TIDs of 0 or less are rejected before the lookup. Every squad method below
            // depends on this, so passing 0 always gives the empty result.
            if (a_SquadTID > 0 && m_FormationPosDataHT.ContainsKey(a_SquadTID))
            { 
                FormationPos Squad = m_FormationPosDataHT[a_SquadTID];
                return Squad;
            }
           
            return null;
        }
        
        /// <summary>
        /// 현재 SquadTID를 반환
        /// </summary>
        /// <param name="a_SquadGID">Squad GID</param>
        /// <returns>출격준비 상태인 SquadTID</returns>
        public long GetCurrentSquadTID(long a_SquadGID)
        {
            // Checks up to three formations at a_SquadGID+1, +2 and +3. For example, GID 100
            // checks squads 101, 102 and 103. The first one whose value under 504 is 1 returns its
            // value under 503. Without a match the result is 0.
            long result = 0;

            for(int i=1; i<=3; i++)
            {
                //분대. SquadTID를 구함.
                FormationPos SquadPos = GetFormationPosBySquad_ID(a_SquadGID+i);
                if (SquadPos != null)
                {
                    long IsSelect = SquadPos.GetVarValue(504);
                    if (IsSelect == 1)
                    {
                        return SquadPos.GetVarValue(503);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 가지고 있는 모든 분대의 SquadTID를 가져온다
        /// </summary>
        /// <returns></returns>
        public List<long> GetAllSquadTIDList()
        {            
            // Returns the formation keys in enumeration order. Dictionary keys are already unique,
            // so the Contains check never filters anything.
            List<long> result = new List<long>();
            
            Dictionary<long, FormationPos>.Enumerator e = m_FormationPosDataHT.GetEnumerator();

            while (e.MoveNext())
            {
                long ID = e.Current.Key;

                if (!result.Contains(ID))
                    result.Add(ID);  
            }

            return result;
        }

        /// <summary>
        /// 출격하는 병종 캐릭터 카운트
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public long GetResultFormationCount(long a_SquadTID, long a_TroopsTID)
        {
            // Counts occupied formation slots 0 to DEF_SQUAD_FORMATION_COUNT_MAX-1. A slot counts
            // when its ValidPosition value for the troop is above 1, or when that value is 0 or 1
            // and the squad has a positive commander value in the slot. A missing squad gives 0.
            long resultFormationCount = 0;

            FormationPos a_SquadFormation = GetFormationPosBySquad_ID(a_SquadTID);
            
            if (a_SquadFormation != null)
            {
                long beginCount = 0;
                long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

                long ValidPositonID = 0;
                if (a_TroopsTID > 0)
                {
                    // With a_TroopsTID of 0 or less, ValidPositonID stays 0, and the ValidPosition
                    // lookups below are still made with row id 0.
                    ValidPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long result = 0;         
                long tempData = 0;
                string HeaderFormat = "VP_MAIN_POS";
                // Slot indexes are 0-based but the headers are 1-based. Slot 0 reads VP_MAIN_POS1
                // and slot 4 reads VP_MAIN_POS5.
                for (int i = (int)beginCount; i < (int)endedCount; ++i)
                {
                    tempData = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat+(i+1), ValidPositonID);
                    // A table value above 1 takes the slot over, whatever the squad holds there.
                    // Values 0 and 1 defer to the squad's own commander value, read through
                    // GetEnum_Fin_Pos_Cmd.
                    if (tempData > 1)
                    {
                        result = tempData;
                    }
                    else
                    {
                        result = a_SquadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                    }
                    
                    // This count does not deduplicate. If the same TID fills two slots it counts
                    // twice, so it can exceed the size of GetResultFormationList for the same
                    // inputs.
                    if ( result > 0 )  resultFormationCount += 1;
                }
            }

            return resultFormationCount;
        }

        /// <summary>
        /// 출격하는 병종 캐릭터 CMDTID list
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public List<long> GetResultFormationList(long a_SquadTID, long a_TroopsTID)
        {
            // Same slot resolution as GetResultFormationCount, but returns the resolved values
            // instead of counting them. Only positive values are kept, in slot order.
            List<long> resultFormationList = new List<long>();

            FormationPos a_SquadFormation = GetFormationPosBySquad_ID(a_SquadTID);

            if (a_SquadFormation != null)
            {
                long beginCount = 0;
                // The formation positions alone, as in the count method; the reinforce positions
                // after them are GetResultReinforceList's.
                long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

                long ValidPositonID = 0;
                if (a_TroopsTID > 0)
                {
                    ValidPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long result = 0;
                long tempData = 0;
                string HeaderFormat = "VP_MAIN_POS";
                for (int i = (int)beginCount; i < (int)endedCount; ++i)
                {
                    tempData = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), ValidPositonID);
                    if (tempData > 1)
                    {
                        result = tempData;
                    }
                    else
                    {
                        result = a_SquadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                    }

                    // Contains keeps each TID once, in the order of its first slot.
                    if (result > 0 && !resultFormationList.Contains(result))
                        resultFormationList.Add(result);
                }
            }

            return resultFormationList;
        }

        /// <summary>
        /// 출격하는 보조병 캐릭터 카운트
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public long GetResultReinforceCount(long a_SquadTID, long a_TroopsTID)
        {
            // Same resolution as the formation count, but over the reinforce slots that follow the
            // formation slots. The header numbering continues from there.
            long resultReinforceCount = 0;

            FormationPos a_SquadFormation = GetFormationPosBySquad_ID(a_SquadTID);

            if (a_SquadFormation != null)
            {
                // Example: with a formation max of 6 and a reinforce max of 3, this loops over
                // slots 6 to 8 and reads VP_MAIN_POS7 to VP_MAIN_POS9.
                long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
                long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
                
                long ValidPositonID = 0;
                if (a_TroopsTID > 0)
                {
                    ValidPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long result = 0;
                long tempData = 0;
                string HeaderFormat = "VP_MAIN_POS";
                for (int i = (int)beginCount; i < (int)endedCount; ++i)
                {
                    tempData = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), ValidPositonID);
                    if (tempData > 1)
                    {
                        result = tempData;
                    }
                    else
                    {
                        result = a_SquadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                    }

                    if (result > 0) resultReinforceCount += 1;
                }
            }

            return resultReinforceCount;
        }

        /// <summary>
        /// 출격하는 보조병 캐릭터 CMDTID list
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public List<long> GetResultReinforceList(long a_SquadTID, long a_TroopsTID)
        {
            // Reinforce-slot counterpart of GetResultFormationList. Positive resolved values are
            // deduplicated and kept in slot order.
            List<long> resultReinforceList = new List<long>();

            FormationPos a_SquadFormation = GetFormationPosBySquad_ID(a_SquadTID);

            if (a_SquadFormation != null)
            {
                long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
                long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

                long ValidPositonID = 0;
                if (a_TroopsTID > 0)
                {
                    ValidPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long result = 0;
                long tempData = 0;
                string HeaderFormat = "VP_MAIN_POS";
                for (int i = (int)beginCount; i < (int)endedCount; ++i)
                {
                    tempData = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), ValidPositonID);
                    if (tempData > 1)
                    {
                        result = tempData;
                    }
                    else
                    {
                        result = a_SquadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                    }

                    if (result > 0 && !resultReinforceList.Contains(result))
                        resultReinforceList.Add(result);
                }
            }

            return resultReinforceList;
        }

        /// <summary>
        /// 전투 포메이션 여부 체크
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <returns></returns>
        public bool IsEmptyBattleFormation(long a_SquadTID)
        {
            // Returns true when fewer formation slots are filled than CSPlayer's maximum squad
            // count. For example, 3 filled with a max of 5 gives true. Squad TIDs of 0 or less
            // give false.
            bool isEmpty = false;//false:비어있지 않다. true:비어있다.
            
            if (a_SquadTID > 0)
            {
                // The count is taken from the nation that CSPlayer returns, not from this
                // instance. On any other Nation object the result reflects the player's own
                // formations.
                long count_Squad = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetSquadCommanderCount_Formation(a_SquadTID);
                long max_Squad = CSPlayer.Instance.GetMaxSquadCount();
                if (max_Squad > count_Squad)
                {
                    isEmpty = true;
                }
            }            

            return isEmpty;
        }

        /// <summary>
        /// 모든 지휘관 수
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <returns></returns>
        public long GetSquadCommanderCount_All(long a_SquadTID)
        {
            // Counts filled slots over formation and reinforce slots together, from 0 up to the
            // sum of both maxima.
            long result = 0;
            long beginCount = 0;
            long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
            result = GetSquadCommanderCount(a_SquadTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 출격에 포진된 지휘관 수
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <returns></returns>
        public long GetSquadCommanderCount_Formation(long a_SquadTID)
        {
            // Counts filled formation slots only, indexes 0 to DEF_SQUAD_FORMATION_COUNT_MAX-1.
            long result = 0;
            long beginCount = 0;
            long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            result = GetSquadCommanderCount(a_SquadTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 보조로 포진된 지휘관 수
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// SquadTID
        /// <returns></returns>
        public long GetSquadCommanderCount_Reinforce(long a_SquadTID)
        {
            // Counts filled reinforce slots only, which start right after the formation slots.
            long result = 0;
            long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
            result = GetSquadCommanderCount(a_SquadTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 분대 칸에 진출된 지휘관 수
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// <param name="a_BeginCount"></param>
        /// <param name="a_EndedCount"></param>
        /// <returns></returns>
        private long GetSquadCommanderCount(long a_SquadTID, long a_BeginCount, long a_EndedCount)
        {
            // Counts the slots in [a_BeginCount, a_EndedCount) whose squad value is positive,
            // reading each slot's var id from GetEnum_Fin_Pos_Cmd. An invalid or missing squad
            // gives 0.
            long result = 0;

            if (a_SquadTID > 0)
            {
                FormationPos squadFormation = GetFormationPosBySquad_ID(a_SquadTID);

                if (squadFormation != null)
                {
                    for (int i = (int)a_BeginCount; i < (int)a_EndedCount; ++i)
                    {
                        long TempData = squadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                        if (TempData > 0)
                        {
                            result += 1;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 모든 가능한 지휘관 수
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public long GetValidCommanderCount_All(long a_TroopsTID)
        {
            long result = 0;
            long beginCount = 0;
            long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            result = GetValidCommanderCount(a_TroopsTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 출격에 가능한 지휘관 수
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public long GetValidCommanderCount_Formation(long a_TroopsTID)
        {
            // Counts the formation headers in the troop's ValidPosition row that hold a value
            // above 1.
            long result = 0;
            long beginCount = 0;
            long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            result = GetValidCommanderCount(a_TroopsTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 보조로 가능한 지휘관 수
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// TroopsTID
        /// <returns></returns>
        public long GetValidCommanderCount_Reinforce(long a_TroopsTID)
        {
            // Counts the reinforce headers that hold a value above 1, continuing the 1-based
            // header numbering after the formation slots.
            long result = 0;
            long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
            result = GetValidCommanderCount(a_TroopsTID, beginCount, endedCount);
            return result;
        }

        /// <summary>
        /// 분대 칸에 적용 가능한 지휘관 수
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// <param name="a_BeginCount"></param>
        /// <param name="a_EndedCount"></param>
        /// <returns></returns>
        private long GetValidCommanderCount(long a_TroopsTID, long a_BeginCount, long a_EndedCount)
        {
            // Only values above 1 count, so 0 and 1 never contribute. A troop TID of 0 or less, or
            // a missing ValidPosition id, gives 0 without reading any headers.
            long result = 0;

            if (a_TroopsTID > 0)
            {
                long ValidPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                if (ValidPositonID > 0)
                {
                    string HeaderFormat = "VP_MAIN_POS";

                    for (int i = (int)a_BeginCount; i < (int)a_EndedCount; ++i)
                    {
                        long TID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), ValidPositonID);

                        // 0: lock , 1: unlock - 
                        if (TID > 1)
                        {
                            result += 1;
                        }
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// 보호포지션 존재 여부
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <returns></returns>
		public bool IsExistProtectCMDTID(long a_TroopsTID)
		{
			// True when the troop's ValidPosition row has a protect id that occupies at least one
			// formation header. Troop TIDs of 0 or less give false.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				long result = GetValidProtectCount(a_TroopsTID);
				if (result > 0)
				{
					isExist = true;
				}
			}

			return isExist;
		}

		/// <summary>
		/// 유효한 보호 포지션 수
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <returns></returns>
		public long GetValidProtectCount(long a_TroopsTID)
		{
			// Counts the formation headers equal to VP_CMD_PROTECT. For example, a protect id of 7
			// with VP_MAIN_POS2 and VP_MAIN_POS5 both set to 7 gives 2. A protect id of 0 or less
			// gives 0.
			long result = 0;

			if (a_TroopsTID > 0)
			{
				long validPosID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

				if (validPosID > 0)
				{
					long protectID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPosID);

					if (protectID > 0)
					{
						string HeaderFormat = "VP_MAIN_POS";
						for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
						{
							long TID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), validPosID);
							
							if (TID == protectID)
							{
								result += 1;
							}
						}
					}
				}
			}
			
			return result;
		}

        /// <summary>
        /// 모든 서포터 포지션 여부
        /// </summary>
        /// <param name="a_SquadTID">SquadTID</param>
        /// <param name="a_TroopsTID">TroopsTID</param>
        /// <param name="a_CMDUID">NPCUID</param>
        /// <returns></returns>
        public bool IsExistVPHelper_All(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
        {
            // Finds the commander's slot in the player's squad formation and reports whether the
            // troop's header for that slot holds a value above 1. Protect positions count as well.
            bool isExist = false;
            if (a_TroopsTID > 0)
            {
                FormationPos a_SquadFormation = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);

                if (a_SquadFormation != null)
                {
                    // GetIndexCMD gives a 0-based slot. Adding 1 turns it into the header number,
                    // so any negative result from GetIndexCMD ends at 0 or less and is rejected by
                    // the next check.
                    int index = a_SquadFormation.GetIndexCMD(a_CMDUID)+1;
                    if (index > 0)
                    {
                        long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                        if ( validPositonID > 0 )
                        {
                            long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
                            if (CMDTID > 1 )
                            {
                                isExist = true;
                            }
                        }
                    }
                }
            }
            return isExist;
        }

		/// <summary>
		/// 지휘관 여부
		/// </summary>
		/// <param name="a_SquadTID">SquadTID</param>
		/// <param name="a_TroopsTID">TroopsTID</param>
		/// <param name="a_CMDUID">CMDUID</param>
		/// <returns></returns>
		public bool IsExistVPHelper_General(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
		{
			// Like IsExistVPHelper_All, but a slot whose header value equals the positive
			// VP_CMD_PROTECT id is excluded. Only non-protect helper positions return true.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				FormationPos a_SquadFormation = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
				
				if (a_SquadFormation != null)
				{
					int index = a_SquadFormation.GetIndexCMD(a_CMDUID)+1;
                    
					if (index > 0)
					{
                        long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                        if ( validPositonID > 0 )
                        {
                            long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
                            if (CMDTID > 1 )
                            {
                                isExist = true;

								// The protect id is only compared once the slot has already
								// qualified. When no protect id is set, the result stays true.
								long pCMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
								if (pCMDTID > 0 && (CMDTID == pCMDTID))
								{
									isExist = false;
								}
                            }
                        }
					}
				}
			}
			
			return isExist;
		}

		/// <summary>
		/// 보호 포지션 여부
		/// </summary>
		/// <param name="a_SquadTID"></param>
		/// <param name="a_TroopsTID"></param>
		/// <param name="a_CMDUID"></param>
		/// <returns></returns>
		public bool IsExistVPHelper_Protect(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
		{
			// True only when the commander's slot header holds a value above 1 that equals the
			// positive VP_CMD_PROTECT id. This is the complement of IsExistVPHelper_General among
			// qualifying slots.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				FormationPos a_SquadFormation = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
				
				if (a_SquadFormation != null)
				{
					int index = a_SquadFormation.GetIndexCMD(a_CMDUID)+1;
					
					if (index > 0)
					{
						long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
						if ( validPositonID > 0 )
						{
							long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
							if (CMDTID > 1 )
							{
								long pCMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
								if (pCMDTID > 0 && (CMDTID == pCMDTID))
								{
									isExist = true;
								}
							}
						}
					}
				}
			}
			
			return isExist;
		}

        /// <summary>
        /// 남은 분대칸 마지막으로 차지하고 있는지 여부
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// <param name="a_Index"></param>
        /// <returns></returns>
        public bool IsExistSquadFormation(long a_SquadTID, long a_Index)
        {
            // Reads the squad's value for the 0-based slot a_Index. True when the value is
            // positive. Negative indexes and invalid squads give false.
            bool isExist = false;

            if (a_SquadTID > 0 )
            {
                FormationPos squadFormation = GetFormationPosBySquad_ID(a_SquadTID);
                if (squadFormation != null && a_Index >= 0)
                {
                    long result = squadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)a_Index));

                    if (result > 0)
                    {
                        isExist = true;
                    }
                }
            }

            return isExist;
        }
		
		/// <summary>
		/// 지휘관여부 존재
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <param name="a_Index"></param>
		/// <returns></returns>
		public bool IsExistVP_HelperCommander(long a_TroopsTID, long a_Index)
		{
			// Table-only variant that takes a 0-based slot index instead of a commander. It never
			// looks at the squad, only at whether the troop's header for that slot exceeds 1.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				int index = (int)a_Index+1;
				
				if (index > 0)
				{
					long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
					if ( validPositonID > 0 )
					{
						long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
						if (CMDTID > 1)
						{
							isExist = true;
						}
					}
				}
			}
			
			return isExist;
		}
		
		/// <summary>
		/// 지휘관지원보병
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <param name="a_Index"></param>
		/// <returns></returns>
		public bool IsExistVP_GeneralCommander(long a_TroopsTID, long a_Index)
		{
			// Slot-index variant of IsExistVPHelper_General. The slot must exceed 1 and must not
			// be the protect position.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				int index = (int)a_Index+1;
				
				if (index > 0)
				{		
					
					long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
					if ( validPositonID > 0 )
					{
						long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
						if (CMDTID > 1 )
						{		
							long pCMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
							// When the row has no positive protect id, every slot above 1 counts
							// as a general position.
							if (pCMDTID > 0)
							{ 
								if (CMDTID != pCMDTID)
								{
									isExist = true;
								}
							}
							else
							{
								isExist = true;
							}
						}
					}
				}
			}
			
			return isExist;
		}
		
		/// <summary>
		/// 보호포지션여부
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <param name="a_Index"></param>
		/// <returns></returns>
		public bool IsExistVP_ProtectCommander(long a_TroopsTID, long a_Index)
		{
			// Slot-index variant of IsExistVPHelper_Protect. True only when the slot value exceeds
			// 1 and equals the positive protect id.
			bool isExist = false;
			if (a_TroopsTID > 0)
			{
				int index = (int)a_Index+1;
				
				if (index > 0)
				{		
					long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
					if ( validPositonID > 0 )
					{
						long CMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
						if (CMDTID > 1 )
						{
							long pCMDTID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
							if ( pCMDTID > 0 && CMDTID == pCMDTID)
							{
								isExist = true;
							}
						}
					}
				}
			}
			
			return isExist;
		}
		
		/// <summary>
		/// 서포터 TID 얻기
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <param name="a_Index"></param>
		/// <returns></returns>
		public long GetVP_HelperCommanderTID(long a_TroopsTID, long a_Index)
		{
			// Returns the raw header value for the 0-based slot, including 0 and 1. Callers must
			// apply the above-1 rule themselves. Invalid troops and negative indexes give 0.
			long result = 0;
			if (a_TroopsTID > 0)
			{
				int index = (int)a_Index+1;
				
				if (index > 0)
				{
					long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
					if ( validPositonID > 0 )
					{
						result = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// 보호포지션TID
		/// </summary>
		/// <param name="a_TroopsTID"></param>
		/// <returns></returns>
		public long GetVP_ProtectCommanderTID(long a_TroopsTID)
		{
			// Returns the troop row's VP_CMD_PROTECT value, or 0 when the troop TID or its
			// ValidPosition id is 0 or less.
			long result = 0;
			if (a_TroopsTID > 0)
			{
				long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
				if ( validPositonID > 0 )
				{
					result = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
				}
			}
			return result;
		}

        /// <summary>
        /// ID 0번은 잠김상태.
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// <param name="a_Index"></param>
        /// <returns></returns>
        public bool IsVP_LockSlotState(long a_TroopsTID, long a_Index)
        { 
            // True only when the slot's header value is exactly 0. A troop without a ValidPosition
            // row gives false, not locked.
            bool isExist = false;
            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index+1;
                if (index > 0)
                {
                    long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                    if ( validPositonID > 0 )
                    {
                        long ID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, validPositonID);
                        if (ID == 0 )
                        {
                            isExist = true;
                        }
                    }
                }
            }
            
            return isExist;
        }

        /// <summary>
        /// 남은 잠김칸 마지막일 경우 체크
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// <returns></returns>
        public long GetValidLockSlotCount(long a_TroopsTID)
        {
            // Counts the formation headers equal to 0. For example, headers 0, 3, 0, 1 give 2.
            // Unlock values of 1 are not counted.
            long result = 0;

            if (a_TroopsTID > 0)
            {
                long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                if (validPositonID > 0)
                {
                    string HeaderFormat = "VP_MAIN_POS";

                    for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
                    {
                        long TID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), validPositonID);

                        // 0: lock , 1: unlock -
                        if (TID == 0)
                        {
                            result += 1;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 분대에만 존재하고 지휘관에는 없는 포지션수.
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// <param name="a_TroopTID"></param>
        /// <returns></returns>
        public long GetSlotNotOverlapCMDCount(long a_SquadTID, long a_TroopTID)
        {
            // Counts the formation slots that the squad leaves empty (value 0) but the troop fills
            // with a non-protect value above 1. If either map is empty, for an invalid squad or
            // troop, ContainsKey fails everywhere and the result is 0.
            long result = 0;

            Dictionary<long, long> a_DicSquadTID = GetDicFormation(a_SquadTID);
            Dictionary<long, long> a_DicTroopTID = GetDicHelperNPC(a_TroopTID);
            
            for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
            {
                //분대에게 준 지휘관이 있고 서포터가 있을 경우.
                if (a_DicSquadTID.ContainsKey(i) && a_DicTroopTID.ContainsKey(i))
                {
                    // 분대에게 준 지휘관이 없고 서포터가 있을 경우.
                    if (a_DicSquadTID[i] == 0 && a_DicTroopTID[i] > 1)
                    {
                        result += 1;
                    }
                }
            }

            return result;
        }

		
		/// <summary>
		/// 분대와 보호포지션수 겹치는 수.
		/// </summary>
		/// <param name="a_SquadTID"></param>
		/// <param name="a_TroopTID"></param>
		/// <returns></returns>
		public long GetSlotOverlapProtectCMDCount(long a_SquadTID, long a_TroopTID)
		{
			// Like GetSlotNotOverlapCMDCount, but it counts only the empty squad slots whose raw
			// troop value equals the protect id. It uses the unfiltered helper map so protect
			// values are still present to compare.
			long result = 0;
			
			Dictionary<long, long> a_DicSquadTID = GetDicFormation(a_SquadTID);
			Dictionary<long, long> a_DicTroopTID = GetDicHelperAll(a_TroopTID);
			
			if (a_TroopTID > 0)
			{
				long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);
				if (validPositonID > 0)
				{
					long pCMDTID = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
				
					if (pCMDTID > 0)
					{ 
						for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
						{
							//분대에게 준 지휘관이 있고 서포터가 있을 경우.
							if (a_DicSquadTID.ContainsKey(i) && a_DicTroopTID.ContainsKey(i))
							{
								//서포터. 보호포지션. 과 겹치며
								if (pCMDTID == a_DicTroopTID[i])
								{
									// 분대에게 준 지휘관이 없고 서포터가 있을 경우.
									if (a_DicSquadTID[i] == 0 && a_DicTroopTID[i] > 1)
									{
										result += 1;
									}
								}
							}
						}
					}
				}
			}
			
			return result;
		}

        /// <summary>
        /// 분대에만 존재하고 지휘관에는 없는 포지션수.
        /// </summary>
        /// <param name="a_SquadTID"></param>
        /// <param name="a_TroopTID"></param>
        /// <returns></returns>
        public long GetLockSlotOverlapCMDCount(long a_SquadTID, long a_TroopTID)
        {
            // Counts the slots where the squad has a commander but the troop map holds 0. Because
            // GetDicHelperNPC turns protect values into 0, occupied protect slots are counted
            // alongside locked ones.
            long result = 0;
            
            Dictionary<long, long> a_DicSquadTID = GetDicFormation(a_SquadTID);
            Dictionary<long, long> a_DicTroopTID = GetDicHelperNPC(a_TroopTID);

            for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
            {
                //분대에게 준 지휘관이 있고 서포터가 있을 경우.
                if (a_DicSquadTID.ContainsKey(i) && a_DicTroopTID.ContainsKey(i))
                {
                    //분대에게 나머지 칸일 경우.
                    if (a_DicSquadTID[i] > 0 && a_DicTroopTID[i] == 0)
                    {
                        result += 1;
                    }
                }
            }

            return result;
        }


        //<positionID, squadTID> 리스트
        private Dictionary<long, long> GetDicFormation(long a_SquadTID)
        {
            // Maps each formation slot index to the squad's value in that slot. The map is empty
            // for an invalid or missing squad, which the comparison methods rely on to return 0.
            Dictionary<long, long> dic = new Dictionary<long, long>();

            if (a_SquadTID > 0)
            {
                FormationPos squadFormation = GetFormationPosBySquad_ID(a_SquadTID);

                if (squadFormation != null)
                {
                    for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
                    {
                        long TempData = squadFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                        dic.Add(i, TempData);
                    }
                }
            }

            return dic;
        }

        //<positionID, NPCTID> 리스트
        private Dictionary<long, long> GetDicHelperNPC(long a_TroopTID)
        {
            // Maps each formation slot index to the troop's header value, with the protect id
            // replaced by 0. The map is empty when the troop or its ValidPosition id is 0 or less.
            Dictionary<long, long> dic = new Dictionary<long, long>();

            if (a_TroopTID > 0)
            {
                long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);
                
                if (validPositonID > 0)
                {
                    long pCMDTID = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);
                    
                    string HeaderFormat = "VP_MAIN_POS";

                    for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
                    {
                        long TID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), validPositonID);
                        // The replacement lets callers treat protect slots like locked ones. When
                        // the row has no protect id (0), this only rewrites values that are
                        // already 0.
                        if (TID == pCMDTID)
                        {
                            TID = 0;
                        }

                        dic.Add(i,TID);
                    }
                }
            }

            return dic;
        }

        //<positionID, NPCTID> 리스트
        private Dictionary<long, long> GetDicHelperAll(long a_TroopTID)
        {
            // Same slot-to-header map as GetDicHelperNPC, but values are left as they are so
            // protect ids can still be matched.
            Dictionary<long, long> dic = new Dictionary<long, long>();

            if (a_TroopTID > 0)
            {
                long validPositonID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);

                if (validPositonID > 0)
                {
                    long pCMDTID = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", validPositonID);

                    string HeaderFormat = "VP_MAIN_POS";

                    for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
                    {
                        long TID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", HeaderFormat + (i + 1), validPositonID);

                        dic.Add(i, TID);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Counts the inventory items whose Item-table type passes IsEquipType. Items with TID 0
        /// are skipped. Equipped items inside commanders are not counted.
        /// </summary>
        public long GetEquipItemCount()
        {
            long Count = 0;
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();

            while (iter.MoveNext())
            {
                // i.itemUID, i.varid
                ItemComponent item = (ItemComponent)iter.Value;

                long itemTID;
                item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
                    if (CSItemBasicInfo.Instance.IsEquipType(itemType))
                    {
                        Count++;
                    }

                }
            }

            return Count;
        }
        
        /// <summary>
        /// Returns the UIDs of the inventory items whose type passes IsEquipable. This can be a
        /// different set from GetListEquipItemUID, which uses IsEquipType.
        /// </summary>
        public List<long> GetListEquipableUID()
        {
            List<long> result = new List<long>();
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
            
            while (iter.MoveNext())
            {
                // i.itemUID, i.var
                ItemComponent item = (ItemComponent)iter.Value;

                long itemTID;
                item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
                    if (CSItemBasicInfo.Instance.IsEquipable(itemType))
                    {
                        result.Add(item.GetItemUID());
                    }

                }
            }
            
            return result; 
        }

		/// <summary>
		/// Returns the UIDs of the inventory items whose type passes IsEquipType, the same filter
		/// as GetEquipItemCount.
		/// </summary>
		public List<long> GetListEquipItemUID()
		{
			List<long> result = new List<long>();
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
			
			while (iter.MoveNext())
			{
				// i.itemUID, i.var
				ItemComponent item = (ItemComponent)iter.Value;
				
				long itemTID;
				item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
				if (itemTID != 0)
				{
					long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
					if (CSItemBasicInfo.Instance.IsEquipType(itemType))
					{
						result.Add(item.GetItemUID());
					}
					
				}
			}
			
			return result; 
		}

		/// <summary>
		/// Returns the UIDs of the inventory items whose type passes IsJewelItem.
		/// </summary>
		public List<long> GetListJewelUID()
		{
			List<long> result = new List<long>();
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
			
			while (iter.MoveNext())
			{
				// i.itemUID, i.var
				ItemComponent item = (ItemComponent)iter.Value;
				
				long itemTID;
				item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
				if (itemTID != 0)
				{
					long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
					if (CSItemBasicInfo.Instance.IsJewelItem(itemType))
					{
						result.Add(item.GetItemUID());
					}
					
				}
			}
			
			return result; 
		}
		
        /// <summary>
        /// Returns the UIDs of the inventory items whose type passes IsMaterialType, whatever their
        /// ITEM_POSSIBLE_USE value.
        /// </summary>
        public List<long> GetListMaterialItem()
		{
			List<long> result = new List<long>();
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
			
			while (iter.MoveNext())
			{
				// i.itemUID, i.var
				ItemComponent item = (ItemComponent)iter.Value;
				
				long itemTID;
				item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
				if (itemTID != 0)
				{
					long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
					if (CSItemBasicInfo.Instance.IsMaterialType(itemType))
					{
						result.Add(item.GetItemUID());
					}
					
				}
			}
			
			return result; 
		}

        /// <summary>
        /// Narrower than GetListMaterialItem. The item's ITEM_POSSIBLE_USE must also be exactly 1.
        /// </summary>
        public List<long> GetListUsabletMaterialItem()
        {
            List<long> result = new List<long>();
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();

            while (iter.MoveNext())
            {
                // i.itemUID, i.var
                ItemComponent item = (ItemComponent)iter.Value;

                long itemTID;
                item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
                    long ItemPossibleUse = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_POSSIBLE_USE", itemTID);
                    if (CSItemBasicInfo.Instance.IsMaterialType(itemType) && ItemPossibleUse == 1)
                    {
                        result.Add(item.GetItemUID());
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Collects the UIDs equipped on non-null commanders whose type, resolved by
        /// CSItemBasicInfo from the UID, passes IsEquipType. Inventory items are not included.
        /// </summary>
        public List<long> GetCMDAllEquipItemUIDList()
        {
            List<long> result = new List<long>();

            IDictionaryEnumerator e = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
            while (e.MoveNext())
            {
                Commander Cmd = (Commander)e.Value;
                if (Cmd != null)
                {
                    for (int i = 0; i < Cmd.GetAllEquipedItemUIDList().Count; i++)
                    {
                        long ItemEID = Cmd.GetAllEquipedItemUIDList()[i];
                        long ItemTypeTID = CSItemBasicInfo.Instance.GetItemType(ItemEID);

                        if (CSItemBasicInfo.Instance.IsEquipType(ItemTypeTID))
                        {
                            result.Add(ItemEID);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Commander-side counterpart of GetListJewelUID. It keeps the equipped UIDs whose type
        /// passes IsJewelItem.
        /// </summary>
        public List<long> GetCMDAllEquipJewelUIDList()
        {
            List<long> result = new List<long>();

            IDictionaryEnumerator e = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
            while (e.MoveNext())
            {
                Commander Cmd = (Commander)e.Value;
                if (Cmd != null)
                {
                    for (int i = 0; i < Cmd.GetAllEquipedItemUIDList().Count; i++)
                    {
                        long ItemEID = Cmd.GetAllEquipedItemUIDList()[i];
                        long ItemTypeTID = CSItemBasicInfo.Instance.GetItemType(ItemEID);

                        if (CSItemBasicInfo.Instance.IsJewelItem(ItemTypeTID))
                        {
                            result.Add(ItemEID);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Linear scan over every commander's equipped UIDs. The item-by-slot queries below call
        /// this once per candidate item.
        /// </summary>
        public bool IsStorageItemChampion(long a_ItemUID)
        {
            IDictionaryEnumerator e = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
            while (e.MoveNext())
            {
                Commander Cmd = (Commander)e.Value;
                if (Cmd != null)
                {
                    for (int i = 0; i < Cmd.GetAllEquipedItemUIDList().Count; i++)
                    {
                        if (Cmd.GetAllEquipedItemUIDList()[i] == a_ItemUID) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on the UID stored inside each item under 2, not on the dictionary key. It relies
        /// on AddNewItem having written that value.
        /// </summary>
        public bool IsStorageItemInventory(long a_ItemUID)
        {
            IDictionaryEnumerator e = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
            while (e.MoveNext())
            {
				ItemComponent i = (ItemComponent)e.Value;
                long otherItemUID;
				i.GetData(2, out otherItemUID);
				if (otherItemUID == a_ItemUID)
					return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the item record from the first commander that lists the UID as equipped, or null
        /// when none does.
        /// </summary>
        public ItemComponent GetChampionItem(long a_ItemUID)
        {
            IDictionaryEnumerator e = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
            while (e.MoveNext())
            {
                Commander Cmd = (Commander)e.Value;
                if (Cmd != null)
                {
                    for (int i = 0; i < Cmd.GetAllEquipedItemUIDList().Count; i++)
                    {
                        if (Cmd.GetAllEquipedItemUIDList()[i] == a_ItemUID)
                        {
                            return Cmd.GetItemByUID(a_ItemUID);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Commander equipment is checked before the inventory, so a UID found in both resolves to
        /// the commander's copy. UIDs of 0 or less give null.
        /// </summary>
        public ItemComponent GetItemComponent(long a_ItemUID)
        {
            ItemComponent result = null;


            if (a_ItemUID > 0)
            {
                if (IsStorageItemChampion(a_ItemUID))
                {
                    result = GetChampionItem(a_ItemUID);
                }
                else if (IsStorageItemInventory(a_ItemUID))
                {
                    result = GetItemByUID(a_ItemUID);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the commander UID wearing the item, or 0 when none does. GetCmdIDInCmdByEID
        /// reports a miss as -1 instead.
        /// </summary>
        public long GetEquipItemIDToChampion(long a_ItemUID)
        {
            if (a_ItemUID > 0)
            {
                IDictionaryEnumerator e = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
                while (e.MoveNext())
                {
                    Commander Cmd = (Commander)e.Value;
                    if (Cmd != null)
                    {
                        for (int i = 0; i < Cmd.GetAllEquipedItemUIDList().Count; i++)
                        {
                            if (Cmd.GetAllEquipedItemUIDList()[i] == a_ItemUID) return Cmd.GetCMD_UID();
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// True when some equipable inventory item has exactly the given Item-table type and is not
        /// equipped on any commander.
        /// </summary>
        public bool IsHaveEquipItem(long a_CMDUID, long a_ItemType)
        {
            List<long> ItemComponentItri = GetListEquipableUID();

            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    if (ItemType == a_ItemType)
                    {
                        if (!IsStorageItemChampion(ItemComponentItri[i]))
						{
							return true;
						}
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when some equipable, unequipped inventory item has a type that CSItemBasicInfo
        /// lists for the given slot.
        /// </summary>
        public bool IsHaveEquipableBySlot(long a_CMDUID, long a_ItemSlot)
        {
            List<long> ItemComponentItri = GetListEquipableUID();

            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int j = 0; j < TypeSlotList.Count; j++)
                    {
                        if (ItemType == TypeSlotList[j] && !IsStorageItemChampion(ItemComponentItri[i]) )
                        {
							return true;
						}
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same slot test as IsHaveEquipableBySlot, but the candidates come from the IsEquipType
        /// list instead of the IsEquipable one.
        /// </summary>
        public bool IsHaveEquipItemBySlot(long a_CMDUID, long a_ItemSlot)
        {
            List<long> ItemComponentItri = GetListEquipItemUID();

            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int j = 0; j < TypeSlotList.Count; j++)
                    {
                        if (ItemType == TypeSlotList[j] && !IsStorageItemChampion(ItemComponentItri[i]))
                        {
							return true;
						}
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// Same slot test, with the jewel items as candidates.
		/// </summary>
		public bool IsHaveJewelBySlot(long a_CMDUID, long a_ItemSlot)
		{
			List<long> ItemComponentItri = GetListJewelUID();
			
			for (int i = 0; i < ItemComponentItri.Count; i++)
			{
				ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
				if (Item != null)
				{
					long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
					List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
					for (int j = 0; j < TypeSlotList.Count; j++)
					{
						if (ItemType == TypeSlotList[j] && !IsStorageItemChampion(ItemComponentItri[i]))
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}

        /// <summary>
        /// Returns the unequipped IsEquipType inventory UIDs whose Item-table type equals
        /// a_ItemType.
        /// </summary>
        public List<long> GetHaveEquipItemUIDList(long a_ItemType)
        {
            List<long> result = new List<long>();

            List<long> ItemComponentItri = GetListEquipItemUID();
            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    if (ItemType == a_ItemType)
                    {
                        if (!IsStorageItemChampion(ItemComponentItri[i]))
						{
							result.Add(ItemComponentItri[i]);
						}
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 슬롯에 해당하는 장착 가능한 장비 UID list
        /// </summary>
        /// <param name="a_ItemSlot"></param>
        /// <returns></returns>
        public List<long> GetHaveEquipableListBySlot(long a_ItemSlot)
        {
            // Collects each equipable, unequipped inventory UID whose type is among the slot's
            // listed types. The slot's type list is looked up again for every item.
            List<long> result = new List<long>();

            List<long> ItemComponentItri = GetListEquipableUID();
            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int j = 0; j < TypeSlotList.Count; j++)
                    {
                        if (ItemType == TypeSlotList[j])
                        {
                            if (!IsStorageItemChampion(ItemComponentItri[i]))
							{
								result.Add(ItemComponentItri[i]);
							}
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// 슬롯에 해당하는 장착된 장비 UID list
        /// </summary>
        /// <param name="a_ItemSlot"></param>
        /// <returns></returns>
        public List<long> GetHaveEquipItemUIDListBySlot(long a_ItemSlot)
        {
            // Same as GetHaveEquipableListBySlot, but the candidates come from the IsEquipType
            // list.
            List<long> result = new List<long>();

            List<long> ItemComponentItri = GetListEquipItemUID();
            for (int i = 0; i < ItemComponentItri.Count; i++)
            {
                ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
                if (Item != null)
                {
                    long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
                    List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int j = 0; j < TypeSlotList.Count; j++)
                    {
                        if (ItemType == TypeSlotList[j])
                        {
                            if (!IsStorageItemChampion(ItemComponentItri[i]))
							{
								result.Add(ItemComponentItri[i]);
							}
                        }
                    }
                }
            }

            return result;
        }


		/// <summary>
		/// 슬롯에 해당하는 장착된 보석 UID list
		/// </summary>
		/// <param name="a_ItemSlot"></param>
		/// <returns></returns>
		public List<long> GetHaveEquipJewelUIDListBySlot(long a_ItemSlot)
		{
			// Jewel-item counterpart of the slot lists above. Candidates equipped on a commander
			// are left out.
			List<long> result = new List<long>();
			
			List<long> ItemComponentItri = GetListJewelUID();
			for (int i = 0; i < ItemComponentItri.Count; i++)
			{
				ItemComponent Item = GetItemByUID(ItemComponentItri[i]);
				if (Item != null)
				{
					long ItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", Item.GetItemTID());
					List<long> TypeSlotList = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
					for (int j = 0; j < TypeSlotList.Count; j++)
					{
						if (ItemType == TypeSlotList[j])
						{
							if (!IsStorageItemChampion(ItemComponentItri[i]))
							{
								result.Add(ItemComponentItri[i]);
							}
						}
					}
				}
			}
			
			return result;
		}


		/// <summary>
		/// Returns every UID of the given item TID. Inventory matches come first, taken from the
		/// UID stored under 2 and only when GetData finds it. Commander-equipped matches follow,
		/// resolved through CSItemBasicInfo.
		/// </summary>
		public List<long> GetSameItemUIDList(long a_ItemTID)
		{
			List<long> result = new List<long>();
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
			
			ItemComponent item;
			long itemTID;
			long ItemEID;
			while (iter.MoveNext())
			{
				// i.itemUID, i.var
				item = (ItemComponent)iter.Value;
				if (item != null)
				{
					item.GetData((long)ItemEnum.ItemComponent_TID, out itemTID);
					
					if (itemTID == a_ItemTID)
					{
						if(item.GetData(2, out ItemEID))
							result.Add(ItemEID);
						
					}
				}
			}
			
			
			IDictionaryEnumerator iter2 = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
			while (iter2.MoveNext())
			{
				Commander _champion = (Commander)iter2.Value;
				
				if (_champion != null)
				{
					List<long> itemUIDList = _champion.GetAllEquipedItemUIDList();
					
					for (int i = 0, size = itemUIDList.Count; i < size; ++i)
					{
						if (CSItemBasicInfo.Instance.GetItemTID(itemUIDList[i]) == a_ItemTID)
						{
							result.Add(itemUIDList[i]);
						}
					}
				}
			}
			
			return result;
		}

        /// <summary>
        /// True when the inventory table has any entry. Commander equipment is not considered.
        /// </summary>
        public bool IsHavingItem()
        {
            if (m_ItemComponentData.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ItemComponent GetItemByUID(long ItemUID)
        {
           if(m_ItemComponentData.ContainsKey(ItemUID))
              return m_ItemComponentData[ItemUID];
           return null;
        }

		/// <summary>
		/// Returns the first inventory item with the given TID, in dictionary enumeration order.
		/// When several stacks share a TID, the others are not visible through this method.
		/// </summary>
		public ItemComponent GetItemByID(long itemTID)
		{
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_ItemComponentData.GetEnumerator();
			while (iter.MoveNext())
			{
				ItemComponent item = (ItemComponent)iter.Value;
				long itmTID;
				item.GetData((long)ItemEnum.ItemComponent_TID, out itmTID);
				
				if (itmTID == itemTID)
				{
					return item;
				}
			}
			return null;
		}

        /// <summary>
        /// Returns false for an unknown UID. Otherwise it removes the item and re-evaluates the
        /// spirit condition for that item's TID.
        /// </summary>
        public bool DeleteItem(long ItemUID)
        {
            if(m_ItemComponentData.ContainsKey(ItemUID))
            {
                long slotTID = m_ItemComponentData[ItemUID].GetItemTID();
                m_ItemComponentData.Remove(ItemUID);
                // This runs after the removal so that GetItemByID inside UpdateSpiritCondition can
                // no longer find the deleted stack. It then either finds another stack with the
                // same TID or drops the entry.
                UpdateSpiritCondition(slotTID);
                return true;
            }
           
           return false;
        }

        public void DeleteAllItem()
        {
            m_ItemComponentData.Clear();
        }

        /// <summary>
        /// Get-or-create for inventory items keyed by UID. Unlike the other Add methods it stores
        /// the record with the indexer.
        /// </summary>
        public ItemComponent AddNewItem(long itemEID, List<VarDataPair> DataList, out bool IsNew)
        {
            ItemComponent Item = GetItemByUID(itemEID);

            if (Item != null)
            {
                IsNew = false;
                return Item;
            }
            ItemComponent NewItem = new ItemComponent();
            m_ItemComponentData[itemEID] = NewItem;
            // Writes the UID into the item under 2, the value that IsStorageItemInventory and
            // GetSameItemUIDList compare against.
            NewItem.Update(2, itemEID, out IsNew);// 장비/금화/장보석

            IsNew = true;

            return NewItem;
        }




        /// <summary>
        /// Plain stored id. Reset leaves it unchanged.
        /// </summary>
        public long NationID
        {
            get { return _nationID; }
            set { _nationID = value; }
        }

        /// <summary>
        /// Passes the list straight to InventoryBase, so this nation's var pairs are handled
        /// exactly as the base class handles them.
        /// </summary>
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

		/// <summary>
		/// Returns the keys of commanders that pass IsUsable, in dictionary enumeration order.
		/// Unusable commanders stay in the table but are left out here.
		/// </summary>
		public List<long> GetCommanderIDList()
        {
            List<long> CommanderIDList = new List<long>();
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
           
            while (iter.MoveNext())
			{
                Commander Cmd = (Commander)iter.Value;

                if (Cmd.IsUsable())
                    CommanderIDList.Add((long)iter.Key);
            }

			return CommanderIDList;
        }


        /// <summary>
        /// 그림자 지휘관을 제외한 리스트
        /// </summary>
        /// <returns></returns>
        public List<long> GetNoShadowCommanderIDList()
        {
            // Keeps usable commanders whose CommanderTID row has both CMD_REQ_PLV and
            // CMD_REQ_TRADE at 0. A non-zero value in either column leaves the commander out.
            List<long> CommanderIDList = new List<long>();
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();

            while (iter.MoveNext())
            {
                Commander Cmd = (Commander)iter.Value;
                
                if (Cmd.IsUsable())
                {
                    long cmd_tid = Cmd.GetCMD_TID();
                    long reqPlv = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_PLV", cmd_tid);
                    long reqTrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_TRADE", cmd_tid);
                    if (reqPlv == 0 && reqTrade == 0)
                        CommanderIDList.Add((long)iter.Key);
                }

            }

            return CommanderIDList;
        }

		
		/// <summary>
		/// Sorts the usable commanders with StructSort, using their value under 114 and their data
		/// under 109 and 105 as sort values. It returns the commander keys in the sorted order.
		/// </summary>
		public List<long> GetMasteryCommanderIDList()
		{
			StructSort s_sort = new StructSort();

			List<long> result = new List<long>();
			IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
			
			while (iter.MoveNext())
			{
				Commander Cmd = (Commander)iter.Value;

				if (Cmd.IsUsable())
				{
					long state;
					long createDate;
					
					long _IsMastery = Cmd.GetVarValue(114);
					Cmd.GetData(109, out createDate);
					Cmd.GetData(105, out state);
					
					// The dictionary key goes in as the sort key, so the same commander UIDs come
					// back out after sorting.
					s_sort.AddData((long)iter.Key, _IsMastery, createDate, state);					
				}
			}

			s_sort.Sort(false, false, false);

			LongSortingData s_Data = new LongSortingData();
			for (int i = 0; i < s_sort.GetSize(); ++i)
			{
				s_sort.GetData(i, ref s_Data);
				
				long cmdUID = s_Data.KeyValue;
				result.Add(cmdUID);
			}

			s_sort.Reset();

			return result;
		}

        public List<long> GetGAResolutionMaterialList(List<long> gaResolutioReqCmdList)
        {
            List<long> result = new List<long>();

            int MaxCount = gaResolutioReqCmdList.Count - 1;

            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();

            while (iter.MoveNext())
            {
                Commander Cmd = (Commander)iter.Value;

                if (Cmd.IsUsable())
                {
                    long Cmd_TID = Cmd.GetCMD_TID();
                    for (int i = 0; i < MaxCount; i++)
                    {
                        if (Cmd_TID == gaResolutioReqCmdList[i])
                        {
                            result.Add(Cmd.GetCMD_UID());
                            // The break adds each commander at most once, even when its TID
                            // appears several times in the request list.
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Searches each commander's own item table and returns the first hit, or null when no
        /// commander holds the UID.
        /// </summary>
        public ItemComponent GetItemInCMDByEID(long ItemUID)
        {
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();

            while (iter.MoveNext())
            {
                Commander Cmd = (Commander)iter.Value;
                ItemComponent Item = Cmd.GetItemByUID(ItemUID);
                if (Item != null)
                    return Item;
            }

            return null;
        }

        /// <summary>
        /// Returns the UID of the commander holding the item, or -1 when none holds it.
        /// GetEquipItemIDToChampion returns 0 for the same case.
        /// </summary>
        public long GetCmdIDInCmdByEID(long ItemUID)
        {
            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();

            while (iter.MoveNext())
            {
                Commander Cmd = (Commander)iter.Value;
                ItemComponent Item = Cmd.GetItemByUID(ItemUID);
                if (Item != null)
                    return Cmd.GetCMD_UID();
            }

            return -1;
        }


		/// <summary>
		/// Counts only usable commanders, so the result can be lower than the number of entries in
		/// m_CommanderData.
		/// </summary>
		public long GetCommanderCount()
		{
			List<long> list = GetCommanderIDList();
			
			if (list != null)
			{
				return list.Count;
			}
			
			return 0;
		}

        /// <summary>
        /// 지역별 보유한 지휘관 리스트
        /// </summary>
        /// <param name="cmdUseState">csvCommander.UseState</param>
        /// <returns></returns>
        public List<long> GetStoreCommanderIDList(long cmdUseState)
        { 
            // Returns, sorted ascending, the keys of the commanders whose use state equals
            // cmdUseState. Usability is not checked here.
            List<long> result = new List<long>();

            IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();

            while (iter.MoveNext())
            {
                Commander Cmd = (Commander)iter.Value;

                if (Cmd.GetUseState() == cmdUseState)
                    result.Add((long)iter.Key);
            }

            result.Sort();

            return result;
        }

        /// <summary>
        /// Empties only the commander table. Inventory items and SpiritItemCountDic are left as
        /// they are.
        /// </summary>
        public void DeleteAllCommander()
        {
            m_CommanderData.Clear();
        }

        /// <summary>
        /// Returns false for an unknown id. Items equipped on the removed commander leave with its
        /// record.
        /// </summary>
        public bool DeleteCommander(long commanderID)
        {
           if(m_CommanderData.ContainsKey(commanderID))
           {
              m_CommanderData.Remove(commanderID);
              return true;
           }
          
           return false;
        }

        /// <summary>
        /// Picks a uniformly random index in [0, count) with UnityEngine.Random.Range, whose int
        /// upper bound is exclusive. It then walks the enumerator to that position. An empty table
        /// gives null.
        /// </summary>
        public Commander GetRandomCommander()
		{
			int count = m_CommanderData.Count;
			if (count > 0)
			{
				int ctr_random = UnityEngine.Random.Range(0, count);
				
				int ctr = 0;
				IDictionaryEnumerator iter = (IDictionaryEnumerator)m_CommanderData.GetEnumerator();
				while (iter.MoveNext())
				{
					// Example: with 3 commanders and ctr_random 2, the first two entries are
					// passed and the third is returned.
					if (ctr >= ctr_random)
						return (Commander)iter.Value;
					
					ctr ++;
				}
			}
			
			return null;
        }

        public Commander GetCommander(long commanderID)
        {
            if (m_CommanderData.ContainsKey(commanderID))
                return m_CommanderData[commanderID];
            else
                return null;
        }

        /// <summary>
        /// Get-or-create for commanders, with the shared IsNew contract.
        /// </summary>
        public Commander AddNewCommander(long commandID, out bool IsNew)
        {
            if (m_CommanderData.ContainsKey(commandID))
            {
                IsNew = false;
                return GetCommander(commandID);
            }

            Commander NewCmd = new Commander();
            m_CommanderData.Add(commandID, NewCmd);
            IsNew = true;
            return NewCmd;
        }

        /// <summary>
        /// Get-or-create for spirit shop slots keyed by slot number. A repeat key only logs when
        /// CSUtils.IsDebug is on.
        /// </summary>
        public CSSpiritShopItem AddSpiritShopItem(long slotNumber, out bool IsNew)
        {
            if (m_SpiritShopDataHT.ContainsKey(slotNumber))
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSSpiritShopItem Already Exist"+slotNumber);
                IsNew = false;
                return m_SpiritShopDataHT[slotNumber];
            }

            CSSpiritShopItem NewItem = new CSSpiritShopItem();
            m_SpiritShopDataHT.Add(slotNumber, NewItem);
            IsNew = true;

            return NewItem;
        }

        public CSSpiritShopItem GetSpiritShopItem(long a_ShopSlotNumber)
        {
            if (m_SpiritShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                return m_SpiritShopDataHT[a_ShopSlotNumber];
            }

            return null;
        }

        /// <summary>
        /// Empties the spirit shop table before a refill. The logging around it runs only in debug
        /// mode.
        /// </summary>
        public void InitSpiritShop()
        {
            if (CSUtils.IsDebug())
                Debug.Log("InitSpiritShop ");

            m_SpiritShopDataHT.Clear();

            if (CSUtils.IsDebug())
                Debug.Log("after InitSpiritShop " + m_SpiritShopDataHT.Count);
        }

        /// <summary>
        /// Get-or-create for chance entries keyed by UID, logging repeats in debug mode.
        /// </summary>
        public CSChance AddChance(long uid, out bool IsNew)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSChance Already Exist" + uid);
                IsNew = false;
                return m_ChanceDataHT[uid];
            }

            CSChance NewItem = new CSChance();
            m_ChanceDataHT.Add(uid, NewItem);
            IsNew = true;

            return NewItem;
        }

        public CSChance GetChance(long uid)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                return m_ChanceDataHT[uid];
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of the keys, so callers may add or delete chances while walking the
        /// result.
        /// </summary>
        public List<long> GetChanceList()
        {
            List<long> _List = new List<long>();
            if (m_ChanceDataHT.Count > 0)
            {
                _List.AddRange(m_ChanceDataHT.Keys);

            }

            return _List;
        }

        public bool DeleteChance(long uid)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                m_ChanceDataHT.Remove(uid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the chance table. The before-and-after logs run only when CSUtils.IsDebug is on.
        /// </summary>
        public void InitChanceData()
        {
            if (CSUtils.IsDebug())
                Debug.Log("Init Chance Data ");

            m_ChanceDataHT.Clear();

            if (CSUtils.IsDebug())
                Debug.Log("After Chance Data " + m_ChanceDataHT.Count);
        }

        /// <summary>
        /// Empties the tactic slot table. The logs run only when CSUtils.IsDebug is on.
        /// </summary>
        public void InitTactSlot()
        {
            if (CSUtils.IsDebug())
                Debug.Log("Init TactSlot Data ");

            m_TactSlotDataHT.Clear();

            if (CSUtils.IsDebug())
                Debug.Log("After TactSlot Data " + m_TactSlotDataHT.Count);
        }

        /// <summary>
        /// Get-or-create for tactic slots keyed by index, logging repeats in debug mode.
        /// </summary>
        public CSTactSlot AddTactSlot(long index, out bool IsNew)
        {
            if (m_TactSlotDataHT.ContainsKey(index))
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSTactSlot Already Exist" + index);
                IsNew = false;
                return m_TactSlotDataHT[index];
            }

            CSTactSlot NewItem = new CSTactSlot();
            m_TactSlotDataHT.Add(index, NewItem);
            IsNew = true;

            return NewItem;
        }

        public CSTactSlot GetTactSlot(long index)
        {
            if (m_TactSlotDataHT.ContainsKey(index))
            {
                return m_TactSlotDataHT[index];
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of the tactic slot keys, safe to hold while the table changes.
        /// </summary>
        public List<long> GetTactSlotList()
        {
            List<long> _List = new List<long>();
            if (m_TactSlotDataHT.Count > 0)
            {
                _List.AddRange(m_TactSlotDataHT.Keys);
            }

            return _List;
        }

        /// <summary>
        /// Scans every slot and keeps the value under 2053 of the last one, in enumeration order,
        /// whose value under 2058 is 1. Without any such slot the result is -1.
        /// </summary>
        public long GetIndexUsedTactSlot()
        {
            long index = -1;

            foreach(CSTactSlot tact in m_TactSlotDataHT.Values)
            {
                long slotIndex = tact.GetVarValue(2058);

                if (slotIndex == 1)
                {
                    index = tact.GetVarValue(2053);
                }
            }

            return index;
        }

        public bool DeleteTactSlot(long uid)
        {
            if (m_TactSlotDataHT.ContainsKey(uid))
            {
                m_TactSlotDataHT.Remove(uid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the reputation table. The logs run only when CSUtils.IsDebug is on.
        /// </summary>
        public void InitReputation()
        {
            if (CSUtils.IsDebug())
                Debug.Log("Init Reputation Data ");

            m_ReputationDataHT.Clear();

            if (CSUtils.IsDebug())
                Debug.Log("After Reputation Data " + m_ReputationDataHT.Count);
        }

        /// <summary>
        /// Get-or-create for reputations keyed by id, logging repeats in debug mode.
        /// </summary>
        public CSReputation AddReputation(long id, out bool IsNew)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSReputation Already Exist" + id);
                IsNew = false;
                return m_ReputationDataHT[id];
            }

            CSReputation NewItem = new CSReputation();
            m_ReputationDataHT.Add(id, NewItem);
            IsNew = true;
            return NewItem;
        }

        public CSReputation GetReputation(long id)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                return m_ReputationDataHT[id];
            }

            return null;
        }

        public bool DeleteReputation(long id)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                m_ReputationDataHT.Remove(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get-or-create for Nike shop slots keyed by slot number, with the same debug logging as
        /// the other shops.
        /// </summary>
        public CSNikeShopItem AddNikeShopItem(long a_ShopSlotNumber, out bool IsNew)
        {
            if (m_NikeShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSNikeShopItem Already Exist"+a_ShopSlotNumber);
                IsNew = false;
                return m_NikeShopDataHT[a_ShopSlotNumber];
            }
            
            CSNikeShopItem NewItem = new CSNikeShopItem();
            m_NikeShopDataHT.Add(a_ShopSlotNumber, NewItem);
            IsNew = true;
                        
            return NewItem;
        }

        public CSNikeShopItem GetNikeShopItem(long a_ShopSlotNumber)
        {
            if (m_NikeShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                return m_NikeShopDataHT[a_ShopSlotNumber];
            }

            return null;
        }

        /// <summary>
        /// Empties the Nike shop table before a refill. Reset also clears it.
        /// </summary>
        public void InitNikeShop()
        {
            if (CSUtils.IsDebug())
                Debug.Log("InitNikeShop ");

            m_NikeShopDataHT.Clear();

            if (CSUtils.IsDebug())
                Debug.Log("after InitNikeShop " + m_NikeShopDataHT.Count);
        }

		/// <summary>
		/// Get-or-create for Lucky Temple slots keyed by slot number, with the shared IsNew
		/// contract.
		/// </summary>
		public CSLuckyTempleItem AddLuckyTempleItem(long a_ShopSlotNumber, out bool IsNew)
		{
			if (m_LuckyTempleDataHT.ContainsKey(a_ShopSlotNumber))
			{
				if (CSUtils.IsDebug())
					Debug.Log("CSLuckyTempleItem Already Exist"+a_ShopSlotNumber);
				IsNew = false;
				return m_LuckyTempleDataHT[a_ShopSlotNumber];
			}
			
			CSLuckyTempleItem NewItem = new CSLuckyTempleItem();
			m_LuckyTempleDataHT.Add(a_ShopSlotNumber, NewItem);
			IsNew = true;
			
			return NewItem;
		}
		
		public CSLuckyTempleItem GetLuckyTempleItem(long a_ShopSlotNumber)
		{
			if (m_LuckyTempleDataHT.ContainsKey(a_ShopSlotNumber))
			{
				return m_LuckyTempleDataHT[a_ShopSlotNumber];
			}
			
			return null;
		}

		/// <summary>
		/// Empties the Lucky Temple table. The logs run only when CSUtils.IsDebug is on.
		/// </summary>
		public void InitLuckyTemple()
		{
			if (CSUtils.IsDebug())
				Debug.Log("InitLuckyTemple ");
			
			m_LuckyTempleDataHT.Clear();
			
			if (CSUtils.IsDebug())
				Debug.Log("after LuckyTemple " + m_LuckyTempleDataHT.Count);
		}



        /// <summary>
        /// Plain lookup that returns null for an unknown item TID.
        /// </summary>
        public BItemLog GetBItemLog(long itemTID)
        {
            if (m_BItemLogHT.ContainsKey(itemTID))
            {
                BItemLog buf = m_BItemLogHT[itemTID];
                return buf;
            }
            return null;
        }

        /// <summary>
        /// Get-or-create for BItemLog entries keyed by item TID, with the shared IsNew contract.
        /// </summary>
        public BItemLog AddNewBItemLog(long itemTID, List<VarDataPair> DataList, out bool IsNew)
        {
            BItemLog buiItemLog = GetBItemLog(itemTID);

            // 이미 존재한다면? Old Data
            if (buiItemLog != null)
            {
                IsNew = false;
                return buiItemLog;
            }

            BItemLog NewBuf = new BItemLog();
            m_BItemLogHT.Add(itemTID, NewBuf);

            IsNew = true;
            return NewBuf;

        }

        /// <summary>
        /// Returns false for an unknown TID, true after removing the entry.
        /// </summary>
        public bool DeleteBItemLog(long itemTID)
        {
            if (m_BItemLogHT.ContainsKey(itemTID))
            {
                m_BItemLogHT.Remove(itemTID);
                return true;
            }

            return false;
        }        
       


        /// <summary>
        /// Plain lookup for special missions by GID. The reward methods below treat a null result
        /// as "no reward".
        /// </summary>
        public SMission GetSMission(long sm_GID)
        {
            if (m_SMissionHT.ContainsKey(sm_GID))
            {
                SMission sMission = m_SMissionHT[sm_GID];
                return sMission;
            }
            return null;
        }

        /// <summary>
        /// Get-or-create for special missions keyed by GID, with the shared IsNew contract.
        /// </summary>
        public SMission AddNewSMission(long sm_GID, List<VarDataPair> DataList, out bool IsNew)
        {
            SMission sMission = GetSMission(sm_GID);

            // 이미 존재한다면? Old Data
            if (sMission != null)
            {
                IsNew = false;
                return sMission;
            }

            SMission NewBuf = new SMission();
            m_SMissionHT.Add(sm_GID, NewBuf);

            IsNew = true;
            return NewBuf;

        }

        /// <summary>
        /// Returns false for an unknown GID, true after removing the entry.
        /// </summary>
        public bool DeleteSMission(long sm_GID)
        {
            if (m_SMissionHT.ContainsKey(sm_GID))
            {
                m_SMissionHT.Remove(sm_GID);
                return true;
            }

            return false;
        }



        /// <summary>
        /// True as soon as one positive-keyed special mission has a finished TID above
        /// DEF_INIT_VALUE. It stops at the first such mission.
        /// </summary>
        public bool IsExistSpecialMission()
        {
            bool result = false;
            List<long> sMSquadTIDList = GetSpecialMissionGIDList();
            for (int i = 0; i < sMSquadTIDList.Count; i++)
            {
                if (IsRewardExistGainTID(sMSquadTIDList[i]))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public List<long> GetSpecialMissionGIDList()
        {
            // Collects only positive keys, so a mission stored under 0 or a negative key never
            // counts toward IsExistSpecialMission.
            List<long> sMSquadTIDList = new List<long>();

            if (m_SMissionHT != null)
            {
                long key = 0;

                Dictionary<long, SMission>.Enumerator i = m_SMissionHT.GetEnumerator();

                while (i.MoveNext())
                {
                    key = i.Current.Key;

                    if (key > 0)
                        sMSquadTIDList.Add(key);
                }
            }

            return sMSquadTIDList;
        }

        public long GetSpecialMissionGainTID(long a_SMGID)
        {
            // Starts from DEF_INIT_VALUE, which is returned unchanged when the GID has no mission.
            long result = CSReadOnly.DEF_INIT_VALUE;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                result = sMission.GetFinishedTID();
            }
            return result;
        }

        public CSEnum.SPECIAL_MISSION.REWARD_TYPE GetRewardType(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            // Converts the table value from the header for this column into one of three reward
            // types. Any other value, and a mission TID or column of 0 or less, gives NONE.
            CSEnum.SPECIAL_MISSION.REWARD_TYPE result = CSEnum.SPECIAL_MISSION.REWARD_TYPE.NONE;
            if (a_SMTID > 0 && (int)a_Index > 0)
            {
                // Example: column 2 reads header SR_MISSION_ITEM_TYPE_2 from the
                // SpecialMissionReturn row for a_SMTID.
                string HeaderName = "SR_MISSION_ITEM_TYPE_" + ((int)a_Index).ToString();
                long TempData = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", HeaderName, a_SMTID);
                switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)TempData)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        result = CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER;
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        result = CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM;
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        result = CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE;
                        break;
                }
            }
            return result;
        }

        public long GetRewardTID(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            // Reads SR_MISSION_ITEM_ plus the column number. It returns DEF_INIT_VALUE when the
            // mission TID or column is 0 or less.
            long result = CSReadOnly.DEF_INIT_VALUE;
            if (a_SMTID > 0 && (int)a_Index > 0)
            {
                string HeaderName = "SR_MISSION_ITEM_" + ((int)a_Index).ToString();
                result = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", HeaderName, a_SMTID);
            }
            return result;
        }

        public long GetRewardAmount(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            // Reads SR_MISSION_ITEM_COUNT_ plus the column number, with the same DEF_INIT_VALUE
            // fallback as GetRewardTID.
            long result = CSReadOnly.DEF_INIT_VALUE;
            if (a_SMTID > 0 && (int)a_Index > 0)
            {
                string HeaderName = "SR_MISSION_ITEM_COUNT_" + ((int)a_Index).ToString();
                result = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", HeaderName, a_SMTID);
            }
            return result;
        }

        public bool IsRewardActive(long a_SMGID)
        {
            // True only when the mission's value under 10707 is exactly 1. A missing mission gives
            // false.
            bool result = false;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                long a_RewardActive = sMission.GetVarValue(10707);
                if (a_RewardActive == 1)
                {
                    result = true;
                }
            }
            return result;
        }

        public long GetRewardGainTID(long a_SMGID)
        {
            // Returns the mission's value under 10706, the same value the gain checks below
            // compare against. A missing mission gives 0.
            long result = 0;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                result = sMission.GetVarValue(10706);
            }
            return result;
        }

        /// <summary>
        /// 보상이 지급될 완료테이블이 있는지 체크
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <returns></returns>
        public bool IsRewardExistGainTID(long a_SMGID)
        {
            // True when GetFinishedTID reports a value above DEF_INIT_VALUE. A missing mission
            // gives false.
            bool result = false;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                long a_LastFinishedSMTID = sMission.GetFinishedTID();
                if (a_LastFinishedSMTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 완료된 value 보다 더 높은 value가 지급완료되었는
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardGainComplete(long a_SMGID, long a_SMTID)
        {
            // True when the mission's value under 10706 is at least a_SMTID. For example, a stored
            // 5 makes TIDs 1 through 5 count as gained.
            bool result = false;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                //지급완료된 value
                long a_RewardGainSMTID = sMission.GetVarValue(10706);
                if (a_RewardGainSMTID >= a_SMTID)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 완료된 value가 지급완료된 value보다 높은지 체크
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardGainCondition(long a_SMGID, long a_SMTID)
        {
            // True when a_SMTID is already covered by the value under 10706, or when it is exactly
            // the finished TID and that TID is above the gained value. Example with gained 3 and
            // finished 5: TID 2 and TID 5 give true, TID 4 gives false.
            bool result = false;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                long a_RewardGainSMTID = sMission.GetVarValue(10706);

                if (a_RewardGainSMTID >= a_SMTID)
                {
                    result = true;
                }
                else
                {
                    long a_LastFinishedSMTID = sMission.GetFinishedTID();

                    if (a_LastFinishedSMTID > a_RewardGainSMTID)
                    {
                        if (a_SMTID == a_LastFinishedSMTID)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 완료된 value가 보상에 해당하는지 체크
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardCondition(long a_SMGID, long a_SMTID)
        {
            // Uses GetLastFinishedTID, not the GetFinishedTID used by the other checks. Any TID up
            // to that value qualifies.
            bool result = false;
            SMission sMission = GetSMission(a_SMGID);
            if (sMission != null)
            {
                long a_LastFinishedSMTID = sMission.GetLastFinishedTID();

                if (a_LastFinishedSMTID >= a_SMTID)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Only TIDs in [81000, 90000) are handled. Any other TID returns without touching the
        /// spirit state or the alarms.
        /// </summary>
        public void UpdateSpiritCondition(long itemTID)
        {
            long STime = 81000;
            long ETime = 90000;

            if (itemTID >= STime && itemTID < ETime)
            {
                // Only the first stack with this TID found by GetItemByID is read. When no stack
                // remains, the TID's entry is dropped.
                ItemComponent item = GetItemByID(itemTID);
                if(item != null)
                {
                    long val = item.GetVarValue(11);
                    // Negative amounts are raised to 0 before the comparison. For example, -3
                    // becomes 0, which meets the requirement only when the Item table asks for 0.
                    val = Math.Max(0, val);

                    long require = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SIPRIT_AMOUNT", itemTID);
                    // Example: an amount of 7 against an ITEM_SIPRIT_AMOUNT of 5 stores 7. A later
                    // amount of 4 removes the entry.
                    if (val >= require)
                    {
                        SpiritItemCountDic[itemTID] = val;
                    }
                    else
                    {
                        SpiritItemCountDic.Remove(itemTID);
                    }
                }
                else
                {
                    SpiritItemCountDic.Remove(itemTID);
                }

                // The flag reflects all TIDs tracked so far, not only the one just updated.
                if (SpiritItemCountDic.Count > 0)
                {
                    IsSpiritCondition = true;
                }
                else
                {
                    IsSpiritCondition = false;
                }
                // Alarms refresh after every in-range update, whether or not the flag changed.
                CSAlarmManager.Instance.OnUpdateAlarms();
            }
        }
    }
}
