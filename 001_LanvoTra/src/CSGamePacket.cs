using System;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// The game packets the screens send (OnReq_*/Request*: the command named, its values as
/// varints) and the answers CSPlayer hands on (OnRcv_*/Receive*): an answer lifts the input block
/// the request set, stores what it carries where the client keeps it, and redraws the screens
/// that show it.
/// </summary>
public class CSGamePacket : TSingleton<CSGamePacket>
{
    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    #region Helpers
    private static void Send(PacketCommandID commandID, params long[] values)
    {
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer cbuf = new COutputBuffer(buf);
        foreach (long value in values)
            cbuf.WriteVariant64(value);
        CSGameConnector.Instance.SendSerialPacket((int)commandID, cbuf.Length(), buf);
    }

    private static void SendList(PacketCommandID commandID, long first, List<long> list)
    {
        List<long> values = new List<long>();
        values.Add(first);
        values.Add(list.Count);
        values.AddRange(list);
        Send(commandID, values.ToArray());
    }

    /// <summary>Lifts the input block and redraws the given screens that are open.</summary>
    private static void Done(params string[] prefabs)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        foreach (string prefab in prefabs)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(prefab))
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", prefab, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, prefab);
        }
    }

    /// <summary>The upgrade-result overlay (g7_4) for the upgraded commander or item.</summary>
    private static void ShowResult(CSEnum.ACT.RESULT_TYPE type, long UID)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        CSG7_4 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g7_4", 0, UID) as CSG7_4;
        if (ui != null)
            ui.OnOpen(type);
    }

    private static long FirstValue(int dataLength, byte[] DataBuf)
    {
        return dataLength > 0 ? new CInputBuffer(DataBuf, 0).ReadVarint64() : 0;
    }

    private static List<long> ReadList(int dataLength, byte[] DataBuf)
    {
        List<long> list = new List<long>();
        CInputBuffer buf = new CInputBuffer(DataBuf, 0);
        while (buf.Length() < dataLength)
            list.Add(buf.ReadVarint64());
        return list;
    }
    #endregion

    #region Requests
    public void OnReq_PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1(long squadTID) { Send(PacketCommandID.PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1, squadTID); }
    public void OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(long cmdUID, long itemUID, long slot) { Send(PacketCommandID.PCCOMMAND_CG_EQUIPITEM_BIN_VAR3, cmdUID, itemUID, slot); }
    public void OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(long squadTID) { Send(PacketCommandID.PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1, squadTID); }
    public void OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0() { Send(PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0); }
    public void OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(long par1) { Send(PacketCommandID.PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1, par1); }
    public void OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1(long cmdUID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1, cmdUID); }
    public void OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(long cmdUID, List<long> materialUIDs) { SendList(PacketCommandID.PCCOMMAND_CG_REQ_CMDEVO_BIN_7, cmdUID, materialUIDs); }
    public void OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(long cmdUID, List<long> materialUIDs) { SendList(PacketCommandID.PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7, cmdUID, materialUIDs); }
    public void OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(long cmdUID, long materialUID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2, cmdUID, materialUID); }
    public void OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(long index, long cmdUID, long squadTID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3, index, cmdUID, squadTID); }
    public void OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(List<long> itemUIDs) { SendList(PacketCommandID.PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11, 0, itemUIDs); }
    public void OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(long missionTID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1, missionTID); }
    public void OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(long nationTID, long troopsTID, long count) { Send(PacketCommandID.PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3, nationTID, troopsTID, count); }
    public void OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(long buildingTID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1, buildingTID); }
    public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN() { Send(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN); }
    public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0() { Send(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0); }

    public void RequestActivityRank() { Send(PacketCommandID.PCCOMMAND_CG_REQ_ACTIVITY_RANK); }
    public void RequestChangeSupportor(int index) { Send(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_SUPPORTOR, index); }
    public void RequestChangedRole(long AID, int role) { Send(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_GWAR_ROLE, AID, role); }
    public void RequestGWarApply(long kind, long AID, long par) { Send(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_APPLY, kind, AID, par); }
    public void RequestGWarReservist() { Send(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_RESERVIST); }
    public void RequestGWarSummonSupply() { Send(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_SUMMON_SUPPLY); }
    public void RequestGainReward(long chanceUID) { Send(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_CHANCE_REWARD, chanceUID); }
    public void RequestRaidInfo(long kind) { Send(PacketCommandID.PCCOMMAND_CG_REQ_RAID_INFO, kind); }

    /// <summary>Logs a server answer that needs a follow-up within the given milliseconds.</summary>
    public void OnRequest_Log(string commandName, long timeoutMs)
    {
        if (CSUtils.IsDebug())
            Debug.Log(commandName + " (answer within " + timeoutMs + " ms)");
    }
    #endregion

    #region Commanders
    public void OnRcv_PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3(long cmdUID) { ShowResult(CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE, cmdUID); }
    public void OnRcv_PCCOMMAND_GC_REQ_CMDEVO_BIN_1(long cmdUID) { ShowResult(CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION, cmdUID); }
    public void OnRcv_PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1(long cmdUID) { ShowResult(CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS, cmdUID); }
    public void OnRcv_PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1(long cmdUID) { ShowResult(CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING, cmdUID); }
    public void OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1(long cmdTID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1(long cmdUID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(long cmdUID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2(long cmdUID, long isLock) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1(long cmdUID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1(long cmdUID) { Done("g3_1"); }
    public void OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR(int dataLength, byte[] DataBuf) { Done("g3_1", "g12_3"); }
    public void OnRcv_PCCOMMAND_GC_ACK_ADD_CMDSLOT() { Done("g3_1"); }
    public void OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT() { Done("g3_1"); }
    public void OnRcv_PCCOMMAND_GC_REFRESH_TARVERN() { Done("g3_1"); }
    public void OnRcv_ResultUseCmdExpItem(long itemType, long cmdUID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0() { Done("g10_5", "g3_1"); }
    public void OnRcv_PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(int dataLength, byte[] DataBuf) { Done("g10_5", "g3_1"); }
    public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0() { Done("g10_5"); }
    public void OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2(long starTID) { Done("g3_1", "g3_7"); }
    public void OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1(long result) { Done("g3_1", "g3_7"); }
    #endregion

    #region Items
    public void OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2(long cmdUID, long slotTID, long itemUID) { Done("g25_2", "g3_35", "g4_9"); }
    public void OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2(long cmdUID, long slotTID, long itemUID) { Done("g25_2", "g3_35", "g4_9"); }
    public void OnRcv_PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3(long cmdUID, long equipPos, long itemUID) { Done("g25_2", "g25_3"); }
    public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_RES_SMT_ITEM_BIN_1(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_RES_MNF_ITEM_BIN_1(int dataLength, byte[] DataBuf) { ShowResult(CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION, FirstValue(dataLength, DataBuf)); }
    public void OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0() { Done("g4_9", "g4_12"); }
    public void OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0() { Done("g4_9", "g3_35"); }
    public void OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2(long itemUID, long silverCount) { Done("g4_9", "g4_12"); }
    public void OnRcv_PCCOMMAND_GC_ACK_EXPENDITEMSLOT() { Done("g4_9"); }
    public void OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2(long itemID, long result) { Done("g9_1", "g9_2", "g9_3", "g4_9"); }
    public void OnRcv_PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR(int dataLength, byte[] DataBuf) { Done("g4_9", "g12_3", "g14_2"); }
    public void OnRcv_PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3(long value1, long value2, long value3) { Done("g4_9", "g14_2"); }
    public void OnRcv_ResultMileage(int dataLength, byte[] DataBuf) { Done("g9_1"); }
    #endregion

    #region Spirit shop
    public void OnRcv_SpiritShopInit() { Done("g9_5"); }
    public void OnRcv_SpiritShopOpen() { TSingleton<UIPrefabManager>.Instance.UIOpen("g9_5"); Done(); }
    public void OnRcv_SpiritShopRefresh() { Done("g9_5"); }
    public void OnRcv_SpiritRefreshed() { Done("g9_5"); }
    public void OnRcv_SpiritShopBuySuccess(long shopID) { Done("g9_5", "g4_9"); }
    public void OnRcv_SpiritShopBuyFail(long shopID) { Done("g9_5"); }
    public void OnRcv_SpiritUseResult(long spiritType, long effectKind) { Done("g9_5"); }
    #endregion

    #region Battles, sweep, missions
    /// <summary>The battle is over: lock input until the result arrives.</summary>
    public void OnRcv_PCCOMMAND_GC_BATTLE_END_VAR1(long winner)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
    }

    public void OnRcv_PCCOMMAND_GC_PVE_BATTLE_RESULT(byte[] DataBuf, int dataLength) { Done("g6_1", "g6_2"); }
    public void OnRcv_PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6(byte[] DataBuf, int dataLength) { Done("g6_1"); }
    public void OnRcv_PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6(byte[] DataBuf, int dataLength) { Done("g6_1"); }
    public void OnRcv_PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2(byte[] DataBuf, int dataLength) { Done("g6_1"); }
    public void OnRcv_PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5(byte[] DataBuf, int dataLength) { Done("g6_1"); }
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5(byte[] DataBuf, int dataLength) { Done("g6_1"); }
    public void OnRcv_PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10(byte[] DataBuf, int dataLength) { Done("g6_1"); }

    /// <summary>Sweep started (the item slot used); the loot follows in its own packet.</summary>
    public void OnRcv_PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1(long slotPos) { Done("g10_17"); }
    public void OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1(long gainCount) { Done("g29_2", "g29_5", "g29_6", "g29_7"); }
    public void OnRcv_PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1(long result) { Done("g21_7"); }
    public void OnRcv_PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0() { Done("g21_7"); }
    public void OnRcv_PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0() { Done("g21_7"); }
    public void OnRcv_PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0() { Done("g2_7", "g2_9"); }
    #endregion

    #region Rankings
    public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK() { Done("g20_1"); }
    public void OnRcv_PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0() { CSRankManager.Instance.ResetManToMan(); }
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManRank(dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManHistory(true, dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedManToManHistory(false, dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0() { Done("g49_1"); }
    public void OnRcv_PCCOMMAND_GC_FREEWARINFO_BIN(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedFreeWarBasicInfo(false, dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedFreeWarBasicInfo(false, dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_ACK_FREEWARINFO_PAR0() { Done("g23_2"); }
    public void OnRcv_PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1(long seasonNum) { Done("g23_2"); }
    public void OnRcv_PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1(long result) { Done("g23_2"); }
    public void OnRcv_PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0() { Done("g23_2"); }
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0() { }
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR(int dataLength, byte[] DataBuf) { CSRankManager.Instance.OnArrivedFreeWarBasicInfo(true, dataLength, DataBuf); }
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0() { Done("g23_6"); }

    // The activity boards: the client shows only the player's own rank per land
    // (CSRankManager.GetActMyRank), so the boards themselves are not kept.
    public void ReceiveInitActivityRank() { }
    public void ReceiveAdvRankData(int dataLength, byte[] DataBuf) { }
    public void ReceivePKRankData(int dataLength, byte[] DataBuf) { }
    public void ReceiveGrowthRankData(int dataLength, byte[] DataBuf) { }
    public void ReceiveCompleteActivityRankData() { Done("g47_1", "g44_1"); }
    #endregion

    #region Club, club war, castles
    public void OnRcv_GuildRename(long result) { Done("g1_30"); }

    /// <summary>One post of the player's club board: post number, writer AID, time (Unix seconds), text.</summary>
    public void OnRcv_PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L(byte[] DataBuf, int dataLength)
    {
        Guild guild = GuildManager.Instance.Find_Guild(GuildManager.Instance.GetMyGuildID());
        if (guild == null || dataLength <= 0)
            return;
        CInputBuffer buf = new CInputBuffer(DataBuf, 0);
        long no = buf.ReadVarint64();
        long AID = buf.ReadVarint64();
        DateTime writeTime = DateTimeOffset.FromUnixTimeSeconds(buf.ReadVarint64()).LocalDateTime;
        guild.OnArrivedBoardData(no, AID, writeTime, buf.ReadUnicodeString());
    }

    public void OnRcv_PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0() { Done("g1_30"); }
    public void OnRcv_PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0() { Done("g1_30"); }

    public void OnRcv_PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1(long postNo)
    {
        Guild guild = GuildManager.Instance.Find_Guild(GuildManager.Instance.GetMyGuildID());
        if (guild != null)
            guild.DeleteBoardData(postNo);
        Done("g1_30");
    }

    public void ReceiveGWarApply(long lastSeasonNum, long seasonNum) { Done("g48_1"); }
    public void OnRcv_PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1(int dataLength, byte[] DataBuf) { Done("g38_6"); }
    public void OnRcv_PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0() { Done("g38_6"); }
    public void OnRcv_PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0() { Done("g38_6"); }
    public void OnRecv_PCCOMMAND_GC_DIG_STARTED_VAR1(long digValue) { Done("g38_2"); }
    public void OnRecv_PCCOMMAND_GC_GIVEUPED_DIG_VAR1(long digValue) { Done("g38_2"); }
    public void OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2(long value1, long value2) { Done("g38_2"); }
    public void ReceiveEnterJewelDungeon(long value) { Done(); }
    public void ReceiveResultRefillSoldier(long value1, long value2) { Done("g31_2"); }
    #endregion

    #region Chances, stars, tactics, supporters
    public void ReceiveOpenChanceUI() { Done("g43_3"); }
    public void ReceiveUpdateChanceUI() { Done("g43_3"); }
    public void ReceiveDeleteChance(long chanceID) { Done("g43_3"); }
    public void ReceiveGainStarReward(long value1, long value2) { Done("g41_1"); }
    public void ReceiveBuyTacticsItemResult(long result) { Done("g5_1"); }
    public void ReceiveUpdateTacticsUI() { CSBattleUIUpdator.Instance.UpdateTacticsGroup(); }
    public void ReceiveUseTacticsResult(long value1, long value2, long value3, long value4) { CSBattleUIUpdator.Instance.UpdateTacticsGroup(); }

    /// <summary>Tactics the owner's commanders carried out: their icons are redrawn.</summary>
    public void ReceiveExecutedTactics(List<long> tacticsList, long tacticsOwner)
    {
        CSBattleUIUpdator.Instance.UpdateBattleIconTacticsGroup(tacticsOwner);
    }

    public void ReceiveChangeSupportor(long value)
    {
        CSBattleObjectMgr.Instance.m_Battledata.MakeSupportorData();
        CSBattleUIUpdator.Instance.MakeHelpBuffIcons();
    }
    #endregion
}
