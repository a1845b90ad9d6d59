/*
 * Handles command notifications from the game server for the local player and turns each one into
 * changes to player, dungeon, guild, rank, mail or battle state, opened or refreshed UI, a scene
 * change or a reply packet. OnCommand switches on the command ID. Each case takes its parameters
 * from the shared GlobalVar store with PopMyVar, always in key order first, second, third and so
 * on, and returns at the first failed pop, so nothing after it runs. The string builders below
 * produce chat log lines in which commander and item references are embedded as {CMD ...} and {ITM
 * ...} tags. The two private helpers open or reuse the g11_4 UI after character data arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DralaTec;
using LanvoTra;
using SMGUIManager;
using LanvoTra.PlayerData;

public partial class CSPlayer
{
    /// <summary>
    /// Runs once per received command. Parameters are never passed in directly: each case pops what
    /// it needs from GlobalVar.Instance, and the pop order inside a case matches the key order the
    /// values were stored under. A case whose pop fails returns from the whole method rather than
    /// breaking, so any side effect placed after the pops is skipped for that command. IDs without
    /// a case reach default, which only logs, and only when CSUtils.IsDebug() is true.
    /// </summary>
    public void OnCommand( PacketCommandID CommandID , VarOwnerType OwnerType , long OwnerID )
    {	
        switch( CommandID )
        {
        case PacketCommandID.PCCOMMANDID_GC_LOGOUT_DOUBLECONNECT:
        {
            // The message is raised through MsgSystem2 before Disconnect is called, so it is
            // queued while the connection is still open.
            if (CSUtils.IsDebug()) { Debug.LogError("서버에서 다른 유저 로그인 했으니 종료 했다고 메세지 왔음. "); }
            MsgSystem2.Instance.OnMessage("SYS_LOGOUT_DOUBLECONNECT", 0, 0, null, null, null);
            CSGameConnector.Instance.Disconnect();
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_LOAD:				//계정 정보 및 캐릭터 정보 로딩이 완료되었다.
        {
            // GC_LOAD marks the end of account and character loading. Every step below depends on
            // that data being present, which is why the downloaded flag is set before anything
            // else.
            if (CSUtils.IsDebug()) { Debug.Log(" PCCOMMANDID_GC_LOAD "); }
            // 분석 Starting 시점
            TSingleton<SGIgawManager>.Instance.FirstTime("start_game");
						
            // IsDBDataDownLoaded is set before the chat login request and before any scene change,
            // so code run by those steps already sees the data as loaded.
            Instance.IsDBDataDownLoaded = true;
            CSGameConnector.Instance.RequestLoginToChattingChannel();		//채팅 서버에 로긴하라고 요청하자. 

            SMGUIManager.GUIManager.Instance.AllClearGUIInventory();
            // The auto-login test path never changes scene. It may join or create a guild through
            // chat commands, then re-initialises the player and reports the login to GlobalConfig.
            // The normal path goes to the lobby city instead.
            if (GlobalConfig.Instance.IsAutoLoginTest)
            {
                // A guild value of 0 means the player has no guild, and only then is a guild
                // command sent. A player who already has a guild skips straight to Init.
                long GID = Instance.GetPlayerData(0, ePlayer.Guild);
				if (GID == 0) {
					// Unity's integer Random.Range excludes its upper bound, so the roll falls in
					// 0 to 99. With guildCreatePer set to 30, rolls 0 to 29 send makeguild and
					// rolls 30 to 99 send joinguild. A value of 0 always joins and a value of 100
					// or more always makes.
					if (UnityEngine.Random.Range(0, 100) < GlobalConfig.Instance.guildCreatePer) {
						CSChatManager.Instance.Request_Chat("/lua makeguild");
					} else {
						CSChatManager.Instance.Request_Chat("/lua joinguild");
					}
				}
                // Init runs after the guild chat request has been issued, and OnAutoLogined runs
                // last, so GlobalConfig is told of the login only once the player has been
                // re-initialised.
                CSPlayer.Instance.Init();
                GlobalConfig.Instance.OnAutoLogined();
            }
            else
            {
                // The lobby scene is loaded only when no mock battle has started. If one is
                // running, the current scene is left as it is.
                if (TSingleton<TutorialInfo>.Instance.IsMockBattleStarted() == false)//##_FreeBattle
                {                   
                    TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);                
                }            
            }
        }
            break;
        case  PacketCommandID.PCCOMMANDID_GC_DELETE_COMMANDER :
        {			//자신의 지휘관을 삭제함
            long tPID;
            long tEID;
            // The first value popped is passed to DeleteCommander as tPID and the second as tEID.
            // Swapping the pop order would swap the two arguments.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tPID)) { return ; }//디버깅 패킷 점검, 사실 이 경우는 NULL 가능성이 없다. 
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tEID)) { return ; }//디버깅 패킷 점검, 사실 이 경우는 NULL 가능성이 없다. 
            myPlayerInfoManager.DeleteCommander(tPID, tEID);
        }
            break;
            
            
        case PacketCommandID.PCCOMMANDID_GC_HIRE_COMMANDER :			//고용 지휘관 얻었다 
        {
        }
            break;
            
            
            
        case PacketCommandID.PCCOMMANDID_GC_READY_BATTLE:
            
        {
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_MAKE_START_BATTLE_UI"); }
            
            // If the battle scene is already loaded, the scene is not reloaded. The error is
            // logged and, after 0.1 seconds, RequestBattleCurLobbyStart is sent to the server. Any
            // other scene switches to BATTLE.
            if(TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE)
            {
                Debug.LogError("Error:Call Battle In BattleScene");
                LeanTween.delayedCall(0.1f, ()=>{
                    CSGameConnector.Instance.RequestBattleCurLobbyStart();//##배틀_레디                     
                });                                                        
            }
            else
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.BATTLE);
            }
            
            
        }
            break;
            //<<<<<<<<<<<<< 군대 관련 패킷 >>>>>>>>>>>>>>>
            
        case PacketCommandID.PCCOMMANDID_GC_UNEQUIP_ITEM_FROM_COMMANDER :
        {
            long tEID;
            long tiUID;
            // The first value is the commander's tEID and the second is the item's tiUID. If no
            // commander matches tEID, the command is dropped without any log.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tEID)) { return; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tiUID)) { return ; }
            LanvoTra.PlayerData.Commander tCommender = myPlayerInfoManager.GetCommander(tEID);

            if (tCommender != null)
            {
                if (CSUtils.IsDebug())
                { Debug.Log("장비 해제 해라. " + tEID+" "+tiUID); }
                // DeleteItem takes the item out of that commander's data by its UID. The debug log
                // above shows both IDs first.
                tCommender.DeleteItem(tiUID);
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_INSERT_NEWCHARRACTER_NAME :
        {
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME "); }
            // A character is requested with the fixed name "tempname" and the flag true. No name
            // is read from input here.
            CSGameConnector.Instance.RequestMakeCharacter("tempname", true);       
          
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_OTHERPLAYERINFO :
        {
            // The loading view is ended before OnInsertAnotherCharacter opens or reuses g11_4, so
            // that UI is shown once the loading effect has been closed.
            TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
            OnInsertAnotherCharacter();
           
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_OTHERUSERINFO_PAR1 :
        {
            long tAID;
            // The first value is the other user's account ID. If the pop fails, the method returns
            // and IsRequestingOtherPlayerInfo stays at its previous value.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tAID)) { return; }
            // Local info for the other user is shown only when the background map is not in the
            // BGMapS_MYCity state. The request flag below is reset in both cases.
            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
            {
                CSLocalMapViewController.Instance.ShowLocalOtherUserInfo(tAID);
            }
            Instance.IsRequestingOtherPlayerInfo = CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_MAILLIST_PAR1 :
        {
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_SENDCOMPLETE_MAILLIST_PAR1"); }
            long tMailCount;
            // The popped mail count is not passed on. A failed pop only stops the mail inventory
            // from being reset and the UI from opening.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tMailCount)) { return; }
            // The mail inventory is re-initialised first. Then g2_7 is opened if it is not open
            // yet and its grid is redrawn, so an already open list is refreshed rather than opened
            // twice.
            CSMailManager.Instance.InitMailInven();
            if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_7"))
            {
                TSingleton<UIPrefabManager>.Instance.UIOpen("g2_7");
            }
            CSG2_7 tUI = (CSG2_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_7");
            tUI.UpdateGrid();
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SEND_MAIL_SUCCESS :
        {
            if (CSUtils.IsDebug()) { Debug.Log("편지 전송 완료"); }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_DELETE_MAIL_PAR1 :
        {
            if (CSUtils.IsDebug()) { Debug.Log("편지 삭제 완료"); }
            long tMailID;
            // The mail ID is removed from CSMailManager before any UI is touched, so the g2_7 grid
            // is redrawn without it. The g2_7 refresh is skipped when that UI is not open.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tMailID)) { return; }
            CSMailManager.Instance.DeleteMail(tMailID);
            CSG2_7 tUI = (CSG2_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_7");
            if (tUI != null)
            {
                tUI.UpdateGrid();
            }
            // g2_9 is closed if it is open, and the alarm update runs only when CSMailManager
            // reports IsUpdateAlarm.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_9"))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");
            }
            if (CSMailManager.Instance.IsUpdateAlarm)
            {
                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SEND_MAIL_FAIL :
        {
            if (CSUtils.IsDebug()) { Debug.Log("편지 보내기 실패"); }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_REMOVE_EFFECT2 :
        {
            long tFromEn;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tFromEn)) { return; }//AssetID
               
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_END_MISSCON :
        {
            long tArrayIndex;
            long tDataIndex;
            long tMissConType;
            // Three values are popped in order: an array index, a data index and a mission
            // condition type. Only the array index and the type change the default dungeon's state
            // below.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tArrayIndex)) { return; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tDataIndex)) { return; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.third, out tMissConType)) { return; }

            LanvoTra.PlayerData.Dungeon tDefaultDungeon =LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();   
            if (tDefaultDungeon != null)
            {
                // The long is cast to int before it is compared. Indexes 0, 1 and 2 give order
                // One, and every other value, such as 3, 7 or -1, gives order Two.
                if((int)tArrayIndex == 0 || (int)tArrayIndex == 1 || (int)tArrayIndex == 2)
                {
                    tDefaultDungeon.M_GWarDun_Order=GWarDun_Order.GWarDun_Order_One;
                }
                else
                {
                    tDefaultDungeon.M_GWarDun_Order=GWarDun_Order.GWarDun_Order_Two;
                }
                // A type of exactly 1 sets the state to DunState_After. Any other value, including
                // 0, sets DunState_Ing.
                if(tMissConType == 1)
                {
                    tDefaultDungeon.M_GWarDun_BattleState=GWarDun_BattleState.DunState_After;
                }
                else
                {
                    tDefaultDungeon.M_GWarDun_BattleState=GWarDun_BattleState.DunState_Ing;
                }
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_PDUN_RANK :			//개인던전 순위 리스트 
        {
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_SENDCOMPLETE_PDUN_RANK"); }
            // The UIOpen result is cast to CSG22_1 and initialised before the loading view ends,
            // so the rank list is filled before the loading effect is removed.
            CSG22_1 tUI = (CSG22_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g22_1");
            tUI.InitUI();
            TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_PDUN_LEFTTIME :					//멀티용 클리어 시간
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("PCCOMMAND_GC_PDUN_LEFTTIME");
            }
            long tLeftTime;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tLeftTime)) { return ; }
            // PDunClearTime is cleared to 0 before OnReceive_PDun_LeftTime runs, so that handler
            // starts from a cleared clear time. The same field is set to the dungeon end time when
            // a dungeon is cleared further below.
            LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime = 0;
            LanvoTra.PlayerData.GuildManager.Instance.OnReceive_PDun_LeftTime(tLeftTime);
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_GWAR_BUF_SEND_COMPLETE:			//집중지원 
        {
            long ti64_NationGID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_NationGID)) { return ; }
            // The popped value is used as a nation GID to look up a PlayerInfoManager. If that
            // lookup or GetMyNation returns null, the buff list is left unchanged.
            LanvoTra.PlayerData.PlayerInfoManager tPlayerInfoManager = Instance.GetPlayerInfo(ti64_NationGID);
            if (tPlayerInfoManager != null)
            {
                LanvoTra.PlayerData.Nation tNation = tPlayerInfoManager.GetMyNation();
                if (tNation != null)
                {
                    tNation.InitGWarBufList();
                }
            }

        }
            break;
        case  PacketCommandID.PCCOMMANDID_GC_SEND_REFRESH_RANK :
        {
            long param1 = 0;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out param1)) { return ; }
            // The single popped value is passed as it is to ResetRank.
            CSRankManager.Instance.ResetRank(param1);
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SEND_REFRESH_RANK_PAR1PAR2:				//재조회 랭크 
        {
            long param1;
            long param2;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out param1)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out param2)) { return ; }
            // Both weekly scores are stored on CSRankManager before the rank handler in
            // CSGamePacket runs, so they are already set when it runs.
            CSRankManager.Instance.WeekFameAccScore = param1;
            CSRankManager.Instance.WeekJusticeAccScore = param2;
            
            TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK();
            
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_GDUNGEON_LIST:
        {
            CSRankManager.Instance.ResetGDungeonList();
        }
            break;
            
        case PacketCommandID.PCCOMMANDID_GC_DELETE_BUFF_TARGET_PAR3:
        {
            long ti64_EN = 0;
            long ti64_BufTID = 0;
            long ti64_CasterId = 0;
            // Three values are popped: entity number, buff TID and caster ID. The buff is removed
            // from the target found by entity number, and only the buff TID is passed to
            // Remove_Buff.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_EN)) { return; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out ti64_BufTID)) { return; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.third, out ti64_CasterId)) { return; }


            CSBattleObject tTarget = CSBattleObjectMgr.Instance.GetBattleObject(ti64_EN);
            if (tTarget != null)
            {
                tTarget.Remove_Buff(ti64_BufTID);               
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_RAIDPARTY_REQUEST_USER_ANSWER :
        {
            long tANS_RESULT;
            long tANS_TID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tANS_RESULT)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tANS_TID)) { return ; }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_RAID_SENDCOMPLETE_PAR0 :
        {
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_RAID_SENDCOMPLETE_PAR0"); }
            // Each raid UI flag is cleared before its UI opens, so one completion opens each UI at
            // most once. The two checks are independent, so when both flags are set both UIs open.
            if (CSRaidInfo.Instance.IsOpenRaidUI)
            {
                CSRaidInfo.Instance.IsOpenRaidUI = false;
                CSG31_1 tUI = (CSG31_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g31_1");
                tUI.InitUI();
            }
            if (CSRaidInfo.Instance.IsOpenJewelRaidUI )
            {
                CSRaidInfo.Instance.IsOpenJewelRaidUI = false;
                // The jewel nation TID is turned into a nation index through the NAT_INDEX column
                // of the Nation CSV. Then the last raid info for that index is looked up.
                long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX",
                                                                    DungeonManager.Instance.JewelNationTID);
                CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetLastRaidInfoByNationGID(nationIndex);
                // With no raid info for that nation, g46_8 is opened. Otherwise g46_7 opens and
                // its list is updated.
                if (raidInfo == null) {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g46_8");
                } else {
                    CSG46_7 tUI = (CSG46_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_7");
                    tUI.UpdateList();
                }
            }
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_RAID_BALANCE_SEND_MONSTER:
        {
            long Result;
            long PassedTime;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out Result)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out PassedTime)) { return ; }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENDED_COMPETE_LIST_PAR0 :			//결투 랭킹 결투 리스트
        {
            TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0();
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_SENT_REFRESH_COMPETE_PAR0 :		//결투 랭킹 업데이트.
        {
            TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0();
        }
           
            break;
        case PacketCommandID.PCCOMMANDID_GC_SERVER_KILLED :				//부활용 패킷
        {
            long Att_EN;
            
            // The attacker entity is popped, but only the revival flag is set on
            // CSBattleObjectMgr. A failed pop leaves the flag unchanged.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out Att_EN)) { return ; }
            CSBattleObjectMgr.Instance.IsRevivalState = true;

        }
            break;
            
            #region 길드 관련
        case PacketCommandID.PCCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1 :		//다른 길드 영지에 입성
        {
			if (CSUtils.IsDebug ()) {
				Debug.Log ("PCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1");
			}
            long par1;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out par1)) { return ; } 
            // The guild ID goes to GuildManager first, and then the act_corps_gate retention event
            // is recorded.
            LanvoTra.PlayerData.GuildManager.Instance.OnReceive_Enter_OtherGuildAgit(par1);
			TSingleton<SGIgawManager>.Instance.Retention ("act_corps_gate");
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_DONATESLOT_INFO_PAR1 :				//취임식 정보
        {
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_INFO_GUILDBATTLE_RANK :
            {
            }
            break;
            #endregion
        case PacketCommandID.PCCOMMAND_GC_SENT_MY_GUILD_BATTLE_RANK_PAR1_PAR2:
            {
            }
            break;
        case PacketCommandID.PCCOMMANDID_GC_DUNGEON_MAKE :
        {
            long tPlayerID;
            long tdungeonID;
            long tplayerMaxHp;
            // Three values are popped in order: player ID, dungeon ID and the player's max HP.
            // Only the dungeon ID is used, to look up the dungeon.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tPlayerID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tdungeonID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.third, out tplayerMaxHp)) { return ; }
            // The dungeon's data came before this; a private dungeon and a guild area are
            // played in their own scenes.
            LanvoTra.PlayerData.Dungeon tMadeDungeon = LanvoTra.PlayerData.DungeonManager.Instance.GetDungeon(tdungeonID);
            // Only DT_PRIVATE and Guild_Agit dungeons change scene. Any other mode, or an ID with
            // no dungeon, leaves the current scene unchanged.
            if (tMadeDungeon != null && tMadeDungeon.GetMode() == DUNGEON_TYPE.DT_PRIVATE)
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DUNGEON);
            }
            else if (tMadeDungeon != null && tMadeDungeon.GetMode() == DUNGEON_TYPE.Guild_Agit)
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USER_ENTER_INSDUN_PAR2 :
        {
            long userAID;
            long channelID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out userAID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out channelID)) { return ; }
            // The user is added only when the channel is found and the account ID is not already
            // in UserList, so the list never gains a duplicate. A repeat entry is only logged in
            // debug builds.
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(channelID, out CSDungeonChannelMgr.DunChannelInfo tChannelInfo))
            {
                if (tChannelInfo.UserList.Contains(userAID))//이미 들어와 있는 사람이다.
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("CriticalError EnterAID is already entered " + userAID);
                }
                else
                {
                    tChannelInfo.UserList.Add(userAID);
                }
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USER_OUT_INSDUN_PAR2 :
        {
            long tOutAID;
            long tChannelID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tOutAID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tChannelID)) { return ; }
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_USER_OUT_INSDUN_PAR2 " + tOutAID + " " + tChannelID); }
            // The account ID is removed only if it is in the channel's UserList. A channel that is
            // not found is ignored without any log.
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(tChannelID, out CSDungeonChannelMgr.DunChannelInfo tInfo))
            {
                if (tInfo.UserList.Contains(tOutAID))
                {
                    tInfo.UserList.Remove(tOutAID);
                }
                else
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("CriticalError EnterAID is not existed " + tOutAID);
                    if (CSUtils.IsDebug()) { Debug.Log("User 아웃 " + tOutAID); }

                }
            }
                
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_CHANGE_LEADER_PAR2 :
        {
            long tLeaderAID;
            long tChannelID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tLeaderAID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tChannelID)) { return ; }
            // The new instance is replaced by the out value from FindChannelInfo_Dun. LeaderAID is
            // written only when the channel ID is found.
            CSDungeonChannelMgr.DunChannelInfo tInfo = new CSDungeonChannelMgr.DunChannelInfo();
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(tChannelID, out tInfo))
            {
                tInfo.LeaderAID = tLeaderAID;
                    
                if (CSUtils.IsDebug())
                    Debug.Log("PCCOMMAND_GC_CHANGE_LEADER_PAR2" + "channelID= " + tChannelID + "LeaderAID= " + tLeaderAID);
            }
            else
            {
                if (CSUtils.IsDebug()) { Debug.Log("Not Finded ChannelID PCCOMMAND_GC_CHANGE_LEADER_PAR2 Why"); }
            }

        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_ATTENDPARTY_PDUN_PAR1 :
        {
            long param1;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out param1)) { return ; }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USER_OUT_DUNGEON_PAR2 :
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("PCCOMMAND_GC_USER_OUT_DUNGEON_PAR2");
            }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_ONEND_DUNGEON_PAR3 :
        {
            long Att_Team;
            long selectReturnDelayTime;
            long tdungeonEndTime;
            // Three values are popped in order: winner team, the delay before a reward is chosen
            // automatically, and the dungeon end time.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out Att_Team)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out selectReturnDelayTime)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.third, out tdungeonEndTime)) { return ; }
            if (CSUtils.IsDebug())
            {
                Debug.Log("PCCOMMAND_GC_ONEND_DUNGEON_PAR3 WinnerTeamType :" + Att_Team+" selectReturnDelayTime : "+ selectReturnDelayTime +" time : "+ tdungeonEndTime);
            }
            LanvoTra.PlayerData.Dungeon tDefaultDungeon =LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();   
            if (tDefaultDungeon != null)
            {
                // The battle state becomes DunState_After whichever team won. The clear steps
                // below run only when Att_Team is 1.
                tDefaultDungeon.M_GWarDun_BattleState=GWarDun_BattleState.DunState_After;
                if(Att_Team == 1)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("Dungeon Clear");
                    }
                    // The five reward choices (DELETE_INFO_RETURN_PDUN) fill empty slots.
                    tDefaultDungeon.InitDunReturnType();
                    // PDunClearTime takes the end time from the server. PDunAutoSelectTime is
                    // local time plus the delay in milliseconds; for example, a delay of 10000
                    // gives a time ten seconds from now.
                    GuildManager.Instance.PDunClearTime = tdungeonEndTime;
                    GuildManager.Instance.PDunAutoSelectTime = DateTime.Now.AddMilliseconds(selectReturnDelayTime);                                                 
                }
            }
           
        }
            break;
        #region  >>> 개인던전 클리어
        case PacketCommandID.PCCOMMANDID_GC_DELETE_INFO_RETURN_PDUN :
        {
            long tItemID;
            long tItemCount;
            long RewardRank;
            long selectRewardExp;
            long dungeonClearCount;
            // Five values are popped in order: item ID, item count, reward rank, the
            // experience-selected flag and the dungeon clear count. All five are needed before
            // UpdateDunReturnInfo runs.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tItemID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tItemCount)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.third, out RewardRank)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.fourth, out selectRewardExp)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.fifth, out dungeonClearCount)) { return ; }

            LanvoTra.PlayerData.Dungeon tDefaultDungeon = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
            if (tDefaultDungeon != null)
            {
                // The experience flag is narrowed to int, and the item ID is cast through int to
                // NikeShopItemType before both are stored on the default dungeon.
                tDefaultDungeon.UpdateDunReturnInfo((int)selectRewardExp,(NikeShopItemType) (int)tItemID,tItemCount,RewardRank,dungeonClearCount );

                DUNGEON_TYPE m_Type = DungeonManager.Instance.GetCurDungeonType();
                // A flag of 1 with a PERSONAL dungeon and quest 161 in progress only writes a
                // debug log. The selection has already been stored above.
                if (selectRewardExp == 1) // 경험치가 선택되었다면
                {
                    if (m_Type == DUNGEON_TYPE.PERSONAL && myPlayerInfoManager.IsHavingQuestIng(161)) // 개인 던전이었다면
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("개인 던전 선택 완료.");
                        }
                    }
                }


                long count = tDefaultDungeon.DunReturnCount;
                // g22_4 is told about the rewards only when DunReturnCount is exactly 5. A count
                // of 4 does nothing yet, and the call is skipped when g22_4 is not open.
                if (count == 5 )
                {
                    CSG22_4 tDunClearInfoUI = (CSG22_4)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_4");
                    if (tDunClearInfoUI != null)
                    {
                        tDunClearInfoUI.OnReceiveRewardInfo();
                    }                                       
                }
               
            }
            
        }
            break;
        #endregion
        
        
        
        case PacketCommandID.PCCOMMANDID_GC_OPEN_ASSETUI_PAR2:
        {
            long tCID;
            long tAssetUIIndex;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tCID)) { return ; }
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.second, out tAssetUIIndex)) { return ; }
            // The two values are popped in order and only written to the debug log.
            if (CSUtils.IsDebug()) { Debug.Log("Open AssetUI " + tCID + " " + tAssetUIIndex); }
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_VALIDATE_ANSWER_DONATESLOT :
        {
            long ti64_ANS_RESULT;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_ANS_RESULT)) { return; }
            
        }
            break;
            
        #region 초대, 가입 관련
        case PacketCommandID.PCCOMMANDID_GC_NOTIFY_INVITE_GUILD :
        {
            long GID;

            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out GID)) { return ; }
            // The popped guild ID is passed to OnInvitedGuild.
            LanvoTra.PlayerData.GuildManager.Instance.OnInvitedGuild(GID);
        }
            break;
            
        case PacketCommandID.PCCOMMANDID_GC_VALIDATE_INVITE_ANSWER_GUILD :
        {
            long ti64_ANS_RESULT;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_ANS_RESULT)) { return; }
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_NOTIFY_DUEL_PAR1 :						//결투 요청 (다른유저가 결투 신청함.)
        {
            Debug.LogError("PCCOMMAND_GC_NOTIFY_DUEL_PAR1");
            long ti64_ENTITY_ID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_ENTITY_ID)) { return; }

            if (CSUtils.IsDebug()) { Debug.LogError("다른유저가 결투 신청 옮."); }
            // If the player has set duel deny, an answer is sent back at once and no UI opens.
            // Otherwise the PvP sound plays and s1_6 opens with the challenger's entity ID.
            if (PlayerPrefsInfo.Instance.GetDuelDenyState())
            {
                // The buffer is allocated at VarParser.PACKETSIZE_64 bytes, but only tBuf.Length()
                // bytes are sent, which are the two variant values written below.
                byte[] pBuf = new byte[VarParser.PACKETSIZE_64];
                COutputBuffer tBuf = new COutputBuffer(pBuf);
                tBuf.WriteVariant64(ti64_ENTITY_ID);//서버는 attid 이지만 내 UID를 보낸다.
                tBuf.WriteVariant64(2);//거절 동기화 카운트 없이 보냄.

                CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_VALIDATE_REQUEST_USER_ANSWER, tBuf.Length(), pBuf);

            }
            else
            {
                CSSoundController.Instance.AddAudioSource(null, "External/Sound/UI2/PvP");
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_6", 0, ti64_ENTITY_ID);
            }
        }
            break;
            #endregion
        case PacketCommandID.PCCOMMAND_GC_READ_INVITE_GUILD :
        {
            long ti64_GID;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_GID)) { return; }
        }
            break;
        case PacketCommandID.PCCOMMANDIB_GC_RESULT_PRODUCE_UP :
        {
            float delay = 0.8f;
            LeanTween.delayedCall(delay, ()=>{

           
            });
        }
            break;
            
        case PacketCommandID.PCCOMMAND_GC_SEND_INVENTORY_PUTITEM_SENDCOMPLETE :
        {
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_GET_CHEERUPSLOT_PAR1 :
        {
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_PKSERVER_INFO_PAR1 :
        {
            long tIsPKServer = 0;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out tIsPKServer)) { return; }
            // Only a value of exactly 1 turns the PK server flag on. Every other value, including
            // 0, turns it off.
            if (tIsPKServer == 1)
            {
                GlobalConfig.Instance.IsPKServer = true;
            }
            else
            {
                GlobalConfig.Instance.IsPKServer = false;
            }
            // CSV data is reset after the PK flag has been set.
            CSVDataParser.Instance.ResetCSVData();
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_POPULARPOINT_INFO_SENDCOMPLETE :			//카오스에 입성했다. 이벤트 선점횟수 리스트 받았는다. 
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("CCOMMAND_GC_POPULARPOINT_INFO_SENDCOMPLETE ");
            }
            // The branches are checked in a fixed order: the chaos UI flag, then the lobby chaos
            // flag, then a chaos guild ID above 0, and finally the own territory. Only the first
            // match runs.
            if (CSRankManager.Instance.IsOpenChaosUI)
            {
                CSG1_34 tUI = (CSG1_34)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_34");
                tUI.InitUI();
                CSRankManager.Instance.IsOpenChaosUI = false;
                // Each UI branch clears its open flag and turns input blocking off, so a later
                // POPULARPOINT message falls through to the scene or territory branches.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            }
            else if (CSRankManager.Instance.IsOpenLobbyChaosUI)//##혼돈_로비_키조사1
            {
                CSG1_39 tUI = (CSG1_39)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_39");
                if (tUI != null)
                {
                    tUI.InitUI();
                }
                CSRankManager.Instance.IsOpenLobbyChaosUI = false;
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                
                // The act_revenge retention event is recorded only on the lobby chaos path.
                TSingleton<SGIgawManager>.Instance.Retention ("act_revenge");
            }
            else if (GuildManager.Instance.CurChaosGuildID > 0)
            {
                // CurChaosGuildID is set by the OTHERGUILD_ALLMEMBERINFO case below. Any positive
                // value sends this message to the GUILDAREA scene.
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);//##_최적화 다중페치 H
            }
            else//자신의 영지로 
            {
                // With no chaos UI flag and no chaos guild set, g2_3 under uimainroot is sent an
                // update naming the g2_3_4_5_Chaos game object.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0,"g2_3_4_5_Chaos");
            }
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1 :			//카오스에서 다른 길드영지로 이동할때. 생존자 정보
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1");
            }
            long GID=0;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out GID)) { return ; }
            // The guild ID is stored before the GUILDCHAOS scene change, so it is already set when
            // that scene loads and when a later POPULARPOINT message checks it.
            LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID = GID;

            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDCHAOS);//##_최적화 다중페치 G
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_REMOVE_EFFECT_PAR1ANI :
        {
            long ti64_go;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_go)) { return ; }
            if (CSUtils.IsDebug()) { Debug.Log("애니시작 해라."); }
            LeanTween.delayedCall(0.5f, ()=>{

                
            });
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_REMOVE_EFFECT_PAR1:
        {
            long ti64_go;
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out ti64_go)) { return ; }
            LeanTween.delayedCall(0.5f, ()=>{

               
            });
                
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USERINFO_CHANGE:
        {
        }
           
            break;
        case PacketCommandID.PCCOMMANDID_GC_USERINFOEX_SEND_COMPLETE_PAR1:
        {
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USERINFOEX_SEND_COMPLETE_PAR2:
        {
            //pdatasize
        }
            break;
        case PacketCommandID.PCCOMMANDID_GC_USERINFOEX_SEND_COMPLETE_PAR3:
        {
            //rdatasize
        }
            break;

        case PacketCommandID.PCOMMANDID_GC_ACK_OTHERPLAYERINFO_SEND_COMPLETE_PAR2:
        {

        }
            break;
        case PacketCommandID.PCOMMANDID_GC_ACK_OTHERPLAYERINFO_SEND_COMPLETE_PAR3:
        {
        }
            break;
        case PacketCommandID.PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1:
        {
            long param1 = 0;
            // The popped value is the other player's ID and is passed to UpdateUserInfo with the
            // value 1.
            if (!GlobalVar.Instance.PopMyVar(GlobalVar.KeyType.first, out param1)) { return ; }
            if (CSUtils.IsDebug()) { Debug.Log("PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1 " + param1); }
					// The chat UI is hidden and s1_3 is closed, then g25_1 is opened, filled and
					// its tab updated. Input blocking is lifted and the pending user reset request
					// is cancelled last.
					CSChatManager.Instance.Set_Active_ChatUI (false);
                    TSingleton<UIPrefabManager>.Instance.UIDelete("s1_3");
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g25_1");
                    CSG25_1 tUI = (CSG25_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_1");
                    tUI.UpdateUserInfo( param1,1);
                    tUI.UpdateTab();
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    TSingleton<CSUIManagerUtils>.Instance.CancelResetUserRequest();


        }
            break;
        case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0:
        {
            // The whole command is passed to CSGamePacket, which reads its own data.
            TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0();
            
        }
            break;
        default:
            // Unhandled IDs write a debug log and change nothing.
            if (CSUtils.IsDebug()) { Debug.Log("OnCommand(PacketCommandID Is Default : Warnning " + CommandID); }
            break;
        }

			
    }

    /// <summary>
    /// Builds a chat line from the string for par1, a {CMD EID TID} tag, the commander name in
    /// brackets and a colour tag followed by the string for par2. The name is looked up in the
    /// CMD_NAME_CLIENT column of the Commander CSV by EID. TID stays 0 when no commander matches
    /// EID. For example, EID 7 with TID 120 gives "...{CMD 7 120} [name]  {C F05A1EFF}...".
    /// </summary>
    public  string MakeChatLogOfCMD(long EID , int par1, int par2)
    {
        long CMD_TID = 0;
        Commander pCMD = CSPlayer.Instance.GetCommander(EID);
        if (pCMD != null)
        {
            CMD_TID = pCMD.GetCMD_TID();
        }
        string temp = CSVDataParser.Instance.GetCSVData("Commander", "CMD_NAME_CLIENT", EID);
        string temp2 = " [" + SMGUIManager.GUIManager.GetStringFromStringTable(temp) + "] ";
        string strOut = StringManager.Instance.GetOriginStringFromStringTable (par1);
        strOut += "{CMD " + EID.ToString() + " " + CMD_TID.ToString() +"}"+ temp2 + " {C F05A1EFF}" + StringManager.Instance.GetOriginStringFromStringTable (par2);
        return strOut;
    }
    
    /// <summary>
    /// Same layout as MakeChatLogOfCMD, except that the par1 text also starts with the {C C8FF64FF}
    /// tag and the par2 text uses that tag instead of {C F05A1EFF}.
    /// </summary>
    public  string MakeChatLogOfCMDByMe(long EID , int par1, int par2)
    {
        long CMD_TID = 0;
        Commander pCMD = CSPlayer.Instance.GetCommander(EID);
        if (pCMD != null)
        {
            CMD_TID = pCMD.GetCMD_TID();
        }
        string temp = CSVDataParser.Instance.GetCSVData("Commander", "CMD_NAME_CLIENT", EID);
        string temp2 = " [" + SMGUIManager.GUIManager.GetStringFromStringTable(temp) + "] ";
        string strOut = "{C C8FF64FF}"+StringManager.Instance.GetOriginStringFromStringTable (par1);
        strOut += "{CMD " + EID.ToString() + " " + CMD_TID.ToString() +"}"+ temp2 + " {C C8FF64FF}" + StringManager.Instance.GetOriginStringFromStringTable (par2);
        return strOut;
    }
    /// <summary>
    /// Builds an item chat line from the string for par1, an {ITM UID TID} tag, the bracketed item
    /// name from the ITEM_STRING column of the Item CSV and a colour tag followed by the string for
    /// par2. When no item has that UID, ITM_TID stays 0 and the name lookup uses 0.
    /// </summary>
    private string MakeChatLogOfITM(long EID , int par1, int par2)
    {
        long ITM_TID = 0;
        long rank = 0;
        ItemComponent pITM = CSPlayer.Instance.GetItemByUID(EID);
        if (pITM != null)
        {
            // The item TID is read from the item's attributes, and the grade is read from the Item
            // CSV with that TID.
            pITM.GetData(GameDefine.ItemAttributes.ITEM_TID, out ITM_TID);
            rank = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", ITM_TID );
        }
        string temp = CSVDataParser.Instance.GetCSVData("Item", "ITEM_STRING", ITM_TID);
        string temp2 = " [" + SMGUIManager.GUIManager.GetStringFromStringTable(temp) + "] ";
        string strOut = StringManager.Instance.GetOriginStringFromStringTable (par1);
        strOut += "{ITM " + EID.ToString() + " " + ITM_TID.ToString() +"}"+ temp2 + " {C F05A1EFF}" + StringManager.Instance.GetOriginStringFromStringTable (par2);
        if (CSUtils.IsDebug())
        {
            Debug.Log(strOut);
        }
        return strOut;
    }

    private void OnInsertNewCharacter()			//새로운 지휘관 집합 UI
    {

        if (CSUtils.IsDebug()) { Debug.Log("OnInsertNewCharacter "); }
        // g11_4 is opened with the values 0 and 1 through UIValOpen.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_4",0,1);//새로운 사용자의 케릭터 생성 결과이다
    }
    /// <summary>
    /// Reuses g11_4 if it is already open and only initialises it with InitUI(0) when it has to be
    /// opened here. Either way, warning label 2 is set afterwards.
    /// </summary>
    private void OnInsertAnotherCharacter()
    {
        if (CSUtils.IsDebug()) { Debug.Log("OnInsertAnotherCharacter "); }
        CSG11_4 tUI= null;
        if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_4"))
            tUI = (CSG11_4)TSingleton<UIPrefabManager>.Instance.GetUIManager("g11_4");
        else
        {
            tUI = (CSG11_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g11_4");
            tUI.InitUI(0);
        }
        if (tUI != null)
            tUI.SetWarningLabel(2);
    }
}	
