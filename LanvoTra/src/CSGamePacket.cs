using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using DralaTec;

/// <summary>
/// The windows' requests to the game server (OnReq_/Request*), each a serial packet through
/// CSGameConnector, and the handlers CSPlayer's packet switch hands the decoded replies to
/// (OnRcv_/Receive*), which update the player data and refresh the windows that show it.
/// </summary>
public class CSGamePacket : TSingleton<CSGamePacket>
{
	protected override void Awake()
	{
		if (FindObjectsOfType<CSGamePacket>().Length > 1)
		{
			GameObject.Destroy(gameObject);
		}
		else
		{
			GameObject.DontDestroyOnLoad(gameObject);
		}
	}

	#region Request
	// Serial packet of varints in the given order.
	void SendVars(PacketCommandID commandID, params long[] values)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_256];
		COutputBuffer cbuf = new COutputBuffer(buf);
		foreach (long value in values)
			cbuf.WriteVariant64(value);
		CSGameConnector.Instance.SendSerialPacket(commandID, cbuf.Length(), buf);
	}

	// Serial packet of a leading varint followed by a counted list of varints.
	void SendList(PacketCommandID commandID, long first, bool withFirst, List<long> list)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_256];
		COutputBuffer cbuf = new COutputBuffer(buf);
		if (withFirst)
			cbuf.WriteVariant64(first);
		cbuf.WriteVariant64(list.Count);
		foreach (long value in list)
			cbuf.WriteVariant64(value);
		CSGameConnector.Instance.SendSerialPacket(commandID, cbuf.Length(), buf);
	}

	// 편제 재배치: every commander of the squad leaves its position.
	public void OnReq_PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1(long squadTID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1, squadTID);
	}

	public void OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(long cmdUID, long itemUID, long slotPos)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_EQUIPITEM_BIN_VAR3, cmdUID, itemUID, slotPos);
	}

	public void OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(long squadTID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1, squadTID);
	}

	public void OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0);
	}

	public void OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(int option)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1, option);
	}

	public void OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1(long cmdUID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1, cmdUID);
	}

	// Target commander, then the material commanders.
	public void OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(long cmdUID, List<long> materialUIDs)
	{
		SendList(PacketCommandID.PCCOMMAND_CG_REQ_CMDEVO_BIN_7, cmdUID, true, materialUIDs);
	}

	public void OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(long cmdUID, List<long> materialUIDs)
	{
		SendList(PacketCommandID.PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7, cmdUID, true, materialUIDs);
	}

	public void OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(long cmdUID, long materialUID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2, cmdUID, materialUID);
	}

	// CSG10_5 has blocked input; OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0 releases it.
	public void OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(long index, long cmdUID, long squadTID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3, index, cmdUID, squadTID);
	}

	// Items to dismantle; the reply is PCCOMMAND_GC_END_DMT_ITEM_BIN_0.
	public void OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(List<long> itemUIDs)
	{
		SendList(PacketCommandID.PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11, 0, false, itemUIDs);
	}

	public void OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(long missionTID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1, missionTID);
	}

	// Sweep: CSG10_17 has blocked input and waits for the result (BeginResultAction).
	public void OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(long nationTID, long troopsTID, long count)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3, nationTID, troopsTID, count);
	}

	public void OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(long buildingTID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1, buildingTID);
	}

	// Costs one duel order; CSG49_1 has started the preloader, which the battle start ends.
	public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN);
	}

	public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0);
	}

	// Tells the server which step a client flow reached (a_Code), with its name.
	public void OnRequest_Log(string a_Name, int a_Code)
	{
		if (CSUtils.IsDebug())
			Debug.Log("OnRequest_Log " + a_Code + " " + a_Name);

		byte[] buf = new byte[VarParser.PACKETSIZE_256];
		COutputBuffer cbuf = new COutputBuffer(buf);
		cbuf.WriteVariant64(a_Code);
		cbuf.WriteASCIIString(a_Name);
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CLIENT_LOG_BIN_VAR2, cbuf.Length(), buf);
	}

	// Answered by INIT_ACTIVITYRANK, the three rank lists and SENDCOMPLETE_ACTIVITYRANK.
	public void RequestActivityRank()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_ACTIVITYRANK_VAR0);
	}

	// Index of the reinforcement toggled on; answered by PCCOMMAND_GC_CHANGE_SUPPORTOR_VAR1.
	public void RequestChangeSupportor(int index)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_SUPPORTOR_VAR1, index);
	}

	// Role index is the GWAR_ROLE value.
	public void RequestChangedRole(long aid, int role)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_GWAR_ROLE_VAR2, aid, role);
	}

	// kind: GUILD_GWAR_APPLY_REQ.eKIND; answered by ReceiveGWarApply.
	public void RequestGWarApply(long kind, long aid, int option)
	{
		SendVars(PacketCommandID.GUILD_GWAR_APPLY_REQ, kind, aid, option);
	}

	public void RequestGWarReservist()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_RESERVIST_VAR0);
	}

	public void RequestGWarSummonSupply()
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_SUMMON_SUPPLY_VAR0);
	}

	// Claims a chance's reward; the server answers with DELETE_CHANCE.
	public void RequestGainReward(long chanceUID)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_CHANCE_REWARD_VAR1, chanceUID);
	}

	// kind picks the lists the server sends (CSRaidInfo parses them).
	public void RequestRaidInfo(int kind)
	{
		SendVars(PacketCommandID.PCCOMMAND_CG_REQ_RAIDINFO_VAR1, kind);
	}
	#endregion

	#region Receive helpers
	// Whole-window refresh of each of the named windows that is open, with the window's own key
	// (the g29_x windows keep their mission group in it).
	void Refresh(params string[] windows)
	{
		foreach (string window in windows)
		{
			UIManager2 manager = GetWindow<UIManager2>(window);
			UIContents contents = manager == null ? null : manager.GetComponent<UIContents>();
			if (manager != null)
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", window, UIMessage.UI_UPDATE, contents == null ? 0 : contents.GetKeyname(), contents == null ? 0 : contents.GetKeyValue(), window);
		}
	}

	T GetWindow<T>(string window) where T : class
	{
		return TSingleton<UIPrefabManager>.Instance.GetUIManager(window) as T;
	}

	// A commander changed: the list drops its picks and redraws, the detail window and its summary redraw.
	void OnCommanderChanged()
	{
		CSG3_1 g3_1 = GetWindow<CSG3_1>("g3_1");
		if (g3_1 != null)
		{
			g3_1.OnResetSelectData();
			g3_1.OnUpdateSquad();
		}
		RefreshCommanderInfo();
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}

	// The commander info window and its summary redraw on the commander they show.
	void RefreshCommanderInfo()
	{
		CSG3_7 g3_7 = GetWindow<CSG3_7>("g3_7");
		if (g3_7 == null)
			return;
		foreach (string window in new[] { "g3_7", "g3_30", "g3_10" })
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", window, UIMessage.UI_UPDATE, 0, g3_7.SelectUID, window);
	}

	// The upgrade result (g7_4) plays on the commander, then puts its window back.
	void OnCommanderUpgraded(CSEnum.ACT.RESULT_TYPE a_Type, long a_CmdUID)
	{
		OnCommanderChanged();
		CSG7_4 g7_4 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g7_4", 0, a_CmdUID, false) as CSG7_4;
		if (g7_4 != null)
			g7_4.OnOpen(a_Type);
	}

	// An item changed: the item lists and the commander detail redraw.
	void OnItemChanged()
	{
		UIManager2 g3_13 = GetWindow<UIManager2>("g3_13");
		if (g3_13 != null)
			g3_13.RefreshChildren(g3_13.gameObject);
		CSG3_35 g3_35 = GetWindow<CSG3_35>("g3_35");
		if (g3_35 != null)
			g3_35.UpdateList();
		RefreshCommanderInfo();
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}

	// Item work replies (improve, enhance, transmute, remodel, manufacture) carry the result first.
	void OnItemWorkResult(int dataLength, byte[] DataBuf)
	{
		long result = dataLength > 0 ? new CInputBuffer(DataBuf, 0).ReadVarint64() : 0;
		if (CSUtils.IsDebug())
			Debug.Log("item work result " + result);
		OnItemChanged();
	}

	// Battle results: the values in PVE_Result_Info's order, as many as the reply carries (the item as its UID).
	void OnBattleResult(byte[] DataBuf, int dataLength)
	{
		CSBattleObjectMgr.PVE_Result_Info info = CSBattleObjectMgr.Instance.m_battleResultInfo;
		info.Init();
		CInputBuffer buf = new CInputBuffer(DataBuf, 0);
		long[] values = new long[8];
		for (int i = 0; i < values.Length && buf.Length() < dataLength; i++)
			values[i] = buf.ReadVarint64();
		info.battleDetailType = (BattleDetailType)values[0];
		info.endType = (BattleEndConditionType)values[1];
		info.winType = (BattleWinType)values[2];
		info.playerExp = values[3];
		info.cmdExp = values[4];
		info.silver = values[5];
		info.getItem = values[6];
		info.getItemCount = values[7];
	}
	#endregion

	#region Receive: commanders
	public void OnRcv_PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3(long cmdUID) { OnCommanderUpgraded(CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE, cmdUID); }
	public void OnRcv_PCCOMMAND_GC_REQ_CMDEVO_BIN_1(long cmdUID) { OnCommanderUpgraded(CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION, cmdUID); }
	public void OnRcv_PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1(long cmdTID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1(long cmdUID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1(long cmdUID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1(long cmdTID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(long cmdUID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2(long starTID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1(long result) { OnCommanderChanged(); }
	public void OnRcv_ResultUseCmdExpItem(long type, long cmdUID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2(long cmdUID, long isLock) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_ADD_CMDSLOT() { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1(long cmdUID) { OnCommanderChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT() { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }
	public void OnRcv_PCCOMMAND_GC_REFRESH_TARVERN() { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }

	public void OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR(int dataLength, byte[] DataBuf) { OnCommanderChanged(); }

	public void OnRcv_PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1(long cmdUID)
	{
		CSG3_1 g3_1 = GetWindow<CSG3_1>("g3_1");
		if (g3_1 != null)
			g3_1.OnUpdateLeaderCommander(cmdUID);
		RefreshCommanderInfo();
	}

	public void OnRcv_PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(int dataLength, byte[] DataBuf)
	{
		CSG3_1 g3_1 = GetWindow<CSG3_1>("g3_1");
		if (g3_1 != null)
			g3_1.OnUpdateSquad();
	}

	public void OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0()
	{
		CSG3_1 g3_1 = GetWindow<CSG3_1>("g3_1");
		if (g3_1 != null)
			g3_1.OnUpdateSquad();
		Refresh("g10_5");
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}
	#endregion

	#region Receive: items
	public void OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0() { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0() { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1(int dataLength, byte[] DataBuf) { OnItemWorkResult(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1(int dataLength, byte[] DataBuf) { OnItemWorkResult(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_RES_SMT_ITEM_BIN_1(int dataLength, byte[] DataBuf) { OnItemWorkResult(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1(int dataLength, byte[] DataBuf) { OnItemWorkResult(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_RES_MNF_ITEM_BIN_1(int dataLength, byte[] DataBuf) { OnItemWorkResult(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3(int dataLength, byte[] DataBuf) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_EXPENDITEMSLOT() { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3(long cmdUID, long equipPos, long itemUID) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2(long itemUID, long silverCount) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2(long cmdUID, long slotTID, long itemUID) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR(int dataLength, byte[] DataBuf) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3(long itemTID, long count, long usedItemTID) { OnItemChanged(); }
	public void OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2(long itemID, long result) { OnItemChanged(); }

	// CSG6_2 shows the stat changes it worked out before the request.
	public void OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2(long cmdUID, long slotTID, long itemUID)
	{
		CSG6_2 g6_2 = GetWindow<CSG6_2>("g6_2");
		if (g6_2 != null)
			g6_2.FinishEquip();
		OnItemChanged();
	}
	#endregion

	#region Receive: battles
	public void OnRcv_PCCOMMAND_GC_PVE_BATTLE_RESULT(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }
	public void OnRcv_PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10(byte[] DataBuf, int dataLength) { OnBattleResult(DataBuf, dataLength); }

	// The battle ended (winner given); the battle HUD redraws and the result opens: the stamp
	// (g6_1, keyed by the winner) holding the end record, and on a win the result window (g6_2).
	public void OnRcv_PCCOMMAND_GC_BATTLE_END_VAR1(long winner)
	{
		CSBattleObjectMgr.PVE_Result_Info info = CSBattleObjectMgr.Instance.m_battleResultInfo;
		info.winType = (BattleWinType)winner;
		Refresh("g5_1");
		BattleEnded_PVE ended = new BattleEnded_PVE();
		ended.playerExp = info.playerExp;
		ended.cmdExp = info.cmdExp;
		// The result's item is the UID of the item given (type 2 of DropItemData).
		if (info.getItem > 0)
			ended.dropItemList.Add(new DropItemData { type = 2, uid = info.getItem, tid = CSItemBasicInfo.Instance.GetItemTID(info.getItem), amount = info.getItemCount });
		if (winner == 1)
		{
			long troopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
			ended.wincon_starCount = System.Math.Max(0, CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(troopsTID, 405));
		}
		CSG6_1 g6_1 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g6_1", 0, winner, false) as CSG6_1;
		if (g6_1 != null)
			g6_1.SetBattleEnded(ended);
		if (winner == 1)
			TSingleton<UIPrefabManager>.Instance.UIOpen("g6_2", true, false);
		else
			// A loss: g1_14's lose stamp (key 2), whose confirm leaves for the lobby.
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_14", 0, 2, false);
	}

	// Sweep answer: CSG10_17 has its result (UpdateData) and plays it.
	public void OnRcv_PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1(long slotPos)
	{
		CSG10_17 g10_17 = GetWindow<CSG10_17>("g10_17");
		if (g10_17 != null)
			g10_17.BeginResultAction();
		else
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}

	public void ReceiveChangeSupportor(long index) { Refresh("g5_1"); }

	// Tactics the server executed for owner: their effects play on that commander.
	public void ReceiveExecutedTactics(List<long> tacticsList, long ownerCmdUID)
	{
		TSingleton<CSTacticsManager>.Instance.ActResultEffect(tacticsList, ownerCmdUID);
	}

	public void ReceiveBuyTacticsItemResult(long result) { Refresh("g5_1"); }
	public void ReceiveUpdateTacticsUI() { Refresh("g5_1"); }
	public void ReceiveUseTacticsResult(long result, long tacticsID, long cmdUID, long value) { Refresh("g5_1"); }
	#endregion

	#region Receive: ranks, duels, free war
	// The weekly scores are stored by the caller; no window of the first commit shows them.
	public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK() { }
	public void OnRcv_PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0() { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0() { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1(long result) { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0() { CSRankManager.Instance.ResetManToMan(); }
	public void OnRcv_PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManRank(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManAttack(dataLength, DataBuf); }
	public void OnRcv_PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManDefense(dataLength, DataBuf); }

	// All duel lists are in: the shown duel screen redraws; else it opens (a closed one is kept hidden).
	public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0()
	{
		CSG49_1 g49_1 = GetWindow<CSG49_1>("g49_1");
		if (g49_1 != null && TSingleton<UIPrefabManager>.Instance.IsUIActivate("g49_1"))
		{
			g49_1.RefreshGrid();
			return;
		}
		g49_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g49_1", true, false) as CSG49_1;
		if (g49_1 != null)
			g49_1.InitUI();
	}

	public void OnRcv_PCCOMMAND_GC_FREEWARINFO_BIN(int dataLength, byte[] DataBuf) { }
	public void OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN(int dataLength, byte[] DataBuf) { }
	// The free-war info is in: its board (g23_2) shows the latest season's ranking.
	public void OnRcv_PCCOMMAND_GC_ACK_FREEWARINFO_PAR0()
	{
		Refresh("g24_1");
		CSG23_2 g23_2 = TSingleton<UIPrefabManager>.Instance.UIOpen("g23_2") as CSG23_2;
		if (g23_2 != null)
			g23_2.UpdateScrollList();
	}
	public void OnRcv_PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1(long seasonNum) { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1(long result) { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0() { Refresh("g24_1"); }
	public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0() { }
	public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR(int dataLength, byte[] DataBuf) { }
	public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0() { Refresh("g24_1"); }

	public void ReceiveInitActivityRank() { }
	public void ReceiveAdvRankData(int dataLength, byte[] DataBuf) { }
	public void ReceivePKRankData(int dataLength, byte[] DataBuf) { }
	public void ReceiveGrowthRankData(int dataLength, byte[] DataBuf) { }
	// All activity rank lists are in: the rank window (g44_1, opened from g47_1) shows them.
	public void ReceiveCompleteActivityRankData()
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g44_1"))
			Refresh("g44_1");
		else
			TSingleton<UIPrefabManager>.Instance.UIOpen("g44_1", true, false);
	}
	#endregion

	#region Receive: guild
	public void OnRcv_GuildRename(long result) { Refresh("g1_16", "g1_17"); }
	// The guild board window is not in the first commit; these only end the wait.
	public void OnRcv_PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0() { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }
	public void OnRcv_PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0() { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }
	public void OnRcv_PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L(byte[] DataBuf, int dataLength) { }
	public void OnRcv_PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1(long result) { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }
	// g1_17 (guild) shows the guild's resources.
	public void OnRecv_PCCOMMAND_GC_DIG_STARTED_VAR1(long digValue) { Refresh("g1_17"); }
	public void OnRecv_PCCOMMAND_GC_GIVEUPED_DIG_VAR1(long digValue) { Refresh("g1_17"); }
	public void OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2(long value1, long value2) { Refresh("g1_17"); }
	// The castle alarms sit on g2_10.
	public void OnRcv_PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0() { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0() { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1(int dataLength, byte[] DataBuf) { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }

	// The guild war entry state changed: the guild war window redraws its tabs.
	public void ReceiveGWarApply(long lastSeasonNum, long seasonNum)
	{
		CSG48_1 g48_1 = GetWindow<CSG48_1>("g48_1");
		if (g48_1 != null)
			g48_1.RefreshTabContents();
	}
	#endregion

	#region Receive: missions, chances, shops, mail
	public void OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1(long gainCount)
	{
		CSG41_1 g41_1 = GetWindow<CSG41_1>("g41_1");
		if (g41_1 != null)
			g41_1.RefreshUI();
		Refresh("g29_2", "g29_3", "g29_4", "g29_5", "g29_6", "g29_7");
		// No particular quest: 0 as the quest TID.
		TSingleton<CSUIManagerUtils>.Instance.UpdateMissionUI(0L);
	}

	public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0() { RefreshCommanderInfo(); }
	// No window of the first commit shows mileage; the wait ends.
	public void OnRcv_ResultMileage(int dataLength, byte[] DataBuf) { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }

	// Chances show as the ChanceBtn alarms (g1_16, g2_3, g10_1, g46_4).
	public void ReceiveOpenChanceUI() { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void ReceiveUpdateChanceUI() { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }

	public void ReceiveDeleteChance(long chanceUID)
	{
		CSPlayer.Instance.GetPlayerNation().DeleteChance(chanceUID);
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	public void ReceiveGainStarReward(long result, long rewardID)
	{
		CSG22_4 g22_4 = GetWindow<CSG22_4>("g22_4");
		if (g22_4 != null)
			g22_4.OnReceiveRewardInfo();
	}

	// As PCCOMMAND_GC_ENTER_GUILDWAR_VAR0 does for the guild war; the value is the jewel nation whose
	// Nation row JewelDungeonMapManager reads.
	public void ReceiveEnterJewelDungeon(long nationTID)
	{
		LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID = nationTID;
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELDUNGEON);
	}
	public void ReceiveResultRefillSoldier(long result, long count) { Refresh("g10_5"); }

	public void OnRcv_SpiritShopInit() { CSPlayer.Instance.GetPlayerNation().InitSpiritShop(); }
	// The spirit shop window is not in the first commit; its new-stock flag drives the alarms.
	public void OnRcv_SpiritShopOpen() { CSPlayer.Instance.IsRefreshedSpirit = false; TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_SpiritShopRefresh() { CSPlayer.Instance.IsRefreshedSpirit = true; TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_SpiritShopBuySuccess(long slotNumber) { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_SpiritShopBuyFail(long slotNumber) { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); }
	public void OnRcv_SpiritUseResult(long spiritType, long effectKind) { TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }
	public void OnRcv_SpiritRefreshed() { CSPlayer.Instance.IsRefreshedSpirit = true; TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms(); }

	// As PCCOMMAND_GC_SENDCOMPLETE_MAILLIST_PAR1: rebuild the mail inventory, redraw the list.
	public void OnRcv_PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0()
	{
		CSMailManager.Instance.InitMailInven();
		CSG2_7 g2_7 = GetWindow<CSG2_7>("g2_7");
		if (g2_7 != null)
			g2_7.UpdateGrid();
	}
	#endregion
}
