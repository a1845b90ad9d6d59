/*
 * Dispatches every packet the server sends to this client. ProcessSerializedPacket casts the
 * numeric command ID to PacketCommandID and runs one switch case per command. Most cases read
 * fixed fields from DataBuf with a CInputBuffer at offset 0, in the exact order the sender wrote
 * them. They then pass the values to a singleton (CSGamePacket, GuildManager, CSBattleObjectMgr,
 * CSChatManager, CSLoginConnector and others) or refresh open windows through UIPrefabManager.
 * Other cases pass the raw buffer, and sometimes dataLength, on for the receiver to parse, and
 * many also send achievement or retention events after the main update.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

// 서버로부터 패킷이 들어왔을 때 처리하는 부분.
public partial class CSPlayer
{
	/// <summary>
	/// Entry point for one received packet. a_PacketCommanderID picks the case. DataBuf holds the
	/// payload, and dataLength is the byte count that the action-list loop counts down and that
	/// some receivers take with the buffer. Each case reads only the fields it uses. Because each
	/// read moves the buffer forward, changing the type or order of one read shifts every value
	/// after it, so read sequences must match the packet layout exactly.
	/// </summary>
	public void ProcessSerializedPacket(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{
		// The int is cast straight to the enum and there is no default case. An ID with no
		// matching case falls out of the switch untouched, so unhandled commands are dropped
		// silently.
		switch((PacketCommandID)a_PacketCommanderID)
		{
		case PacketCommandID.PCCOMMAND_GC_ACK_REQGUESTID_BIN_VAR3:
			{
				// Every CInputBuffer here starts at offset 0 and each Read call moves it forward.
				// The guest ID reply is the user number, then two ASCII strings, passed to the
				// login connector in that order.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_usn = buf.ReadVarint64();
				string mobile_bind_id = buf.ReadAsciiString();
				string join_date = buf.ReadAsciiString();

				CSLoginConnector.Instance.ReceiveGuestID(l_usn, mobile_bind_id, join_date);                
			}
			break;
		case PacketCommandID.PACKET_COMMAND_MSG_GENERAL:
			{
				// General message packets go to MsgSystem2 as raw bytes with their length, and
				// that system parses them itself.
				MsgSystem2.Instance.OnMessageFromServer(dataLength, DataBuf);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_ACK_REQ_CMDREINFORCE_BIN_3:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Reinforce_CmdUID = buf.ReadVarint64();

				// The reinforce result is applied first, then one commanderReinforce achievement
				// step is counted. The evolve, decompose and enhance cases below follow the same
				// order: state update, then achievement.
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3(l_Reinforce_CmdUID);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.commanderReinforce, 1);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_ACK_REQ_CMDEVO_BIN_1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The evolve reply carries only the commander UID, read as a 64-bit varint like
				// nearly every numeric field in this method.
				Int64 l_Evolve_CmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REQ_CMDEVO_BIN_1(l_Evolve_CmdUID);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.commanderEvolution, 1);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The compose completion carries a single varint, passed on as the commander TID.
				Int64 l_cmdTID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1(l_cmdTID);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The awaken reply is one commander UID, with no achievement step.
				Int64 l_Awaken_CmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1(l_Awaken_CmdUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_END_SELL_ITEM_BIN_0:
			{
				// The sell end has no payload, and unlike the decompose end below it counts no
				// achievement.
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0 ();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_END_DMT_ITEM_BIN_0:
			{
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0 ();
				// Only the decompose end reports an itemDecomposition step.
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.itemDecomposition, 1);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1:
			{
				// The improve, enhance, SMT, remodel and MNF item results are parsed inside
				// CSGamePacket, so the buffer and its length go through unchanged. Only enhance
				// adds an achievement step.
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1(dataLength, DataBuf);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1:
			{
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1(dataLength, DataBuf);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.itemEnhance, 1);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_RES_SMT_ITEM_BIN_1:
			{
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_SMT_ITEM_BIN_1(dataLength, DataBuf);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1:
			{
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1(dataLength, DataBuf);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_RES_MNF_ITEM_BIN_1:
			{
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_MNF_ITEM_BIN_1(dataLength, DataBuf);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3: //보석 교체
			// The jewel change reply is parsed by CSGamePacket from the raw buffer.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETED_ITEM_BIN_VAR2: //아이템 삭제
			{
				// Deleted item: the one UID is removed from the local nation that
				// myPlayerInfoManager holds.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 lItemUID = buf.ReadVarint64();

				myPlayerInfoManager.GetMyNation().DeleteItem (lItemUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_TEST:
			// The test packet is handed whole to OnTestPacket.
			OnTestPacket(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_EQUIPITEM_BIN_VAR2:
			{
				// Equip and unequip replies share one layout: commander UID, item slot TID, item
				// UID, in that order.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Equip_CmdUID = buf.ReadVarint64();
				Int64 l_Equip_ItemSlotTID = buf.ReadVarint64();
				Int64 l_Equip_UID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2(l_Equip_CmdUID, l_Equip_ItemSlotTID, l_Equip_UID);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_UnEquip_CmdUID = buf.ReadVarint64();
				Int64 l_UnEquip_ItemSlotTID = buf.ReadVarint64();
				Int64 l_UnEquip_UID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2(l_UnEquip_CmdUID, l_UnEquip_ItemSlotTID, l_UnEquip_UID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_EXPENDITEMSLOT:
			// The item slot expansion reply has no payload to read.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_EXPENDITEMSLOT();
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3:
			{
				// Jewel slot extension reply: commander UID, equip position, then item UID.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Extend_CmdUID = buf.ReadVarint64();
				Int64 l_Extend_EquipPos = buf.ReadVarint64();
				Int64 l_Extend_ItemUID = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3(l_Extend_CmdUID, l_Extend_EquipPos, l_Extend_ItemUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR:
			// The command name is logged only when CSUtils.IsDebug() is true. The same guard wraps
			// nearly every log in this method.
			if (CSUtils.IsDebug())
			{
				Debug.Log(PacketCommandID.PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR.ToString());
			}
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_VAR1:
			if (CSUtils.IsDebug())
			{
				Debug.Log(PacketCommandID.PCCOMMAND_GC_RESULT_VAR1.ToString());
			}
			// This generic result command is routed to the mileage handler, which parses the
			// buffer itself.
			TSingleton<CSGamePacket>.Instance.OnRcv_ResultMileage (dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1:
			// The squad team change reply is passed raw with its length.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1 (dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0:
			// The commander position confirmation has no payload.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0 ();
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Go-to-war reply: one slot position, read as a varint.
				Int64 l_slotPos = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1(l_slotPos);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_USE_ITEMCMD_CHANGE_IDLE_STATUS_VAR1:
			// g10_17 is updated only while it is active. The `as` cast with a null check also
			// skips it if the registered manager is another type. UpdateData takes the buffer
			// before the length.
			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_17"))
			{
				CSG10_17 g10_17 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_17") as CSG10_17;
				if (g10_17 != null)
				{
					g10_17.UpdateData(DataBuf, dataLength);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2:
			{
				// The action list payload is a run of (Var, Value) pairs with no count field, so
				// the loop reads pairs until dataLength reaches zero.
				List<VarDataPair> actionListResult = new List<VarDataPair>();

				int index = 0;
				while (dataLength > 0)
				{
					// A new buffer is opened at the current offset for each pair. buf.Length() is
					// taken as the bytes that pair used, and both index and the remaining
					// dataLength move by it. Example: a pair of 1 + 3 bytes moves index from 0 to
					// 4 and cuts dataLength by 4. An empty payload skips the loop and passes an
					// empty list on.
					CInputBuffer buf = new CInputBuffer(DataBuf, index);

					// The Var is a 32-bit varint and the Value a 64-bit varint, so the two reads
					// must stay in this order.
					int l_actionListVar = buf.ReadVarint32();
					Int64 l_actionListValue = buf.ReadVarint64();

					index += buf.Length();
					dataLength -= buf.Length();

					VarDataPair result = new VarDataPair();
					result.Var = l_actionListVar;
					result.Value = l_actionListValue;

					actionListResult.Add(result);
				}

				// The stored battle data is always updated. The live battle controller reloads
				// only while IsBattleStarted is true, so a list that arrives before a battle
				// starts is kept only in m_Battledata.
				CSBattleObjectMgr.Instance.m_Battledata.UpdateActionList(actionListResult);
				if (CSBattleObjectMgr.Instance.IsBattleStarted)
				{
					CSBattleObjectMgr.Instance.GetBattleController().UpdateActionListFromServer();
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_PCINFO_NORMAL_VAR2:
			{
				// The normal player info update carries one account ID and a single Var/Value
				// pair, which is wrapped in a one-item list so UpdateNormalData can take it like a
				// longer update.
				List<VarDataPair> playerInfoVarList = new List<VarDataPair>();

				int index = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, index);

				// The account ID comes first, then the 32-bit Var and the 64-bit Value.
				Int64 l_AID = buf.ReadVarint64();
				int l_normal_Var = buf.ReadVarint32();
				Int64 l_normal_Value = buf.ReadVarint64();

				VarDataPair result = new VarDataPair();
				result.Var = l_normal_Var;
				result.Value = l_normal_Value;
				playerInfoVarList.Add(result);

				//CSPlayer 데이터 추가
				PlayerInfoManager _tmpPlayerInfoManager = CSPlayer.Instance.GetPlayerInfo(l_AID);
				// The pair is applied to the PlayerInfoManager that GetPlayerInfo returns for that
				// account ID, with the ID passed again alongside it.
				CSPlayer.Instance.UpdateNormalData(_tmpPlayerInfoManager, playerInfoVarList, l_AID);

				//업적 체크
				Int64 playerLevel = CSUsersInfo.Instance.GetPlayerLevel(0);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.playerLevel, playerLevel);		
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_ADD_BUILDING_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Building add, move and delete results start with a 16-bit result. A value above
				// 0 takes the empty success branch, and 0 or below is logged as a failure in debug
				// builds.
				Int16 l_ResultAddBuilding = buf.ReadVarint16();

				Int64 l_ResultAddBuilding_PlayerBufUID = buf.ReadVarint64();

				if (l_ResultAddBuilding > 0)
				{
				}
				else
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Building Create Failed.");
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_MOVE_BUILDING_VAR4:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int16 l_ResultMoveBuilding = buf.ReadVarint16();

				// After the buffer UID, the move result adds the new grid X and Y as 32-bit
				// varints.
				Int64 l_ResultMoveBuilding_PlayerBufUID = buf.ReadVarint64();
				int l_ResultMoveBuilding_gridPosX = buf.ReadVarint32();
				int l_ResultMoveBuilding_gridPosY = buf.ReadVarint32();

				if (l_ResultMoveBuilding > 0)
				{
				}
				else
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Building Move Failed.");
					}
				}

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_DELETE_BUIDLING_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The delete result uses the same result-then-UID layout as the add result.
				Int16 l_ResultDeleteBuilding = buf.ReadVarint16();

				Int64 l_ResultDeleteBuilding_PlayerBufUID = buf.ReadVarint64();

				if (l_ResultDeleteBuilding > 0)
				{
				}
				else
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Building Delete Failed.");
					}
				}

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_UPGRADE_BUILDING_VAR1:
			{
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_UPGRADE_STAR_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Star upgrade: the first value is the result and the second the star TID. Only a
				// positive result passes the TID to CSGamePacket, and anything else is only logged
				// in debug builds.
				Int64 l_ResultUpgradeStar = buf.ReadVarint64();
				Int64 l_ResultUpgradeStar_StarTID = buf.ReadVarint64();

				if (l_ResultUpgradeStar > 0)
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2(l_ResultUpgradeStar_StarTID);
				}
				else
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Constellation Upgrade Failed.");
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1.ToString());
                }

				// The skill value is read as a 32-bit varint and widened to Int64.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_upgradedStiSkill = buf.ReadVarint32();
				Debug.LogError(l_upgradedStiSkill);

				// A value of 0 sends the skilltree init retention key, and any other value sends
				// the plain skilltree key.
				if(l_upgradedStiSkill == 0)		// 초기색상 선택 했을때
					TSingleton<SGIgawManager>.Instance.Retention("act_skilltree_init");
				else
					TSingleton<SGIgawManager>.Instance.Retention("act_skilltree");

				// The g13_3 children are refreshed first, then the mask is redrawn. Only a
				// positive value marks that skill as learned, so the 0 case redraws without
				// marking any skill.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g13_3, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g13_3);

				CSG13_3 box = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g13_3) as CSG13_3;
				if (box) {
					box.UpdateMask();
					if(l_upgradedStiSkill > 0)
						box.SetSkillLearnState(l_upgradedStiSkill, true);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_CS_USER_DELETED_ITEMOK_BIN1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The deleted player buffer UID arrives as a 32-bit varint, unlike most UIDs here.
				Int32 l_BufUID = buf.ReadVarint32();

				// The local nation is looked up through this player's own AID, and a null nation
				// skips the delete. Success and failure are only logged.
				PlayerInfoManager _tmpPlayerInfoManager = GetPlayerInfo(Instance.GetMyAID());
				PlayerData.Nation _myNation = _tmpPlayerInfoManager.GetMyNation();

				if (_myNation != null)
				{
					if (_myNation.DeletePlayerBuf(l_BufUID) == true)
					{
						if (CSUtils.IsDebug())
						{
							Debug.Log("DeletePlayerBuf succeed ");
						}
					}
					else
					{
						if (CSUtils.IsDebug())
						{
							Debug.Log("DeletePlayerBuf failed ");
						}
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_CHANGE_STAR_ACK_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The star change reply is one varint, passed straight to CSGamePacket.
				Int64 l_ResultChangeStarAck = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1(l_ResultChangeStarAck);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// MOS init reply: one commander UID.
				Int64 l_initMosType_CmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1(l_initMosType_CmdUID);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The MOS type change completion carries a commander TID.
				Int64 l_cmdTID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1(l_cmdTID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_USE_CMD_EXPITEM_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The experience item result reads the type before the commander UID, and
				// CSGamePacket takes them in that order.
				Int64 l_use_CmdExpItem_Type = buf.ReadVarint64();
				Int64 l_use_CmdExpItem_CmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_ResultUseCmdExpItem(l_use_CmdExpItem_Type, l_use_CmdExpItem_CmdUID);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The skill init reply carries only the commander UID.
				Int64 l_Skill_InitCmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(l_Skill_InitCmdUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CMD_SKILL_CHANGE_PAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_cmdUID = buf.ReadVarint64();

				// The commander is looked up by UID. An unknown UID sends no message at all.
				PlayerData.Commander _tmpCommander = instance.GetCommander(l_cmdUID);
				if (_tmpCommander != null)
				{
					// Two values are read from the commander by numeric key. The list then holds
					// the first value twice and the second value twice, in the order
					// SYS_CMD_SKILL_CHANGE_RESULT receives them.
					Int64 l_cmdTID = 0;
					_tmpCommander.GetData(40130, out l_cmdTID);
					Int64 l_skillTID = 0;
					_tmpCommander.GetData(130, out l_skillTID);

					List<Int64> data = new List<Int64>();
					data.Add(l_cmdTID);
					data.Add(l_cmdTID);
					data.Add(l_skillTID);
					data.Add(l_skillTID);
					
					MsgSystem2.Instance.OnMessage("SYS_CMD_SKILL_CHANGE_RESULT", 0, 0, null, null, data);
				}
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_POS_ARRIVED:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Position arrival: commander UID, old range, new range, direction and delay, read
				// and passed to the battle object manager in that order.
				Int64 l_cmduid = buf.ReadVarint64();
				Int64 l_oldRange = buf.ReadVarint64();
				Int64 l_newRange = buf.ReadVarint64();
				Int64 l_direction = buf.ReadVarint64();
				Int64 l_delay = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.ProcessCommanderChangePosition(l_cmduid, l_oldRange, l_newRange, l_direction, l_delay);
				// The debug log leaves out the direction value.
				if (CSUtils.IsDebug())
				{
					Debug.Log("POS Arrived CMDID:" + l_cmduid + " l_old: " + l_oldRange + " l_new: " + l_newRange + " l_delay: " + l_delay);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHAT_CHANNEL:
			{
				// Channel chat layout: sender AID, channel ID, parameter type, parameter TID and
				// UID, before and after values and a flag, then two Unicode strings, text first
				// and sender name second.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_AID = buf.ReadVarint64();
				Int64 l_channelID = buf.ReadVarint64();
				Int64 l_parType = buf.ReadVarint64();
				Int64 l_parValueTID = buf.ReadVarint64();
				Int64 l_parValueUID = buf.ReadVarint64();
				Int64 l_beforePar1 = buf.ReadVarint64();
				Int64 l_afterPar1 = buf.ReadVarint64();
				Int64 l_Flag = buf.ReadVarint64();
				string l_ChatText = buf.ReadUnicodeString();
				string l_Name = buf.ReadUnicodeString();

				// A positive flag delays delivery by one second through LeanTween. The lambda
				// captures locals declared in this case block, so each packet keeps its own
				// values. A flag of 0 or below delivers at once with the same arguments.
				if (l_Flag > 0)
				{
					float delayTime = 1f;
                    LeanTween.delayedCall(delayTime, () =>
					{
						CSChatManager.Instance.OnReceiveChat(l_AID, l_channelID, l_parType, l_parValueTID, l_parValueUID, l_beforePar1, l_afterPar1, l_ChatText, l_Name);
					});
				}
				else
				{
					CSChatManager.Instance.OnReceiveChat(l_AID, l_channelID, l_parType, l_parValueTID, l_parValueUID, l_beforePar1, l_afterPar1, l_ChatText, l_Name);
				}
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_CHAT_WHISPER:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The whisper layout differs from channel chat: channel UID first, the name string
				// between the IDs, then three previous-channel values, the previous name and
				// finally the message.
				Int64 l_Channel_UID = buf.ReadVarint64();
				Int64 l_AID = buf.ReadVarint64();
				string l_USER_NAME = buf.ReadUnicodeString();
				Int64 l_Pre_CHANNEL_TID = buf.ReadVarint64();
				Int64 l_Pre_CHANNEL_UID = buf.ReadVarint64();
				Int64 l_Pre_CHANNEL_UID_2 = buf.ReadVarint64();
				string l_PreName = buf.ReadUnicodeString();
				string l_Msg = buf.ReadUnicodeString();

				// Whispers reuse the channel chat entry with the parameter fields set to zero.
				CSChatManager.Instance.OnReceiveChat(l_AID, l_Channel_UID, 0, 0, 0, 0, 0, l_Msg, l_USER_NAME);

				// When the sender AID equals this player's AID, the whisper channel is set from
				// the third previous-channel value and the previous name. Whispers from others
				// leave it unchanged.
				if (l_AID == instance.GetMyAID())
				{
					CSChatManager.Instance.SetChannelWhisper(l_Pre_CHANNEL_UID_2, l_PreName);
				}
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_BATTLE_RESULT_BIN_VAR8:
			// Each battle mode's result is parsed by CSGamePacket. These calls take the buffer
			// before the length, the reverse of the item handlers above.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_PVE_BATTLE_RESULT(DataBuf, dataLength);
			break;
		case PacketCommandID.PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6 (DataBuf, dataLength);
			break;
		case PacketCommandID.PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6 (DataBuf, dataLength);
			break;

		case PacketCommandID.PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2 (DataBuf, dataLength);
			break;
		case PacketCommandID.PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5 (DataBuf, dataLength);
			break;
		case PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5(DataBuf, dataLength);
			break;
		case PacketCommandID.PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10 (DataBuf, dataLength);
			break;

		case PacketCommandID.PCCOMMAND_GC_CHATLINK_INFO_USER_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The user link info is read only while the chat manager has a request pending.
				// The flag is cleared afterwards, so an unrequested or repeated reply is dropped
				// without reading the buffer.
				if (CSChatManager.Instance.IsRequestUserInfo == true)
				{
					Int64 l_usn = buf.ReadVarint64();
					CSGameConnector.Instance.OnReceive_ChatLInkInfo_User(l_usn);
					CSChatManager.Instance.IsRequestUserInfo = false;
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHATLINK_INFO_COMMANDER_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Champion link info: commander TID, then star grade.
				Int64 l_cmdTID = buf.ReadVarint64();
				Int64 l_starGrade = buf.ReadVarint64();
				CSGameConnector.Instance.OnReceive_ChatLInkInfo_Champion(l_cmdTID, l_starGrade);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHATLINK_INFO_ITEM_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Item link info reads the star grade UID before the item TID.
				Int64 l_starGradeUID = buf.ReadVarint64();
				Int64 l_itemTID = buf.ReadVarint64();
				CSGameConnector.Instance.OnReceive_ChatLInkInfo_Item(l_starGradeUID, l_itemTID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_WITHDRAW_GUILD_BIN_VAR2:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_WITHDRAW_GUILD_BIN_VAR2.ToString());
                }

				// Guild packets go straight to GuildManager, which parses the raw buffer. Only the
				// list packets also pass the length.
				GuildManager.Instance.OnReceive_Guild_WithDraw(DataBuf);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLETE_GUILDMEM_BIN_VAR2:
			// Recommended guild entries arrive with their length, and a separate completion packet
			// follows.
			GuildManager.Instance.OnReceive_GuildList_Recommand(DataBuf, dataLength);
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILDINFO_BIN_VAR6:
			// Full guild info is parsed inside GuildManager from the buffer alone.
			GuildManager.Instance.OnReceive_GuildInfo(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLETE_RECOMMENDGUILDLIST_BIN_VAR2:
			// The recommendation list end has no payload, and only marks the list as finished.
			GuildManager.Instance.OnReceive_GuildList_Recommand_Complete();
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLETE_GUILDLIST_BIN_VAR2:
			// Guild list entries are passed with their length.
			GuildManager.Instance.OnReceive_GuildList(DataBuf, dataLength);
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILDLIST_BIN_VAR2:
			{

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_COMPLETE_GUILDLIST_BIN_VAR2");
                }

				// This case hands the buffer to the list completion handler.
				GuildManager.Instance.OnReceive_GuildList_Complete(DataBuf);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SEARCH_GUILD_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The searched guild UID is forwarded only when the g1_29 manager exists.
				// IsAfterSearch is set before the update message is sent, with the guild UID as
				// its value.
				Int64 lGuildUID = buf.ReadVarint64();

				if(TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g1_29))
				{
					CSG1_29 g1_29 = (CSG1_29)TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g1_29);
					g1_29.IsAfterSearch = true;
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_29, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, lGuildUID, GOConstants.g1_29);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_MAKE_GUILD_BIN_VAR2:
			{
				// After guild creation is recorded locally, the agit for the new guild is
				// requested at once.
				GuildManager.Instance.OnReceive_MakeGuild_Complete(DataBuf);
				GuildManager.Instance.Request_CreateGuildAgit();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETED_GUILD_BIN_VAR1:
			{
				GuildManager.Instance.OnReceive_Guild_Deleted(DataBuf);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILDMEM_LIST_BIN_VAR5:
			// Member entries arrive one packet at a time, and the completion packet below closes
			// the list.
			GuildManager.Instance.OnReceive_Guild_PlayerList(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLETE_GUILDMEM_LIST_BIN_VAR5:
			{
				// Once the member list is complete, input blocking is lifted and the pending guild
				// reset request is cancelled.
				GuildManager.Instance.OnReceive_Guild_PlayerList_Complete(DataBuf);
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				TSingleton<CSUIManagerUtils>.Instance.CancelResetGuildRequest();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILD_NOTICE_VAR1:
			GuildManager.Instance.OnReceive_Guild_Notice(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILD_INTRO_VAR1:
			GuildManager.Instance.OnReceive_Guild_Intro(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILDINFO_BIN_VAR1:
			GuildManager.Instance.OnReceive_GuildInfo_OneVar(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_GUILDMEMDUTY_BIN_VAR2:
			// Member duty changes, bans and applications are each parsed by their own GuildManager
			// handler.
			GuildManager.Instance.OnReceive_Update_Guild_Memduty(DataBuf);
			break;
		case PacketCommandID.PCCOMMAND_GC_GUILD_BANNED_BIN_VAR2:
			GuildManager.Instance.OnReceive_Guild_Banned(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_APPLY_GUILD_BIN_VAR1:
			GuildManager.Instance.OnReceive_apply_guild(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_GUILD_ERROR_MSG_VAR2:
			// Guild error messages are parsed and shown by GuildManager.
			GuildManager.Instance.OnReceive_Guild_Error(DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLTE_CHANGE_GUILDSFLAG_VAR0:
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_COMPLTE_CHANGE_GUILDSFLAG_VAR0.ToString());
                }

				// A flag change refreshes the flag child of g1_17 and the icon child of g1_16,
				// each only if that window's manager exists.
				bool _tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger (GOConstants.g1_17);

				if(_tmpBool == true)
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_17, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_17_2_0_0_Flag);

				_tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger (GOConstants.g1_16);

				if(_tmpBool == true)
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_16, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_16_0_0_0_Icon);
			}
			break;

		case PacketCommandID.PCCOMMAND_CS_USER_DELETED_CHARACTER_NAME_BIN1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// For a deleted character, the user number comes before the stored name, which is
				// a Unicode string.
				Int64 l_Usn = buf.ReadVarint64();
				string l_DeletedName = buf.ReadUnicodeString();

				CSUsersInfo.Instance.UpdateUserPlayerNameInfo(l_DeletedName, l_Usn);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_HARVEST_BIN_VAR3:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_HARVEST_BIN_VAR3.ToString());
                }

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Harvest: harvester AID, silver just collected, silver left in the building.
				// g18_1 is updated only if present, but the collect retention event is always
				// sent.
				Int64 l_haververAID = buf.ReadVarint64();
				Int64 l_harvervSilverCount = buf.ReadVarint64();
				Int64 l_totalSilverCountInBuilding = buf.ReadVarint64();

				CSG18_1 CSG18_1Instance = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g18_1) as CSG18_1;
				if (CSG18_1Instance != null)
				{
					CSG18_1Instance.OnReceiveHarvest(l_haververAID, l_harvervSilverCount, l_totalSilverCountInBuilding);
				}

				TSingleton<SGIgawManager>.Instance.Retention("act_collect");
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2.ToString());
                }

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Accumulated silver reaches g18_1 only when its manager exists, and otherwise the
				// value is dropped.
				Int64 l_accumulatedSilver = buf.ReadVarint64();

				CSG18_1 CSG18_1Instance = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g18_1) as CSG18_1;
				if (CSG18_1Instance != null)
				{
					CSG18_1Instance.OnReceiveRequestAccum(l_accumulatedSilver);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPGRADED_BUILDINGLEVEL_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The quest ID enters the quest dialog system as a BuildingFirstUpgrade event,
				// then the quest guide is refreshed.
				Int64 l_questID = buf.ReadVarint64();

				TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)QuestEvents.BuildingFirstUpgrade, l_questID);

				TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_MODIFY_QUEST_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// lr is the completed quest value. It drives the QuestCompleted event, the guide,
				// mission and alarm refreshes, and then three analytics checks that each test
				// their own range.
				Int64 lr = buf.ReadVarint64();

				TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)QuestEvents.QuestCompleted, lr);

				TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
				// The mission UI is refreshed with the same value that raised the event.
				TSingleton<CSUIManagerUtils>.Instance.UpdateMissionUI(lr);
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

				//레벨 BI
				if (lr == 10001)
				{
					// Only exactly 10001 sends this first-time event.
					TSingleton<SGIgawManager>.Instance.FirstTime("tutorial_firststep_clear");
				}

				//1-1 ~ 1-49
				if (21001 <= lr && lr <= 21049)
				{
					// lr is mapped to a level number: 21001 gives 2 and 21049 gives 50. Levels 3
					// to 9 all send a first-time event, but from 10 to 50 only even levels do. So
					// 21011 (level 12) sends level_12, while 21010 (level 11) sends nothing.
					Int64 _targetStage = lr - 21000 + 1;

					if (3 <= _targetStage && _targetStage < 10)
					{
						TSingleton<SGIgawManager>.Instance.FirstTime ("level_" + _targetStage);
					}
					else if (10 <= _targetStage && _targetStage <= 50 && _targetStage % 2 == 0)
					{
						TSingleton<SGIgawManager>.Instance.FirstTime ("level_" + _targetStage);
					}
				}

				//챕터별 스테이지 BI
				if (20001 <= lr && lr <= 20218)
				{
					// For 20001 to 20218, the last two digits are the stage within the mode and
					// the hundreds digit picks the mode. Stages go six to a chapter. Example:
					// 20113 gives stage 13 and mode 1, so chapter (13-1)/6+1 = 3 and stage 13-12 =
					// 1, which sends nor_chap3_stage1. A value ending in 00 gives chapter 1 stage
					// 0, because -1/6 truncates to 0.
					Int64 _chapterStage = lr % 100;
					Int64 _modeType = (lr / 100) % 10;

					Int64 _chapter = (_chapterStage - 1) / 6 + 1;
					Int64 _stageNum = _chapterStage - ((_chapter - 1) * 6);

					StringBuilder stageBuilder = new StringBuilder();

					// Inside the checked range the hundreds digit can only be 0, 1 or 2, so
					// exactly one prefix is added.
					if (_modeType == 0)
					{
						stageBuilder.Append("easy_");
					}
					else if (_modeType == 1)
					{
						stageBuilder.Append("nor_");
					}
					else if (_modeType == 2)
					{
						stageBuilder.Append("hrd_");
					}

					// The key is built as prefix, "chap", chapter number, "_stage", stage number,
					// with no separators between the numbers and the words.
					stageBuilder.Append("chap");
					stageBuilder.Append(_chapter);
					stageBuilder.Append("_stage");
					stageBuilder.Append(_stageNum);

					TSingleton<SGIgawManager>.Instance.FirstTime(stageBuilder.ToString());
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATED_QUEST_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// A general quest update passes the event code and its value together, with no UI
				// refresh here.
				Int64 lQuestCode = buf.ReadVarint64();
				Int64 lr = buf.ReadVarint64();

				TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(lQuestCode, lr);
			}
			break;
        
		case PacketCommandID.PCCOMMAND_CS_USER_CHANGE_CHARACTER_NAME_REQ1:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_ACK_REQ_CHANGENAME_BIN_VAR1");
                }
				
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Result 1 is the duplicate-name path, as its log text says. It ends loading and
				// calls OnInsertAnotherCharacter.
				Int64 l_Result = buf.ReadVarint64();

				if(l_Result == 1)
				{
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("같은 이름 존재.");
                    }
					TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
					OnInsertAnotherCharacter();
				}
				else
				{
					// Any other result ends loading, closes the rename window g11_4 and, if g4_1
					// is active, reopens it on the material tab.
					TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("이름 변경 성공.");
                    }

					TSingleton<UIPrefabManager>.Instance.UIDelete(GOConstants.g11_4);
				    
					if(TSingleton<UIPrefabManager>.Instance.IsUIActivate(GOConstants.g4_1))
					{
						CSG4_1 g4_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g4_1) as CSG4_1;
						g4_1.OnOpenUI (CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL, false);
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_CS_USER_UPDATE_CHARACTER_NAME_BIN1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_Usn = buf.ReadVarint64();
				// Name update: user number, then the new name as a Unicode string.
				string l_ChangedName = buf.ReadUnicodeString();

                if (CSUtils.IsDebug())
                {
                    Debug.Log("바뀐 이름 " + l_ChangedName);
                }

				// The new name is stored for every user. The own-name label in g2_1 is refreshed
				// only when the user number equals this player's AID.
				CSUsersInfo.Instance.UpdateUserPlayerNameInfo(l_ChangedName, l_Usn);

				Int64 l_AID = Instance.GetMyAID();

				if(l_Usn == l_AID)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g2_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g2_1_1_1_2_1_Name);
				}
        
			}
			break;

		case PacketCommandID.PCCOMMAND_CS_USER_UPDATE_GUILD_NAME_BIN1:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_ACK_REQ_CHANGE_GUILDNAME_BIN_VAR1");
                }

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The guild rename result is one varint, judged by CSGamePacket.
				Int64 l_result = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_GuildRename(l_result);
			}	
			break;

		case PacketCommandID.PCCOMMAND_CS_USER_CHANGE_GUILD_NAME_BIN1:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_CHANGE_GUILDNAME_BIN_VAR1");
                }

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// In a guild rename broadcast, the first value is the key for Find_Guild. An
				// unknown guild is skipped and only the local Name changes.
				Int64 l_usn = buf.ReadVarint64();
				string l_str = buf.ReadUnicodeString();

				Guild _tmpGuild = GuildManager.Instance.Find_Guild(l_usn);

				if(_tmpGuild != null)
				{
					_tmpGuild.Name = l_str;
				}
				
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0");
				}
				TSingleton<CSUIManagerUtils>.Instance.UpdateHUD();
			}
			break;

		case PacketCommandID.PCCOMMAND_CS_BATTLE_AUTOMODE_BIN1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The auto-battle state is cast straight to AUTO_BATTLE_STATE with no range check.
				Int64 autobattleState = buf.ReadVarint64();

				CSBattle_UIManager battle_uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager (GOConstants.g5_1) as CSBattle_UIManager;
				if (battle_uimanager != null) 
				{
					// This break leaves the whole switch, so during the tutorial troop the auto
					// button is not touched.
					if (TSingleton<TutorialInfo>.Instance.IsCur10001Troop () == true)
						break;
					
					//오토 설정.
					battle_uimanager.OnUpdateAutoButton((CSBattle_UIManager.AUTO_BATTLE_STATE)autobattleState);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_COMPLETE_QUEST_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The finished quest's UID is removed from the local in-progress list.
				Int64 l_oldQuestUID = buf.ReadVarint64();
				myPlayerInfoManager.GetMyNation().DeleteQuestIng(l_oldQuestUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1.ToString());
                }

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_newQuestTID = buf.ReadVarint64();
				// New quest values of 20000 and above end the loading view one second later, and
				// smaller ones leave it as it is.
				if (l_newQuestTID >= 20000)
				{
					LeanTween.delayedCall(1.0F, () =>
						{
							TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
						});
				}

				// The mission UI is always refreshed. The g10_1 reward view is refreshed only
				// while that window is active.
				TSingleton<CSUIManagerUtils>.Instance.UpdateMissionUI((Int64)l_newQuestTID);

				if (TSingleton<UIPrefabManager>.Instance.IsUIActivate (GOConstants.g10_1))
				{
					CSG10_1 g10_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager (GOConstants.g10_1) as CSG10_1;
					if(g10_1 != null)
					{
						g10_1.UpdateMissionRewardUI();
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0:
			{
                if (CSUtils.IsDebug())
                {
					Debug.Log(PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0.ToString());
                }
				// The shop list reset goes to the local nation before the open packet fills the
				// window.
				Instance.GetPlayerNation().InitNikeShop();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0:
			{
                if (CSUtils.IsDebug()) {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0.ToString());
                }
                // The shop window is opened if its manager does not exist yet, so the grid and
                // button refreshes below have a target.
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g9_1)) {
                    TSingleton<UIPrefabManager>.Instance.UIOpen(GOConstants.g9_1, true, false);
                }
                // The item grid is rebuilt, then both bottom buttons are told to refresh.
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(
                    GOConstants.g9_1, GOConstants.g9_1_2_1_ItemList, 0);
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1, 
                    UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_1_Btn);
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1, 
                    UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_2_Btn);

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g9_1)) {
                    CSG9_1 g9_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g9_1) as CSG9_1;
                    // A pending slot-open count is reported once with the count appended (2 gives
                    // act_market_slotopen2), then cleared so later list packets do not report it
                    // again. Input is re-enabled in the same branch.
                    if (g9_1.OpenSlotCount > 0) {
                        TSingleton<SGIgawManager>.Instance.Retention("act_market_slotopen" + g9_1.OpenSlotCount);
                        g9_1.OpenSlotCount = 0;
                    }
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                }
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SPIRITSHOPLIST_INIT_BIN_VAR0:
			// Spirit shop init, open and refresh carry no payload, and CSGamePacket reads shop
			// state itself.
			TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopInit();
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_SPIRITSHOPLIST_BIN_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopOpen();
			break;

		case PacketCommandID.PCCOMMAND_GC_REFRESH_SPIRIT_BIN_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopRefresh();
			break;

		case PacketCommandID.PCCOMMAND_GC_BUY_SUCCESS_SPIRITTSHOP_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Spirit shop buy success and failure each carry one ID.
				Int64 l_id = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopBuySuccess(l_id);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BUY_FAIL_SPIRITSHOP_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_id = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopBuyFail(l_id);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_USED_SPIRIT_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Spirit use result: spirit type, then effect kind.
				Int64 spiritType = buf.ReadVarint64();
				Int64 effectKind = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_SpiritUseResult(spiritType, effectKind);
			}
			break;


		case PacketCommandID.PCCOMMAND_GC_REFRESH_SPIRITUPDATE_BIN_VAR0:
			// After a spirit refresh, the alarms are updated too.
			TSingleton<CSGamePacket>.Instance.OnRcv_SpiritRefreshed();
			TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
			break;

		case PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_INIT_BIN_VAR0:
			// Lucky temple init and window packets have no payload.
			CSGameConnector.Instance.OnReceive_LucyTemple_Init();
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_LUCKTEMPLE_WINDOW_BIN_VAR1:
			CSGameConnector.Instance.OnReceive_LucyTemple_OpenUI();
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_GET_LUCKYTEMPLE_VALUE_BIN_VAR1:
			{
				//UI보고 있을 때만 받음.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The timer value is passed to the launch handler as a raw varint.
				Int64 timer = buf.ReadVarint64();

				CSGameConnector.Instance.OnReceive_LucyTemple_Launch(timer);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0");
				}
				CSGameConnector.Instance.OnReceive_LucyTemple_Sucess();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_REWARD_FAIL_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 failedAID = buf.ReadVarint64();
				// The lucky temple failure carries the failed player's AID.
				CSGameConnector.Instance.OnReceive_LucyTemple_Fail(failedAID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2:
			{
				int index = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, index);

				// Reward retrieval layout: root type, reward count, effect seconds and a list
				// flag, followed by count triples of type, ID and amount. The count read here sets
				// how many triples are read.
				RewardGetRoot rewardGetRoot = (RewardGetRoot)buf.ReadVarint64();
				Int64 rewardAmountNum = buf.ReadVarint64();
				Int64 rewarEffecdSeconds = buf.ReadVarint64();
				Int64 isListExist = buf.ReadVarint64();

				Int64 i = 0;
				// Flag 1 builds a reward window. Because i is incremented before AddRewardInfo,
				// entries are stored under 1 to count, so a count of 2 stores entries 1 and 2. A
				// count of 0 still queues a window with no entries.
				if (isListExist == 1)
				{
					QuestDialogManager.RewardListInfo rewardListInfo = new QuestDialogManager.RewardListInfo();
					rewardListInfo.SetTitleInfo(rewardGetRoot, rewarEffecdSeconds);

					while (i < rewardAmountNum)
					{
						RewardInfo rw = new RewardInfo();
						rw.m_type = buf.ReadVarint64();
						rw.m_ID = buf.ReadVarint64();
						rw.m_amount = buf.ReadVarint64();

						++i;
						if (CSUtils.IsDebug())
						{
							Debug.Log("type, id, amount : " + rw.m_type + " " + rw.m_ID + " " + rw.m_amount);
						}

						rewardListInfo.AddRewardInfo(i, rw);
					}

					// A fresh increment keys both the stored reward list and the queued message,
					// so the window finds its list. The queue is then checked so the window can
					// show.
					Int64 l_uiIncre = GetNewRewardIncre();
					TSingleton<QuestDialogManager>.Instance.AddRewardListInfo(rewardListInfo, l_uiIncre);
					TSingleton<QuestDialogManager>.Instance.EnqueMsg(QuestDialogManager.Const_RewardWindow_MSGID, 0, 0, 0, l_uiIncre);
					TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
				}
				else
				{
					// Any other flag shows each reward as its own gain text box, with no window.
					while (i < rewardAmountNum)
					{
						Int64 amountType = buf.ReadVarint64();
						Int64 amountID = buf.ReadVarint64();
						Int64 amountVal = buf.ReadVarint64();

						++i;
						MsgSystem2.Instance.ShowGainTextBoxMsg(amountType, amountID, amountVal);
						if (CSUtils.IsDebug())
						{
							Debug.Log("type, id, amount : " + amountType + " " + amountID + " " + amountVal);
						}
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1:
			{
				// Loading and windows are reset before the grid and buttons refresh. The item ID
				// is read afterwards because only the analytics below use it.
				ResetNikeshopLoadingAndWindows();
				TSingleton<UIPrefabManager>.Instance.UpdateGrid(GOConstants.g9_1, GOConstants.g9_1_2_1_ItemList, 0);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1,
					UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_1_Btn);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1,
					UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_2_Btn);
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_nikeshopItemID = buf.ReadVarint64();
                if (CSUtils.IsDebug()) {
                    Debug.LogWarning("<color=aqua> PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1. " + l_nikeshopItemID + " </color>");
                }
				PlayerData.Nation _myNation = CSPlayer.Instance.GetPlayerNation ();
    
				// The bought item's payment type picks the retention key: Portion sends the silver
				// key and Gold the gold key. Any other type, or an item ID the nation does not
				// know, sends nothing.
				PlayerData.CSNikeShopItem _nikeShopItem = _myNation.GetNikeShopItem (l_nikeshopItemID);
				if (_nikeShopItem != null) 
				{
					MoneyType _paymentType = _nikeShopItem.GetProductPayMentType ();
					if (_paymentType == MoneyType.Portion) {
						TSingleton<SGIgawManager>.Instance.Retention ("act_market_silverbuy");
					}
					else if (_paymentType == MoneyType.Gold) {
                        TSingleton<SGIgawManager>.Instance.Retention("act_market_goldbuy");
                    }
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1:
			{
				// A failed purchase resets loading and windows the same way. The failed ID is only
				// logged.
				ResetNikeshopLoadingAndWindows();
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 _nikeshopFailedID = buf.ReadVarint64();
                if (CSUtils.IsDebug()) {
                    Debug.LogWarning("<color=aqua> PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1. " + _nikeshopFailedID + " </color>");
                }
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Leader change carries the new leader's commander UID.
				Int64 l_cmdUID = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1(l_cmdUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_cmdUID = buf.ReadVarint64();
				// Commander lock: UID, then the lock value, passed through as a raw varint.
				Int64 l_bLock = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2(l_cmdUID, l_bLock);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_UPDATE_COMPLETE_BIN_VAR0:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_UPDATE_COMPLETE_BIN_VAR0.ToString());
                }
				// After a list update the same grid and button refresh as on open is run.
				TSingleton<UIPrefabManager>.Instance.UpdateGrid(GOConstants.g9_1, GOConstants.g9_1_2_1_ItemList, 0);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1,
					UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_1_Btn);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g9_1,
					UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g9_1_3_2_Btn);

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g9_1)) {
                    CSG9_1 g9_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g9_1) as CSG9_1;
                    // The refresh type stored on g9_1 picks the retention key and is then reset to
                    // None, so each refresh is reported once. Input is re-enabled in the same
                    // branch.
                    if (g9_1.RefreshType == CSG9_1.REFRESH_TYPE.Price) {
						TSingleton<SGIgawManager>.Instance.Retention("act_market_renewprice");
                    } else if (g9_1.RefreshType == CSG9_1.REFRESH_TYPE.List) {
                        TSingleton<SGIgawManager>.Instance.Retention("act_market_renewlist");
                    }

                    g9_1.RefreshType = CSG9_1.REFRESH_TYPE.None;
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                }
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Sell completion: item UID, then the silver count.
				Int64 l_itemUID = buf.ReadVarint64();
				Int64 l_silverCount = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2(l_itemUID, l_silverCount);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR:
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR.ToString());
                }

                // The mail manager takes in the new list before alarms are refreshed.
                CSMailManager.Instance.OnArrivedMailBasicInfo2(dataLength, DataBuf);
                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

            }
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4.ToString());
                }
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The attachment move reply has four values. The first is used as the mail UID to
				// request deletion, and then the list is refreshed.
				Int64 l_mailPlayerBufUID = buf.ReadVarint64();
				Int64 l_mailPlayerBufTID = buf.ReadVarint64();
				Int64 l_mailPlayerBufVar1 = buf.ReadVarint64();
				Int64 l_mailPlayerBufVar2 = buf.ReadVarint64();
                CSGameConnector.Instance.RequestDeleteMail(l_mailPlayerBufUID);
                TSingleton<CSUIManagerUtils>.Instance.RefreshList();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_USE_ITEM_BIN_VAR60:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_misc_var1 = buf.ReadVarint64();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHANGE_BATTLECHARACTER_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Battle character change: commander UID, current TID, new TID. The same three
				// values go to the battle controller and to the top sprite.
				Int64 l_CmdUID = buf.ReadVarint64();
				Int64 l_CmdTID = buf.ReadVarint64();
				Int64 l_ChangeCmdTID = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.GetBattleController().OnDrawTopObject(l_CmdUID, l_CmdTID, l_ChangeCmdTID);
				CSBattleObjectMgr.Instance.OnDrawTopObjectSprite(l_CmdUID, l_CmdTID, l_ChangeCmdTID);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SELECTED_TARGET_AND_SKILLNUM_PAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Target selection: troops UID, then target ID.
				Int64 l_TroopsUID = buf.ReadVarint64();
				Int64 l_tagetID = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.OnSelectTargetAndSkillPar2(l_TroopsUID, l_tagetID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETED_TARGET_VAR3:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// Deleted target: troops UID, with the experience and silver passed to the removal
				// handler.
				Int64 l_TroopsUID = buf.ReadVarint64();
				Int64 l_Exp = buf.ReadVarint64();
				Int64 l_Silver = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.OnDeleteBattleObjectFromServer(l_TroopsUID, l_Exp, l_Silver);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATEHP_ALLCMD_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// HP arrives as an integer scaled by 1000 and becomes a float, so 750 becomes
				// 0.75f. This all-commander variant also forwards AP and troop HP.
				Int64 l_cmdUID	= buf.ReadVarint64();
				Int64 l_CmdHP	= buf.ReadVarint64();
				Int64 l_CmdAP	= buf.ReadVarint64();
				Int64 l_TroopHP = buf.ReadVarint64();

				float l_CmdCurHP	= (float)l_CmdHP/1000f;

				CSBattleUIUpdator.Instance.UpdateAllCMD_HPExceptCMD(l_CmdCurHP, l_cmdUID, l_CmdAP, l_TroopHP);
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCOMMANDID_GC_UPDATEHP_ALLCMD_VAR2" + l_cmdUID);
                }
			}
			break;

		case PacketCommandID.PCOMMANDID_GC_UPDATEHP_CMD_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The layout is the same as the all-commander packet. AP is still read so that
				// troop HP lands in the right place, but UpdateHP takes no AP.
				Int64 l_cmdUID  = buf.ReadVarint64();
				Int64 l_CmdHP   = buf.ReadVarint64();
				Int64 l_CmdAP   = buf.ReadVarint64();
				Int64 l_TroopHP = buf.ReadVarint64();

				float l_CmdCurHP	= (float)l_CmdHP/1000f;

				CSBattleUIUpdator.Instance.UpdateHP(l_CmdCurHP, l_cmdUID, l_TroopHP);
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCOMMANDID_GC_UPDATEHP_CMD_VAR2.ToString() + l_cmdUID);
                }
			}
			break;

		case PacketCommandID.PCOMMANDID_GC_UPDATE_COMMANDERAP_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The AP packet puts the value before the commander UID, the reverse of the HP
				// packets. The same 1000 scale applies, so 1500 gives 1.5f.
				Int64 l_ap		= buf.ReadVarint64();
				Int64 l_cmdUID  = buf.ReadVarint64();

				float l_CmdCurAP   = (float)l_ap/1000f;

				CSBattleUIUpdator.Instance.UpdateCMD_AP(l_CmdCurAP, l_cmdUID);
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCOMMANDID_GC_UPDATEHP_CMD_VAR2" + l_cmdUID);
                }
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				Int64 l_Result		= buf.ReadVarint64();
				// The running flag is cleared before the end handler runs. Result 1 counts a
				// playerWin step, and any other value counts playerDefeat.
				CSBattleObjectMgr.Instance.IsBattleStarted = false;
				CSBattleObjectMgr.Instance.OnBattleEndFromServer(l_Result);
                if (CSUtils.IsDebug())
                {
                    Debug.LogError(PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1.ToString());
                }
				if (l_Result == 1)
				{
					TSingleton<SGGoogleManager>.Instance.AchivementEventOccur (AchievementEventName.playerWin, 1);
				}
				else
				{
					TSingleton<SGGoogleManager>.Instance.AchivementEventOccur (AchievementEventName.playerDefeat, 1);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Scene type 1 goes to the lobby city, 2 to TEMP, 3 to the guild world and 4 to
				// the jewel nation. Any other value changes nothing.
				Int64 l_sceneType = buf.ReadVarint64();
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1 " + l_sceneType);
				}
				if(l_sceneType == 1)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
				}
				if(l_sceneType == 2)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
				}
				if (l_sceneType == 3)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWORLD);
				}
				if (l_sceneType == 4)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELNATION);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_TRADE_ITEM_LIST_BIN_VAR2:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_ITEM_LIST_BIN");
                }

				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// The item list header is count, then total page. The commander list below reads
				// the same two fields in the opposite order.
				Int64 l_Count = buf.ReadVarint64 ();
				Int64 l_totalPage = buf.ReadVarint64 ();

                if (CSUtils.IsDebug()) {
                    Debug.Log("count: " + l_Count + "  totalPage: " + l_totalPage);
                }

				// The pending-request flag is cleared even when the trade window is closed, so new
				// requests are not held back.
				TradeManager.Instance.IsTradeSendRequest = false;

                bool isOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g17_1);
                if (isOpen) {
                    var ui = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g17_1) as CSG17_1;
                    // The total page is set before ReceiveList, and the grid and page label
                    // refresh after.
                    ui.TotalPage = l_totalPage;
                    ui.ReceiveList();
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid(
                        GOConstants.g17_1, GOConstants.g17_1_2_4_0_1_ItemList, 0);

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g17_1,
                        UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, GOConstants.g17_1_2_4_0_2_5_PageLabel);
                }
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_TRADE_COMMANDER_LIST_BIN_VAR2:
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_COMMANDER_LIST_BIN");
                }
                
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);
				Int64 l_totalPage = buf.ReadVarint64 ();
				Int64 l_Count = buf.ReadVarint64 ();
            }
			break;

		case PacketCommandID.PCCOMMAND_GC_TRADE_MYLIST:
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_MYLIST");
                }

				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// My-list header: registered count, then total page, both stored on the trade
				// window before its list is rebuilt.
				Int64 l_count = buf.ReadVarint64 ();
				Int64 l_totalPage = buf.ReadVarint64 ();

                if (CSUtils.IsDebug())
                {
                    Debug.Log(l_count + ", " + l_totalPage);
                }

				TradeManager.Instance.IsTradeSendRequest = false;

				bool isOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g17_1);
				if (isOpen) {
					var ui = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g17_1) as CSG17_1;
					ui.RegistCount = l_count;
					ui.RegistTotalPage = l_totalPage;
					ui.ReceiveList();
					TSingleton<UIPrefabManager>.Instance.UpdateGrid(
						GOConstants.g17_1, GOConstants.g17_1_2_4_1_1_ItemList, 0);

					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g17_1,
						UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0,
						GOConstants.g17_1_2_2_1_1_Value);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g17_1,
						UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0,
						GOConstants.g17_1_2_4_1_2_4_PageLabel);
				}
                // The loading view ends whether or not the trade window is open.
                TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd(); // 我的挂单 打消Loading。
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_TRADE_COMMAND_PAR3_1:
			{
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// Trade command reply: trade ID, command type, result, item type and count.
				Int64 l_tradeId = buf.ReadVarint64 ();
				Int64 l_command_type = buf.ReadVarint64 ();
				Int64 l_command_result = buf.ReadVarint64 ();
				Int64 l_itemTypeID = buf.ReadVarint64 ();
				Int64 l_count = buf.ReadVarint64 ();

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PacketCommandID.PCCOMMAND_GC_TRADE_COMMAND_PAR3: tradeId = " + l_tradeId +
                        " commandType = " + l_command_type + " commandResult = " + l_command_result);
                }

				TradeManager.Instance.IsTradeSendRequest = false;

				// The trade window list is refreshed whenever it is open. The g17_3 left panel and
				// grid are reset only when the result is 0.
				bool bOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g17_1);
				if (bOpen) {
					CSG17_1 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g17_1) as CSG17_1;
					ui.UpdateList ();
				}

				bOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g17_3);
				if (bOpen && l_command_result == 0) {
					CSG17_3 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager (GOConstants.g17_3) as CSG17_3;
					ui.InitLeftUI ();
					TSingleton<UIPrefabManager>.Instance.UpdateGrid(GOConstants.g17_3, GOConstants.g17_3_1_3_1_0_Grid, 0);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_ADD_TARVERNSLOT:
			// Tavern slot add and refresh carry no payload.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT();
			break;

		case PacketCommandID.PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1:
			{
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// The recruit success carries the new commander's UID.
				Int64 l_AddedCmdUID = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1 (l_AddedCmdUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_REFRESH_TARVERN:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REFRESH_TARVERN();
			break;

		case PacketCommandID.PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// Compete completion: one value, passed through.
				Int64 lr = buf.ReadVarint64 ();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1(lr);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_ENTERDMT_RESULT_HASTRANSFORMTEAM_BIN_VAR1:
			// Transform info for the dungeon is parsed by DungeonManager from the raw buffer.
			DungeonManager.Instance.OnArrivedTransformInfo(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_ANNOUNCE_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Announcement: an event index and three parameters, stored together in m_ORDInfo.
				Int64 eventIndex = buf.ReadVarint64();
				Int64 l_par1 = buf.ReadVarint64();
				Int64 l_par2 = buf.ReadVarint64();
				Int64 l_par3 = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.m_ORDInfo.SetValue(eventIndex, l_par1, l_par2, l_par3);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_GUILDWAR_VAR0:
			{
				// The guild war HUD refreshes the resource list and contribution children of
				// g1_17, only if that manager exists.
				bool _tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger (GOConstants.g1_17);

				if (_tmpBool == true)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_17, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_17_2_0_6_ResourceList);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_17, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_17_2_2_0_Contribution);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_ATTENDANCE_BIN_VAR0:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_ACK_ATTENDANCE_BIN_VAR0.ToString());
                }

				// Attendance refreshes two g1_16 children when present, and always sends the
				// retention event.
				bool _tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger (GOConstants.g1_16);

				if (_tmpBool == true)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_16, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_16_0_5_ResourceList);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_16, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_16_0_6_AttendBtn);
				}
                TSingleton<SGIgawManager>.Instance.Retention("act_corps_check");
            }
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Result = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1 (l_Result);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0 ();
			break;

		case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0 ();
			break;

		case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR (dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0 ();
			break;

		case PacketCommandID.PCCOMMAND_GC_UPGRADED_GUILDLV_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The new guild level is read but the refresh does not use it. Windows g1_21,
				// g1_17 and g1_16 each refresh only if their manager exists.
				Int64 l_guildLevel = buf.ReadVarint64();

                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_UPGRADED_GUILDLV_BIN_VAR1.ToString());
                }

                bool _tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g1_21);
                if (_tmpBool == true)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_21,
                        UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_21);
                }

                _tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger (GOConstants.g1_17);

				if (_tmpBool == true)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_17, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_17_2_0_Top);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_17, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_17_3_ManageWindow);
				}

				_tmpBool = TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g1_16);

				if(_tmpBool == true)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", GOConstants.g1_16, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, GOConstants.g1_16);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETED_GUILDSKILL_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				
				// The removed guild skill building is deleted from the guild found through
				// GetMyGuildID. The retention event is sent even if that guild is not loaded.
				Int64 l_DestroyedBuildingUID = buf.ReadVarint64();

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_DELETED_GUILDSKILL_BIN_VAR1   : " + l_DestroyedBuildingUID);
                }
				
				Int64 l_GuildID = GuildManager.Instance.GetMyGuildID();
				Guild _tmpGuild = GuildManager.Instance.Find_Guild(l_GuildID);
				if (_tmpGuild != null)
				{
					_tmpGuild.DeleteBuilding(l_DestroyedBuildingUID);
				}
				TSingleton<SGIgawManager>.Instance.Retention("act_corps_skillup");
            }
			break;

		case PacketCommandID.PCCOMMAND_GC_SERVER_PLAY_VER_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);

				// The 32-bit flag is stored on SGGoogleManager as is.
				int isGCM = buf.ReadVarint32();
                if (CSUtils.IsDebug())
                {
                    Debug.Log("isGCM : " + isGCM);
                }
				TSingleton<SGGoogleManager>.Instance.IsGCM = isGCM;
			}

			break;
		case PacketCommandID.PCCOMMAND_GC_CANGAIN_SELL_AND_SMISSION_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The gain count is passed to CSGamePacket's sell and mission gain handler.
				Int64 l_GainCnt = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1(l_GainCnt);
			}
			break;
		case PacketCommandID.PCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0");
                }
				// Guild board get and write replies have no payload, and the entries arrive in
				// separate packets.
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0();

			}
			break;

		case PacketCommandID.PCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0");
                }

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0();
			}
			break;

		case PacketCommandID.PCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L:
			// A guild board entry is parsed by CSGamePacket with buffer then length.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L (DataBuf, dataLength);
			break;

		case PacketCommandID.PCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Guild board delete result: one varint.
				Int64 l_Result = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1(l_Result);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_SMART_COMBINE:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Type = buf.ReadVarint64();

				// The smart-combine windows are opened and then initialised with the type from the
				// packet.
				CSG30_4 _tmpCSG30_4 = TSingleton<UIPrefabManager>.Instance.UIOpen(GOConstants.g30_4, true, false) as CSG30_4;
				_tmpCSG30_4.InitUI(l_Type);

			}
			break;
		case PacketCommandID.PCCOMMAND_GC_UPDATE_SMART_COMBINE:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_Type = buf.ReadVarint64();

				CSG30_5 _tmpCSG30_5 = TSingleton<UIPrefabManager>.Instance.UIOpen(GOConstants.g30_5, true, false) as CSG30_5;
				_tmpCSG30_5.InitUI(l_Type);
			}
			break;
		case PacketCommandID.PCCOMMAND_GC_CLOSE_SMART_COMBINE:
			{
				// The close packet deletes only the update window g30_5.
				TSingleton<UIPrefabManager>.Instance.UIDelete(GOConstants.g30_5);

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_START_GAME_VAR0:
			{
				// The loading view starts for every start-game packet. Only a battle scene moves
				// to the temporary scene.
				TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);
				if(TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_BuyItemID = buf.ReadVarint64();
				Int64 l_BuyItem_ReturnValue = buf.ReadVarint64();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2(l_BuyItemID, l_BuyItem_ReturnValue);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CASH_ACK_TRANSACTION_VAR4:
			{
                CInputBuffer buf = new CInputBuffer(DataBuf, 0);
                // Purchase start: order ID as a number, then product and store codes as ASCII
                // strings.
                Int64 l_colaOrderID = buf.ReadVarint64();
                string l_productCode = buf.ReadAsciiString();
                string l_storeCode = buf.ReadAsciiString();
                TSingleton<SGBillingManager>.Instance.OnReceivePurchaseStart(l_colaOrderID, l_productCode, l_storeCode);
            }
			break;

		case PacketCommandID.PCCOMMAND_GC_CASH_CONSUME_START_ACK_BIN_VAR3:
			{
				// A log request is sent before the consume reply is parsed. In this reply the
				// order ID is an ASCII string and follows the result.
				TSingleton<CSGamePacket>.Instance.OnRequest_Log("PCCOMMAND_GC_CASH_CONSUME_START_ACK_BIN_VAR3", 30000);

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_result				= buf.ReadVarint64();
				string l_colaOrderID 		= buf.ReadAsciiString();
				string l_tradeID 			= buf.ReadAsciiString();
                TSingleton<SGBillingManager>.Instance.OnReceiveConsumeStart(l_result, l_colaOrderID, l_tradeID);
                
            }
			break;

		case PacketCommandID.PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3:
			{
                if (CSUtils.IsDebug())
                {
                    Debug.Log(PacketCommandID.PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3.ToString());
                }

                CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The recharge reply reads the order ID and phone number as ASCII strings, then
				// the daily charge amount.
				string l_colaOrderID 		= buf.ReadAsciiString();
				string l_phoneNumber		= buf.ReadAsciiString();
				Int64 l_dailyChargeMoney	= buf.ReadVarint64();

				TSingleton<SGBillingManager>.Instance.OnReceiveRechargeComplete(l_colaOrderID, l_phoneNumber, l_dailyChargeMoney);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR:
			// Item summon results go raw to CSGamePacket.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1:
			{
                CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The value is only logged. The coupon window's button is re-enabled whenever
				// g29_8 exists.
				Int64 l_day = buf.ReadVarint64();

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1 ErrorCode" + l_day);
                }

				if(TSingleton<UIPrefabManager>.Instance.IsUIManger(GOConstants.g29_8))
				{
					CSG29_8 g29_8 = TSingleton<UIPrefabManager>.Instance.GetUIManager(GOConstants.g29_8) as CSG29_8;
					g29_8.SetButtonActive(true);
				}

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ERROR_MSG_VAR:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Error popup: the ASCII text comes first, then two numbers are added in brackets,
				// so text X with 3 and 7 shows X(3, 7).
				string l_errorStr = buf.ReadAsciiString();
				Int64 l_first = buf.ReadVarint64();
				Int64 l_second = buf.ReadVarint64();

				CSMessageWindow_Type_1 wind1 = TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/9999_1_popup") as CSMessageWindow_Type_1;
				wind1.SetTitle("Error");
				wind1.SetText(l_errorStr + "(" + l_first + ", " + l_second + ")");
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CMDEXP_BIN_VAR4:
			{
				int index = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, index);

				Int64 l_AID = buf.ReadVarint64();
				Int64 commanderUID = buf.ReadVarint64();
				Int64 lvl = buf.ReadVarint64();
				Int64 exp = buf.ReadVarint64();

				// The commander level is applied two seconds later through LeanTween, using the
				// values this lambda captured.
				LeanTween.delayedCall(2.0f, () =>
					{
						CSBattleObjectMgr.Instance.SetCommanderLevel(commanderUID, SGDefine.VAR_TYPE.PC_CMD_EXP, lvl);
					});

			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SEND_COLLECTION_SILVER_VAR0:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_harvervSilverCount = buf.ReadVarint64();
				// Alarms are refreshed when silver collection info arrives.
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SILVER_FULL_VAR0:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_SILVER_FULL_VAR0");
				}
				// The flag is set before alarms refresh. The nike shop refresh case below does the
				// same.
				Instance.IsFullSilver = true;
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_REFRESHED_NIKESHOP_VAR0:
			{
				Instance.IsRefreshedNike = true;
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_NOTICE_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				string l_noticeText = buf.ReadUnicodeString();

				// The notice window opens with the Unicode text only if UIOpen returns a CSG2_14.
				CSG2_14 g2_14 = TSingleton<UIPrefabManager>.Instance.UIOpen("g2_14", true, false) as CSG2_14;
				if (g2_14 != null)
				{
					g2_14.OnOpenUI(l_noticeText);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SLEEP_OVER_DISCONNECT_VAR0:
			// A sleep disconnect only sets this flag.
			IsSleepOverDisconnect = true;
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_EMOTION_PAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_emotionAID = buf.ReadVarint64();
				Int64 l_emotionID = buf.ReadVarint64();

				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_ACK_EMOTION_PAR2 " + l_emotionAID + " " + l_emotionID);
				}

				// The emotion view reuses g5_6 if its manager exists and opens it otherwise, then
				// shows the emotion for that AID.
				CSG5_6 g5_6 = null;
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_6"))
				{
					g5_6 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_6") as CSG5_6;
				}
				else
				{
					g5_6 = TSingleton<UIPrefabManager>.Instance.UIOpen("g5_6", true, false) as CSG5_6;
				}
				g5_6.UpdateEmotion(l_emotionAID, l_emotionID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0();
			break;

		case PacketCommandID.PCCOMMAND_GC_CANCEL_DUEL_VAR1:
			{
				Debug.LogError("PCCOMMAND_GC_CANCEL_DUEL_VAR1");
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_requesterAID = buf.ReadVarint64();

				if (CSUtils.IsDebug())
				{
					Debug.LogError("신청자가 신청을 취소함.");
				}

				// The cancel notice shows only if the s1_6 window was still open. That window is
				// deleted first.
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s1_6"))
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("s1_6");
					MsgSystem2.Instance.OnMessage("SYS_PVP_CANCEL_NOTICE", 0, 0, null, null, null);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_DENY_DUEL_VAR2:
			{
				Debug.LogError("PCCOMMAND_GC_DENY_DUEL_VAR2");
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_targetAID = buf.ReadVarint64();
				Int64 l_denyReason = buf.ReadVarint64();

				if (CSUtils.IsDebug())
				{
					Debug.LogError("상대방이 신청을 거부함.");
				}

				// The waiting window s1_8 is closed and a selection window is reopened for the
				// target: s1_3 when CurAgitID is 0 or below, g1_35 otherwise. Deny reasons 1 and 2
				// each pick a message key.
				TSingleton<UIPrefabManager>.Instance.UIDelete("s1_8");
				if (GuildManager.Instance.CurAgitID <= 0)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0, l_targetAID, false);
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_35", 0, l_targetAID, false);
				}

				string l_msgKey = string.Empty;
				if (l_denyReason == 1)
				{
					l_msgKey = "SYS_PVP_NO_APLLY";
				}
				else if (l_denyReason == 2)
				{
					l_msgKey = "SYS_PVP_OPTION_OFF";
				}
				MsgSystem2.Instance.OnMessage(l_msgKey, 0, l_targetAID, null, null, null);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_USER_OUT_DUNGEON_VAR2:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_USER_OUT_DUNGEON_VAR2");
				}

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_troopsUID = buf.ReadVarint64();
				Int64 l_outAID = buf.ReadVarint64();

				if (CSUtils.IsDebug())
				{
					Debug.LogError("Dungeon Out : " + l_troopsUID + " " + l_outAID);
				}

				// The leaving troop is removed by its UID, and the AID is only logged.
				DungeonManager.Instance.DeleteTroopsObject(l_troopsUID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ENTER_CASTLEAGIT_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_agitID = buf.ReadVarint64();

				// The agit entry is handled first, and the retention logging below follows.
				GuildManager.Instance.OnReceive_Enter_CastleAgit(l_agitID);

				DateTime curTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				// The weekday name is set only for Monday, Wednesday and Saturday.
				DayOfWeek dayOfWeek = curTime.DayOfWeek;
				string dayName = string.Empty;
				if (dayOfWeek == DayOfWeek.Monday)
				{
					dayName = "mon";
				}
				else if (dayOfWeek == DayOfWeek.Wednesday)
				{
					dayName = "wed";
				}
				else if (dayOfWeek == DayOfWeek.Saturday)
				{
					dayName = "sat";
				}

				Int64 lastLogTicks = PlayerPrefsInfo.Instance.GetGuildBattleLog();
				// With a stored time, the event is sent only after at least one whole day, so
				// stored Monday 20:00 and now Tuesday 19:00 gives Days 0 and no event. With no
				// stored ticks it is always sent. Each send calls SetGuildBattleLog first.
				if (lastLogTicks > 0)
				{
					DateTime lastLogTime = new DateTime(lastLogTicks);
					TimeSpan elapsed = curTime - lastLogTime;
					if (elapsed.Days > 0)
					{
						PlayerPrefsInfo.Instance.SetGuildBattleLog();
						TSingleton<SGIgawManager>.Instance.Retention("act_seize_" + dayName);
					}
				}
				else
				{
					PlayerPrefsInfo.Instance.SetGuildBattleLog();
					TSingleton<SGIgawManager>.Instance.Retention("act_seize_" + dayName);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_DIG_STARTED_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_digValue = buf.ReadVarint64();
				// Dig start and give-up each carry one value, passed to CSGamePacket.
				TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_DIG_STARTED_VAR1(l_digValue);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GIVEUPED_DIG_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_digValue = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_GIVEUPED_DIG_VAR1(l_digValue);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();
				// The guild silver list end carries two values, passed in order.
				TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2(l_value1, l_value2);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0:
			// The castle HUD update, the castle war temp info delete and the object entry are
			// handled by CSGamePacket. Only the entry packet passes the buffer.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0();
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0();
			break;

		case PacketCommandID.PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_END_PRELOADER_VAR0:
			// Input is unblocked before the preloader ends.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
			break;

		case PacketCommandID.PCCOMMAND_GC_FAMERANK_LIST_VAR:
			{
				// The fame rank is parsed first, then the g20_1 grid is refreshed only if that
				// manager exists.
				CSRankManager.Instance.OnArrivedFameRank(dataLength, DataBuf);
				CSG20_1 g20_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g20_1") as CSG20_1;
				if (g20_1 != null)
				{
					g20_1.RefreshGrid();
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0:
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("PCCOMMAND_GC_REQ__DUEL_FAIL_VAR0");
				}
				// A failed duel request closes the waiting window s1_8.
				TSingleton<UIPrefabManager>.Instance.UIDelete("s1_8");
			}
			break;

		case PacketCommandID.PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1:
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1");
				}
				// The game connection is closed after 0.1 seconds through LeanTween, not inside
				// this handler.
				LeanTween.delayedCall(0.1f, () =>
					{
						CSGameConnector.Instance.Close();
					});
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GAIN_STAR_REWARD_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();
				// The star reward and supporter change are passed through as raw values.
				TSingleton<CSGamePacket>.Instance.ReceiveGainStarReward(l_value1, l_value2);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CHANGE_SUPPORTOR_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.ReceiveChangeSupportor(l_value);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BUFF_LOG_VAR:
			// Buff log entries go raw to the battle log manager.
			TSingleton<CSBattleLogManager>.Instance.AddBuffLog(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_CHANCE_VAR0:
			// Chance UI open and update have no payload, and delete carries the chance ID.
			TSingleton<CSGamePacket>.Instance.ReceiveOpenChanceUI();
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_CHANCE_VAR0:
			TSingleton<CSGamePacket>.Instance.ReceiveUpdateChanceUI();
			break;

		case PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_chanceID = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.ReceiveDeleteChance(l_chanceID);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_INIT_ACTIVITYRANK_VAR0:
			// The activity rank flow is an init packet, then adventure, PK and growth list packets
			// parsed from the buffer, then a completion packet.
			TSingleton<CSGamePacket>.Instance.ReceiveInitActivityRank();
			break;

		case PacketCommandID.PCCOMMAND_GC_ADV_RANKLIST_VAR:
			TSingleton<CSGamePacket>.Instance.ReceiveAdvRankData(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_PK_RANKLIST_VAR:
			TSingleton<CSGamePacket>.Instance.ReceivePKRankData(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_GROWTH_RANKLIST_VAR:
			TSingleton<CSGamePacket>.Instance.ReceiveGrowthRankData(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_ACTIVITYRANK_VAR0:
			TSingleton<CSGamePacket>.Instance.ReceiveCompleteActivityRankData();
			break;

		case PacketCommandID.PCCOMMAND_GC_END_REPEAT_BATTLE_VAR0:
			{
				// Repeat battle state is cleared to zero. The player then goes to the guild area
				// if IsGuildJoin holds for their guild ID and AID, or to the lobby city otherwise.
				CSBattleObjectMgr.Instance.IsRepeat = false;
				CSBattleObjectMgr.Instance.RepeatRemain = 0;
				CSBattleObjectMgr.Instance.MaxRepeat = 0;
				CSBattleObjectMgr.Instance.TroopsObjectID = 0;

				Int64 l_guildID = Instance.Get_GuildID_Me();
				Int64 l_myAID = Instance.GetMyAID();
				if (GuildManager.Instance.IsGuildJoin(l_guildID, l_myAID))
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
				}
				else
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BUY_TACTICS_ITEM_RESULT_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_result = buf.ReadVarint64();
				// Tactics buy result: one varint.
				TSingleton<CSGamePacket>.Instance.ReceiveBuyTacticsItemResult(l_result);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_UPDATE_TACTICS_UI_VAR0:
			TSingleton<CSGamePacket>.Instance.ReceiveUpdateTacticsUI();
			break;

		case PacketCommandID.PCCOMMAND_GC_END_ATTACK_REQUEST_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_troopsUID = buf.ReadVarint64();

				// Clears the attack-request flag on the dungeon troop with this UID. An unknown
				// UID changes nothing.
				DunTroopsObject _troopsObject = DungeonManager.Instance.GetDunTroopsObject(l_troopsUID);
				if (_troopsObject != null)
				{
					_troopsObject.P_IsAttackRequesting = false;
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_USE_TACTICS_RESULT_VAR4:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();
				Int64 l_value3 = buf.ReadVarint64();
				Int64 l_value4 = buf.ReadVarint64();
				// The four tactics result values are passed through in read order.
				TSingleton<CSGamePacket>.Instance.ReceiveUseTacticsResult(l_value1, l_value2, l_value3, l_value4);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_EXECUTED_TACTICS_VAR:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// Executed tactics: owner, count, then count tactic IDs. A count of 0 or below
				// gives an empty list.
				Int64 l_tacticsOwner = buf.ReadVarint64();
				Int64 l_count = buf.ReadVarint64();

				List<Int64> tacticsList = new List<Int64>();
				for (int i = 0; i < l_count; i++)
				{
					Int64 l_tacticsID = buf.ReadVarint64();
					tacticsList.Add(l_tacticsID);
				}

				TSingleton<CSGamePacket>.Instance.ReceiveExecutedTactics(tacticsList, l_tacticsOwner);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_CANUSE_TACTICS_VAR1:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_CANUSE_TACTICS_VAR1");
				}

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value = buf.ReadVarint64();

				// The tactics group is always refreshed. Outside the tutorial troop and from level
				// 15 up, a hint is shown: the use hint when this player has tact objects, the
				// register hint when the list is empty.
				CSBattleUIUpdator.Instance.UpdateTacticsGroup();
				if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
				{
					Int64 l_myAID = instance.GetMyAID();
					Int64 l_myLevel = CSUsersInfo.Instance.GetPlayerLevel(l_myAID);
					if (l_myLevel >= 15)
					{
						List<Int64> tactObjectList = CSBattleObjectMgr.Instance.GetTactObjectList(l_myAID);
						if (tactObjectList.Count > 0)
						{
							MsgSystem2.Instance.OnMessage("TEXTBOX_CANUSE_TACTICS", 0, 0, null, null, null);
						}
						else
						{
							MsgSystem2.Instance.OnMessage("TEXTBOX_REGISTER_TACTICS", 0, 0, null, null, null);
						}
					}
				}
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ENTER_JEWELDUNGEON_VAR1:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value = buf.ReadVarint64();
				// Jewel dungeon entry and soldier refill results go to CSGamePacket as raw values.
				TSingleton<CSGamePacket>.Instance.ReceiveEnterJewelDungeon(l_value);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_REFILL_SOLDIER_VAR2:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();
				TSingleton<CSGamePacket>.Instance.ReceiveResultRefillSoldier(l_value1, l_value2);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();
				Int64 l_value3 = buf.ReadVarint64();
				// Item gain from item use: three values, in read order.
				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3(l_value1, l_value2, l_value3);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_OPEN_REVIVE_UI_VAR0:
			// The revive UI is only marked on DungeonManager here.
			DungeonManager.Instance.IsOpenReviveUI = true;
			break;

		case PacketCommandID.PCCOMMAND_GC_REFRESH_ITEMLIST_VAR0:
			// The g4_9 grid is refreshed by key only while that window is active.
			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_9"))
			{
				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_9", "g4_9_2_1_1_Grid", 0);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ENTER_GUILDWAR_VAR0:
			// Entering guild war changes the scene directly.
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWAR);
			break;

		case PacketCommandID.PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0:
			// The man-to-man rank flow is an init packet, then rank, attack and defence lists
			// parsed from the buffer, then a completion packet.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0();
			break;

		case PacketCommandID.PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0();
			break;

		case PacketCommandID.PCCOMMAND_GC_FREEWARINFO_BIN:
			// Free war info and detail packets go raw to CSGamePacket, and the acknowledgements
			// follow.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWARINFO_BIN(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN(dataLength, DataBuf);
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_FREEWARINFO_PAR0:
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWARINFO_PAR0 ();
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1:
			{
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// The detail acknowledgement carries the season number.
				Int64 l_SeasonNum = buf.ReadVarint64 ();

				TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1 (l_SeasonNum);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_RESULT_OPERATE_GWAR_VAR2:
			{
				CInputBuffer buf = new CInputBuffer (DataBuf, 0);

				// Guild war apply result: last season number, then current season number.
				Int64 l_lastseasonNum = buf.ReadVarint64 ();
				Int64 l_seasonNum = buf.ReadVarint64 ();

				TSingleton<CSGamePacket>.Instance.ReceiveGWarApply (l_lastseasonNum, l_seasonNum);
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_FORCE_DISCONNECT:
			{
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				// The reason is read but only Disconnect follows.
				Int64 l_reason = buf.ReadVarint64();

				CSLoginConnector.Instance.Disconnect();
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_DOUBLE_CONNECT:
			// A double connection shows the message and does not disconnect here.
			MsgSystem2.Instance.OnMessage("SYS_LOGIN_DOUBLECONNET_IN", 0, 0, null, null, null);
			break;

		case PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_DENY:
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Login Failed : PCOMMANDID_LC_REQUEST_LOGIN_DENY");
				}
				// On login denial, loading ends, the message shows and ProcessLogout runs instead
				// of a plain Disconnect.
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
				MsgSystem2.Instance.OnMessage("SYS_LOGIN_FAIL_DISCORD", 0, 0, null, null, null);
				CSLoginConnector.Instance.ProcessLogout();
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_SERVER_MAINTENANCE:
			// Maintenance, checking and system error each show their message and then close the
			// login connection.
			MsgSystem2.Instance.OnMessage("SYS_SERVER_MATINTENANCE", 0, 0, null, null, null);
			CSLoginConnector.Instance.Disconnect();
			break;

		case PacketCommandID.PCOMMANDID_LC_SERVER_CHECKING:
			MsgSystem2.Instance.OnMessage("SYS_SERVER_CHECKING", 0, 0, null, null, null);
			CSLoginConnector.Instance.Disconnect();
			break;

		case PacketCommandID.PCOMMANDID_LC_SYSTEM_ERROR:
			MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SYSTEM_ERROR", 0, 0, null, null, null);
			CSLoginConnector.Instance.Disconnect();
			break;

		case PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_OK:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("PCOMMANDID_LC_REQUEST_LOGIN_OK");
				}
				// The social_login first-time event is sent before the payload is read.
				TSingleton<SGIgawManager>.Instance.FirstTime("social_login");

				int index = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, index);
				// Login OK layout: mobile bind ID (kept in m_MobileBindID), account ID, account
				// password, then the guest-link result as a varint.
				m_MobileBindID = buf.ReadAsciiString();
				string l_accountId = buf.ReadAsciiString();
				string l_accountPw = buf.ReadAsciiString();
				Int64 l_linkResultValue = buf.ReadVarint64();

				GuestIDLinkResult l_linkResult = (GuestIDLinkResult)l_linkResultValue;
				if (CSUtils.IsDebug())
				{
					Debug.Log(l_linkResult.ToString());
				}

				// LinkSuccess saves the linking login type and clears guest info.
				// LinkSuccessExistAccount only clears guest info. LinkFailed falls back to the
				// guest login type and shows a notice. Other results change neither.
				if (l_linkResult == GuestIDLinkResult.LinkSuccess)
				{
					PlayerPrefsInfo.Instance.SetUserLoginType(GlobalConfig.Instance.AccountLinkType);
					CSLoginConnector.Instance.ResetGuestUserInfo();
				}
				if (l_linkResult == GuestIDLinkResult.LinkSuccessExistAccount)
				{
					CSLoginConnector.Instance.ResetGuestUserInfo();
				}
				else if (l_linkResult == GuestIDLinkResult.LinkFailed)
				{
					PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
					MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE_3", 0, 0, null, null, null);
				}

				// The linking state is reset whatever the result.
				GlobalConfig.Instance.IsAccountLinking = false;
				GlobalConfig.Instance.AccountLinkType = UserLoginType.NONE;

				// The recent account ID is read before this packet's ID is saved below, so the
				// check uses the one from an earlier login.
				string l_recentAccountId = PlayerPrefsInfo.Instance.GetRecentAccountId();

				TSingleton<UIPrefabManager>.Instance.UIDelete("g11_6");

				// With no quick-login server and a stored account, the server picker g11_2 opens
				// on the first positive ID from previous, recommended, new and first server, in
				// that order. If all are 0 or below, it stays closed.
				if (GlobalConfig.Instance.QuickLoginServerID == 0 && !string.IsNullOrEmpty(l_recentAccountId))
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g11_1");

					Int64 l_serverID = CSGlobalGameServerInfo.Instance.GetPreviousLoginServerID();
					if (l_serverID > 0)
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, l_serverID, false);
					}
					else
					{
						l_serverID = CSGlobalGameServerInfo.Instance.GetRecommendedServerID();
						if (l_serverID > 0)
						{
							TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, l_serverID, false);
						}
						else
						{
							l_serverID = CSGlobalGameServerInfo.Instance.GetNewServerID();
							if (l_serverID > 0)
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, l_serverID, false);
							}
							else
							{
								l_serverID = CSGlobalGameServerInfo.Instance.GetFirstServerID();
								if (l_serverID > 0)
								{
									TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, l_serverID, false);
								}
							}
						}
					}
				}

				// The received account ID and password are stored, then the login connection
				// closes and loading ends.
				PlayerPrefsInfo.Instance.SetRecentAccountId(l_accountId);
				PlayerPrefsInfo.Instance.SetRecentAcountPw(l_accountPw);
				CSLoginConnector.Instance.Disconnect();
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_VERSION_DISCORD:
			{
				// Android and iPhone builds get the update message, and other platforms get the
				// version mismatch message. The login connection closes either way.
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					MsgSystem2.Instance.OnMessage("SYS_VERSION_UPDATE", 0, 0, null, null, null);
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_VERSION_DISCORD", 0, 0, null, null, null);
				}
				CSLoginConnector.Instance.Disconnect();
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_BLOCK_SKILL_PAR2:
			{
				// The two values are read but only the IsBlockSkill flag is set.
				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				Int64 l_value1 = buf.ReadVarint64();
				Int64 l_value2 = buf.ReadVarint64();

				if (CSUtils.IsDebug())
				{
					Debug.Log("연속공격 차단 결과 패킷.");
				}
				CSBattleObjectMgr.Instance.IsBlockSkill = true;
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_NETWORK_ERROR:
			// A network error shows the logout message and closes the login connection.
			MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NETWORK_ERROR", 0, 0, null, null, null);
			CSLoginConnector.Instance.Disconnect();
			break;

		case PacketCommandID.PCOMMANDID_LC_CONNECT_FAIL_PAR2:
			{
				int index = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, index);
				// Error code and detail are read as 32-bit varints and passed as a two-item list.
				// Code 204 selects the maintenance message and any other code the system error
				// message. ProcessLogout runs in both cases.
				Int64 l_errorCode = buf.ReadVarint32();
				Int64 l_errorDetail = buf.ReadVarint32();

				List<Int64> errorData = new List<Int64>();
				errorData.Add(l_errorCode);
				errorData.Add(l_errorDetail);

				if (l_errorCode == 204)
				{
					MsgSystem2.Instance.OnMessage("SYS_SERVER_MATINTENANCE", 0, 0, null, errorData, null);
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SYSTEM_ERROR", 0, 0, null, errorData, null);
				}
				CSLoginConnector.Instance.ProcessLogout();
			}
			break;

		case PacketCommandID.PCOMMANDID_LC_BLOCKING_LOGIN:
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log(" PCOMMANDID_LC_BLOCKING_LOGIN " + a_PacketCommanderID.ToString());
				}
				// A blocked login closes the connection before the message is shown.
				CSLoginConnector.Instance.Disconnect();
				MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_BLOCK_ACCOUNT", 0, 0, null, null, null);
			}
			break;

		case PacketCommandID.PCCOMMAND_GC_ACK_ADD_CMDSLOT:
			// The commander slot add reply has no payload.
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ADD_CMDSLOT();
			break;

		case PacketCommandID.PCCOMMAND_GC_RESET_SPRITE_VAR0:
			// The sprite reset goes to DungeonManager with no data.
			DungeonManager.Instance.ResetSprite();
			break;

		}
	}

}
