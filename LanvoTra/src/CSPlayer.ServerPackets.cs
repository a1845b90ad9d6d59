/*
 * Routes server packets to the client's managers and handles game-server selection and connection.
 * OnBinaryPacketArrivedOnPlayer and OnCommandWithVariableLengthString switch on the header's
 * commandID, read small values from the header's par fields, and pass the payload bytes and length
 * to rank, raid, guild, chat, channel, billing and battle handlers, refreshing open UI grids
 * afterwards. The server-list payload is parsed here into server records, with HasBytes checking
 * every read against the smaller of the declared length and the real buffer size.
 * ConnectGameServer looks servers up in that stored list, so the list must arrive before any
 * connect. It records the current and origin server ids, which GetTargetServerID and
 * ReqChangeGameServer use to move between the origin server and the shared server.
 */
using System;
using System.Net;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;

public partial class CSPlayer
{
	public enum RequestOtherPlayerInfoType { RequestOtherPlayerInfoType_NONE = 0, RequestOtherPlayerInfoType_CITY, RequestOtherPlayerInfoType_MAIL }

	public enum AttackAbleState { DeclarationWarPossible, StartAttackPossible, None //스타트 공격 불가능
	}

	public enum ListDataUpdateType { ADD, DELETE, CONTENTS }

	public struct ChannelInfo
	{
		public long channelID;
		public long IsOnMe;
		public string channelName;
	}

