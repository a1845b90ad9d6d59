/*
 * Connects the client to the game server: it turns incoming variable and category updates into the
 * local player, dungeon, guild, guild-battle, trade and battle models, and it builds and sends
 * outgoing request packets. Category data enters through OnCatagorieData. That method strips the
 * two leading key pairs and dispatches on the first key's Var to a per-domain handler or a switch
 * case. Most handlers fetch or create an entity by key value and then apply the remaining pairs
 * with UpdateDataPair, while the other inbound hooks pass their arguments straight to CSPlayer.
 * Outbound methods fill a COutputBuffer with varints, floats or strings and send it with a command
 * ID through SendSerialPacket. The m_disableAlert flag, set by Disconnect and cleared by Init,
 * decides whether OnDisconnected reacts to a lost link.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using LanvoTra;
using DralaTec;
using LanvoTra.PlayerData;

/// <summary>
/// Shares one lazily created instance through Instance; the base CSConnector2 calls the protected
/// On* overrides when data arrives.
/// </summary>
public class CSGameConnector : CSConnector2
{
	//singleton
	public static CSGameConnector Instance { get { if (instance == null) instance = new CSGameConnector(); return instance; } }
	private static CSGameConnector instance = null;

	/// <summary>
	/// Runs the base setup first, then re-arms disconnect handling by clearing the flag that
	/// Disconnect sets.
	/// </summary>
	override public void Init()
	{
		base.Init();

		m_disableAlert = false;
	}

	/// <summary>
	/// Lets other code suppress or restore OnDisconnected handling without going through
	/// Disconnect.
	/// </summary>
	public bool DisableAlert { get { return m_disableAlert; } set { m_disableAlert = value; } }
	bool m_disableAlert = false;

	protected override string GetName()
	{
		return "CSGameConnector";
	}

	public override void Disconnect()
	{
		// The flag is set before the base call, so an OnDisconnected that runs during or after
		// this disconnect returns early. It stays set until Init or DisableAlert clears it.
		m_disableAlert = true;
		base.Disconnect();
	}

	/// <summary>
	/// Handles a lost connection in one of three ways, checked in order. A pending server change
	/// reconnects to the target server, a sleep-over disconnect shows its own message, and any
	/// other disconnect shows the generic game-server message. Both messages pass a single
	/// parameter of 120 to MsgSystem2.
	/// </summary>
	public override void OnDisconnected()
	{
		if (CSUtils.IsDebug())
			UnityEngine.Debug.Log("OnDisconnected before");

		// Returns before any handling when this client asked for the disconnect, so a deliberate
		// Disconnect neither shows a message nor reconnects.
		if (m_disableAlert)
			return;

		if (CSUtils.IsDebug())
			UnityEngine.Debug.Log("OnDisconnected after");

		if (GlobalConfig.Instance.ReqChangeServerState == true)
		{
			long targetServerID = CSPlayer.Instance.GetTargetServerID();

			if (CSUtils.IsDebug())
				UnityEngine.Debug.Log("ChangeServer ConnectGameServer " + targetServerID);

			// The request flag is cleared before reconnecting, so a later disconnect falls through
			// to the message branches unless a new server change is requested.
			GlobalConfig.Instance.ReqChangeServerState = false;

			// 로딩 중이던 오브젝트 삭제 요청.
			TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

			// 게임 에셋 데이터 초기화.구글 Note3 간헐적 게임중단 문제 해결 부분. 20150623
			TSingleton<CSConfigManager>.Instance.InitApplication();

			// 게임서버에 접속한다.
			CSPlayer.Instance.ConnectGameServer(targetServerID);
		}
        else if (CSPlayer.Instance.IsSleepOverDisconnect == true)
        {
            // The flag is consumed here, so only this one disconnect is reported as a sleep-over.
            CSPlayer.Instance.IsSleepOverDisconnect = false;
            
            List<long> varParamList = new List<long>();
            varParamList.Add(120);            
            MsgSystem2.Instance.OnMessage("SYS_ERROR_DISCONNECT_SLEEPOVER", 0, 0, null, varParamList);
        }
		else
		{
			List<long> varParamList = new List<long>();
			varParamList.Add(120);
			MsgSystem2.Instance.OnMessage("SYS_ERROR_DISCONNECT_GAMESERVER", 0, 0, null, varParamList);
		}
	}

	protected override void OnData(long Var, long Value)
	{
		// A single variable update goes straight into GlobalVar's store of the player's own
		// variables.
		GlobalVar.Instance.UpdateMyVarOne(Var, Value);
	}

	/// <summary>
	/// Handles dungeon data whose dungeon ID arrives as OwnerID, and CatagorieSecond.Var picks what
	/// the payload describes. With the play-channel key, the pairs update the dungeon itself, which
	/// becomes the player's current dungeon. With the team key, they update the team whose ID is
	/// CatagorieSecond.Value, and the dungeon and team are created if missing. Any other second key
	/// is ignored.
	/// </summary>
	protected void OnDungeonDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond, long dungeonID)
	{
		if (CatagorieSecond.Var == (long)DungeonVar.VAR_PLAY_CHANNEL__DUNGEONID_PAR1)
		{
			// The current dungeon ID is recorded before the lookup, so it is set even when
			// GetNewDungeon returns null.
			CSPlayer.Instance.CurDunID = dungeonID;

			bool bIsNew;
			Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out bIsNew);

			if (dungeon != null)
			{
				dungeon.UpdateDataPair(DataList);

				if (bIsNew == true)
				{
					if (CSUtils.IsDebug())
						UnityEngine.Debug.Log("새로운 던젼정보 와서 던젼 만들었음. " + dungeonID);
				}
			}
		}
		else if (CatagorieSecond.Var == (long)DungeonVar.VAR_YOURTEAM__DUNGEONTEAMID_PAR1)
		{
			bool bIsNew;
			Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out bIsNew);
			if (dungeon != null)
			{
				bool bIsNew2;
				DunTeam dunTeam = dungeon.GetNewDunTeam(CatagorieSecond.Value, out bIsNew2);
				dunTeam.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// Applies object data to an object inside a dungeon team. The team is found by casting
	/// CatagorieFirst.Value to DungeonTeamType and is never created here, so object data that
	/// arrives before its team data is dropped. Only a newly created object is checked for being
	/// the player's own and for being a shield.
	/// </summary>
	protected void OnDungeonTroopsObjectDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst,
		VarDataPair CatagorieSecond, long dungeonID)
	{
		if (CatagorieSecond.Var == (long)DungeonVar.VAR_OBJECT__SPRITEID_PAR1)
		{
			bool bIsNew;
			Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out bIsNew);

			if (dungeon != null)
			{
				DunTeam dunTeam = dungeon.GetDunTeam((DungeonTeamType)(int)CatagorieFirst.Value);  //여기서는 팀을 만들지 않는다. 팀 정보가 오지 않으면 그냥 무시 

				if (dunTeam != null)
				{
					bool bIsNew2;
					DunTroopsObject objectSprite = dunTeam.GetNewDunTroopObject(CatagorieSecond.Value, out bIsNew2);
					if (objectSprite == null)
					{
						Debug.Log("dunTroopsObject sprite 못찾음. " + CatagorieSecond.Value);
						return;
					}

					objectSprite.UpdateDataPair(DataList);

					if (bIsNew2 == true)
					{
						long targetAID;
						objectSprite.GetData((long)DungeonVar.VAR_YOURTEAM__PLAYERID_PAR1, out targetAID); // 자신의 타겟을 설정하기 위한 처리.

						// CSPlayer 가 바라보는 던전 월드에서 TOID 를 설정한다.
						if (targetAID == CSPlayer.Instance.GetMyAID())
						{
							// When the object's player ID equals the player's AID, the object ID
							// in CatagorieSecond.Value becomes the player's TOID in the dungeon
							// manager.
							DungeonManager.Instance.PlayerTOID = CatagorieSecond.Value;
						}

						// A shield object is kept on its team, and a later new shield object in
						// the same team replaces it.
						if (objectSprite.IsShield() == true)
						{
							dunTeam.ShieldTroopObject = objectSprite;

							if (CSUtils.IsDebug())
								UnityEngine.Debug.Log("쉴드와서 세팅 했음. ");
						}
					}
				}
				else
				{
					if (CSUtils.IsDebug())
					{
						Debug.Log("팀정보가 없는데 던젼 오브젝트 정보가 먼저 왔네???.  던젼 팀 아이디 : " + CatagorieFirst.Value + " 오브젝트 아이디 : " + CatagorieSecond.Value);
					}
				}
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("던젼 못찾음 했음. " + dungeonID);
				}
			}
		}
	}

	/// <summary>
	/// Creates or fetches the GM buff whose ID is CatagorieSecond.Value, applies its pairs, and
	/// only then refreshes the hot-time icon so the icon reads the updated buff. Data under any
	/// other second key is ignored.
	/// </summary>
	protected void OnGMBuffDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if (CatagorieSecond.Var == (long)GM_BUFF_PAR.PAR_GM_BUFFTYPE_PAR2)
		{
			bool bIsNew = false; //오픈할땐 이걸 사용 안함.
			GMBuff TempBuff = CSGMBuffReserve.Instance.GetNewGMBuff(CatagorieSecond.Value, out bIsNew);
			TempBuff.UpdateDataPair(DataList);

			TSingleton<CSUIManagerUtils>.Instance.UpdateHotTimeIcon();

			if (CSUtils.IsDebug())
				Debug.Log("GMBuff Arrived  ID: " + CatagorieSecond.Value);
		}
	}

	/// <summary>
	/// Applies guild data keyed by the guild ID in CatagorieFirst.Value. A newly created guild
	/// first records that key pair on itself. The second key then picks a member, a building or the
	/// guild record as the target of the payload. A new member's key pair is recorded on the guild,
	/// but a new building's key pair is recorded on the building.
	/// </summary>
	protected void OnGuildDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		bool bIsNew;
		long guildAID = CatagorieFirst.Value; 
		Guild guild = GuildManager.Instance.Add_Guild(guildAID, out bIsNew);
		if (guild != null)
		{
			if (bIsNew == true)
			{
				//최초로 길드 생성시에만, 보낸다.
				bool bIsNewVar;
				guild.UpdateVar(CatagorieFirst.Var, CatagorieFirst.Value, out bIsNewVar);
			}

			if (CatagorieSecond.Var == (long)GuildVar.MENBER_AID)
			{
				bool bIsNew2;
				GuildMember guildMember = guild.Add_GuildMember(CatagorieSecond.Value, out bIsNew2);
				if (guildMember != null)
				{
					if (bIsNew2 == true)
					{
						bool bIsNewVar;
						guild.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
					}
					guildMember.UpdateDataPair(DataList);
				}
			}
			else if (CatagorieSecond.Var == (long)GuildVar.VAR_BUILDING_TID)
			{
				bool bIsNew2;
				GuildBuilding guildbuilding = guild.GetNewBuilding(CatagorieSecond.Value, out bIsNew2);

				if (guildbuilding != null)
				{
					if (bIsNew2 == true)
					{
						bool bIsNewVar;
						guildbuilding.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
					}

					guildbuilding.UpdateDataPair(DataList);

					// If the g1_30 UI is loaded, it is rebuilt so it shows the changed building.
					// Its manager is cast to CSG1_30.
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30") == true)
					{
						CSG1_30 g1_30Mgr = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");

						g1_30Mgr.InitUI();
					}
				}
			}
			else if (CatagorieSecond.Var == (long)GuildVar.USER_TID)
			{ 
				guild.UpdateDataPair(DataList);
			}
		}
	}


	/// <summary>
	/// Creates or fetches the castle whose ID is CatagorieSecond.Value. This is the only path that
	/// creates castles; the silver, member, guild and stamp handlers below only look them up.
	/// </summary>
	protected void OnGuildBattleArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{		
		if(CatagorieSecond.Var == (long)GuildBattleVar.GUILDBATTLECASTLE_PARENT_ID) {
			bool bIsNew = false;
			
			CSGuildBattleCastle CastleInfo = TSingleton<CSGuildBattleCastleManager>.Instance.SetGuildBattleCastle(CatagorieSecond.Value, out bIsNew);
			CastleInfo.UpdateDataPair(DataList);

			if(CSUtils.IsDebug())
				Debug.Log("CSGuildBattleCastle Arrived  ID: " + CatagorieSecond.Value);
		}
	}

	/// <summary>
	/// Adds or updates the silver entry CatagorieSecond.Value on the castle named by
	/// CatagorieFirst.Value. If that castle has not yet arrived through OnGuildBattleArrived, the
	/// data is dropped.
	/// </summary>
	protected void OnGuildBattleSilverArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if(CatagorieSecond.Var == (long)GuildBattleVar.GUILDBATTLECASTLESILVER_ID) {
			CSGuildBattleCastle CastleInfo = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(CastleInfo != null) {
				bool bIsNew = false;
				CSGuildBattleCastleSilver Silver = CastleInfo.SetGuildBattleCastleSilver(CatagorieSecond.Value, out bIsNew);
				Silver.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// Same pattern as the silver handler, for a castle member; data for an unknown castle is
	/// dropped.
	/// </summary>
	protected void OnGuildBattleMemberArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if(CatagorieSecond.Var == (long)GuildBattleVar.GUILDBATTLECASTLEMEMBER_ID) {
			CSGuildBattleCastle CastleInfo = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(CastleInfo != null) {
				bool bIsNew = false;
				CSGuildBattleMember Member = CastleInfo.SetGuildBattleMember(CatagorieSecond.Value, out bIsNew);
				Member.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// Same pattern, for a guild entry on the castle; data for an unknown castle is dropped.
	/// </summary>
	protected void OnGuildBattleGuildArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if(CatagorieSecond.Var == (long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID) {
			CSGuildBattleCastle CastleInfo = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(CastleInfo != null) {
				bool bIsNew = false;
				CSGuildBattleGuild Guild = CastleInfo.SetGuildBattleGuild(CatagorieSecond.Value, out bIsNew);
				Guild.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// Same pattern, for a castle stamp; data for an unknown castle is dropped.
	/// </summary>
	protected void OnGuildBattleStampArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if(CatagorieSecond.Var == (long)GuildBattleVar.GUILDBATTLECASTLESTAMP_ID) {
			CSGuildBattleCastle CastleInfo = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(CastleInfo != null) {
				bool bIsNew = false;
				CSGuildBattleStamp Stamp = CastleInfo.SetGuildBattleStamp(CatagorieSecond.Value, out bIsNew);
				Stamp.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// The command, string-variable, string-command, binary and serialized hooks do no work here.
	/// Each passes its arguments unchanged to the matching CSPlayer method.
	/// </summary>
	protected override void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)
	{
		CSPlayer.Instance.OnCommand(CommandID, type, OwnerID);
	}

	protected override void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
		CSPlayer.Instance.OnVariableString(varType, length, type, OwnerID, buf);
	}

	protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket, strLength, strContents);
	}

	protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket, strLength, strContents);
	}

	protected override void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{
		CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}

	/// <summary>
	/// Scans the pairs in order and returns the Value of the first pair whose Var matches, so with
	/// duplicate Vars the earliest wins. Returns -1 when nothing matches or the list is empty, and
	/// a null list throws.
	/// </summary>
	public static long GetValueFromDataList(long Var, List<VarDataPair> DataList)
	{
		for (int i = 0; i < DataList.Count; ++i)
		{
			VarDataPair TempPair = DataList[i];
			if (TempPair.Var == Var)
			{
				return TempPair.Value;
			}
		}

		return -1;
	}

	/// <summary>
	/// Logs into the chat channel with the player's AID and auth code. AuthCode is stored by
	/// RequestLoginToGameServer, so this call must follow that request to send the current code.
	/// </summary>
	public void RequestLoginToChattingChannel()
	{
		long myAID = CSPlayer.Instance.GetMyAID();
		long authCode = CSPlayer.Instance.AuthCode;
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(myAID);
		cbuf.WriteVariant64(authCode);

		// The length sent is what the output buffer reports after writing, not the array size.
		// Every send in this class works this way, so the PACKETSIZE constants only cap how much
		// can be written.
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHC_LOGIN, cbuf.Length(), buf);
	}

	//길드 채팅방 름.
	public void RequestMakeChannel(string name)
	{
		// Only the command ID is set on the parameter packet; the channel name travels as the
		// Unicode string.
		VariableStringPacket_Parameter parPacket = new VariableStringPacket_Parameter();
		parPacket.commandID = (long)PacketCommandID.PCCOMMAND_CG_CHANNELADD_PAR2;

		SendCommandWithVariableUnicodeString(parPacket, name, VarOwnerType.VAROWNER_USER, 0);
	}

	//길드 채팅 가 조인
	public void RequestJoinChannel(string name)
	{
		VariableStringPacket_Parameter parPacket = new VariableStringPacket_Parameter();
		parPacket.commandID = (long)PacketCommandID.PCCOMMAND_CG_CHANNELJOIN_PAR3;
		// The channel ID is resolved from the name through CSPlayer, and the packet carries both
		// the ID and the name.
		parPacket.par1 = CSPlayer.Instance.GetChannelID(name);

		if (CSUtils.IsDebug())
			Debug.Log("Join channelID : " + parPacket.par1);

		SendCommandWithVariableUnicodeString(parPacket, name, VarOwnerType.VAROWNER_USER, 0);
	}

	//길드채팅 뻬
	public void RequestLeaveChannel(string name)
	{
		VariableStringPacket_Parameter parPacket = new VariableStringPacket_Parameter();
		parPacket.commandID = (long)PacketCommandID.PCCOMMAND_CG_CHANNELSUB_PAR3;
		// As with joining, the channel ID is resolved from the name, and both are sent.
		parPacket.par1 = CSPlayer.Instance.GetChannelID(name);

		SendCommandWithVariableUnicodeString(parPacket, name, VarOwnerType.VAROWNER_USER, 0);
	}

	/// <summary>
	/// Sends a chat line to a channel. A channel ID of 999 is handled as a whisper: the text goes
	/// to CSChatManager's whisper target, and if no target name is set, the message is dropped
	/// without sending. Any other ID is written as a varint followed by the Unicode text.
	/// </summary>
	public void SendChattingNew(string a_message, long a_channelID)
	{
		//private 일 경우.. 상대방 이름으로 송신한다.
		if (a_channelID == 999) // private 라면...
		{
			if (CSChatManager.Instance.WhisperUserName != null)
				CSGameConnector.Instance.SendWhisper(a_message, CSChatManager.Instance.WhisperUserName);

			return;
		}

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(a_channelID);
		cbuf.WriteUnicodeString(a_message);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, cbuf.Length(), buf);
	}

	//일단 그냥 만들어본다.
	public void SendChattingLinkNew(long a_channelID, long a_parType, long a_ParValue)
	{
		// The body is three varints, in this order: channel, link type and link value.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);

		cbuf.WriteVariant64(a_channelID);
		cbuf.WriteVariant64(a_parType);
		cbuf.WriteVariant64(a_ParValue);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_CHANNELLINKWHISPER_BIN_VAR3, cbuf.Length(), buf);
	}

	public void Request_ChatLInkInfo_User(long _userAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		// The user request carries only the AID; the champion and item requests below add a second
		// varint for the specific object.
		cbuf.WriteVariant64(_userAID);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_USER_PAR1, cbuf.Length(), buf);
	}

	public void Request_ChatLInkInfo_Champion(long _userAID, long _cmdUID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(_userAID);
		cbuf.WriteVariant64(_cmdUID);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_CHAMPION_PAR2, cbuf.Length(), buf);
	}

	public void Request_ChatLInkInfo_Item(long _userAID, long _itemUID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(_userAID);
		cbuf.WriteVariant64(_itemUID);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_ITEM_PAR2, cbuf.Length(), buf);
	}

	public void OnReceive_ChatLInkInfo_User(long _userAID)
	{
		// Opens the s1_3 UI with the user AID as its value.
		TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0, _userAID);
	}

	/// <summary>
	/// Opens s1_4 only when CSPlayer already holds that commander for that user; otherwise it only
	/// logs an error.
	/// </summary>
	public void OnReceive_ChatLInkInfo_Champion(long _userAID, long _cmdUID)
	{
		LanvoTra.PlayerData.Commander cmdInfo = CSPlayer.Instance.GetCommander(_userAID, _cmdUID);

		if (cmdInfo != null)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_4", 0, _cmdUID);
		}
		else
		{
			UnityEngine.Debug.LogError("OnReceive_ChatLInkInfo_Champion  cmdUID is null = " + _cmdUID);
		}
	}

	/// <summary>
	/// Looks up the item for that user, then chooses the UI by item type: jewel items open s1_10,
	/// and every other item opens s1_5, both with the item UID. An item that is not found only logs
	/// an error.
	/// </summary>
	public void OnReceive_ChatLInkInfo_Item(long _userAID, long _itemUID)
	{
		ItemComponent item = CSPlayer.Instance.GetItemByUID(_userAID, _itemUID);
		if (item != null)
		{
			long tid = item.GetItemTID();
			long itemType = CSItemBasicInfo.Instance.GetItemType_TID(tid);
			bool bIsJewel = CSItemBasicInfo.Instance.IsJewelItem(itemType);

			if (bIsJewel == true)
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_10", 0, _itemUID);
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_5", 0, _itemUID);
			}

		}
		else
		{
			UnityEngine.Debug.LogError("Request_ChatLInkInfo_Item  itemUID is null = " + _itemUID);
		}
	}

	/// <summary>
	/// Entry point for category data. The first two pairs are keys: CatagorieFirst names the kind
	/// of data and usually the owning entity, and CatagorieSecond names the sub-record. For
	/// example, five pairs arrive, the first two become the keys, and the remaining three go to
	/// UpdateDataPair.
	/// </summary>
	protected override void OnCatagorieData(List<VarDataPair> DataList, long OwnerID)
	{
		//최초에 2개는 메인 카테고리이므로, 떼어낸다.
		if (DataList.Count < 3)
		{
			// Fewer than three pairs means at most the two keys and no payload, so nothing is
			// applied.
			return;
		}

		VarDataPair CatagorieFirst = DataList[0];
		VarDataPair CatagorieSecond = DataList[1];
		// Both keys are removed from the caller's list, so the handlers see only payload pairs and
		// the caller's list is two entries shorter afterwards.
		DataList.RemoveAt(0);
		DataList.RemoveAt(0);

		//던젼 처리 추가
		if (CatagorieFirst.Var == (long)DungeonVar.VAR_PLAY_CHANNEL__DUNGEONID_PAR1)
		{
			OnDungeonDataArrived(DataList, CatagorieFirst, CatagorieSecond, OwnerID);

			return;
		}
		else if (CatagorieFirst.Var == (long)DungeonVar.VAR_YOURTEAM__DUNGEONTEAMID_PAR1)
		{
			OnDungeonTroopsObjectDataArrived(DataList, CatagorieFirst, CatagorieSecond, OwnerID);

			return;
		}
		// 길드 결속 등을 푸시할 때, 개인 AID 의 길드 TID 쪽으로 쏘면 그쪽 유저들이 다 받게 되어
		// 서버에서 개별유저 TID(User.TID) 쪽으로 보내도록 수정함.
		else if (CatagorieFirst.Var == (long)GuildVar.USER_TID)
		{
			OnGuildDataArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GM_GBUFF_CATEGORIE_VAR)
		{
			OnGMBuffDataArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GUILDBATTLECASTLE_PARENT_VAR)
		{
			OnGuildBattleArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GUILDBATTLECASTLESILVER_VAR)
		{
			OnGuildBattleSilverArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GUILDBATTLECASTLEMEMBER_VAR)
		{
			OnGuildBattleMemberArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GUILDBATTLECASTLEGUILD_VAR)
		{
			OnGuildBattleGuildArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}
		else if (CatagorieFirst.Var == VarConstInt64.GUILDBATTLECASTLESTAMP_VAR)
		{
			OnGuildBattleStampArrived(DataList, CatagorieFirst, CatagorieSecond);
			return;
		}

		// Only categories not handled by the dungeon, guild, GM buff and guild-battle branches
		// above reach this point. Data counts as the player's own when OwnerID is 0 or equals the
		// player's AID.
		bool IsMine = true;
		if (OwnerID != 0 && OwnerID != CSPlayer.Instance.GetMyAID())
			IsMine = false;

		//이 아래로 내려갈 때는, CatagorieFirst가 국가 아이디 이다.
		switch (CatagorieFirst.Var)
		{
			case (long)PlayerInfoVar.NATION_PAR1:
				{
					// A negative nation ID stops processing before any player info is touched.
					if (CatagorieFirst.Value < 0)
					{
						if (CSUtils.IsDebug())
							Debug.LogError("Nation ID error: " + CatagorieFirst.Value);

						if (CSUtils.IsDebug())
							Debug.LogError("Second Var Type : " + CatagorieFirst.Var);
						return;
					}

					//국가다.
					PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(OwnerID);

					// The nation is taken from the player info fetched for OwnerID, so another
					// owner's nation data lands in that owner's record.
					Nation nation = playerInfo.AddNewNation(CatagorieFirst.Value);

					if (nation == null)
					{
						SMTrace.printCriticalError("Cannot find Nation : " + CatagorieFirst.Value);
						return;
					}

					// From here, CatagorieSecond.Var picks the kind of nation record and
					// CatagorieSecond.Value is its ID. Each branch creates or fetches the record
					// and applies DataList; some branches also record the key pair on the record.
					if (CatagorieSecond.Var == (long)NationVar.COMMANDER_AID)
					{
						bool bIsNew;
						Commander commander = nation.AddNewCommander(CatagorieSecond.Value, out bIsNew);
						commander.UpdateDataPair(DataList);

						// For a new commander, the key pair is applied after the payload. Only the
						// player's own new commanders are passed to the dictionary manager, and
						// only outside the title scene.
						if (bIsNew == true)
						{
							bool bIsNewVar;
							commander.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							if (IsMine)
							{
								if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
								{
									//AID 만 보낸다. 장수 처리 하는 곳에서 처리하기 위해서  액션 필요없음
									TSingleton<CSDicDataManager>.Instance.SetNewCommander(CatagorieSecond.Value, bIsNew);
								}
							}
							else
							{
								if (CSUtils.IsDebug())
									UnityEngine.Debug.Log("다른 유저 장수 추가 " + CatagorieSecond.Value);
							}
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.ITEM_AID)
					{
						bool bIsNew;
						ItemComponent item = nation.AddNewItem(CatagorieSecond.Value, DataList, out bIsNew);
						item.UpdateDataPair(DataList);

						long itemTid = item.GetItemTID();

						// The item's TID feeds the spirit-condition check on the player's own
						// nation, whichever owner the item belongs to.
						CSPlayer.Instance.GetPlayerNation().UpdateSpiritCondition(itemTid);

						// Outside the title scene, alarms refresh when the mail manager asks for
						// it, and a new item of the player's own is passed to the dictionary
						// manager.
						if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
						{
							if (CSMailManager.Instance.IsUpdateAlarm == true)
							{
								TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
							}

							if (bIsNew == true)
							{
								if (IsMine == true)
								{
									TSingleton<CSDicDataManager>.Instance.SetNewItem(CatagorieSecond.Value, bIsNew);
								}
							}
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.TROOPSPOS_AID)
					{
						bool bIsNew;
						TroopsPos troopspos = nation.AddNewTroopsPos(CatagorieSecond.Value, DataList, out bIsNew);
						troopspos.UpdateDataPair(DataList);

						if (bIsNew == true)
						{
							bool bIsNewVar;
							troopspos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.STAREFFECT_OBJ_PAR1)
					{
						bool bIsNew;
						StarEffect starEffect = nation.AddStarEffect(CatagorieSecond.Value, DataList, out bIsNew);
						starEffect.UpdateDataPair(DataList);

						if (bIsNew == true)
						{
							bool bIsNewVar;
							starEffect.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.FORMTAION_AID)
					{
						bool bIsNew;
						FormationPos formationPos = nation.AddNewFormationPos(CatagorieSecond.Value, DataList, out bIsNew);
						formationPos.UpdateDataPair(DataList);

						if (bIsNew == true)
						{
							bool bIsNewVar;
							formationPos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.USERBUILDING_AID)
					{
						bool bIsNew;
						UserBuilding userBuilding = nation.AddNewUserBuilding(CatagorieSecond.Value, DataList, out bIsNew);
						userBuilding.UpdateDataPair(DataList);

						if (bIsNew == true)
						{
							// A new building records its key pair only outside the title scene.
							if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
							{
								bool bIsNewVar;
								userBuilding.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
							}
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.USERCOMMAND_AID)
					{
						bool bIsNew;
						UserCommand userCommand = nation.AddNewUserCommand(CatagorieSecond.Value, DataList, out bIsNew);

						// For commands, quests, history, player buffs, item logs and missions, the
						// key pair is applied before the payload on every arrival, not only for
						// new records. A null record skips both steps.
						if (userCommand != null)
						{
							bool bIsNewVar;
							userCommand.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							userCommand.UpdateDataPair(DataList);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.IMPERIAL_COMMANDER_TYPE)
					{
						nation.UpdateDataPair(DataList);
					}
					else if (CatagorieSecond.Var == (long)NationVar.QUESTING_AID)
					{
						bool bIsNew;
						QuestIng questIng = nation.AddNewQuestIng(CatagorieSecond.Value, DataList, out bIsNew);

						if (questIng != null)
						{
							bool bIsNewVar;
							questIng.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);
							questIng.UpdateDataPair(DataList);

							// Every quest update is passed to AddFinishedQuest, but the alarm
							// refresh runs only for the player's own nation.
							nation.AddFinishedQuest(questIng);

							// Condition 조건 처리
							if (CSPlayer.Instance.GetPlayerNation() == nation)
							{
								TSingleton<CSUIManagerUtils>.Instance.OnUpdateAlarm(); // 여기가 불려야 함... 진입하는 부분 -> 업데이트시 무조건. -> 여기.
							}
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.NICESHOP_AID)
					{
						bool bIsNew;
						CSNikeShopItem nikeShopItem = nation.AddNikeShopItem(CatagorieSecond.Value, out bIsNew);
						nikeShopItem.UpdateDataPair(DataList);
					}
                    else if (CatagorieSecond.Var == (long)NationVar.SPIRIT_AID)
                    {
						if (CSUtils.IsDebug())
							Debug.Log("무혼 수집 데이터a 왔음." + CatagorieSecond.Value);

                        bool bIsNew;
                        CSSpiritShopItem spiritShopItem= nation.AddSpiritShopItem(CatagorieSecond.Value, out bIsNew);
                        spiritShopItem.UpdateDataPair(DataList);
                    }
                    else if (CatagorieSecond.Var == (long)NationVar.LUCKYTEMPLE_AID)
                    {
                        bool bIsNew;
                        CSLuckyTempleItem item = nation.AddLuckyTempleItem(CatagorieSecond.Value, out bIsNew);

                        item.UpdateDataPair(DataList);
					}
					else if (CatagorieSecond.Var == (long)NationVar.COMMANDER_HISTORY_TYPE)
					{
						bool bIsNew;
						ChampHistory champHistory = nation.AddChampHistory(CatagorieSecond.Value, out bIsNew);
						if (champHistory != null)
						{
							bool bIsNewVar;
							champHistory.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							champHistory.UpdateDataPair(DataList);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.PLAYERBUF_AID)
					{
						bool bIsNew;
						PlayerBuf playerBuf = nation.AddNewPlayerBuf(CatagorieSecond.Value, DataList, out bIsNew);

						if (playerBuf != null)
						{
							bool bIsNewVar;
							playerBuf.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							playerBuf.UpdateDataPair(DataList);

							// The buff type is read from the PBuff CSV table, looked up by the
							// buff ID.
							long bufType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", CatagorieSecond.Value);
							// A resource-production buff updates stipends only when it first
							// arrives. An item-sell buff rebuilds g1_30 on every update while that
							// UI is loaded.
							if (bIsNew == true)
							{
								if (bufType == (long)BuffType.RES_PLUS)
								{
									// 자원생산량 버프.
                                    CSStipendInfo.Instance.UpdateStipendByBuffID(CatagorieSecond.Value);
								}
							}
							if (bufType == (long)BuffType.ITEM_SELL)
							{
								if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30") == true)
								{
									CSG1_30 g1_30Mgr = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");

									g1_30Mgr.InitUI();
								}
							}
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.BITEMLOG_AID)
					{
						bool bIsNew;
						BItemLog bitemLog = nation.AddNewBItemLog(CatagorieSecond.Value, DataList, out bIsNew);

						if (bitemLog != null)
						{
							bool bIsNewVar;
							bitemLog.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							bitemLog.UpdateDataPair(DataList);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.SMISSION_AID)
					{
						bool bIsNew;
						SMission sMission = nation.AddNewSMission(CatagorieSecond.Value, DataList, out bIsNew);

						if (sMission != null)
						{
							bool bIsNewVar;
							sMission.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNewVar);

							sMission.UpdateDataPair(DataList);
						}
					}
					else if (CatagorieSecond.Var == (long)NationVar.BUFF_AID)
					{
						bool bIsNew = false;
						CSPrivateBuff buff = nation.GetNewPrivateBuff(CatagorieSecond.Value, out bIsNew);

						if (buff != null)
						{
							buff.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bIsNew);
							buff.UpdateDataPair(DataList);
							// The private-buff icon refreshes after the data is applied, and only
							// when the buff record exists.
							TSingleton<CSUIManagerUtils>.Instance.UpdatePriBuffIcon();
						}

						if (CSUtils.IsDebug())
							Debug.Log("Private Buff ID: " + CatagorieSecond.Value);
					}
                    else if (CatagorieSecond.Var == (long)NationVar.CHANCE_AID)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("미션 데이터 왔음." + CatagorieSecond.Value);

                        bool bIsNew;
                        CSChance chance = nation.AddChance(CatagorieSecond.Value, out bIsNew);

                        chance.UpdateDataPair(DataList);

						// Alarms refresh once for each active UI among g2_3, g1_16 and g46_4, so
						// with two of them active OnUpdateAlarms runs twice.
						if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_3"))
						{
							TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
						}

						if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_16"))
						{
							TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
						}

						if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_4"))
						{
							TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
						}
					}
                    else if (CatagorieSecond.Var == (long)NationVar.TACTSLOT_AID)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("계책 슬롯 데이터 왔음." + CatagorieSecond.Value);

                        bool bIsNew;
                        CSTactSlot slot = nation.AddTactSlot(CatagorieSecond.Value, out bIsNew);

                        slot.UpdateDataPair(DataList);
                    }
                    else if (CatagorieSecond.Var == (long)NationVar.pvp_reputation_AID)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("평판 데이터 왔음." + CatagorieSecond.Value);

                        bool bIsNew;
                        CSReputation reputation = nation.AddReputation(CatagorieSecond.Value, out bIsNew);

                        reputation.UpdateDataPair (DataList);
                    }
				}
				break;

			case (long)PlayerInfoVar.USERINFO_PAR4:
				{
					//player자신의 정보다.
					PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(OwnerID);

					// CSPlayer applies the record fields to the player info chosen by OwnerID.
					CSPlayer.Instance.UpdateNormalData(playerInfo, DataList, OwnerID);

					// The player's own money changed: the controls showing it refresh.
					if (playerInfo == CSPlayer.Instance.myPlayerInfoManager)
					{
						// Each payload Var is cast to ENUMLIST and sent to the money observer,
						// whether or not that Var is a money field.
						foreach (VarDataPair pair in DataList)
							TSingleton<CSMoneyUpdateObserver>.Instance.OnUpdate((ENUMLIST)pair.Var);
					}

					// google에 playerlevel 정보 저장.
					long playerLv = CSUsersInfo.Instance.GetPlayerLevel(0);
					// The achievement event fires with the current level on every USERINFO update,
					// not only when the level changes.
					TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.playerLevel, playerLv);

				}
				break;

			case (long)PlayerInfoVar.Commander_AID:
				{
					PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(OwnerID);

					// The first key names the commander, the second the item on it.
					Commander commander = playerInfo.GetCommander(CatagorieFirst.Value);

					// Only item data under a known commander is handled; other second keys and
					// unknown commanders are ignored.
					if (commander != null && CatagorieSecond.Var == (long)CommanderVar.ITEM_COMPONENT_AID)
					{
						bool bIsNew;
						ItemComponent item = commander.AddNewItem(CatagorieSecond.Value, out bIsNew);
						if (item != null)
						{
							item.UpdateDataPair(DataList);
						}
					}
				}
				break;

			// The global-info and buffer-shrine categories both feed the same GlobalInfo record.
			case VarConstInt64.GLOBALINFO_CATEGORIE:
				{
					GlobalInfo.Instance.UpdateDataPair(DataList);
				}
				break;
			case VarConstInt64.BUFFERSHRINE_CATEGORIE:
				{
					GlobalInfo.Instance.UpdateDataPair(DataList);
				}
				break;
			case VarConstInt64.BATTLEINFO_CATEGORIE:
				{
					// AddNewBattleObject runs for CatagorieFirst.Value before the second key is
					// checked. Buff data then goes to a buff on that object, and battle-info data
					// goes to the object itself along with its ID.
					CSBattleObject battleObject = CSBattleObjectMgr.Instance.m_Battledata.AddNewBattleObject(CatagorieFirst.Value);
					if (CatagorieSecond.Var == VarConstInt64.BATTLEBUFF_VAR)
					{
						CSBuff buff = battleObject.Add_Buff(CatagorieSecond.Value);
						buff.UpdateDataPair(DataList);
					}
					else if (CatagorieSecond.Var == VarConstInt64.BATTLEINFO_VAR)
					{
						battleObject.UpdateDataPair(CatagorieFirst.Value, DataList);
					}

				}
				break;
			case VarConstInt64.BATTLEUI_CATEGORIE:
				{
					CSBattleObjectMgr.Instance.UpdateDataPair(DataList);
				}
				break;
			case VarConstInt64.TACTSYSTEM_TACTSLOT_CATEGORIE:
				{
					if (CatagorieSecond.Var == VarConstInt64.TACTSLOT_ID)
					{
						// The first key value is the slot AID and the second is the index within
						// it; together they locate the tact object that receives the payload.
						long slotID = CatagorieFirst.Value;
						long arrayslotID = CatagorieSecond.Value;

						CSTactObject tactObject = CSBattleObjectMgr.Instance.AddTactObject(slotID, arrayslotID);
						tactObject.UpdateDataPair(DataList);

						if (CSUtils.IsDebug())
							Debug.Log("TactObject Data Arrived. AID:" + slotID + " index:" + arrayslotID);
					}
				}
				break;

			case (long)DungeonVar.VAR_PLAY_CHANNEL__CATEGORIE_VAR:
				{
					// The dungeon channel's user list is updated from the payload for the channel
					// named in CatagorieFirst.Value.
					CSDungeonChannelMgr.Instance.UpdateDunUserList(DataList, CatagorieFirst.Value);
				}
				break;

			case TradeCommanderVar.TRADE_AID:
				{
					// Trades are keyed by trade ID and trade type. The second Var then picks the
					// target: the trade record, its attached item or its attached commander. Item
					// and commander data are applied only when the trade's type matches, so each
					// cast meets the right subtype; mismatched data is ignored.
					long tID = CatagorieFirst.Value;
					long tType = CatagorieSecond.Value;

					bool bIsNewTrade;
					Trade tradeInfo = TradeManager.Instance.GetNewTrade(tID, tType, out bIsNewTrade);

					if (tradeInfo != null)
					{
						if (CatagorieSecond.Var == (long)TradeVar.TRADEAID_PAR1)
						{
							tradeInfo.UpdateDataPair(DataList);
						}
						else if (CatagorieSecond.Var == (long)ItemComponentVar.ITEM_TID)
						{
							if (tradeInfo.GetMyType() == TRADE_TYPE.TRADE_TYPE_ITEM)
							{
								TradeItem itemTrade = (TradeItem)tradeInfo;
								itemTrade.m_attatchedItem.UpdateDataPair(DataList);
							}
						}
						else if (CatagorieSecond.Var == (long)NationVar.COMMANDER_AID)
						{
							if (tradeInfo.GetMyType() == TRADE_TYPE.TRADE_TYPE_COMMANDER)
							{
								TradeCommander commanderTrade = (TradeCommander)tradeInfo;
								commanderTrade.m_attatchedCommander.UpdateDataPair(DataList);

								bool tempbool;

								// The attached commander records its key pair after its payload,
								// on every update.
								commanderTrade.m_attatchedCommander.Update(CatagorieSecond.Var, CatagorieSecond.Value, out tempbool);
							}
						}
					}
				}
				break;

			default:
				{
					if (CSUtils.IsDebug())
						Debug.Log(" Outof Catagorie " + CatagorieFirst.Var);
				}
				break;
		}
	}

	/// <summary>
	/// Sends, in this order, the public ID, auth code, server ID, platform, executable version and
	/// the device info string. The auth code is also stored on CSPlayer so the chat-channel login
	/// can reuse it.
	/// </summary>
	public void RequestLoginToGameServer(long serverID)
	{
		long pubID = GlobalVar.Instance.GetMyVar<long>(VarConstInt64.USER_PUB_ID_VAR);
		long passWord = GlobalVar.Instance.GetMyVar<long>(VarConstInt64.USER_OPT_N_AUTH_CODE_VAR);
		CSPlayer.Instance.AuthCode = passWord;

		if (CSUtils.IsDebug())
			Debug.Log("111 PCOMMANDID_CG_REQUEST_LOGIN pubID: " + pubID);

		string familyName = CSUtils.Instance.GetSmartPhoneInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(pubID);
		cbuf.WriteVariant64(passWord);
		cbuf.WriteVariant64(serverID);
		cbuf.WriteVariant64((long)Application.platform);                  // iOS/ Android 구분
		cbuf.WriteVariant64((long)GlobalConfig.Instance.ExeVer);		// 패치 팝업 처리.
		cbuf.WriteUnicodeString(familyName);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN, cbuf.Length(), buf);
	}

	//인게임 114 유저 정보 보기.
	public void RequestUserInfo(long userAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(userAID);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_BASICINFO_PAR1, cbuf.Length(), buf);
	}

	public void RequestContinueGame()
	{
	}

	// Asks the server to start the battle again from the lobby state.
	public void RequestBattleCurLobbyStart()
	{
		// The body is empty; only the command ID is sent.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_BATTLE_CURLOBBY_START, cbuf.Length(), buf);
	}

	//toid:아이템/ toid2:장수
	//아이템을 장수에 끼워주기..  서버 프로젝트 이름이 낙성제
	public void RequestEquipItem(long itemID, long commanderID, long ItemIndex)
	{
		// Equipping goes out as three separate variable updates owned by the player: commander,
		// then item, then slot.
		long myAID = CSPlayer.Instance.GetMyAID();
		SendVarOne((long)NationVar.EQUIP_CMDAID, commanderID, VarOwnerType.VAROWNER_USER, myAID);
		SendVarOne((long)NationVar.EQUIP_ITEMAID, itemID, VarOwnerType.VAROWNER_USER, myAID);
		SendVarOne((long)NationVar.EQUIP_SLOT, ItemIndex, VarOwnerType.VAROWNER_USER, myAID);
	}

	//toid:아이템/ toid2:장수
	//아이템을 장수에서 빼내기..  서버 프로젝트 이름이 낙성제
	public void RequestUnEquipItem(long itemID, long commanderID, long wantedIndex)
	{
		if (CSUtils.IsDebug())
			Debug.Log("벗는 정보 요청 " + itemID + " " + wantedIndex);

		// Uses the same three variables in the same order as RequestEquipItem; only the values
		// passed in differ.
		long myAID = CSPlayer.Instance.GetMyAID();
		SendVarOne((long)NationVar.EQUIP_CMDAID, commanderID, VarOwnerType.VAROWNER_USER, myAID);
		SendVarOne((long)NationVar.EQUIP_ITEMAID, itemID, VarOwnerType.VAROWNER_USER, myAID);
		SendVarOne((long)NationVar.EQUIP_SLOT, wantedIndex, VarOwnerType.VAROWNER_USER, myAID);
	}

	//채팅창에 소리지른다."
	public void RequestCallLS(string message)
	{
		// Delegates with an empty extra list, which the overload pads with error values.
		List<long> list = new List<long>();
		RequestCallLS(message, list);
	}

	//소리지르고 부가 정보까지.
	public void RequestCallLS(string message, List<long> list)
	{
		// Four error values are appended after whatever the caller passed, then the first four
		// entries are written. With [7], the list becomes [7, E, E, E, E] and 7, E, E, E are sent;
		// with an empty list, all four are E. A list passed in by the caller keeps the four added
		// entries.
		long errorValue = GlobalVar.ErrorValue;

		if (list == null)
			list = new List<long>();

		list.Add(errorValue);
		list.Add(errorValue);
		list.Add(errorValue);
		list.Add(errorValue);

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(list[0]);
		cbuf.WriteVariant64(list[1]);
		cbuf.WriteVariant64(list[2]);
		cbuf.WriteVariant64(list[3]);
		// The message is written as ASCII, unlike the chat, whisper and mail sends, which use
		// Unicode.
		cbuf.WriteASCIIString(message);
		
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CB_REQ_LS_CALL, cbuf.Length(), buf);
	}

	//토스트스킬:  공격자, 방어자, 그리고 스킬TID-> 방어자는 공격자가 마지막으로 누른 사람으로 보냄
	public void RequestUseSkill(long AttackerID, long EnemyID, long SkillID)
	{
		// The body holds the skill ID and then the enemy ID, in that order.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);

		cbuf.WriteVariant64(SkillID);
		cbuf.WriteVariant64(EnemyID);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_USE_SKILL_PAR2, cbuf.Length(), buf);
	}

	//토스트슬롯 : 장수, 진 -->장수 id 가 toid이다. 진은 toid2
	public void RequestUseCamp(long cmdID, long formID)
	{
		// Sends the commander and then the formation as two variable updates owned by the player.
		long myAID = CSPlayer.Instance.GetMyAID();
		SendVarOne((long)NationVar.EQUIP_CMDAID, cmdID, VarOwnerType.VAROWNER_USER, myAID);
		SendVarOne((long)NationVar.EQUIP_FORMAID, formID, VarOwnerType.VAROWNER_USER, myAID);
	}


	//채팅 창 누른다.
	public void SendToggleEntrust(bool flag)
	{
		long myAID = -1L;
		myAID = CSPlayer.Instance.GetMyAID();

		long flagLong;
		// The flag travels as a varint: 1 for true, 0 for false.
		if (flag == true)
			flagLong = 1;
		else
			flagLong = 0;

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(flagLong);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_TOGGLE_ENTRUST_BIN_VAR1, cbuf.Length(), buf);
	}


	//군주 만들기 하면 랜덤에서 뭐가 나오고 안하면 그냥 메인태스크 정보. useRandom 이 true이면 랜덤. fasle이면 고정.
	public void RequestMakeCharacter(string name, bool useRandom)
	{
		long useRandomLong = 0;

		if (useRandom)
			useRandomLong = 1;
		else
			useRandomLong = 0;

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(useRandomLong);
		cbuf.WriteUnicodeString(name);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_OPEN_COMMANDER_BIN_VAR1, cbuf.Length(), buf);

		// IsCreatedCharacter is set right after the send, before any server reply.
		CSPlayer.Instance.IsCreatedCharacter = true;
	}

	//라타쉬에서 쓴다. Option(2:자신의 이름 변경;1:소속 국가의 이름 변경;0:자신의 이름 변경). Option은 쓰지 않는다.
	public void RequestChangeName(string name, long Option)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		// The option varint is written before the name.
		cbuf.WriteVariant64(Option);
		cbuf.WriteUnicodeString(name);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_NAME_BIN_VAR2, cbuf.Length(), buf);
	}

	//리피 에서 공지 바꿀 떈 요거를 결과로 받는다.(PCCOMMAND_GC_NOTIFY_CHANGE_NOTICE_BIN_VAR2)
	//리피에 공지가 있을 떄 보여준다.(PCCOMMAND_GC_NOTICE_BIN_VAR1)
	public void RequestChangeNotice(string notice)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteUnicodeString(notice);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CB_REQ_CHANGE_NOTICE_BIN_VAR1, cbuf.Length(), buf);
	}

	//게임 시작시에 변경된 메일들만 처리 하기 위해서 로드 시점, 변경시에 리셋 시켜 줌.
	public void RequestLoadMail()
	{
		CSMailManager.Instance.ResetMailBasicInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(0);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_MAIL_BIN_VAR1, cbuf.Length(), buf);
	}

	public void RequestLoadMailOnLogin()
	{
		// Unlike RequestLoadMail, this does not reset mail info before asking; both send a single
		// 0 varint.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(0);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_MAIL_LOGIN_BIN_VAR1, cbuf.Length(), buf);
	}


	//메일 title 정보만 있으므로 첨부 파일 처리 등을 위해 첨부 파일을 옮겨준다. 버튼 눌렀을 때 옮겨줌.
	public void SendRequestMoveAttatchedData(long MailEID, long type)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		// The mail EID is written first, then the type.
		cbuf.WriteVariant64(MailEID);
		cbuf.WriteVariant64(type);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_MAIL_MOVE_BIN_VAR2, cbuf.Length(), buf);
	}

	//메일 읽으려 할때
	public void RequestReadMail(long mailID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(mailID);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_MAIL_RECV_BIN_VAR1, cbuf.Length(), buf);
	}

	public void SendMail(string a_receiver, MailType a_type, string a_contents)
	{
		if (CSUtils.IsDebug())
			Debug.Log("메일 보내기");

		UnityEngine.Debug.Log(a_receiver + " " + a_contents);

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		// Body order is receiver name, mail type as a varint, then contents.
		cbuf.WriteUnicodeString(a_receiver);
		cbuf.WriteVariant64((long)a_type);
		cbuf.WriteUnicodeString(a_contents);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_MAIL_SND_BIN_VAR3, cbuf.Length(), buf);
	}

	//메일 지우려 할때. 서버 툴 상에서는 TID라고 나오지만 EID이다.
	public void RequestDeleteMail(long EID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(EID);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CB_REQ_MAIL_DEL_BIN_VAR1, cbuf.Length(), buf);
	}

	//던전 채팅방 생성
	public void RequestMakeChannel_Dun(string name, long DungeonID, long password)
	{
		// Cached info about other players' main nations is cleared before creating or entering a
		// dungeon channel; leaving a channel does not clear it.
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		
		// Dungeon ID, password, then channel name.
		cbuf.WriteVariant64(DungeonID);
		cbuf.WriteVariant64(password);
		cbuf.WriteUnicodeString(name);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CREATE_DUNGEONCHANNEL_BIN_VAR2, cbuf.Length(), buf);
	}

	//	던전 채널 입장
	public void RequestJoinChannel(long channelID, long password) 
	{
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);

		cbuf.WriteVariant64(channelID);
		cbuf.WriteVariant64(password);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_ENTER_DUNGEONCHANNEL_BIN_VAR2, cbuf.Length(), buf);
	}

	//	던전 채널 탈출
	public void RequestLeaveChannel(long channelID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		
		cbuf.WriteVariant64(channelID);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_DUNGEONCHANNEL_BIN_VAR1, cbuf.Length(), buf);
	}

	//랜덤, 고정 옵션이라고 보는데 언제 사용할 지 몰라서 두개 다 트루.. 장수 개편, 장수 이름 변경
	public void RequestEntChangeOption(long cmdID, long varID, long Option)
	{
		byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
		COutputBuffer cbuf = new COutputBuffer(buf);
		// Commander ID, variable ID and option are written as three varints.
		cbuf.WriteVariant64(cmdID);
		cbuf.WriteVariant64(varID);
		cbuf.WriteVariant64(Option);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_ENT_CHANGE_OPTION_PAR3, cbuf.Length(), buf);
	}

	public void SendWhisper(string message, string userName)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];

		COutputBuffer cbuf = new COutputBuffer(buf);

		// The target name is written first, then the message, both as Unicode.
		cbuf.WriteUnicodeString(userName);
		cbuf.WriteUnicodeString(message);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_SEND_CHATWHISPER_BIN_VAR1, cbuf.Length(), buf);
	}

	public void RequestCompeteList()
	{

		// The body is empty.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CB_REQ_PVP_RIVALLIST, cbuf.Length(), buf);
	}

	//index 0-2
	public void AttackCompeteTarget(long TargetID, long SlotNum)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];

		COutputBuffer cbuf = new COutputBuffer(buf);

		// Target ID first, then slot number.
		cbuf.WriteVariant64(TargetID);
		cbuf.WriteVariant64(SlotNum);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CB_REQ_PVP_START, cbuf.Length(), buf);
	}

	public void RequestCompleteReturn()
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_PVP_RESULT, cbuf.Length(), buf);
	}

	//채팅 밴 해제
	public void RequestDeleteChatBan(long banAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);

		cbuf.WriteVariant64(banAID);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHAT_BANLIST_DEL_BIN_VAR1, cbuf.Length(), buf);
	}

	//GM 계정 전용 관리 기능 명령
	public void RequestGMUserAction(string TargetName, long Option)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteUnicodeString(TargetName);
		cbuf.WriteVariant64(Option);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_GM_USER_ACTION_BIN_VAR2, cbuf.Length(), buf);
	}

    public void RequestRecommand(string name)
    {
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer cbuf = new COutputBuffer(buf);
        cbuf.WriteUnicodeString(name);
        Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_RECOMMEND_BIN_VAR2, cbuf.Length(), buf);
    }

    public void RequestRecommanderList()
    {
        byte[] buf = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer cbuf = new COutputBuffer(buf);
        Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_RECOMMENDER_BIN_VAR1, cbuf.Length(), buf);
    }

	public void RequestNikeShopList()
	{
		if(CSUtils.IsDebug())
			Debug.Log("보상샵 요청");

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_NICESHOP_ITEMLIST_COUNT_TID_BIN_VAR3, cbuf.Length(), buf);
	}

	public void RequestNikeShopUnlock(long slotNumber)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Request Nikeshop unlock");
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(slotNumber);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_NICESHOP_LOCK_OFF_BIN_VAR2, cbuf.Length(), buf);
	}
    public void Reqeust_LuckyTempleList()
    {
        // The received flag is cleared here and stays false until OnReceive_LucyTemple_OpenUI sets
        // it again.
        TSingleton<CSUIManagerUtils>.Instance.IsNetworkReceived = false;

        Debug.LogWarning("<color=aqua> PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0. </color>");
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer cbuf = new COutputBuffer(buf);
        Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0, cbuf.Length(), buf);
    }

    public void Reqeust_LucyTemple_Launch()
    {
        Debug.LogWarning("<color=aqua> PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0. </color>");
        // The body is empty; only the launch command ID is sent.
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer cbuf = new COutputBuffer(buf);
        Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_LAUNCH_BIN_VAR0, cbuf.Length(), buf);
    }

    public void Reqeust_LucyTemple_Complete(long slotNumber)
    {
        Debug.LogWarning("<color=aqua> PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE_BIN_VAR1. " + slotNumber + " </color>");

        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer cbuf = new COutputBuffer(buf);
        cbuf.WriteVariant64(slotNumber); // COutputBuffer 에서 Var64 형태로 전달됨.
        Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE_BIN_VAR1, cbuf.Length(), buf);
    }

	public void OnReceive_LucyTemple_Init()
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_LUCKYTEMPLE_INIT_BIN_VAR0. </color>");

		// Resets the lucky temple data on the player's own nation.
		CSPlayer.Instance.GetPlayerNation().InitLuckyTemple();
	}

	public void OnReceive_LucyTemple_OpenUI()
	{
		// G16 UI open
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_OPEN_LUCKYTEMPLE_BIN_VAR0. </color>");

        // g16_1 is opened and initialised only when it is not already loaded; the received flag is
        // set either way.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g16_1") == false)
        {
            CSG16_1 g16_1Manager = (CSG16_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g16_1");

            if (g16_1Manager != null)
            {
                g16_1Manager.InitUI();
            }
        }

        TSingleton<CSUIManagerUtils>.Instance.IsNetworkReceived = true;
	}

	public void OnReceive_LucyTemple_Launch(long slotNumber)
	{
		// G16 roulette roll
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_GET_LUCKYTEMPLE_BIN_VAR1. " + slotNumber + " </color>");

		// The roll is passed to the g16_1 UI only when that UI is loaded, with the slot number
		// narrowed to int.
		UIManager2 g16_1Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");

		if (g16_1Manager != null)
		{
			CSG16_1 g16_1 = g16_1Manager.gameObject.GetComponent<CSG16_1>();
			g16_1.Launch((int)slotNumber);
		}
	}

	public void OnReceive_LucyTemple_Sucess()
	{
		// G16 roulette roll complete
		if (CSUtils.IsDebug())
			Debug.LogWarning("<color=aqua> PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0.  </color>");

		// The button is re-enabled here and in the failure handler; success also plays a UI sound
		// and reports a retention event.
		UIManager2 g16_1Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");
		if (g16_1Manager != null)
		{
			CSG16_1 g16_1 = g16_1Manager.gameObject.GetComponent<CSG16_1>();
			g16_1.Set_IsEnable_Btn(true);
		}
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10005");
		TSingleton<SGIgawManager>.Instance.Retention("act_roulette");
	}

	public void OnReceive_LucyTemple_Fail(long slotNumber)
	{
		// G16 roulette roll 실패 에러
		if (CSUtils.IsDebug())
			Debug.LogWarning("<color=aqua> PCCOMMAND_GC_GET_FAIL_LUCKYTEMPLE_BIN_VAR1. " + slotNumber + " </color>");

		UIManager2 g16_1Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");
		
		if (g16_1Manager != null)
		{
			CSG16_1 g16_1 = g16_1Manager.gameObject.GetComponent<CSG16_1>();
			g16_1.Set_IsEnable_Btn(true);
		}
	}

	public void Request_Trade_Register(long itemUID, long price, long term)
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_CG_TRADE_ADD. " + itemUID + " </color>");
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(0); // 물건 타입
		cbuf.WriteVariant64(itemUID); // 템 UID
		cbuf.WriteVariant64(price); // 가격
		cbuf.WriteVariant64(term); // 기간 ( Hour )
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_TRADE_ADD, cbuf.Length(), buf);
	}

	/// <summary>
	/// Sends a move only when the target changes, storing the new target before sending, and only x
	/// and y go out. With a stored target of (1,2,0), a pos of (1,2,0) gives distance 0 and nothing
	/// is sent. A pos of (1,2,5) gives distance 5, so it stores (1,2,5) and sends x=1, y=2.
	/// </summary>
	public void RequestMove(UnityEngine.Vector3 pos)
	{
		UnityEngine.Vector3 targetPos = CSCharacterObjectInfoManager.Instance.TargetPos;

		// The comparison is exact, so any nonzero difference, however small, counts as a new move.
		if (UnityEngine.Vector3.Distance(targetPos, pos) == 0.0f)
		{
			UnityEngine.Debug.Log("Move");
			return;
		}

		else
		{
			UnityEngine.Debug.Log("New Move");
			CSCharacterObjectInfoManager.Instance.TargetPos = pos;

			byte[] buf = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer cbuf = new COutputBuffer(buf);
			cbuf.WriteFloat(pos.x);
			cbuf.WriteFloat(pos.y);
			Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHAR_MOVE_BIN_VAR2, cbuf.Length(), buf);
		}
	}

	public void Request_Attack(long to_ID, UnityEngine.Vector3 a_myPos, UnityEngine.Vector3 a_targetPos)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];

		COutputBuffer cbuf = new COutputBuffer(buf);

		// Body: target ID as a varint, then own x and y, then target x and y, as floats.
		cbuf.WriteVariant64(to_ID);

		cbuf.WriteFloat(a_myPos.x);
		cbuf.WriteFloat(a_myPos.y);
		cbuf.WriteFloat(a_targetPos.x);
		cbuf.WriteFloat(a_targetPos.y);

		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CHAR_ATTACK_BIN_VAR2, cbuf.Length(), buf);

		if (CSUtils.IsDebug())
			UnityEngine.Debug.Log("Request Attack");
	}

	public void RequestScoutUserInfo(long userAID)
	{
		// Input is blocked and the cached commander and item data for that user is cleared before
		// the request, so the reply fills an emptied record.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		CSPlayer.Instance.DeleteOtherPlayerCMDAndItemInfo(userAID);

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(userAID);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1, cbuf.Length(), buf);

		if (CSUtils.IsDebug())
			Debug.Log("PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1 " + userAID);

		TSingleton<CSUIManagerUtils>.Instance.ResetUserRequestDelayed();
	}

	//로딩 후 게임 서버로 자신의 상태가 준비 되었다는 것을 송신 한다.
	public void SendClientLoadingComplete()
	{
		// Local login handling runs before the loading-complete packet is sent.
		CSPlayer.Instance.OnLoginGameServer();

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cbuf = new COutputBuffer(buf);
		Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_CLIENT_LOADING_COMPLETE_BIN_VAR0, cbuf.Length(), buf);
	}

	public void RequestBuyCash(string product_name)
	{
	}

	//쿠폰 번호 적용하기
	public void RequestUseCoupon(string couponNumber)
	{
		// The coupon text is written as ASCII into a 256-byte buffer.
		byte[] buf = new byte[VarParser.PACKETSIZE_256];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteASCIIString(couponNumber);
		SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_COUPON_REGISTER, cbuf.Length(), buf);
	}
}
