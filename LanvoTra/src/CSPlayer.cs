/*
 * Keeps client-side game state in one lazily created CSPlayer singleton and answers queries over
 * it. The state is the local player's info manager, a dictionary of other players' managers keyed
 * by AID, a table of known chat channels, and login and notice flags. GetPlayerInfo is the central
 * lookup: AID 0 or the own AID maps to the local manager, and an unknown AID gets a new empty
 * manager stored on the spot. Item and commander searches check the local player first, then scan
 * the other players in dictionary order. Caps for food, iron and troops come from building levels
 * and CSV tables, and currency getters read numbered player variables.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using LanvoTra;

public partial class CSPlayer
{
	// private members
	// ...내 AID
	private long _authCode;
	// ...dungeon UID
	private long _curdunID;
	// ...자동전투 만료일시
	private System.DateTime _autoBattle_expireTime;

	// Singleton
	private static CSPlayer instance=null;

	/// <summary>
	/// Lists created in the constructor and emptied by the Reset methods that Init calls, so they
	/// are never null after construction.
	/// </summary>
	private List<PresentReturnInfo> m_presentReturnInfo;
	private List<long> myChatBanList;
	private List<long> m_RecommenderList;

	private GameObject m_TouchCursor;
	private bool _isCreatedCharacter;
	private string m_MobileBindID;

	/// <summary>
	/// Every notice flag starts true and is read and written only through the matching
	/// _IsNoticeState property below.
	/// </summary>
	private bool m_IsNoticeState_g12_1= true;
	private bool m_IsNoticeState_g15_1= true;
	private bool m_IsNoticeState_g9_1__1= true;
	private bool m_IsNoticeState_g9_1__2= true;
	private bool m_IsNoticeState_g4_5__1= true;
	private bool m_IsNoticeState_g4_5__2= true;
	private bool m_IsNoticeState_g10_5= true;

	private bool _isTryingLogin=false;
	private string _myID=null;
	private string _myPasswd=null;

	/// <summary>
	/// Counter behind GetNewRewardIncre. It is public, so other code can also set it directly.
	/// </summary>
	public long m_rewardIncre=1;

	//QueueCMD
	public CMDQUEUE m_CMDQueue=null;
	
	/// <summary>
	/// Allocates every collection and the local info manager. ResetPlayerInfo and ResetChannelInfo
	/// call methods on these objects, so they depend on this having run first. The singleton getter
	/// guarantees that.
	/// </summary>
	public CSPlayer()
	{
		m_presentReturnInfo = new List<PresentReturnInfo>();
		myChatBanList = new List<long>();
		m_RecommenderList = new List<long>();		// 추천한 유저의 리스트
		
		m_CMDQueue = new CMDQUEUE();

		myPlayerInfoManager = new LanvoTra.PlayerData.PlayerInfoManager();
		_otherPlayerInfoManager = new Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager>();
		ChannelInfoHashTable = new Hashtable();
	}
	
	/// <summary>
	/// Returns the singleton to a logged-out baseline. It empties the channel table, ban and
	/// recommender lists and all player info, then resets flags and counters declared in other
	/// parts of this partial class.
	/// </summary>
	public void Init()
	{
		ResetChannelInfo();
		ResetChatBanList();
		ResetRecommenderList();
		ResetPlayerInfo();
		
		IsFullSilver = false;
		IsRefreshedNike = false;
		IsRefreshedSpirit = false;
		
		ChaosLastSelectTab = 1;
		RaidBossLevel = 0;
		
		IsRequestUserInfo = false;
		IsRequestGuildInfo = false;
	}
	public long AuthCode {
		get { return _authCode; }
		set { _authCode = value; }
	}

	
	// dungeon uid
	public long CurDunID {
		get { return _curdunID; }
		set { _curdunID = value; }
	}
	
	// 특전수당 만료일시
	public System.DateTime AutoBattle_expireTime {
		get { return _autoBattle_expireTime; }
		set { _autoBattle_expireTime = value; }
	}
	
	/// <summary>
	/// Creates the instance on the first read. Later reads return that same object, so all state in
	/// this class is shared by every caller.
	/// </summary>
	public static CSPlayer Instance {
		get {
			if( instance == null)
				instance = new CSPlayer();
			return instance;
		}
	}
	
	// _IsNoticeState_g12_1
	public bool _IsNoticeState_g12_1{
		get { return m_IsNoticeState_g12_1; }
		set { m_IsNoticeState_g12_1 = value; }
	}
	// _IsNoticeState_g15_1
	public bool _IsNoticeState_g15_1{
		get { return m_IsNoticeState_g15_1; }
		set { m_IsNoticeState_g15_1 = value; }
	}
	// _IsNoticeState_g9_1__1
	public bool _IsNoticeState_g9_1__1{
		get { return m_IsNoticeState_g9_1__1; }
		set { m_IsNoticeState_g9_1__1 = value; }
	}
	// _IsNoticeState_g9_1__2
	public bool _IsNoticeState_g9_1__2{
		get { return m_IsNoticeState_g9_1__2; }
		set { m_IsNoticeState_g9_1__2 = value; }
	}
	// _IsNoticeState_g4_5__1
	public bool _IsNoticeState_g4_5__1{
		get { return m_IsNoticeState_g4_5__1; }
		set { m_IsNoticeState_g4_5__1 = value; }
	}
	// _IsNoticeState_g4_5__2
	public bool _IsNoticeState_g4_5__2{
		get { return m_IsNoticeState_g4_5__2; }
		set { m_IsNoticeState_g4_5__2 = value; }
	}
	public bool _IsNoticeState_g10_5{
		get { return m_IsNoticeState_g10_5; }
		set { m_IsNoticeState_g10_5 = value; }
	}
	public bool IsTryingLogin {
		get { return _isTryingLogin; }
		set { _isTryingLogin = value; }
	}
	
	public string myID {
		get { return _myID; }
		set { _myID = value; }
	}
	
	public string myPasswd {
		get { return _myPasswd; }
		set { _myPasswd = value; }
	}
	
	//PlayerInfo
	public long GetNewRewardIncre()
	{
		// Pre-increment, so with the starting value of 1 the first call returns 2, the next 3, and
		// so on.
		return ++m_rewardIncre;
	}
	
	public LanvoTra.PlayerData.PlayerInfoManager myPlayerInfoManager=null;
	
	// Other Player's Info
	Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager> _otherPlayerInfoManager=null;

	public Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerInfoManager
	{
		get { return _otherPlayerInfoManager; }
	}

	/// <summary>
	/// Resets the local manager, resets each other-player manager, then clears the dictionary.
	/// After this, GetPlayerInfo builds fresh entries for other AIDs on demand.
	/// </summary>
	public void ResetPlayerInfo()
	{
		// myPlayerInfo
		myPlayerInfoManager.Reset();
		
		foreach(LanvoTra.PlayerData.PlayerInfoManager infoManager in OtherPlayerInfoManager.Values)
		{
			infoManager.Reset();
		}
		OtherPlayerInfoManager.Clear();
		
		if(CSUtils.IsDebug())
			Debug.Log("ResetPlayerInfo " );
	}
	//재접속시 AI정보는 날려야됨.
	public void ResetOtherPlayerMainNationInfo(){

		// Removes only the player-nation entry from each other player. The managers themselves
		// stay in the dictionary, unlike in ResetPlayerInfo.
		foreach(LanvoTra.PlayerData.PlayerInfoManager infoManager in OtherPlayerInfoManager.Values)
		{
			infoManager.DeleteNation(GlobalVar.CONST_PLAYERNATIONID);
		}
		
		
		if(CSUtils.IsDebug())
			Debug.LogWarning("ResetOtherPlayerMainNationInfo " );
	}
	/// <summary>
	/// Drops the other-nation entry held inside the local player's manager, leaving the local
	/// player's own nation in place.
	/// </summary>
	public void ResetOtherAINationInfoInMyNation(){

		// myPlayerInfo
	
		myPlayerInfoManager.DeleteNation(GlobalVar.CONST_OTHERNATIONID);
	
	
	}
	/// <summary>
	/// Reads the special-state variable for the local player (key 0) and casts the raw number
	/// straight to the enum, without checking that it is a defined member.
	/// </summary>
	public LanvoTra.SPECIALSTATE GetCurSpecialState()
	{
		long value = GetPlayerData(0, (long)LanvoTra.VAR_NAME.VARNAME_curSP_State);
		return (LanvoTra.SPECIALSTATE)value;
	}
	


	public LanvoTra.PlayerData.Nation GetPlayerNation()
	{
		return GetPlayerInfo(0).GetMyNation();
	}
	
	//장비보유 가능한지 체크하는 함수.
	public bool IsAddableItem() 
	{
		// A missing nation counts as room available. Otherwise, owning as many equipment items as
		// VARNAME_MAX_HAVE_EQUIP allows, or more, makes the result false.
		LanvoTra.PlayerData.Nation myNation = GetPlayerInfo(0).GetMyNation();
		if(myNation!=null)
		{
			long minValue = Instance.GetPlayerData(0, (long)VAR_NAME.VARNAME_MAX_HAVE_EQUIP);
			if(myNation.GetEquipItemCount() >= minValue)
				return false;
		}
		
		return true;
	}

	//해당 플레이어 데이타를 지움.
	public bool DeleteOtherPlayerCMDAndItemInfo(long AID)
	{
		// Uses ContainsKey instead of GetPlayerInfo, so an unknown AID returns false and no new
		// entry is created. A known AID keeps its manager and only has its nation reset.
		if(OtherPlayerInfoManager.ContainsKey(AID))
		{
			LanvoTra.PlayerData.PlayerInfoManager infoManager = OtherPlayerInfoManager[AID];
			if(infoManager!=null)
			{
				infoManager.ResetNation();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Never returns null while myPlayerInfoManager is set. An AID that is neither 0, the own AID,
	/// nor already known gets a new manager that is stored and tagged with OwnerAID. Each lookup of
	/// a new AID therefore grows OtherPlayerInfoManager until ResetPlayerInfo clears it.
	/// </summary>
	public LanvoTra.PlayerData.PlayerInfoManager GetPlayerInfo(long AID = 0)
	{
		if(AID == 0 || AID == Instance.GetMyAID())
		{
			return myPlayerInfoManager;
		}
		if(OtherPlayerInfoManager.ContainsKey(AID))
		{
			return OtherPlayerInfoManager[AID];
		}
		
		// MkPlayerInfo
		LanvoTra.PlayerData.PlayerInfoManager infoManager = new LanvoTra.PlayerData.PlayerInfoManager();
		OtherPlayerInfoManager[AID] = infoManager;
		infoManager.OwnerAID = AID;
		return infoManager;
	}
	
	CSPlayer.RequestOtherPlayerInfoType _isRequestingOtherPlayerInfo = CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
	public CSPlayer.RequestOtherPlayerInfoType IsRequestingOtherPlayerInfo
	{
		get {return _isRequestingOtherPlayerInfo;}
		set {_isRequestingOtherPlayerInfo=value;}
	}
	
	bool _IsDBDataDownLoaded=false;
	public bool IsDBDataDownLoaded
	{
		get { return _IsDBDataDownLoaded; }
		set { _IsDBDataDownLoaded = value; }
	}
	
	public bool IsSleepOverDisconnect = false;
	
	public string TempBuildingMSG = null;
	
	/// <summary>
	/// Returns 0 when no player owns the commander UID. Otherwise it returns whatever GetData
	/// writes for VARNAME_cmd_tid.
	/// </summary>
	public long GetCMD_TID(long a_ChampionUID)
	{
		long commandTID = 0;
		LanvoTra.PlayerData.Commander command = GetCommander(a_ChampionUID);
		if(command != null)
		{
			command.GetData(LanvoTra.VAR_NAME.VARNAME_cmd_tid, out commandTID);
			return commandTID;
		}
		return commandTID;
	}
	
	/// <summary>
	/// True only when the waiting-state variable can be read without GlobalVar.ErrorValue and is
	/// positive. IsFreeWarJoin below applies exactly the same test to the same variable.
	/// </summary>
	public bool IsWaitingPVP()
	{
		long waitingPVP_CountOfLastCheck = 0;
		if (myPlayerInfoManager.GetPlayerNormalData( VAR_NAME.VARNAME_curPlazaPVPWaitingState,
		                                            out waitingPVP_CountOfLastCheck) != GlobalVar.ErrorValue)
		{
			
			if(waitingPVP_CountOfLastCheck > 0)
			{						
				return true;
			}
		}  
		return false;
	}

	public bool IsFreeWarJoin()
	{
		bool IsFreeWarJoin = false;
		long waitingPVP_CountOfLastCheck = 0;
		if(myPlayerInfoManager.GetPlayerNormalData(VAR_NAME.VARNAME_curPlazaPVPWaitingState, 
		                                           out waitingPVP_CountOfLastCheck) != GlobalVar.ErrorValue)
		{
			if(waitingPVP_CountOfLastCheck > 0)
				IsFreeWarJoin = true;
		}
		
		return IsFreeWarJoin;
	}
	
	/// <summary>
	/// Falls back to 0 when GlobalVar has no ID stored. GetPlayerInfo also treats 0 as the local
	/// player, so both cases resolve to the local manager.
	/// </summary>
	public long GetMyAID()
	{
		long AID;
		if(GlobalVar.Instance.GetMyVar(GlobalVar.MyVarName.ID, out AID))
			return AID;
		return 0;
	}

	long _curSelectedFormationID;
	public long CurSelectedFormationID{
		get { return _curSelectedFormationID; }
		set { _curSelectedFormationID = value; }
	}
	
	public void ForceDisconnectButton_Clicked()
	{
		if(CSUtils.IsDebug())
			Debug.Log("ForceDisconnectButton_Clicked");

		// A fresh 256-byte buffer is sent with the length reported by the output buffer. No fields
		// are written before sending, so the packet carries only its command ID plus that length.
		byte[] buf = new byte[LanvoTra.VarParser.PACKETSIZE_256];
		DralaTec.COutputBuffer cOutputBuffer = new DralaTec.COutputBuffer(buf);
		CSLoginConnector.Instance.SendSerialPacket((LanvoTra.PacketCommandID)CSIPCommand.REQ_FORCEDISCONNECT,
		                                           cOutputBuffer.Length(), buf);
		
		MsgSystem2.Instance.OnMessage("SYS_LOGIN_DOUBLECONNET_OUT");
	}
	
	public void OnLoginGameServer()
	{
		// 20130504 급유는 반복되어서는 안되는 현상이 있어 일단 60초마다 받ㄴ도록 변경
		float interval = 60F;
		// LeanTween.delayedCall runs the delegate once, 60 seconds after login, and the ping goes
		// through GlobalFnHandler by its registered name "PingGameServer".
		LeanTween.delayedCall(interval, delegate {
			GlobalFnHandler.Instance.Call("PingGameServer", null);
		});
	}

	//채널 정보에 대한 Array
	public void ResetChannelInfo()
	{
		ChannelInfoHashTable.Clear();
	}

	//내가알고있는 채널 갯수.
	public long CountChannelInfoOnMe()
	{
		return ChannelInfoHashTable.Count;
	}

	public void AddChannelInfo(ChannelInfo info)
	{
		// Removing first turns a second add of the same channelName into a replacement.
		// Hashtable.Add on its own would throw for a duplicate key.
		DeleteChannelInfo(info);
		ChannelInfoHashTable.Add(info.channelName, info);
	}


	public void DeleteChannelInfo(ChannelInfo info)
	{
		ChannelInfoHashTable.Remove(info.channelName);
	}
	
	
	/// <summary>
	/// Returns -1 for an unknown channel name, so a real channel ID is told apart by the caller
	/// checking for -1.
	/// </summary>
	public long GetChannelID(string channelName)
	{
		if(ChannelInfoHashTable.ContainsKey(channelName))
		{
			return ((ChannelInfo) ChannelInfoHashTable[channelName]).channelID;
		}
		
		return -1;
	}

	public bool FindChannelInfo(string channelName, out ChannelInfo info)
	{
		if(ChannelInfoHashTable.ContainsKey(channelName))
		{
			info =((CSPlayer.ChannelInfo) ChannelInfoHashTable[channelName]);
			return true;
		}
		// On a miss the out value is still a new ChannelInfo with channelID 0, so callers can read
		// it without a null check, but they must test the return value.
		info = new CSPlayer.ChannelInfo();
		info.channelID = 0;
		return false;
	}
	
	
	
	/// <summary>
	/// Maps channelName to ChannelInfo. AddChannelInfo and DeleteChannelInfo are the only places in
	/// this file that write it.
	/// </summary>
	public Hashtable ChannelInfoHashTable = null;

	/// <summary>
	/// Works on nation 2 inside the local manager. It removes that nation's commanders but keeps
	/// the nation itself, and does nothing when the nation is absent.
	/// </summary>
	public void InitOtherNationInfo(){
		LanvoTra.PlayerData.Nation enemy = myPlayerInfoManager.GetNation(2);
		//전투에 참여한 명장만 지운다.
		if(enemy!=null) enemy.DeleteAllCommander();
	}
	
	public long GetPlayerData(long keyvalue, long varName)
	{
		return myPlayerInfoManager.GetPlayerData(keyvalue, varName);
	}
	
	//변수조회, 변경시 조작
	public void UpdateNormalData(LanvoTra.PlayerData.PlayerInfoManager playerInfoManager, long var, long value)
	{
		// UpdateVar also reports through notify whether listeners should hear about the change,
		// but this overload discards that flag.
		bool notify;
		playerInfoManager.m_NormalData.UpdateVar(var, value, out notify);
	}

	/// <summary>
	/// Applies the whole list of variable pairs to the given manager in one call through
	/// UpdateDataPair.
	/// </summary>
	public void UpdateNormalData(LanvoTra.PlayerData.PlayerInfoManager playerInfoManager, List<LanvoTra.VarDataPair> DataList, long AID)
	{
		playerInfoManager.m_NormalData.UpdateDataPair(DataList);
	}
	
	public long GetCmdIDbyEID(long ItemUID)
	{
		long cmdID = myPlayerInfoManager.GetMyNation().GetCmdIDInCmdByEID(ItemUID);		
		return cmdID;
	}
	
	public long GetCmdIDbyItemEID_All(long itemEID)
	{
		long cmdID = myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(itemEID);
		// A positive ID from the local nation wins at once. Otherwise the first positive ID from
		// another player's nation is returned. If none is found, the result is the last
		// non-positive value seen.
		if(cmdID <= 0)
		{
			foreach(LanvoTra.PlayerData.PlayerInfoManager infoManager in OtherPlayerInfoManager.Values)
			{
				LanvoTra.PlayerData.Nation _nation = infoManager.GetMyNation();
				if(_nation != null)
				{
					cmdID = _nation.GetEquipItemIDToChampion(itemEID);
					if(cmdID > 0)
					{
						return cmdID;
					}
				}
			}
		}
		return cmdID;
	}
	
	/// <summary>
	/// Looks only at commanders in the local player's nation, and counts any positive commander ID
	/// as equipped.
	/// </summary>
	public bool IsMyCmdEquipedItem(long ItemUID)
	{
		long cmdID = GetCmdIDbyEID(ItemUID);
		if(cmdID > 0)
		{
			// 있으면
			return true;
		}
		//못찾았으면
		return false;
	}

	
	/// <summary>
	/// Search order: local inventory, then gear equipped on local commanders, then each other
	/// player's inventory followed by that player's commander gear. The first hit ends the search,
	/// and UIDs of 0 or below return null straight away.
	/// </summary>
	public LanvoTra.PlayerData.ItemComponent GetItemByUID(long ItemUID)
	{
		if(ItemUID <= 0)
		{
			return null;
		}
		
		// 내 아이템 체크
		LanvoTra.PlayerData.ItemComponent item = myPlayerInfoManager.GetItemByUID(ItemUID);
		if(item == null)
		{
			// 진형에서 장착한 장비 체크
			item = myPlayerInfoManager.GetMyNation().GetItemInCMDByEID(ItemUID);
		}
		
		// 적군이 가지고 있는 건지 체크
		if(item == null)
		{
			foreach(LanvoTra.PlayerData.PlayerInfoManager infoManager in OtherPlayerInfoManager.Values)
			{
				item = infoManager.GetItemByUID(ItemUID);
				if(item == null)
				{			
					LanvoTra.PlayerData.Nation _nation = infoManager.GetMyNation();
					if(_nation != null)
					{
						item = _nation.GetItemInCMDByEID(ItemUID);
					}
				}
				
				if(item != null)
				{
					break;
				}
				
			}
			
		}
		
		return item;
	}
	
	public LanvoTra.PlayerData.ItemComponent GetItemByUID(long a_userAID, long a_itemUID)
	{
		if(a_itemUID <= 0)
		{
			return null;
		}
		
		LanvoTra.PlayerData.ItemComponent item = null;
		// Goes through GetPlayerInfo, so asking about an unknown AID also registers an empty
		// manager for it.
		LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(a_userAID);
		if(playerInfo != null)
		{
			// 내 아이템 체크
			item = playerInfo.GetItemByUID(a_itemUID);
			if(item == null)
			{
				// 진형에서 장착한 장비 체크
				item = playerInfo.GetMyNation().GetItemInCMDByEID(a_itemUID);
			}
		}
		
		return item;
	}
	
	//명장 검색
	public LanvoTra.PlayerData.Commander GetCommander(long CommanderID)
	{
		// Rejects non-positive IDs before searching. The overload it calls scans every player, not
		// only the local one.
		if(CommanderID <= 0)
		{
			return null;
		}
		long ownerAID = 0; // ownerAID는 이 경우에 기타 정보라서 의미가 없습니다.
		
		return GetCommander(CommanderID, out ownerAID);
	}
	/// <summary>
	/// Unlike GetCommander, checks only the local manager, so a commander held by another player
	/// returns false.
	/// </summary>
	public bool IsMyChampion(long a_CMDUID)
	{
		bool neyChampion = false;
		
		LanvoTra.PlayerData.Commander myCommand = myPlayerInfoManager.GetCommander(a_CMDUID);
		if(myCommand != null)
		{
			neyChampion = true;
		}

		return neyChampion;
	}

	public LanvoTra.PlayerData.Commander GetCommander(long CommanderID, out long OwnerAID)
	{
		LanvoTra.PlayerData.Commander cmd = myPlayerInfoManager.GetCommander(CommanderID);
		OwnerAID = 0;
		if(cmd == null)
		{
			// The local player is searched first. When the commander is found there, OwnerAID
			// comes from GetMyAID, which can be 0. When no player holds it, OwnerAID stays 0 and
			// null is returned.
			foreach(LanvoTra.PlayerData.PlayerInfoManager infoManager in OtherPlayerInfoManager.Values)
			{
				cmd = infoManager.GetCommander(CommanderID);
				if(cmd != null)
				{
					OwnerAID = infoManager.OwnerAID;
					break;
				}
			}
		}
		else{
			OwnerAID = Instance.GetMyAID();
		}
		return cmd;
	}
	
	/// <summary>
	/// Looks inside one player only, chosen by AID through GetPlayerInfo, so an unknown AID creates
	/// an empty entry and the result is null.
	/// </summary>
	public LanvoTra.PlayerData.Commander GetCommander(long a_UserAID, long a_cmdUID)
	{
		if(a_cmdUID <= 0)
		{
			return null;
		}
		
		LanvoTra.PlayerData.Commander cmd = null;
		LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(a_UserAID);
		if(playerInfo != null)
		{
			cmd = playerInfo.GetCommander(a_cmdUID);
		}

		
		return cmd;
	}

	/// <summary>
	/// Finds the commander among all players, and reports true only when it exists and has at least
	/// one equipped item.
	/// </summary>
	public bool IsEquipedItem(long CMDID)
	{
		
		LanvoTra.PlayerData.Commander commander = GetCommander(CMDID);
		if(commander != null)
		{
			if(commander.GetEquipedItemCount() > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	/// <summary>
	/// Narrows the long equipment cap to int. GetMaxJewelListCount below reads the same
	/// VARNAME_MAX_HAVE_EQUIP variable.
	/// </summary>
	public int GetMaxItemListCount()
	{
		int maxCount = (int)Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_MAX_HAVE_EQUIP);
		return maxCount;
	}
	public int GetMaxJewelListCount()
	{
		int maxCount = (int)Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_MAX_HAVE_EQUIP);
		return maxCount;
	}	
	/// <summary>
	/// The result is capped by barracks space and then by food. At building level 3 the cap is
	/// 5000, so with 1200 reserve troops the room is 3800, and that is returned unless the food
	/// cost exceeds stored food. In that case the count that stored food can pay for is returned
	/// instead.
	/// </summary>
	public long GetPossibleCallUpCount()
	{
		long maxValue = GetMaxCallUpCount();
		long current = myPlayerInfoManager.GetPlayerData(0, (long)VAR_NAME.VARNAME_curReserveTroops);
		if(CSUtils.IsDebug())
			Debug.Log("maxValue " + maxValue + " 현재값 " + current);
		
		// A reserve at or above the cap gives 0, which also stops vleft below from ever being zero
		// or negative.
		if(current >= maxValue)
			return 0;
		
		//구해진 값 빼서 식량조사
		long vleft = maxValue - current;
		
		//식량 구해서 최대병사 깎음.
		long foodUsed = GetFoodOfTroops(vleft);
		long totalFood = myPlayerInfoManager.GetPlayerData(0, 10029);
		
		// GetTroopsOfFood can return more than vleft only if the rounding in GetFoodOfTroops made
		// foodUsed exceed totalFood by a fraction. Either way, the returned value is what the
		// caller may request.
		if(foodUsed > totalFood)
		{
			//현재 식량으로 수급가능한 병력은?
			return GetTroopsOfFood(totalFood);
		}
		
		return maxValue - current;
	}
	
	public long GetMaxFood()
	{
		//내식량창고
		long basicFood = 5000;
		
		long bldLevel = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CONST_Bread_BID);
		// Levels 0 and 99 or above keep the 5000 default. Levels 1 through 98 replace it with the
		// CSV value, rather than adding to it.
		if(bldLevel > 0 && bldLevel < 99)
		{
			basicFood = CSVDataParser.Instance.GetCSVIntData("BldBreadbasket", "BLD_BRED_MAX_FOOD", bldLevel);
		}
		
		return basicFood;
	}
	
	public long GetMaxIron()
	{
		long bldLevel = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CONST_IronStorage_BID);
		long basicFood = 0;
		if(bldLevel > 0 && bldLevel < 99)
		{
			basicFood = CSVDataParser.Instance.GetCSVIntData("BldIronStorage", "BLD_IRON_MAX_IRON", bldLevel);
		}
		
		// Unlike GetMaxFood, the CSV value is added to a fixed 6000. So level 0 gives 6000, and a
		// level whose CSV value is 4000 gives 10000.
		return 6000 + basicFood;
	}
	
	public long GetMaxCallUpCount()
	{
		long bldLevel = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CallUPBuildingID);
		// Each building level adds 1000 to a base of 2000, so level 2 gives 4000.
		// GetMaxSelfCallUpCount uses a step of 100, so level 2 gives 2200.
		return 2000 + bldLevel * 1000;
	}
	
	public long GetMaxSelfCallUpCount()
	{
		long bldLevel = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CallUPBuildingID);
		return 2000 + bldLevel * 100;
	}
	
	public long GetTroopsOfFood(long food)
	{
		// CONST_FOODTOTROOPS is troops per unit of food. This multiplies, and GetFoodOfTroops
		// divides.
		return food * GlobalVar.CONST_FOODTOTROOPS;
	}
	public long GetFoodOfTroops(long Troops)
	{
		long food = Troops / GlobalVar.CONST_FOODTOTROOPS;
		// Rounds up, so a partial unit still costs a whole one. With a ratio of 10, 25 troops give
		// 2 with remainder 5, so 3 food.
		if(Troops % GlobalVar.CONST_FOODTOTROOPS > 0)
			food += 1;
		
		return food;
	}
	
	
	/// <summary>
	/// 유용한 메서드 - 인자를 데이타 그룹으로...
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		// Capacity is half the argument count, because each key is followed by its value.
		Hashtable hashTable = new Hashtable(args.Length/2);
		// An odd count returns null, so callers must check the result before using it.
		if (args.Length %2 != 0) {
			if(CSUtils.IsDebug())
			{
				Debug.Log("Tween Error: Hash requires an even number of arguments!");
			}
			return null;
		} else {
			// Hash("a", 1, "b", 2) yields the entries a→1 and b→2. A repeated or null key makes
			// Hashtable.Add throw.
			for(int i = 0; i<args.Length-1; i+=2){
				hashTable.Add(args[i], args[i+1]);
			}
			return hashTable;
		}
	}

	
	/// <summary>
	/// The formation is looked up by squad TID in the local nation only, and no such formation
	/// gives false.
	/// </summary>
	public bool IsCMDInPos(long cmdID, long a_SquadTID)
	{
		LanvoTra.PlayerData.FormationPos myFormation = Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
		if(myFormation != null && myFormation.IsHavingAllCommander(cmdID))
		{
			return true;
		}
		
		return false;
	}
	
	public long GetCMDCountOnFormationBase(long a_CurrFormationID)
	{
		return GetCMDCountOnFormation(a_CurrFormationID, 	0, 9);
	}
	
	public long GetCMDCountOnFormationSupport(long a_CurrFormationID)
	{
		return GetCMDCountOnFormation(a_CurrFormationID, 	9, 12);
	}
	
	public long GetCMDCountOnFormationAll(long a_squardID)
	{
		return GetCMDCountOnFormation(a_squardID, 			0, 								12);
	}
	
	/// <summary>
	/// Counts slots in the half-open range from begin to end that hold a positive commander TID.
	/// Base covers slots 0 to 8, support covers 9 to 11, and all covers 0 to 11.
	/// </summary>
	private long GetCMDCountOnFormation(long a_squardID, int a_BeginIndex, int a_EndedIndex)
	{
		long checkCnt=0;
		
		LanvoTra.PlayerData.FormationPos myFormation = Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_squardID);
		if(myFormation != null)
		{
			long cmd_tid = 0;
			for(int i = a_BeginIndex; i < a_EndedIndex ; i++)
			{
				cmd_tid = myFormation.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if(cmd_tid > 0)
				{
					checkCnt++;
				}
			}
			
		}
		
		return checkCnt;
	}
	
	// 공격에 사용하는 현재 사용중인 진형인지 판단
	public long GetOffenseSquadTID(long a_SquadGID)
	{
		return GetPlayerNation().GetCurrentSquadTID(a_SquadGID);
	}
	// 방어에 사용하는 진형인지 판단
	public long GetDefenseSquadTID(long a_SquadGID) {
		long squadTID = 0;

		// The defense formation is taken as the one whose ID is the given group ID plus one. If it
		// is missing, the result is 0.
		LanvoTra.PlayerData.FormationPos myFormationPos = myPlayerInfoManager.GetMyNation( ).
			GetFormationPosBySquad_ID( a_SquadGID + 1); 
		
		if( myFormationPos != null) 
		     squadTID = myFormationPos.GetVarValue( LanvoTra.VAR_NAME.VARNAME_fin_sid_tid);
		
		return squadTID;
	}

	/// <summary>
	/// Checks the item only within the local nation, and gives false when the item is absent there.
	/// </summary>
	public bool IsPackingItem(long ItemUID)
	{
		LanvoTra.PlayerData.ItemComponent item =  myPlayerInfoManager.GetMyNation().GetItemByUID(ItemUID);
		if(item != null)
		{
			if(item.IsPackingItem())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Searches commanders of every player, so a packing commander held by another player also
	/// returns true.
	/// </summary>
	public bool IsPackingCommander(long cmdEID)
	{

		if(cmdEID > 0)
		{

			LanvoTra.PlayerData.Commander command = Instance.GetCommander(cmdEID);
			if(command != null)
			{
				if(command.IsPackingCommander())
				{
					return true;
				}
			}

		}
		
		return false;
	}
	
	public long GetLeaderCommander()
	{
		long lLeaderCMDUID;
		myPlayerInfoManager.GetPlayerNormalData(VAR_NAME.VARNAME_curLeaderCmdUID,
            out lLeaderCMDUID);
		
		LanvoTra.PlayerData.Commander cParty = myPlayerInfoManager.GetCommander(lLeaderCMDUID );
		// A stored leader that is unset or no longer among local commanders is replaced. A random
		// local commander is chosen and the server is asked to make it leader. Its UID is returned
		// at once, before any reply arrives.
		if ( lLeaderCMDUID <= 0 || cParty == null)
		{
			long leaderCMDID = 0;
			LanvoTra.PlayerData.Commander commander = myPlayerInfoManager.GetMyNation().GetRandomCommander();
			if(commander != null)
			{
				leaderCMDID = commander.GetCMD_UID();
				// The request is sent only when a replacement exists. With no commanders, 0 is
				// returned and nothing is sent.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1( leaderCMDID );
				
			}

			return leaderCMDID;
		}
		else
		{
			return lLeaderCMDUID;
		}

	}
	/// <summary>
	/// Reads the leader's basic origin variable from the local manager. GetPlayerInfo(0) returns
	/// that manager whenever it is set, so the fallback to GetLeaderCommander is reached only if it
	/// is null.
	/// </summary>
	public long GetLeaderOriginID() {
		long origin_id = 0;
		LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(0);
		if(playerInfo != null)
		{
			playerInfo.GetPlayerNormalData(VAR_NAME.VARNAME_curLeaderCmdBasic,
			                               out origin_id);
			return origin_id;
		}
		else{
			return GetLeaderCommander();
		}
	}
	
	public bool IsGM(long AID) {
		if (CSPlayer.Instance.IsDBDataDownLoaded) {
		}
		return false;
	}
	/// <summary>
	/// The source of the flag depends on whether the DB data has been downloaded: the player
	/// variables after download, GlobalVar before it. In both cases only the value 1 counts as GM.
	/// </summary>
	public bool IsGM() {
		long isGM = 0;
		if (CSPlayer.Instance.IsDBDataDownLoaded) {
			myPlayerInfoManager.GetPlayerNormalData (VAR_NAME.VARNAME_GM_MODE, out isGM);
			if (isGM == 1) {
				return true;
			} else {
				return false;
			}
		}else
		{
			GlobalVar.Instance.GetMyVar( GlobalVar.MyVarName.GM_MODE, out isGM );
			if ( isGM == 1 )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	public LanvoTra.PlayerData.PlayerBuf GetMyPlayerBuf(long BufID) {
		return GetPlayerInfo (0).GetMyNation ().GetPlayerBuf (BufID);
	}

	public LanvoTra.PlayerData.PlayerBuf GetMyPlayerBufBySameTypes(long BufID)
	{

		// Strips the last digit and then tries slots 1 to 9 of that group. For ID 1234 it checks
		// 1231 through 1239 and returns the first buff found, and never looks at 1230 itself.
		BufID = BufID - (BufID%10);
		for(int i=1;i<=9;i++)
		{
			LanvoTra.PlayerData.PlayerBuf buff = GetPlayerInfo (0).GetMyNation ().GetPlayerBuf (BufID+i);
			if(buff!=null)
				return buff;
		}
		return null;
	}
	
	public long GetMyCashPoint()
	{	long cash = GetPlayerData(0, (long)VAR_NAME.VARNAME_cash);
		return cash;
	}
	
	public long GetMyGold()
	{	long gold = GetPlayerData(0, (long)VAR_NAME.VARNAME_gold)
			+ GetPlayerData(0, (long)VAR_NAME.VARNAME_gold_event);
		return gold;
	}
	public long GetMyGoldOnly()
	{	long gold = GetPlayerData(0, (long)VAR_NAME.VARNAME_gold);
		return gold;
	}
	public long GetMySilverCheck()
	{	long gold = GetPlayerData(0, (long)VAR_NAME.VARNAME_gold_event);
		return gold;
	}
	
	/// <summary>
	/// Reads two variables by raw number and sums them. GetMyGold does the same through named keys.
	/// </summary>
	public long GetMyGoldOld()
	{	long gold = GetPlayerData(0, 50020)
			+ GetPlayerData(0, 50021);
		return gold;
	}
	public long GetMySilver()
	{	long silver = GetPlayerData(0, (long)VAR_NAME.VARNAME_silver);
		return silver;
	}
	
	public long GetMyOrder()
	{	long order = GetPlayerData(0, (long)VAR_NAME.VARNAME_curOrder);
		return order;
	}
	
	/// <summary>
	/// The order cap depends on player level and is read from the PEXP_MAX_ORDER column of the PExp
	/// table. GetMaxJewelOrder reads that same column.
	/// </summary>
	public long GetMaxOrder()
	{	
		long Lv = GetPlayerData(0, (long)VAR_NAME.VARNAME_level);
		long maxOrder = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_MAX_ORDER", Lv);
		return maxOrder;
	}
	
	/// <summary>
	/// True once the current order reaches the level cap. A negative stored value always gives
	/// false.
	/// </summary>
	public bool IsMaxOrder()
	{	bool isMax = false;
		long order = GetMyOrder();
		if( order >= 0 && order >= GetMaxOrder())
			isMax = true;
		
		return isMax;
	}
	
	/// <summary>
	/// Formats current and maximum order as "current/max", for example "12/30".
	/// </summary>
	public string GetString_AllOrder()
	{
		long Order = myPlayerInfoManager.GetPlayerData(0, (long)VAR_NAME.VARNAME_curOrder);
		long MaxOrder = GetMaxOrder();
		
		return string.Format("{0}/{1}", Order, MaxOrder);
	}


	public long GetMyDuelOrder()
	{	long order = GetPlayerData(0, (long)VAR_NAME.VARNAME_duel_order);
		return order;
	}


	// 병영 보급
	public long GetMyReserveTroops()
	{	long order = GetPlayerData(0, (long)VAR_NAME.VARNAME_curReserveTroops);
		return order;
	}

	//홍보관 현재 명 퍼센테이지
	public long GetMyJewelOrder()
	{	long order = GetPlayerData(0, 10029);
		return order;
	}
	

	//최대 명 퍼센데이지
	public long GetMaxJewelOrder()
	{	
		// Uses the same level-based PExp lookup as GetMaxOrder, so the jewel cap matches the order
		// cap for a given level.
		long Lv = GetPlayerData(0, (long)VAR_NAME.VARNAME_level);
		long maxOrder = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_MAX_ORDER", Lv);
		return maxOrder;
	}
	
	public string GetString_JewelOrder()
	{
		long Order = GetMyJewelOrder();
		long MaxOrder = GetMaxJewelOrder();
		
		return string.Format("{0}/{1}", Order, MaxOrder);
	}
	//11.06.08 매력도 추가 ++

	public long GetMyManToManOrder()
	{	long order = GetPlayerData(0, (long)VAR_NAME.VARNAME_curOrderManToMan);
		return order;
	}
	

	/// <summary>
	/// The man-to-man order cap is a fixed 10 and does not depend on level.
	/// </summary>
	public long GetMaxManToManOrder()
	{	
		long maxOrder = 10;
		return maxOrder;
	}
	
	/// <summary>
	/// Like IsMaxOrder but against the fixed cap of 10, so 10 or more is full and a negative value
	/// is not.
	/// </summary>
	public bool IsMaxManToMaOrder()
	{	bool isMax = false;
		long order = GetMyManToManOrder();
		if( order >= 0 && order >= GetMaxManToManOrder())
			isMax = true;
		
		return isMax;
	}

	public string GetString_AllManToManOrder()
	{
		long Order = GetMyManToManOrder();
		long MaxOrder = GetMaxManToManOrder();
		
		return string.Format("{0}/{1}", Order, MaxOrder);
	}
	//11.06.08 매력도 추가 --

	public long GetLastMaxPower(long AID)
	{
		// Stays 0 only if GetPlayerInfo yields no manager. Otherwise it returns the stored dungeon
		// maximum power for that player.
		long dunMaxPower=0;
		LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(AID);
		if(playerInfo != null)
		{
			dunMaxPower = playerInfo.GetPlayerData(0, (long)VAR_NAME.VARNAME_dunMaxPower);
		}
		return dunMaxPower;
	}
	/// <summary>
	/// Casts the commander's tribe and TID to int before the cost lookup. An unknown commander
	/// costs 0.
	/// </summary>
	public int GetReqGoldOfInitCMDMOS(long cmdID)
	{
		LanvoTra.PlayerData.Commander command = GetCommander(cmdID);
		if(command != null)
		{
			int race = (int) command.GetVarValue(LanvoTra.VAR_NAME.VARNAME_tribe1_tid);
			int cmd_tid = (int) command.GetVarValue(LanvoTra.VAR_NAME.VARNAME_cmd_tid);
			return CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDMOS_Kor(race, cmd_tid);
		}
		
		return 0;
		
	}
	
	/// <summary>
	/// The skill reset cost depends only on the commander's tribe. An unknown commander costs 0.
	/// </summary>
	public int GetReqGoldOfInitCMDSkill(long cmdID)
	{
		LanvoTra.PlayerData.Commander command = GetCommander(cmdID);
		if(command != null)
		{
			int race = (int) command.GetVarValue(LanvoTra.VAR_NAME.VARNAME_tribe1_tid);
			return CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDSkill(race);
		}
		
		return 0;
		
	}

	/// <summary>
	/// The buffer holds the client IP followed directly by the bill ticket, both as ASCII bytes.
	/// Their lengths arrive as separate arguments.
	/// </summary>
	public void OnRecvChaBillTicketInfo( long ipLength, long BillTicketLength, int length, params byte[] inputBuf)
	{
		int iOffset = 0;
		// The IP starts at offset 0 and takes ipLength bytes. With ipLength 11, the ticket then
		// starts at offset 11.
		GlobalConfig.Instance.Cha_MyClientIP = System.Text.Encoding.ASCII.GetString(inputBuf, iOffset, (int)ipLength);
		iOffset += (int)ipLength;
		if(CSUtils.IsDebug())
			Debug.Log("ClientIP : " + GlobalConfig.Instance.Cha_MyClientIP );
		// The ticket length is narrowed to int. Debug output below shows only its character count.
		GlobalConfig.Instance.Cha_BillTicket = System.Text.Encoding.ASCII.GetString(inputBuf, iOffset, (int)BillTicketLength);
		iOffset += (int)BillTicketLength;
		if(CSUtils.IsDebug())
			Debug.Log("length:" + GlobalConfig.Instance.Cha_BillTicket.Length);

	}

	/// <summary>
	/// A plain equality test, so two players with the same stored guild value match. That includes
	/// both having 0, and a non-positive AID, which yields 0.
	/// </summary>
	public bool IsMyGuildMember(long userAID)
	{
		long myGuildID = Get_GuildID_Me();
		long userGuildID = Get_GuildID(userAID);
		
		if(myGuildID == userGuildID)
			return true;
		else
			return false;
	}


	//길드는 굉장히 자주 검사해서 tbPlayerInfo만 얻어온다. 
	public long Get_GuildID(long userAID)
	{
		
		// Non-positive AIDs return 0 without a lookup. Positive ones go through GetPlayerInfo,
		// which can register a new empty manager.
		if(userAID > 0)
		{
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(userAID);
			if(playerInfo != null)
			{
				return playerInfo.GetPlayerData(0, ePlayer.Guild);
			}
		}
		return 0;
	}
	
	public long Get_GuildID_Me()
	{
		return myPlayerInfoManager.GetPlayerData(0, ePlayer.Guild);
	}
	
	

	/// <summary>
	/// Uses the local guild ID as stored. Whether a missing guild gives null is decided by
	/// GuildManager.Find_Guild.
	/// </summary>
	public LanvoTra.PlayerData.Guild GetMyGuild()
	{
		long guildID = Instance.Get_GuildID_Me();
		LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(guildID);
		return myGuild;
	}
	
	
	//Stars 
	public long GetMoneyByType(LanvoTra.MoneyType type)
	{
		// Each money type maps to one stored value. ShootingStar adds gold and event gold, Star
		// uses gold only, and CoconutGrove uses event gold only.
		switch(type)
		{
			case LanvoTra.MoneyType.MoneyType_Banana:return myPlayerInfoManager.GetPlayerData(0, (long)VAR_NAME.VARNAME_achievement);
			case LanvoTra.MoneyType.MoneyType_SE:return myPlayerInfoManager.GetPlayerData(0, 10029);
			case LanvoTra.MoneyType.MoneyType_Set:return myPlayerInfoManager.GetPlayerData(0, (long)VAR_NAME.VARNAME_energyInstallmentValue);
			case LanvoTra.MoneyType.MoneyType_StarCandy:return myPlayerInfoManager.GetPlayerData(0, 10031);
			case LanvoTra.MoneyType.MoneyType_CannedBean:return myPlayerInfoManager.GetPlayerData(0, (long)VAR_NAME.VARNAME_silver);
			case LanvoTra.MoneyType.MoneyType_CoconutGrove:return GetMySilverCheck();
			case LanvoTra.MoneyType.MoneyType_Star:return GetMyGoldOnly();
			case LanvoTra.MoneyType.MoneyType_ShootingStar:return GetMyGold();
		}
		// Any type without a case above falls through and returns 0.
		return 0;
	}
	
	//conditions의 List를 반환한다.
	public List<long> GetChanceListByType(params LanvoTra.QuestFlagType [] types)
	{

		// Walks every chance ID of the local nation and keeps those whose flag equals one of the
		// given types. An empty types array yields an empty list.
		List<long> list = CSPlayer.Instance.GetPlayerNation().GetChanceList();

		List<long> result = new List<long>();
		int count = types.Length;

		for(int i=0;i<list.Count;i++)
		{
			long chanceID = list[i];
			LanvoTra.PlayerData.CSChance chance =  CSPlayer.Instance.GetPlayerNation().GetChance(chanceID);
			if(chance!=null)
			{

				long flag = chance.GetVarValue((long)LanvoTra.VAR_NAME.VARNAME_chance_flag);
				
				// Inner loop over the types. A type passed twice adds the same chance ID twice, so
				// the result can hold duplicates.
				for(int j=0;j<count;j++){
					if(flag==(int)types[j])
						result.Add(chanceID);
				}
			}
		}
		return result;
	}

}
