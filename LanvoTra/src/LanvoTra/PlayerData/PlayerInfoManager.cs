/*
 * Holds the client's player-side data: a normal-variable store, Nation objects keyed by nation ID,
 * a courtier list with taxes, and a few scalar fields. GetPlayerData is the central lookup:
 * IsVarRange sorts a numeric variable ID into a range, and the value is read from the store that
 * owns it, such as GlobalInfo, m_NormalData, a Nation, a Commander, a troops position or a battle
 * object. When nothing matches, GlobalVar.ErrorValue is returned. "My" nation lookups all use the
 * fixed nation ID 1, and Reset empties every store, resetting each Nation before dropping it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 플레이어 정보를 가지고 있음.  
    public class PlayerInfoManager
    {
        /// <summary>
        /// One courtier entry: the courtier ID paired with the tax gained from it.
        /// </summary>
        public class CourtierInfo
        {
            public long CourtierAID;
            public long GainedTax;
        }

        String _noticestr; // 경매 공지....

        // 내가 세력장일때 가지고 있을 정보
        long _masterAID;

        /// <summary>
        /// AddCourtier keeps IDs unique as long as entries are added only through it; every lookup
        /// is a linear scan.
        /// </summary>
        private List< CourtierInfo > _courtierList = new List< CourtierInfo >();

        /// <summary>
        /// Backs the PlayerDR range (10001–10158), read through GetPlayerNormalData.
        /// </summary>
        public InventoryBase m_NormalData = new InventoryBase();

        /// <summary>
        /// Keyed by nation ID. Lookups that search all nations return the first hit in the
        /// dictionary's enumeration order.
        /// </summary>
        public Dictionary< long, Nation > m_NationDataList = new Dictionary< long, Nation >();

        public PlayerInfoManager()
        {
        }

        public void UpdateNormalData(long var, long value)
        {
            bool bIsNew = false;
            // The new-entry flag from the store is discarded.
            m_NormalData.Update(var, value , out bIsNew);
        }

        public String NoticeStr
        {
            set{ _noticestr = value;}
            get{ return _noticestr;}
        }

        public long MasterAID
        {
            set{ _masterAID = value;}
            get{ return _masterAID;}
        }

        /// <summary>
        /// Returns null when the nation is not loaded.
        /// </summary>
        public List< long > GetTrooposList(long nationID)
        {
            Nation n = GetNation(nationID);
            if (n != null)
            {
                return n.GetTroopsPosList();
            }

            return null;
        }

        public List< CourtierInfo > CourtierList
        {
            get{ return _courtierList;}
        }

        public void ResetCourtier()
        {
            CourtierList.Clear();
        }

        /// <summary>
        /// Only the first matching entry is removed. The break also matters because nCount was
        /// cached, and going on after RemoveAt would index past the shortened list.
        /// </summary>
        public void DeleteCourtier(long Courtier)
        {
            for (int i = 0, nCount = CourtierList.Count; i < nCount; ++i)
            {
                if (CourtierList[ i ].CourtierAID == Courtier)
                {
                    if (CSUtils.IsDebug() == true)
                        Debug.Log("신하 지워라. " + Courtier);
                    CourtierList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Works as an upsert: an existing ID only gets its tax overwritten, with no log. For
        /// example, AddCourtier(5,100) then AddCourtier(5,200) leaves one entry with tax 200.
        /// </summary>
        public void AddCourtier(long Courtier, long gainedTax)
        {
            int i;
            for (i = 0; i < CourtierList.Count; ++i)
            {
                if (CourtierList[ i ].CourtierAID == Courtier)
                {
                    CourtierList[ i ].GainedTax = gainedTax;
                    return;
                }
            }

            if (CSUtils.IsDebug() == true)
                Debug.Log("신하 추가.  " + Courtier);
            CourtierInfo ci = new CourtierInfo();
            ci.CourtierAID = Courtier;
            ci.GainedTax = gainedTax;
            CourtierList.Add(ci);
        }

        /// <summary>
        /// Calls Reset on each nation, then empties the dictionary. The Clear has to come after the
        /// loop, because changing a Dictionary while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public void ResetNation()
        {
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;
                nation.Reset();
            }

            m_NationDataList.Clear();
        }

        /// <summary>
        /// Full reset of every field. The nation part repeats ResetNation inline.
        /// </summary>
        public void Reset()
        {
            MasterAID = 0;

            ResetCourtier();
            NoticeStr = null;

            m_NormalData.Clear();

            // #01. 세력 관련
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;

                // 리셋
                nation.Reset();
            }

            m_NationDataList.Clear();
            if (CSUtils.IsDebug() == true)
                Debug.Log("PlayerInfoManager Reset()");
        }

        public long GetCountOfCourtier()
        {
            // The list is created with the field and has no setter, so this is effectively always
            // its count.
            if (CourtierList != null)
                return CourtierList.Count;

            return 0;
        }

        /// <summary>
        /// Returns a new list of IDs, so callers can change it without touching the stored entries.
        /// The local name hides the property, hence the this. prefix below.
        /// </summary>
        public List< long > GetMyCourtierList()
        {
            List< long > CourtierList = new List< long >();

            for (int i = 0, nCount = this.CourtierList.Count; i < nCount; ++i)
            {
                CourtierList.Add(this.CourtierList[ i ].CourtierAID);
            }

            return CourtierList;
        }

        public bool IsMyCourtier(long Courtier)
        {
            for (int i = 0, nCount = CourtierList.Count; i < nCount; ++i)
            {
                if (CourtierList[ i ].CourtierAID == Courtier)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 0 both for an unknown courtier and for one whose tax is 0.
        /// </summary>
        public long GetGainedTax(long Courtier)
        {
            for (int i = 0, nCount = CourtierList.Count; i < nCount; ++i)
            {
                if (CourtierList[ i ].CourtierAID == Courtier)
                {
                    return CourtierList[ i ].GainedTax;
                }
            }

            return 0;
        }

        long _ownerAID;

        public long OwnerAID
        {
            set{ _ownerAID = value;}
            get{ return _ownerAID;}
        }

        public long GetPlayerCommanderData(long commanderID, long varName)
        {
            return GetPlayerData(commanderID, varName);
        }

        /// <summary>
        /// Tries the raw ID first, then the ID minus InventoryBase._OLD_VAR_DIFF, so IDs in the
        /// older numbering fall into the same ranges as current ones.
        /// </summary>
        private bool IsVarRange(PlayerDataRange type, long varName)
        {
            // 구버전 변수값을 빼면, 새로운 범위가 됨. 
            if (IsVarRange2(type, varName) == true)
            {
                return true;
            }

            return IsVarRange2(type, varName - InventoryBase._OLD_VAR_DIFF);
        }

        private bool IsVarRange2(PlayerDataRange type, long varName)
        {
            // All bounds are inclusive except NationDR, whose upper bound is exclusive (301–306).
            // For example, 12205 matches GlobalDR through the market block. Enum members without a
            // case, such as the province ranges, never match.
            switch (type)
            {
            case PlayerDataRange.ClientOnlyVar : 
                if (varName >= 100000)
                {
                    return true;
                }
                break;

            case PlayerDataRange.GlobalDR : 
                if (varName >= 12001 && varName <= 12012)
                {
                    return true;
                }

                // 시장 관련 데이터. 
                if (varName >= 12201 && varName <= 12230)
                {
                    return true;
                }
                break;

            case PlayerDataRange.PlayerDR : 
                if (varName >= 10001 && varName <= 10158)
                {
                    return true;
                }
                break;


            case PlayerDataRange.NationDR : 
                if (varName >= 301 && varName < 307)
                {
                    return true;
                }
                break;


            case PlayerDataRange.CommanderDR : 
                if (varName >= 101 && varName <= 184)
                {
                    return true;
                }
                break;

            case PlayerDataRange.TroopsPosDR : 
                if (varName >= 401 && varName <= 407)
                {
                    return true;
                }
                break;
            case PlayerDataRange.ItemDR : 
                if (varName >= 1 && varName <= 22)
                {
                    return true;
                }
                break;
            case PlayerDataRange.FormationDR : 
                if (varName >= 501 && varName <= 519)
                {
                    return true;
                }
                break;

            case PlayerDataRange.BuildingDR : 
                if (varName >= 601 && varName <= 610)
                {
                    return true;
                }
                break;

            case PlayerDataRange.UserCommandDR : 
                if (varName >= 701 && varName <= 709)
                {
                    return true;
                }
                break;

            case PlayerDataRange.BattleDR : 
                if (varName >= 14001 && varName <= 14019)
                {
                    return true;
                }
                break;

            case PlayerDataRange.BattleObjectDR : 
                if (varName >= 14201 && varName <= 14215)
                {
                    return true;
                }
                break;

            case PlayerDataRange.UserQuestIng : 
                if (varName >= 801 && varName <= 813)
                {
                    return true;
                }
                break;

            case PlayerDataRange.UserChampHistory : 
                if (varName >= 1101 && varName <= 1108)
                {
                    return true;
                }
                break;
            }

            return false;
        }

        /// <summary>
        /// Only variable 30004 is handled. The commander is searched in all nations, and whatever
        /// GetData wrote is returned without checking its result.
        /// </summary>
        public long GetClientOnlyVar(long keyvalue, long varName)
        {
            if (varName == 30004)
            {
                Commander com = GetCommander(keyvalue);
                if (com != null)
                {
                    // 이건 버프걸린 스타일 보기 단축키를 누르지 않으면, 항상 -1로 되어 있어야 함. 
                    long buff = 0;
                    com.GetData(30004, out buff);
                    return buff;
                }
            }

            return GlobalVar.ErrorValue;
        }

        //=======================================================
        // GetPlayerData(long keyvalue, long varName)
        // Key의 값을 받으면, 그 변수를 찾아주는 역할. 
        // 세력, 장수 .. 등등... 
        //=======================================================
        public long GetPlayerData(long keyvalue, long varName)
        {
            // #01. 특수 란델지 찾게 해줌... (지역 효과 등등... - 클라이언트에서만 쓰는 변수...)
            if (IsVarRange(PlayerDataRange.ClientOnlyVar, varName) == true)
            {
                // Checked first. Any ID at or above 100000, raw or shifted, stops here and never
                // reaches the later ranges.
                return GetClientOnlyVar(keyvalue, varName);
            }

            // #01. 전역 확인 (전역은 키벨류가 없음!! 없어도 된다는 소리..)
            if (IsVarRange(PlayerDataRange.GlobalDR, varName) == true)
            {
                // Global values need no key; the lookup result is not checked.
                long val;
                GlobalInfo.Instance.GetData(varName, out val);
                return val;
            }

            // #02. 플레이어 노말..
            if (IsVarRange(PlayerDataRange.PlayerDR, varName) == true)
            {
                long lVal;
                // Returns ErrorValue when the store has no such variable.
                return GetPlayerNormalData(varName, out lVal);
            }


            // #03. 세력 인지?
            if (IsVarRange(PlayerDataRange.NationDR, varName) == true)
            {
                if (keyvalue == 0)
                {
                    // A key of 0 stands for the player's own nation, which is 1.
                    keyvalue = this.GetPlayerNationID();
                }

                Nation pn = GetNation(keyvalue);

                // If the nation or the value is missing, control falls through the remaining range
                // checks and usually ends at ErrorValue.
                if (pn != null)
                {
                    long val;
                    if (pn.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }
            else if (IsVarRange(PlayerDataRange.CommanderDR, varName) == true)
            {
                // #04. 장수 변수인지?
                // key 값은 장수 또는 포지션 id가 되겠지!?
                Commander pc = CSPlayer.Instance.GetCommander(keyvalue);

                // This commander comes from CSPlayer.Instance, not from this class's GetCommander
                // search over m_NationDataList.
                if (pc != null)
                {
                    long val;
                    if (pc.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }
            else if (IsVarRange(PlayerDataRange.ItemDR, varName) == true)
            {
                // #05. 아이템
            }

            // #06. 진법 인지?
            if (IsVarRange(PlayerDataRange.FormationDR, varName) == true)
            {
                // Needs nation 1 to be loaded, since GetMyNation's result is used without a null
                // check; the same holds for the building, command, history and quest branches
                // below.
                FormationPos fp = GetMyNation().GetFormationPosBySquad_ID(keyvalue);
                if (fp != null)
                {
                    long val;
                    if (fp.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }

            // #07. 부대인지?
            if (IsVarRange(PlayerDataRange.TroopsPosDR, varName) == true)
            {
                // 부대는 id로 몇번의 부대인지 알아냄. 
                long nationID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", keyvalue);

                // The owning nation comes from the TroopsPosition CSV's TPOS_NAT column for this
                // key, so this can read any nation's troops, not only the player's.
                Nation pn = GetNation(nationID);

                if (pn != null)
                {
                    TroopsPos pt = pn.GetTroopsPos(keyvalue);
                    if (pt != null)
                    {
                        long val;
                        if (pt.GetData(varName, out val) == true)
                        {
                            return val;
                        }
                    }
                }
            }

            // #08. 건물 인지?
            if (IsVarRange(PlayerDataRange.BuildingDR, varName) == true)
            {
                UserBuilding pu = GetMyNation().GetUserBuilding(keyvalue);
                if (pu != null)
                {
                    long val;
                    if (pu.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }

            // #09. 명령 인지?
            if (IsVarRange(PlayerDataRange.UserCommandDR, varName) == true)
            {
                UserCommand pu = GetMyNation().GetUserCommand(keyvalue);
                if (pu != null)
                {
                    long val;
                    if (pu.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }

            // #10. 전투 관련 변수. 
            if (IsVarRange(PlayerDataRange.BattleDR, varName) == true)
            {
                // Battle-wide values: the key is ignored and the lookup result is not checked.
                long val;
                CSBattleObjectMgr.Instance.GetVarValue(varName , out val);
                return val;
            }

            // 유닛만 따로 처리한다. 
            if (IsVarRange(PlayerDataRange.BattleObjectDR, varName) == true)
            {
                // Keyed by battle object ID. An unknown object falls through to the later checks.
                CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(keyvalue);

                if (bo != null)
                {
                    long val;
                    bo.GetVarValue(varName, out val);
                    return val;
                }
            }

            // 명장 누적 히스토리(LH) 관련 변수. 
            if (IsVarRange(PlayerDataRange.UserChampHistory, varName) == true)
            {
                // History and quest lookups both read from nation 1.
                ChampHistory pc = GetMyNation().GetChampHistory(keyvalue);

                if (pc != null)
                {
                    long val;
                    if (pc.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }

            if (IsVarRange(PlayerDataRange.UserQuestIng, varName) == true)
            {
                QuestIng pc = GetMyNation().GetQuestIng(keyvalue);

                if (pc != null)
                {
                    long val;
                    if (pc.GetData(varName, out val) == true)
                    {
                        return val;
                    }
                }
            }

            // GlobalVar.ErrorValue is the shared sentinel for "no value".
            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Only members with a case in IsVarRange2 classify anything; the other members never
        /// match.
        /// </summary>
        public enum PlayerDataRange
        {
            GlobalDR = 0
            ,GlobalProviDR // 프로빈스 전체 관련 변수. 
            ,GlobalProviAssetDR // 프로빈스 장원 관련 변수. 
            ,GlobalSilverMineDR // 프로빈스 은광 관련 변수. 
            ,GlobalCastleDR // 프로빈스 성채 관련 변수. 
            ,GlobalFarmDR // 프로빈스 둔전 관련 변수. 
            ,GlobalIronDR // 프로빈스 철광 관련 변수. 
            ,PlayerDR
            ,NationDR
            ,CommanderDR
            ,TroopsPosDR
            ,ItemDR
            ,FormationDR
            ,BuildingDR
            ,UserCommandDR
            ,BattleDR
            ,BattleObjectDR
            ,ClientOnlyVar
            ,UserQuestIng
            ,UserChampHistory
        };

        //=======================================================
        // GetPlayerNormalData(long varName, out long val)
        // 플레이타 타입 정보에서 변수값을 가져옴. 
        //=======================================================
        public long GetPlayerNormalData(long varName, out long val)
        {
            // The out value is whatever GetData wrote, even when ErrorValue is returned.
            if (m_NormalData.GetData(varName, out val) == true)
            {
                return val;
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Parses with Convert.ToInt64, which returns 0 for a null string. Any parse failure is
        /// logged and rethrown as InvalidOperationException.
        /// </summary>
        protected long GetInt(string str)
        {
            try
            {
                return Convert.ToInt64(str);
            }
            catch
            {
                SMTrace.printCriticalError("GetInt Error CSGrid : " + str);
                throw new System.InvalidOperationException("Logfile cannot be read-only");
            }
        }

        //=======================================================
        // GetMyNation()
        // 회원이 가진 자신이 속한 국가 구조체를 가져옴
        //=======================================================
        public Nation GetMyNation()
        {
            // The player's nation is fixed at ID 1. Returns null until AddNewNation(1) has run.
            long nationId = 1;

            return GetNation(nationId);
        }

        // 플레이어의 국가 ID
        public long GetPlayerNationID()
        {
            long nationId = 1;
            return nationId;
        }

        /// <summary>
        /// Compares against the fixed ID 1 from GetPlayerNationID.
        /// </summary>
        public bool IsMyNation(long nationID)
        {
            if (nationID == GetPlayerNationID())
            {
                return true;
            }
            else
                return false;
        }

        public Nation GetNation(long nationID)
        {
            if (m_NationDataList.ContainsKey(nationID) == true)
            {
                return m_NationDataList[nationID];
            }

            return null;
        }

        // 세력 삭제. 
        public bool DeleteNation(long nationID)
        {
            // Logs before checking. Unlike ResetNation, it removes the nation without calling its
            // Reset.
            if (CSUtils.IsDebug() == true)
                Debug.Log("세력 지웠음. " + nationID);
            if (m_NationDataList.ContainsKey(nationID) == true)
            {
                m_NationDataList.Remove(nationID);
                return true;
            }

            return false;
        }

        // 세력 추가. 초기화시에만 이용하니까 Nation을 리턴. 
        public Nation AddNewNation(long nationID)
        {
            // Idempotent: an existing nation is returned unchanged and no new one is created.
            if (m_NationDataList.ContainsKey(nationID) == true)
            {
                return GetNation(nationID);
            }

            Nation nation = new Nation();
            nation.NationID = nationID;

            m_NationDataList.Add(nationID, nation);

            return nation;
        }

        public bool IsClearTroopsPos(long nationID, long TroopsID)
        {
            TroopsPos pos = GetTroopsPos(nationID, TroopsID);
            // True only when the position exists and its variable 404 equals 1.
            if (pos != null && pos.GetVarValue(404) == 1)
            {
                return true;
            }

            return false;
        }

        public TroopsPos GetTroopsPos(long nationID, long troopsID)
        {
            Nation n = GetNation(nationID);
            if (n != null)
            {
                return n.GetTroopsPos(troopsID);
            }

            return null;
        }

        /// <summary>
        /// Returns the first nation, in enumeration order, that contains the commander.
        /// </summary>
        public Nation GetNationOfCommander(long commanderID)
        {
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;
                Commander pc = (Commander)nation.GetCommander(commanderID);
                if (pc != null)
                {
                    return nation;
                }
            }

            return null;
        }

        public bool IsHavingQuestIng(long QuestID)
        {
            if (GetMyNation().GetQuestIng(QuestID) != null)
            {
                return true;
            }

            return false;
        }
        public bool IsHavingQuestCom(long QuestID)
        {
            // Despite the quest naming, this checks nation 1's ChampHistory entries.
            if (GetMyNation().GetChampHistory(QuestID) != null)
            {
                return true;
            }

            return false;
        }


        public bool IsHavingItem()
        {
            return GetMyNation().IsHavingItem();
        }

        /// <summary>
        /// Searches every nation and returns the first item with this UID.
        /// </summary>
        public ItemComponent GetItemByUID(long ItemUID)
        {
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;

                ItemComponent item = nation.GetItemByUID(ItemUID);
                if (item != null)
                {
                    return item;
                }
            }

            return null;
        }

        public Commander GetCommander(long commanderID)
        {
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;

                Commander pc = nation.GetCommander(commanderID);
                if (pc != null)
                {
                    return pc;
                }
            }

            return null;
        }

        public bool DeleteCommander(long NationID, long CommanderID)
        {
            // The nation must exist, because GetNation's result is used without a null check.
            Nation n = GetNation(NationID);
            if (n.DeleteCommander(CommanderID) == false)
            {
                return false;
            }

            if (CSUtils.IsDebug() == true)
                Debug.Log("세력 : " + NationID + " 에서 장수를 지웠음. " + CommanderID);
            return true;
        }

        public bool IsMyNationCommander(long commanderID)
        {
            long nationID = GetNationIDByCommander(commanderID);
            // -1 is GetNationIDByCommander's "not found" value.
            if (nationID == -1)
            {
                return false;
            }

            if (nationID == GetPlayerNationID())
            {
                return true;
            }

            return false;
        }

        public long GetNationIDByCommander(long commanderID)
        {
            IDictionaryEnumerator IE = (IDictionaryEnumerator)m_NationDataList.GetEnumerator();
            while (IE.MoveNext())
            {
                Nation nation = (Nation)IE.Value;

                Commander pc = nation.GetCommander(commanderID);
                if (pc != null)
                {
                    return (long)IE.Key;
                }
            }

            // -1 means no loaded nation holds the commander.
            return -1;
        }
    }
}