    /// <summary>
    /// Turns input back on, then removes each of the four g9 windows, but only the ones that are
    /// currently registered with the prefab manager.
    /// </summary>
    void ResetNikeshopLoadingAndWindows (){
		TSingleton<CSUIManagerUtils>.Instance.PreventInput (false);
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_2"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g9_2" );
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_3"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g9_3" );
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g9_4" );
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g9_5" );
		}
    }
	
	/// <summary>
	/// Dispatcher for binary packets: strContents holds the payload, of which strLength bytes are
	/// meant to be used, and extra values travel in the header's par fields. Unknown ids are only
	/// logged, and only in debug builds.
	/// </summary>
	public void OnBinaryPacketArrivedOnPlayer( LanvoTra.BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		
		switch( HeaderPartPacket.Param.commandID ){
			
			// 시간용
			case (long)PacketCommandID.PCCOMMAND_GC_SERVERTIME:
			{
				TSingleton<CSTimeManager>.Instance.SetServerTime(strLength,strContents);
                // Each server-time reply lowers the pending ping counter, and it is clamped at
                // zero so an extra reply cannot push it negative.
                TSingleton<CSGameUpdator>.Instance.m_reqPingRef--;
                if (TSingleton<CSGameUpdator>.Instance.m_reqPingRef < 0)
                { TSingleton<CSGameUpdator>.Instance.m_reqPingRef = 0; }
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g27_1"))
				{
					CSG27_1 uim = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager( "g27_1" );
					if (uim != null){
												}
				}
				break;
			}

			case (long)PacketCommandID.PCCOMMAND_GC_SERVERSTDTIME:
			{
				TSingleton<CSTimeManager>.Instance.SetStandardTime(strLength,strContents);
				break;
			}
			
			
			// 랭킹 분류
			case ( long )PacketCommandID.PCCOMMAND_GC_POPULARORDER_BIN:
			{
				// The rank packets below are each passed unchanged to the matching CSRankManager
				// parser.
				CSRankManager.Instance.OnArrivedFameRank( strLength, strContents );
				break;
			}
			
			case ( long )PacketCommandID.PCCOMMAND_GC_ATTACKORDER_BIN:
			{
				CSRankManager.Instance.OnArrivedJusticeRank( strLength, strContents );
				break;
			}
			
			case ( long )PacketCommandID.PCCOMMAND_GC_PDUNORDER_BIN:
			{
				CSRankManager.Instance.OnArrivedPDunRank( strLength, strContents );
				break;
			}
				
			case ( long )PacketCommandID.PCCOMMAND_GC_WEEK_PDUNORDER_BIN:
			{
				CSRankManager.Instance.OnArrivedPDunWeekRank( strLength, strContents );
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_WEEK_POPULARORDER_BIN:
			{
				CSRankManager.Instance.OnArrivedWeekFameRank( strLength, strContents );
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_WEEK_ATTACKORDER_BIN:
			{
				CSRankManager.Instance.OnArrivedWeekJusticeRank( strLength, strContents );
				break;
			}
			
			//  캐쉬템구입 OK
			case ( long )PacketCommandID.PCCOMMAND_GC_ACK_CASHITEM_BIN:
			{

				if( CSUtils.IsDebug() )Debug.Log ("PCCOMMAND_GC_ACK_CASHITEM_BIN arrived "+ strLength);
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_SERVERLIST_BIN:
			{
				if(CSUtils.IsDebug())Debug.Log ("PCCOMMAND_GC_SERVERLIST_BIN arrived "+ strLength);
				// par1 == 1 tells the list parser that each entry carries a length-prefixed ASCII
				// URL instead of an 8-byte numeric IP.
				bool string_param = false;
				if( HeaderPartPacket.Param.par1 == 1 )
				{
					string_param = true;
				}
				OnGameServerListArrived( strLength, strContents, string_param );
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_GWAR_ACK_GETSTATE:
			{
				long par1 = HeaderPartPacket.Param.par1;
				long par2 = HeaderPartPacket.Param.par2;

				// par1 is reinterpreted as the guild-war state enum, and par2 is passed along with
				// the payload.
				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGWarState( (LanvoTra.GWAR_STATE)par1, par2, strLength, strContents );
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_OTHERPLAYERINFO_BIN:
			{
				break;
			}

            case (long)PacketCommandID.PCCOMMAND_GC_GET_PVITEM:
            {
				// The item id and count come from par3 and par4, not from the payload.
				long item_tid = HeaderPartPacket.Param.par3;
				long item_count = HeaderPartPacket.Param.par4;
                Instance.OnRecvChaBillTicketInfo(item_tid, item_count, strLength, strContents);

                break;
            }
					
			case ( long )PacketCommandID.PCCOMMAND_GC_CHATBANLIST_BIN:
			{
				// The reset runs before the parse, so entries from an earlier packet are cleared
				// before this payload is read.
				Instance.ResetChatBanList();
				Instance.OnReceivedChatBanList (strLength, strContents);
				break;
			}

			case ( long )PacketCommandID.PCCOMMAND_GC_POPULARORDER_PERSONAL_BIN:
			{
				CSRankManager.Instance.OnArrivedGDungeonRankList( strLength, strContents );
				break;
			}
						
			default:
			{
				// 디버그 창으로만 보내기 
				if(CSUtils.IsDebug())Debug.Log("OnBinaryPacketArrivedOnPlayer is Default : Length: " +strLength + " commanderID: " + HeaderPartPacket.Param.commandID);
				break;
			}
		}
		
    }
    
    /// <summary>
    /// Reads the payload as back-to-back 8-byte values, stopping when fewer than 8 bytes remain.
    /// For example, 20 usable bytes give two values and the last 4 bytes are ignored.
    /// </summary>
    void OnNewYearCMDListArrived(long Count, int length, params byte[] inputBuf)
    {
        List<long> listUser = new List<long>();
        int index = 0;
        int end = Math.Min(length, inputBuf.Length);
        while (HasBytes(end, index, 8))
        {
            long value = System.BitConverter.ToInt64(inputBuf, index); index += 8;
            listUser.Add(value);
        }
    }

	/// <summary>
	/// True when count bytes starting at index fit before end. It is written as index &lt;= end -
	/// count rather than index + count &lt;= end so that a large count read from the payload cannot
	/// overflow the sum. A negative count or index returns false, which stops the parse. Example:
	/// end 10 and index 2 allow count 8 (2 &lt;= 2) but not count 9.
	/// </summary>
	private static bool HasBytes(int end, int index, int count)
	{
		return count >= 0 && index >= 0 && index <= end - count;
	}

	// 게임 서버 리스트 
	void OnGameServerListArrived( int length,byte[] inputBuf, bool serverUrl)
	{
		// The stored list is cleared first, so after parsing it holds only the servers in this
		// packet.
		CSGlobalGameServerInfo.Instance.ResetGameServerList();
		bool isQuickLoginServerID = false;
		int	index = 0;
		int end = Math.Min(length, inputBuf.Length);

		if(CSUtils.IsDebug())Debug.Log (" ServerList Arrived   length: " + length);
		// Each pass parses one server record and moves index to its end. A short or malformed
		// record ends the loop, and the records added before it are kept.
		for( int i = 0; i < end; i = index )
		{			
			
            
			CSGlobalGameServerInfo.GameServerData gameServerData = new CSGlobalGameServerInfo.GameServerData();
			
			// These 8 bytes cover both the int32 server id and the int32 name length.
			if( !HasBytes(end, index, 8) ) break;

			gameServerData.ServerID = BitConverter.ToInt32(inputBuf, index);
			index +=4; //정수형이라 4바이트

			int nameLength =  BitConverter.ToInt32(inputBuf, index);
			index +=4;
			
			if( !HasBytes(end, index, nameLength) ) break;

			// nameLength is a byte count for UTF-16 text, so 10 bytes decode to 5 characters.
			gameServerData.ServerName = System.Text.Encoding.Unicode.GetString(inputBuf, index, nameLength);
			index += nameLength;


			if( !serverUrl )
			{
				gameServerData.useURL = false;

				if( !HasBytes(end, index, 8) ) break;

				// The 8-byte field is narrowed to int, which keeps only its low 32 bits.
				// ConnectGameServer later reads those bits back as an unsigned IPv4 address.
				gameServerData.ServerIP = (int)BitConverter.ToInt64(inputBuf, index);
				index+=8;
			}
			else
			{
				gameServerData.useURL = true;
				
				if( !HasBytes(end, index, 4) ) break;

				int urlLength = BitConverter.ToInt32(inputBuf, index);
				index +=4;

				if( !HasBytes(end, index, urlLength) ) break;

				gameServerData.ServerURL = System.Text.Encoding.ASCII.GetString(inputBuf, index, urlLength);
				index += urlLength;
			}

			// The fixed tail is 25 bytes: port, user count, flag, player level (4 bytes each), one
			// last-played byte, flag2 and server type (4 bytes each).
			if( !HasBytes(end, index, 25) ) break;

			gameServerData.ServerPort = BitConverter.ToInt32(inputBuf, index);
			index +=4;
			
			gameServerData.ServerUserCount = BitConverter.ToInt32(inputBuf, index);  
			index +=4;

			if(CSUtils.IsDebug())Debug.Log("ServerID " + gameServerData.ServerID + " ServerUserCount " + gameServerData.ServerUserCount);
			
			gameServerData.ServerFlag = BitConverter.ToInt32(inputBuf, index);
			index +=4;

			gameServerData.playerLv = BitConverter.ToInt32(inputBuf, index);
			index += 4;

			gameServerData.isLastPlayServer = inputBuf[index];
			index += 1;



			gameServerData.ServerFlag2 = BitConverter.ToInt32(inputBuf, index);
			index +=4;

			gameServerData.ServerType = (ServerRoleType)BitConverter.ToInt32(inputBuf, index);
			index += 4;
				
			if(CSUtils.IsDebug())Debug.LogError("ServerFlag1 : " + gameServerData.ServerFlag + " , ServerFlag2 : " + gameServerData.ServerFlag2);

            if (CSUtils.IsDebug())Debug.LogError("ServerName : " + gameServerData.ServerName +" , PlayerLV : " + gameServerData.playerLv+"  ServerType : "+gameServerData.ServerType);
			
			// The quick-login target counts as present only if it is configured (greater than
			// zero) and appears in this list.
			if( GlobalConfig.Instance.QuickLoginServerID > 0 && GlobalConfig.Instance.QuickLoginServerID == gameServerData.ServerID )
			{
				isQuickLoginServerID = true;
			}
			
			CSGlobalGameServerInfo.Instance.AddGameServerData(gameServerData);
		}

		// The automatic connect happens only after the whole list is stored, because
		// ConnectGameServer looks the server up in that list. A GM connects even when the flag is
		// 2. Other players get a message instead, and ConnectGameServer itself still refuses flag
		// 4 to non-GMs.
		long quicklogin_serverid = GlobalConfig.Instance.QuickLoginServerID;
		if( quicklogin_serverid > 0 )
		{
			if( isQuickLoginServerID )
			{
				CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(quicklogin_serverid);

				if( Instance.IsGM() )//GM은 점검중이라도 들어간다
				{
					Instance.ConnectGameServer(quicklogin_serverid);
				}
				else
				{
					if( gameServerData.ServerFlag == 2 )//점검중
					{
						//점검중 시스템 메세지 띄우기
						MsgSystem2.Instance.OnMessage( "SYS_CONNECTFAIL_SERVER_CHECK", 0, 0, null, null, null);
					}
					else
					{
						Instance.ConnectGameServer(quicklogin_serverid);
					}
				}
			}
		}
	}

	/// <summary>
	/// Dispatcher for command packets whose payload is a variable-length block. For text commands
	/// it is decoded as UTF-16 from the first strLength bytes of strContents.
	/// </summary>
	public void OnCommandWithVariableLengthString( LanvoTra.CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		switch( HeaderPartPacket.Param.commandID ){ //커멘드 ID에 따른 처리
			
			//채널 정보 수신
			case (long)PacketCommandID.PCCOMMAND_GC_WORLD_INFO :
			{
				// Channel id, leader, password and dungeon id come from par1 to par4, and the
				// payload is the channel name.
				CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo();
				
				channelInfo.channelID = HeaderPartPacket.Param.par1;
				channelInfo.LeaderAID = HeaderPartPacket.Param.par2; 
				channelInfo.password = HeaderPartPacket.Param.par3; 
				channelInfo.dungeonID = HeaderPartPacket.Param.par4;
				
				if(CSUtils.IsDebug())Debug.Log("channelInfo.dungeonID = HeaderPartPacket.Param.par4= " + channelInfo.dungeonID);
				
				channelInfo.channelName = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
				
				CSDungeonChannelMgr.Instance.AddChannelInfo_Dun(channelInfo);
				
				if(CSUtils.IsDebug())Debug.Log("On ChannelItem : " + channelInfo.channelID + " length : " + channelInfo.channelName +" "+channelInfo.password);
				break;
			}
			
			//목록 무효화
			case (long)PacketCommandID.PCCOMMAND_GC_DELETE_WORLD :
			{
				if(CSUtils.IsDebug())Debug.Log("Delete Channel from server");
				// The record passed to delete has only the id, leader and name set, and its other
				// fields keep their defaults.
				CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo();
				channelInfo.channelID = HeaderPartPacket.Param.par1; 
				channelInfo.LeaderAID = HeaderPartPacket.Param.par2; 
				channelInfo.channelName = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
				
				CSDungeonChannelMgr.Instance.DeleteChannelInfo_Dun(channelInfo);
				break;
			}
			
			case ( long )PacketCommandID.PCCOMMAND_GC_CHATTING:
			{
				long channelID = HeaderPartPacket.Param.par1; 
				long targetAID = HeaderPartPacket.Param.par2; 
				long parType = HeaderPartPacket.Param.par3; 
				long parValueTID = HeaderPartPacket.Param.par4; 
				long parValueUID = HeaderPartPacket.Param.par5; 
				string ChatText = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
				// The sender's display name is looked up locally from par2 rather than read from
				// the packet.
				string Name = CSUsersInfo.Instance.GetPlayerName( targetAID );

				
				CSChatManager.Instance.OnReceiveChat ( targetAID,channelID, 0, 0, 0, 0, 0, ChatText, Name);
				break;
			}
			case ( long )PacketCommandID.PCCOMMAND_GC_NEWNOTICE:
			{
				string strText = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
				long	AID	   = HeaderPartPacket.Param.par1; 


				LanvoTra.PlayerData.PlayerInfoManager pi =  GetPlayerInfo(AID);

				// If no player info exists for the AID, the notice text is dropped.
				if( pi != null )
				{
					pi.NoticeStr = strText;
				}
				break;
			}

			
			
			case ( long )PacketCommandID.PCCOMMAND_GC_RECOMMENDLIST_BIN:
			{
				Instance.ResetRecommenderList();
				Instance.OnReceivedRecommenderList (strLength, strContents);
				break;
			}
			
			
			case ( long )PacketCommandID.PCCOMMAND_GC_FRIENDLIST_BIN:
			{
				break;
			}
			
			
			case ( long )PacketCommandID.PCCOMMAND_GC_UPDATE_FRIENDLIST:
			{
				
				break;
			}


			#region Level Up Send
			case ( long )PacketCommandID.PCCOMMAND_GC_SEND_GUILDDUNGOEN_OPEN:
			{
				
				break;
			}
			#endregion
			
			#region ASTAR NEW
		case ( long )PacketCommandID.PCCOMMAND_GC_RAIDLIST_BIN:
		{
			// After parsing, the grid is updated only when the g1_17 window is open.
			CSRaidInfo.Instance.ParseRaidGuildRankList( strLength, strContents);
			bool IsUIManger = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
			if(IsUIManger){
				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_17", "g1_17_2_2_1_0_0_Grid", 0);
			}
		}
			break;
		case ( long )PacketCommandID.PCCOMMAND_GC_RAIDLIST_PERSONAL_BIN:
		{
			CSRaidInfo.Instance.ParseRaidPersonalRankList( strLength, strContents);
			
		}
			break;
		case ( long )PacketCommandID.PCCOMMAND_GC_RAIDLOG_GUILD_BIN:
		{
			CSRaidInfo.Instance.ParseMyGuildRaidInfoList( strLength, strContents);
		}
			break;
		case ( long )PacketCommandID.PCCOMMAND_GC_RAIDLOG_PERSONAL_BIN:
		{
			CSRaidInfo.Instance.ParseMyGuildRaidInfoUserDealPointList( strLength, strContents);
		}
			break;
		case ( long )PacketCommandID.PCCOMMAND_GC_RAIDLIST_PERSONAL_GUILD_BIN:
		{
			CSRaidInfo.Instance.ParseRaidFirstDPPerSonalOrderList( strLength, strContents);
		
			// GetUIManager is null-checked because the window may not be open.
			CSG20_1 uim = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager( "g20_1" );
			if( uim != null )
			{
				uim.RefreshGrid();
			}
		}
			break;
			
	case ( long )PacketCommandID.PCCOMMAND_GC_GUILDFAMEORDER_BIN:
		{

			// Each guild-fame record has a 14-byte fixed part (int32 server id, AID and level,
			// then an int16 name length) followed by that many UTF-16 name bytes. For example, a
			// 6-byte name gives a 20-byte record. A truncated record ends the loop.
			int loopCount = 0;
			int end = Math.Min(strLength, strContents.Length);
			while(loopCount < end)
			{
				if( !HasBytes(end, loopCount, 14) ) break;
				int serverID = System.BitConverter.ToInt32(strContents, loopCount);
				loopCount += sizeof(int);
				int AID = System.BitConverter.ToInt32(strContents, loopCount);
				loopCount += sizeof(int);
				int level = System.BitConverter.ToInt32(strContents, loopCount);
				loopCount += sizeof(int);
				short nameLength = System.BitConverter.ToInt16(strContents, loopCount);
				loopCount += sizeof(short);
				if( !HasBytes(end, loopCount, nameLength) ) break;
				string name = System.Text.Encoding.Unicode.GetString(strContents, loopCount, nameLength);
				loopCount += nameLength;
				if(CSUtils.IsDebug())Debug.Log("srvID:"+serverID+" AID:"+AID+" level:"+level+" name:"+name);
				CSGlobalGameServerInfo.UserCharacterData userData = new CSGlobalGameServerInfo.UserCharacterData();
				userData.ServerID = serverID;
				userData.AID = AID;
				userData.Level = level;
				userData.Name =name;
				CSGlobalGameServerInfo.Instance.AddUserCharacterData(userData);



			}

			// A non-empty payload only dumps the stored characters to the debug log, while an
			// empty payload disconnects from the game connector.
			if(strLength>0)
			{
				List<long> userList = CSGlobalGameServerInfo.Instance.GetUserCharacterList();
				for(int i=0;i<userList.Count;i++)
				{
					long listAID = userList[i];				
					CSGlobalGameServerInfo.UserCharacterData characterData = CSGlobalGameServerInfo.Instance.GetUserCharacterData(listAID);
					if(CSUtils.IsDebug())Debug.LogError(characterData.Name+"  "+characterData.AID+" "+characterData.Level+"  "+characterData.ServerID);
				}
				
			}
			else
			{
			CSGameConnector.Instance.Disconnect();
			}


		}
			break;
			
		//IAB 2단계
		case ( long )PacketCommandID.PCCOMMAND_GC_IAB_START_ACK_TSTORE:
		{
			// The product id is ASCII payload text, and the order number arrives numerically in
			// par1 and is turned into a decimal string for the billing manager.
			string productId = System.Text.Encoding.ASCII.GetString(strContents, 0, strLength);
			long orderNo64	 = HeaderPartPacket.Param.par1;
			string orderNo	 = orderNo64.ToString();
			
			if(CSUtils.IsDebug())Debug.Log ( @"devuser PCCOMMAND_GC_IAB_START_ACK_TSTORE: " + orderNo + " productId: " + productId);
			
			CSAndroidBillingManager.Instance.OnReciveIABStart(productId,orderNo);	
			break;
		}

		case ( long )PacketCommandID.PCCOMMAND_GC_IAB_RECHARGE_ACK_TSTORE:
		{
			string errStr = System.Text.Encoding.ASCII.GetString(strContents, 0, strLength);
			if(CSUtils.IsDebug())Debug.Log ( @"devuser PCCOMMAND_GC_IAB_RECHARGE_ACK_TSTORE: " + errStr);

			CSAndroidBillingManager.Instance.OnReciveIABIABRecharge(errStr);
			break;
		}
             
	case ( long )PacketCommandID.PCCOMMAND_GC_POPULARPOINT_PERSONALORDER_BIN:// 혼란중원 개인 랭킹목록 갱신(수신) 
		{
		        if(CSUtils.IsDebug())Debug.Log("PCCOMMAND_GC_POPULARPOINT_PERSONALORDER_BIN");
		        
		        CSRankManager.Instance.OnReciveChaosPlayerRankList(strLength, strContents);
		}
		break;
	case ( long )PacketCommandID.PCCOMMAND_GC_POPULARPOINT_GUILDORDER_BIN:// 혼란중원 길드 랭킹목록 갱신(수신)
		{
		        if(CSUtils.IsDebug())Debug.Log("PCCOMMAND_GC_POPULARPOINT_GUILDORDER_BIN");
		        
		        CSRankManager.Instance.OnReciveChaosGuildRankList(strLength, strContents);
		        CSG20_1 uim = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager( "g20_1" );
				if( uim != null )
				{
					uim.RefreshGrid();
				}
				bool IsUIManger = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
				if(IsUIManger){
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_17", "g1_17_2_2_1_0_0_Grid", 0);
				}
		}
		break;
		
	case ( long )PacketCommandID.PCCOMMAND_GC_CHAOSLOG_GUILD_BIN:
		{
			if(CSUtils.IsDebug())Debug.Log("PCCOMMAND_GC_CHAOSLOG_GUILD_BIN");
			CSContentsLogManager.Instance.OnReceive_Parsing_ChaosLog( ContentsLogType.CHAOS_GUILD, strLength, strContents);
		}
		break;

	case ( long )PacketCommandID.PCCOMMAND_GC_CHAOSLOG_PERSONAL_BIN:
		{
			if(CSUtils.IsDebug())Debug.Log("PCCOMMAND_GC_CHAOSLOG_PERSONAL_BIN");
			CSContentsLogManager.Instance.OnReceive_Parsing_ChaosLog( ContentsLogType.CHAOS_USER, strLength, strContents);
		}
		break;

	case ( long )PacketCommandID.PCCOMMAND_GC_ATTACK_STOPPED:
		{
			float fDely = 0.0f;
			
			// With a zero delay the attack result and the timer end still run through LeanTween's
			// delayed call, not inside this method. The closure captures this packet's length and
			// array.
			fDely = Mathf.Max(0.0f, fDely);
			LeanTween.delayedCall(fDely,delegate()
			{
				CSBattleObjectMgr.Instance.GetBattleController().OnArrivedAttackResult_NEW(strLength, strContents);
				CSBattleUIUpdator.Instance.OnEndedTimer();
			}
			);
			break;
		}

	case ( long )PacketCommandID.PCCOMMAND_GC_COMPETE_ORDER_BIN:
		{
			if( CSUtils.IsDebug() )Debug.Log("PCCOMMAND_GC_COMPETE_ORDER_BIN");

			// After the PvP ranking is stored, the g20_1 grid is refreshed if that window is open.
			CSRankManager.Instance.OnArrivedPVPRank( strLength, strContents );
			CSG20_1 uim = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager( "g20_1" );
			if( uim != null )
			{
				uim.RefreshGrid();
			}
		}
		break;

		#endregion
			
			default:
			{
				if(CSUtils.IsDebug())Debug.Log("OnCommandWithVariableLengthString is defuat : Packet Error ID : " + HeaderPartPacket.Param.commandID);
				break;
			}
		}
		
	}

	/// <summary>
	/// Reads repeated records, each a varint32, a varint64, an ASCII string and a Unicode string,
	/// and only logs them. After each record, index moves forward by the bytes the reader consumed
	/// and length drops by the same amount, until length is no longer positive.
	/// </summary>
	void OnTestPacket( int length, byte[] buffer )
	{
		int index = 0 ; 
		if(CSUtils.IsDebug())Debug.Log("TestPacket  Arrived");

		while ( 0 < length  )
		{
			CInputBuffer Readbuffers = new CInputBuffer( buffer,index);

			int varint32Value  = Readbuffers.ReadVarint32();
			long varint64Value = Readbuffers.ReadVarint64();
			string ascii = Readbuffers.ReadAsciiString();
			string unicodeStr = Readbuffers.ReadUnicodeString();

			index += Readbuffers.Length();
			length -= Readbuffers.Length();

		if(CSUtils.IsDebug())Debug.Log("a:" + varint32Value + "   b:" + varint64Value);
		if(CSUtils.IsDebug())Debug.Log("ascii:" + ascii + "   unicodeStr:"+ unicodeStr);
		}
	}

	
	/// <summary>
	/// 같은 서버로 다시 연결하기
	/// </summary>	
	public bool ReConnectGameServer(long SvrID)
	{
		return ConnectGameServer(SvrID);
	}

	/// <summary>
	/// Switches between two servers: on the shared server it returns the origin server, and on any
	/// other server it returns the shared one. Example: origin 3 and shared 100 give 100 while
	/// connected to 3, and 3 while connected to 100.
	/// </summary>
	public long GetTargetServerID()
	{
		long sharedServerId = LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID();
		
		if(GlobalConfig.Instance.CurGameServerID == sharedServerId)
		{
			return GlobalConfig.Instance.OriginGameServerID;
		}
		else
		{
			return sharedServerId;
		}
	}
	
	public void ReqChangeGameServer()
	{
		// The change-server state is set before the request is sent.
		GlobalConfig.Instance.ReqChangeServerState = true;
		
		long serverid = GetTargetServerID();
		
		//클라이언트에서 서버변경을 시도한다.
		byte[] outBuf = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		// The target id is written as a variable-length 64-bit value, and only the bytes actually
		// written (buffer.Length()) are sent.
		COutputBuffer buffer = new COutputBuffer( outBuf );
		buffer.WriteVariant64( serverid );
		CSGameConnector.Instance.SendSerialPacket( (PacketCommandID)TCPCommandID.PCCOMMAND_CG_CHANGESERVER, buffer.Length(), outBuf );
	}

	/// <summary>
	/// Resolves the chosen server's address, connects, and on success records the server ids and
	/// requests login. It returns false when a non-GM picks a flag-4 server, when DNS lookup
	/// throws, when the web player finds no socket policy, or when the connect fails. The last two
	/// cases also show a message.
	/// </summary>
	public bool ConnectGameServer(long SvrID)
	{
		CSGlobalGameServerInfo.GameServerData serverInfo = CSGlobalGameServerInfo.Instance.GetGameServerData(SvrID);
		
		long port = serverInfo.ServerPort;
		string destIpStr   = "";
		
		if( serverInfo.useURL == true )
		{
			destIpStr = serverInfo.ServerURL;
		}
		else
		{
			// The signed int is widened through uint so that negative values map to 0 to
			// 4294967295, as IPAddress(long) expects. For example, -1 becomes 4294967295, which is
			// 255.255.255.255.
			IPAddress ipAddr = new IPAddress((long)(uint)serverInfo.ServerIP);
			destIpStr = ipAddr.ToString();
		}
		
		if(serverInfo.ServerFlag == 4 && !Instance.IsGM()){
			return false;
		}
		
		if( GlobalConfig.IsWebPlayer() )
		{
			//WebPlayer의 경우
			
			bool xmlCheck = true;
			
			if( serverInfo.useURL == false )
			{
				// The web player must fetch a socket policy from port 20005 (5000 ms timeout)
				// before connecting. xmlCheck stays true when no policy was obtained.
				if( UnityEngine.Security.PrefetchSocketPolicy(destIpStr, 20005, 5000) == true )
				{
					xmlCheck = false;
				}
			}
			else
			{
				IPAddress[] ips = null;
				
				try
				{
					ips = Dns.GetHostAddresses(destIpStr);
				}
				catch( Exception e )
				{
					if( CSUtils.IsDebug() )Debug.Log("GetHostAddress " + e.ToString());
					return false;
				}
				
				// The first resolved address that serves a policy replaces the hostname as the
				// connect target.
				foreach (IPAddress ip in ips)
				{
					string ipStr = ip.ToString();
					if( UnityEngine.Security.PrefetchSocketPolicy(ipStr, 20005, 5000) == true )
					{
						xmlCheck = false;
						
						destIpStr = ipStr;
						
						break;
					}
				}
			}
			
			if( xmlCheck )
			{
				MsgSystem2.Instance.OnMessage( "SYS_CONNECTFAIL_ERROR_TEMPORARY", 999);
				return false;
			}
		}
		else
		{
			if( serverInfo.useURL == true )
			{
				//서버에 접속할 소켓 주소를 생성한다.
				IPAddress[] ips = null;
				
				try
				{
					ips = Dns.GetHostAddresses(destIpStr);
				}
				catch( Exception e )
				{
					if( CSUtils.IsDebug() )Debug.Log("GetHostAddress " + e.ToString());
					return false;
				}
				
				if( destIpStr.Contains("localhost"))
				{
					destIpStr = "127.0.0.1";
				}
				else
				{
					foreach (IPAddress ip in ips)
					{
						destIpStr = ip.ToString();
						
						break;
					}
				}
			}
		}

		Exception connectException = null;

		if( CSGameConnector.Instance.Connect(destIpStr, (int)port, out connectException) )
		{
			if( CSUtils.IsDebug() )Debug.Log("Game Server Connect OK " + SvrID);
			
			CSGameConnector.Instance.DisableAlert = false;// 서버 다운 알림 활성화
			
			GlobalConfig.Instance.CurGameServerID = SvrID;
			// The origin id is not overwritten when joining the shared server, so the login
			// request and GetTargetServerID can still point back to the home server.
			if(LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID() != SvrID)
			{
				GlobalConfig.Instance.OriginGameServerID = SvrID;
			}
			
			CSGameConnector.Instance.RequestLoginToGameServer(GlobalConfig.Instance.OriginGameServerID);
			
			CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(SvrID);
			if( gameServerData != null)
			{
				GlobalConfig.Instance.CurGameServerName = gameServerData.ServerName;
			}
			return true;
		}
		else
		{
			if( CSUtils.IsDebug() )Debug.Log(destIpStr.ToString() + " Game Server Connect FAIL");
			
			MsgSystem2.Instance.OnMessage( "SYS_CONNECTFAIL_SERVER_NORESPOND", 0);
			return false;
		}
	}		
	
	#region BattleArriveHandle

	static void OnTestReleaseBat()
	{
		// Switches straight to the battle scene.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.BATTLE);
	}

	static void OnUpdateMail()
	{
		// The new-mail flag is set before the alarm refresh runs.
		CSMailManager.Instance.IsHavingNewMail = true;
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();


	}

	
	
	
	#endregion

}

public class PresentReturnInfo
{
	public int Order,Type,Val_1,Val_2;
}
