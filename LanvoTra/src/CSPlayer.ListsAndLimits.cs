/*
 * Gathers per-player counters, lists and limits that the client keeps between server messages.
 * Server byte buffers are read as packed 32-bit integers into three lists: present-return records,
 * the chat-ban list and the recommender list. The ban and recommender lists stay unique because
 * every add goes through a contains check. The daily dungeon, squad slot and billing helpers turn
 * level, time, table and log values into limits and prices. The login hooks store a quick-login
 * server number and start a login connection when the login window is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Linq;

public partial class CSPlayer
{
    /// <summary>
    /// 우선 요일 던전 수행 기준으로 남은 횟수를 표시
    /// </summary>
    public long GetTodayDDunRemainCount()
    {
        // Sunday is 0 in DayOfWeek and is bumped to 1, so Sunday reads the same dungeon key as
        // Monday.
        System.DateTime curSyncTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
        long _week = (long)curSyncTime.DayOfWeek;
        if (_week == 0) _week++;

        // Fixed daily cap shared by all dungeons of the day; their var 305 counts are summed
        // against it.
        long _maxCountPerDay = 3;
        long _sumCount = 0;

        var  dailyDungeonSubMap = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonSubList();
        // The null-conditional call compared to true treats a missing table the same as a missing
        // day, which leaves the sum at 0 and the result at 3.
        if (dailyDungeonSubMap?.ContainsKey(_week) == true)
        {
            var dungeonList = dailyDungeonSubMap[_week];
            for (int i = 0; i < dungeonList.Count; i++)
            {
                // Dungeons with no matching nation entry add nothing to the sum.
                var nation = CSPlayer.Instance.myPlayerInfoManager.GetNation(dungeonList[i]);
                if (nation != null)
                    _sumCount += nation.GetVarValue(305);
            }
        }

        // Clamped so overuse never shows a negative value, e.g. sums of 1, 2 and 2 give max(3 - 5,
        // 0) = 0.
        var _todayRemain = Math.Max(_maxCountPerDay - _sumCount, 0);
        return _todayRemain;
    }

    //SilverMember가 가득차면 삭제역할.
    public bool IsFullSilver
    {
        get;
        set;
    }

    //활기 포션을 새로고침 했는지 여부.
    public bool IsRefreshedNike
    {
        get;
        set;
    } 

    //활기 소모품을 새로고침 했는지 여부.
    public bool IsRefreshedSpirit
    {
        get;
        set;
    } 

    //Chaos던전 마지막으로 선택한 타겟
    public int ChaosLastSelectTab
    {
        get;
        set;
    }

    //우주레이드 보스 레벨
    public long RaidBossLevel
    {
        get;
        set;
    }

    //게임 접속하자마자 프로필 정보 1회 받았는지
    public bool IsRequestUserInfo
    {
        get;
        set;
    }

    //게임 접속하자마자 길드 리스트 정보 1회 받았는지
    public bool IsRequestGuildInfo
    {
        get;
        set;
    }

    #region // Agit : HAddRoom_20151105 : 클릭찍을 커서를 생성함
    //HAddRoom_20151105 : 클릭찍을 커서를 생성함
    public void OnClickMoveInGuildAgit(UnityEngine.Vector3 a_ClickPos, bool a_IsMove)
    {
        // The cursor is created once on first click and reused on every later click.
        if(m_TouchCursor == null)
            m_TouchCursor = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/UI/2D/Lobby/Guild/Cursor/Cursor_01");

        if(m_TouchCursor != null)
        {
            // One uniform scale from the current resolution ratio is applied before positioning,
            // so the cursor size follows the screen.
            float _t_Scale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            m_TouchCursor.transform.localScale = new UnityEngine.Vector3(_t_Scale , _t_Scale, _t_Scale);
            m_TouchCursor.transform.localPosition = a_ClickPos;

            PackedSprite _t_UISprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(m_TouchCursor);
            if(_t_UISprite != null)
            {
                // The current animation is stopped before the move or miss animation is picked
                // from a_IsMove.
                _t_UISprite.StopAnim();

                if(a_IsMove)
                    _t_UISprite.PlayAnim("Move_01");
                else
                    _t_UISprite.PlayAnim("Missing_01");
            }
        }
    }
    #endregion

    /// <summary>
    /// 상점을 모집군주 기록화면으로 옮기기전에 이전에 사용하던 상점으로 옮기기 위해 
    /// </summary>
    public bool IsPrevOpenShop
    {
        get;
        set;
    }

    public BillingShopType PrevShopType
    {
        get;
        set;
    }

    public ShopListType PrevShopListType
    {
        get;
        set;
    }

    #region // Present Return

    public void OnPresentInfoArrived(int length, params byte[] inputBuf)
    {
        // The list is cleared first, so each arrival replaces the previous records instead of
        // appending to them.
        InitPresentReturnInfo();
        
        // Reads no further than both the stated length and the real buffer size; a null buffer
        // gives 0 and no records.
        int limit = inputBuf == null ? 0 : Math.Min(length, inputBuf.Length);
        // Each record is four Int32 fields, 16 bytes, read with BitConverter in the machine's byte
        // order.
        const int recordSize = sizeof(Int32) * 4;
        // Only whole records are read, e.g. limit 36 gives records at 0 and 16 and the last 4
        // bytes are ignored.
        for (int i = 0; i + recordSize <= limit;)
        {
            PresentReturnInfo info = new PresentReturnInfo();
            info.Order = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            info.Type = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            info.Val_1 = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            info.Val_2 = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            OnAddPresentReturnInfo(info);
        }
    }

    private void InitPresentReturnInfo()
    {
        m_presentReturnInfo.Clear();
    }

    private void OnAddPresentReturnInfo(PresentReturnInfo returnInfo)
    {
        m_presentReturnInfo.Add(returnInfo);
    }

    /// <summary>
    /// Returns the field itself, so callers see later clears and adds.
    /// </summary>
    public List<PresentReturnInfo> GetReturnInfoList()
    {
        return m_presentReturnInfo;
    }

    /// <summary>
    /// Linear scan returning the first record whose int Order equals the long argument, or null
    /// when none matches.
    /// </summary>
    public PresentReturnInfo FindPresentReturnInfo(long order)
    {
        for (int i = 0, count = m_presentReturnInfo.Count; i < count; i++)
        {
            PresentReturnInfo currentInfo = m_presentReturnInfo[i];
            if (currentInfo.Order == order)
            {
                return m_presentReturnInfo[i];
            }
        }

        return null;
    }


    #endregion

    //채팅 금지 리스트 초기화
    public void ResetChatBanList()
    {
        myChatBanList.Clear();
    }

    //채팅 금지 리스트 가져오기
    public List<long> GetChatBanList()
    {
        return myChatBanList;
    }

    //채팅 금지 리스트 추가(중복이 아니면 true를 리턴)
    public bool OnAddChatBanList(long AID)
    {
        // The contains check keeps the list free of duplicates, which DeleteChatBanList relies on
        // when it removes a single entry.
        if (!myChatBanList.Contains (AID)) 
        {
            myChatBanList.Add (AID);
            return true;
        }

        //이미 추가되어 있는 AID
        return false;
    }

    //채팅 금지 리스트 삭제(삭제되면 true를 리턴)
    public bool DeleteChatBanList(long AID)
    {
        if (myChatBanList.Contains (AID)) 
        {
            // Remove takes out only the first match; one is enough because adds never store
            // duplicates.
            myChatBanList.Remove (AID);
            return true;
        }

        //목록에 없는 AID
        return false;
    }
    /// <summary>
    /// userType 1 is never reported as banned, whatever the list holds.
    /// </summary>
    public bool IsHavingChatBanID(long AID, long userType)
    {
        if ( userType != 1)
        {
            if (myChatBanList.Contains(AID))
            {
                return true;
            }
        }

        return false;
    }


    //채팅금지된 이름으로 AID, 없으면ID_ERROR 리턴
    public long GetAIDByHavingChatBanName(string userName)
    {
        // Looks up each banned AID's name in turn and returns the first exact match;
        // GlobalVar.ErrorValue is returned when nothing matches.
        for (int i = 0, count = myChatBanList.Count; i < count; i++)
        {
            long AID = myChatBanList[i];
            string AIDname = CSUsersInfo.Instance.GetPlayerName(AID);

            if(userName == AIDname)
            {
                return AID;
            }   
        }
        return GlobalVar.ErrorValue;
    }

    //채팅 금지 리스트 정보 받음
    public void OnReceivedChatBanList(int length, params byte[] inputBuf)
    {
        // Reads 4-byte AIDs up to the clamped limit and drops duplicates through OnAddChatBanList.
        // The list is not cleared, so earlier entries stay unless ResetChatBanList runs first.
        // With a limit of 10, two AIDs are read and 2 bytes are ignored.
        int limit = inputBuf == null ? 0 : Math.Min(length, inputBuf.Length);
        for (int i = 0; i + sizeof(Int32) <= limit;)
        {
            int AID = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            OnAddChatBanList(AID);
        }
    }

    //추천인 리스트 초기화
    public void ResetRecommenderList()
    {
        m_RecommenderList.Clear();
    }

    //추천인 리스트 가져오기
    public List<long> GetRecommenderList()
    {
        return m_RecommenderList;
    }

    public long GetRecommenderListCount()
    {
        return m_RecommenderList.Count;
    }

    //추천인 리스트 추가(중복이 아니면 true를 리턴)
    public bool OnAddRecommenderList(long aID)
    {
        // Same contains-before-add rule as the chat-ban list keeps recommender AIDs unique.
        if (!m_RecommenderList.Contains(aID))
        {
            m_RecommenderList.Add(aID);
            return true;
        }

        //이미 추가되어 있는 aID
        return false;
    }

    //추천인 리스트 삭제(삭제되면 true를 리턴)
    public bool DeleteRecommenderList(long aID)
    {
        if (m_RecommenderList.Contains(aID))
        {
            m_RecommenderList.Remove(aID);
            return true;
        }

        //목록에 없는 aID
        return false;
    }
    public bool IsHavingRecommenderAID(long aID)
    {
        if (m_RecommenderList.Contains(aID))
        {
            return true;
        }

        return false;
    }


    //추천인 이름으로 AID, 없으면ID_ERROR 리턴
    public long GetAIDByHavingRecommenderName(string userName)
    {
        // First recommender whose looked-up name equals userName wins; GlobalVar.ErrorValue is
        // returned otherwise.
        for (int i = 0, count = m_RecommenderList.Count; i < count; i++)
        {
            long AID = m_RecommenderList[i];
            string AIDname = CSUsersInfo.Instance.GetPlayerName(AID);

            if (userName == AIDname)
            {
                return AID;
            }
        }
        return GlobalVar.ErrorValue;
    }

    //추천인 리스트 정보 받음
    public void OnReceivedRecommenderList(int length, params byte[] inputBuf)
    {
        // Appends 4-byte AIDs without clearing, skipping duplicates, and logs each read AID in
        // debug builds.
        int limit = inputBuf == null ? 0 : Math.Min(length, inputBuf.Length);
        for (int i = 0; i + sizeof(Int32) <= limit;)
        {
            int AID = System.BitConverter.ToInt32(inputBuf, i); i += sizeof(Int32);
            OnAddRecommenderList(AID);

            if(CSUtils.IsDebug())
                UnityEngine.Debug.Log("AID: " + AID);
        }
    }

    /// <summary>
    /// 소환수(기갑) 최대 강화 레벨
    /// </summary>	
    public long GetMaxReinforceLevel()
    {
        return 5L;
    }

    #region SLOT API
    public long GetMaxSquadCount()
    {
        long _t_return = 0;
        long _t_userLevel = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, VAR_NAME.VARNAME_level);
        // Thresholds are tested from the highest slot down, so the first one met decides the
        // count. A level below the slot-2 threshold returns 0 and logs an error in debug builds.
        if(_t_userLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL) _t_return = 6L;              //6부대
        else if(_t_userLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL) _t_return = 5L;         //5부대
        else if(_t_userLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL) _t_return = 4L;         //4부대
        else if(_t_userLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_3_OPEN_LEVEL) _t_return = 3L;         //3부대
        else if(_t_userLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_2_OPEN_LEVEL) _t_return = 2L;         //2부대
        else
        {
            if(CSUtils.IsDebug())
                UnityEngine.Debug.LogError("Critical Error : User Level : " + _t_userLevel);
        }

        return _t_return;
    }

    #endregion

    #region BILLING UTILITY
    /// <summary>
    /// 빌링 서버에 저장하는 결제 제한 수량 값 : BILL_RESTRICT_TYPE 값에 종류 테이블이 있으니 참고 바람.
    /// </summary>
    public long GetPurchasableCount(long product_number)
    {
        // -1 is returned when the player has no nation.
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        if (nation == null)
            return -1;

        long count = -1;

        // Products 104 and 105 are decided by special missions 300 and 700. A var 10707 value of 1
        // returns 1; any other value leaves count at -1.
        if (product_number == 104)
        {
            var SMission = nation.GetSMission(300);
            if (SMission != null)
            {
                var successCnt = SMission.GetVarValue(10707);
                if (successCnt == 1)
                    return 1;
            }
        }
        else if (product_number == 105)
        {
            var SMission = nation.GetSMission(700);
            if (SMission != null)
            {
                var successCnt = SMission.GetVarValue(10707);
                if (successCnt == 1)
                    return 1;
            }
        }
        else if (product_number > 0)
        {
            // For restrict types 1 to 4 the count is the log's var 10604, or 0 when there is no
            // log yet; other types and non-positive product numbers give -1.
            long BILL_RESTRICT_TYPE = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", product_number);
            if ((BILL_RESTRICT_TYPE == 1)
                || (BILL_RESTRICT_TYPE == 2)
                || (BILL_RESTRICT_TYPE == 3)
                || (BILL_RESTRICT_TYPE == 4)
                )
            {
                BItemLog log = nation.GetBItemLog(product_number);
                if (log != null)
                {
                    count = log.GetVarValue(10604);
                }
                else
                {
                    count = 0;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// 구매횟수
    /// </summary>
    public long GetBoughtCount(long product_number)
    {
        // Returns -1 with no nation, 0 with no purchase log, and otherwise the log's var 10604,
        // the same value GetPurchasableCount reads.
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        if (nation == null)
            return -1;

        BItemLog log = nation.GetBItemLog(product_number);
        if (log != null)
        {
            long count = log.GetVarValue(10604);
            return count;
        }
        return 0;
    }

    // 빌링 구매 가격 : 구매 횟수에 따라 다름.
    public long GetPriceOnBilling(long bill_TID)
    {
        long priceBill = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", bill_TID);
        long BILL_RESTRICT_TYPE = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", bill_TID);
        long BILL_PRICE_ACCVAL = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE_ACCVAL", bill_TID);

        // The price rises linearly with purchases, e.g. base 100, step 50 and 2 bought give 100 +
        // 2 × 50 = 200. Products without a restrict type or a step keep the base price.
        if (BILL_RESTRICT_TYPE > 0 && BILL_PRICE_ACCVAL > 0)
        {
            long buyCount = CSPlayer.Instance.GetBoughtCount(bill_TID);
            priceBill += (buyCount * BILL_PRICE_ACCVAL);
        }

        return priceBill;
    }

    public bool IsActivityEvent()
    {
        bool _return = false;
        // Checks indexes 0, 1 and 2 and stops at the first active one.
        for (int i = 0; i <= 2; i++)
        {
            _return = IsActivityEvent(i);
            if (_return)
                break;
        }

        return _return;
    }

    public bool IsActivityEvent(int index)
    {
        bool _return = false;

        // The table row is 10000 × index + 4, e.g. index 2 reads row 20004, and that row's type
        // column gives the billing TID.
        long personalCode = 10000 * index;
        long bill_Code = personalCode + 4;
        long stateBillTID = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", bill_Code);

        if (stateBillTID > 0)
        {
            int flagCount = 0;
            // Counts the BILL_ITEM_1 to BILL_ITEM_11 columns of that billing row that are above 0.
            for (int i = 1; i <= 11; i++)
            {
                long billItemEnable = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + i,
                                        stateBillTID);
                
                long billEnable = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + i,
                                        stateBillTID);
                if(billEnable > 0)
                {
                    flagCount++;
                }
            }

            // At least two filled item columns are needed; zero or one leaves the event inactive.
            if (flagCount > 1)
                _return = true;

        }

        return _return;
    }



    /// <summary>
    /// 자유 행운의 상점 구매 갱신 까지 남은 시간
    /// </summary>
    public double GetRemainSecFreeLuckyShop()
    {
        // Player data 10130 holds the reset time, which is turned into the seconds left.
        long FreeLuckyShopResetTime = CSPlayer.Instance.GetPlayerData(0, 10130);

        double remainSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(FreeLuckyShopResetTime);
        return remainSec;
    }

    #endregion

    // QuickLogin 경우 사용되는 서버 ID 설정.
    public void SetQuickLogin( string serverID )
    {
        int result = 0;
        // A failed parse leaves result at 0, so a non-numeric serverID stores 0.
        int.TryParse(serverID, out result);
        GlobalConfig.Instance.QuickLoginServerID = result;
    }

    // UnityNativeLink가 완료되고 나면 App에서 호출됨. 타이밍에 유의!
    public void OnRequestLogin(string encStr)
    {
        if (CSUtils.IsDebug())
            UnityEngine.Debug.Log(" Called OnRequestLogin");

        // Does nothing unless the login window is skipped. encStr is stored as myID before
        // connecting, and RequestLogin runs only when ConnectLogin returns true.
        if (GlobalConfig.Instance.IsSkipLoginWindow)
        {
            Instance.myID = encStr;
            if (CSLoginConnector.Instance.ConnectLogin())
            {
                CSLoginConnector.Instance.RequestLogin();
            }
        }
    }

    //계정 생성 여부
    public bool IsCreatedCharacter
    {        

        // Backed by the _isCreatedCharacter field with no checks on get or set.
        get
        { 
            return _isCreatedCharacter; 
        }

        set
        { 
            _isCreatedCharacter = value; 
        }
    }

    public bool IsBindingIDInMobile() // Login Success 함수를 확인해보세요. UBindIDType
    {
        // A null ID or one of at most one character counts as not bound, so only IDs of two or
        // more characters return true.
        if (m_MobileBindID == null)
            return false;

        if (m_MobileBindID.Length <= 1)
            return false;

        return true;
    }
}
