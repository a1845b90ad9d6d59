// Private dungeons: the list, the dungeon channel entered on a clear, the reward
// choice, the attack on the channel's troops, and leaving a dungeon channel (also the guild area's exit).
//   PCCOMMAND_CG_REQ_PDUN_RANK_VAR0 (g24_1's private dungeon tile), empty
//     -> binary PCCOMMAND_GC_PDUNORDER_BIN: per dungeon the character cleared, varints dungeon
//        TID, level, last time, best time, week best (ms)
//     -> binary PCCOMMAND_GC_WEEK_PDUNORDER_BIN per dungeon anyone cleared: dungeon TID, then per
//        character AID, level, last, best, week best, fastest first
//     -> command PCCOMMANDID_GC_SENDCOMPLETE_PDUN_RANK (opens g22_1)
//   CMD_C2GPSTART_WAR with a private dungeon's TID (DG_MODE 0; g22_1) fights its nation's troops
//   (GameService.Battle.cs; detail type BDT_BFW_Dungeon, the client's run timer g22_6); its first troop starts the run's clock, the last troop's win
//   (TPOS_NEXT_TROOP 0), PDunEnterMs after the battle's end, is the clear: ClearPrivateDungeon
//     -> the record, one entry of the day (player var 10049) used
//     -> kind 6 the dungeon channel (22201/22201): 16102 its Dungeon row (DG_MODE 10 of the same
//        DG_NAT_ID), 16103 the channel id; teams 1 and 2 (22201/22202, TROOP_KEY.TEAM); troop
//        objects (22202 team / 22203 id): the player's, and one per formation of the nation (with
//        its TPOS_LV as 16312, the level g31_2 shows when the troop is touched), each with its
//        place on the field (CSCharacterObjectInfoManager.TROOP_POS_X/Y)
//     -> args(AID, channel id, max HP) + PCCOMMANDID_GC_DUNGEON_MAKE (the DUNGEON scene)
//     -> args(1, choice time ms, clear time ms) + PCCOMMANDID_GC_ONEND_DUNGEON_PAR3 (g22_4)
//   PLAYERDUN_SELECT_RETURN: varint slot 0..4
//     -> the slot's reward and the fixed returns (DG_RETURN_SILVER, DG_RETURN_ITEM x
//        DG_RETURN_ITEM_COUNT) into the account: USERINFO, item objects
//     -> per slot args(type, troop object of its taker, amount or item TID, slot, count) +
//        PCCOMMANDID_GC_DELETE_INFO_RETURN_PDUN; a second choice or a wrong slot gets nothing
//     none chosen within PDunChoiceMs (g22_4's countdown): the same for slot 0
//   PCCOMMAND_CG_REQ_CHAR_ATTACK_BIN_VAR2 on an enemy troop of the channel (answered in
//   GameService.Guild.cs): the battle set (GameService.Battle.cs, detail type BDT_BFW_Dungeon) of
//   the player's squad against the troop's formation (its CO_TPOS_ID), which becomes var 10037;
//   its end as a stage troop's (clear, rewards, BATTLE_RESULT_BIN_VAR8)
//   PCCOMMAND_CG_REQ_LEAVE_DUNGEONCHANNEL_BIN_VAR1: varint channel id or exit option
//     -> PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1 1 (the lobby)
// At load: a new day gives PDunDailyEntries again (player var 10049); global info 12207 (categorised
// GLOBALINFO 22406) the next day's start, when they are given again (g22_1's reset countdown).
// Settings: PDunEnterMs (default 3000), PDunDailyEntries (entries a day, default 3 as g24_1 shows), PDunChoiceMs (default 10000).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long DUNGEON_OID_VAR = 16102;
        private const long DUNGEON_ID_VAR = 16103;
        private const long TROOP_LEVEL_VAR = 16312;
        private const long GLOBAL_PDUN_RESET = 12207;

        [OnNewCharacter]
        void GivePDunEntries(Account account)
        {
            account.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = long.Parse(m_settings.Get("PDunDailyEntries", "3"));
            account.PDunEntriesDay = DateTime.Today.Ticks;
        }

        /// <summary>A new day's first load gives the day's entries again.</summary>
        [OnLoad(30)]
        void RefillPDunEntries(Session session)
        {
            bool refilled = false;
            m_accounts.Update(() =>
            {
                if (session.Account.PDunEntriesDay == DateTime.Today.Ticks)
                    return;
                GivePDunEntries(session.Account);
                refilled = true;
            });
            if (refilled)
                SendPlayerVars(session);
            VarDataPair key = new VarDataPair { Var = VarConstInt64.GLOBALINFO_CATEGORIE, Value = 0 };
            session.Connection.SendCategorized(session.Account.Aid, key, key,
                new SortedDictionary<long, long> { { GLOBAL_PDUN_RESET, TimeValue(DateTime.Today.AddDays(1)) } });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_PDUN_RANK_VAR0)]
        void PDunRank(Session session, CInputBuffer request)
        {
            List<Account> characters = m_accounts.Characters();
            byte[] mine = m_accounts.Read(() => Varints(session.Account.PDunRecords.SelectMany(r => RecordVarints(r.Key, r.Value))));
            session.Connection.SendBinary(new VariableStringPacket_Parameter { commandID = (long)PacketCommandID.PCCOMMAND_GC_PDUNORDER_BIN }, mine);
            List<long> cleared = m_accounts.Read(() => characters.SelectMany(c => c.PDunRecords.Keys).Distinct().OrderBy(k => k).ToList());
            foreach (long tid in cleared)
            {
                byte[] week = m_accounts.Read(() => Varints(new[] { tid }.Concat(characters
                    .Where(c => c.PDunRecords.ContainsKey(tid)).OrderBy(c => c.PDunRecords[tid].WeekBest)
                    .SelectMany(c => RecordVarints(c.Aid, c.PDunRecords[tid])))));
                session.Connection.SendBinary(new VariableStringPacket_Parameter { commandID = (long)PacketCommandID.PCCOMMAND_GC_WEEK_PDUNORDER_BIN }, week);
            }
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_PDUN_RANK);
        }

        private static IEnumerable<long> RecordVarints(long key, Account.PDunRecord record)
        {
            return new[] { key, record.Level, record.Time, record.Best, record.WeekBest };
        }

        private static byte[] Varints(IEnumerable<long> values)
        {
            List<long> list = values.ToList();
            byte[] buf = new byte[list.Count * 10];
            COutputBuffer output = new COutputBuffer(buf);
            foreach (long value in list)
                output.WriteVariant64(value);
            return buf.Take(output.Length()).ToArray();
        }

        /// <summary>A private dungeon's troop battles are BDT_BFW_Dungeon (the client's run timer g22_6), others BDT_Nation_Battle.</summary>
        private static long RunDetailType(long dungeonTID, long nationTID)
        {
            Dictionary<string, string> dungeon = ServerTables.Row("Dungeon", dungeonTID);
            bool run = dungeon != null && ServerTables.Long(dungeon, "DG_MODE") == (long)DUNGEON_TYPE.PERSONAL && ServerTables.Long(dungeon, "DG_NAT_ID") == nationTID;
            return (long)(run ? BattleDetailType.BDT_BFW_Dungeon : BattleDetailType.BDT_Nation_Battle);
        }

        /// <summary>
        /// The end action of a troop's battle: then, and for a private dungeon's troop the run's
        /// clock (its first troop) and the clear (its last troop won).
        /// </summary>
        private Action<Session, Battle, bool> PrivateDungeonRun(Session session, long dungeonTID, long nationTID, long troopsTID, Action<Session, Battle, bool> then)
        {
            Dictionary<string, string> dungeon = ServerTables.Row("Dungeon", dungeonTID);
            if (dungeon == null || ServerTables.Long(dungeon, "DG_MODE") != (long)DUNGEON_TYPE.PERSONAL || ServerTables.Long(dungeon, "DG_NAT_ID") != nationTID)
                return then;
            if (ServerTables.Rows("TroopsPosition").FirstOrDefault(r => ServerTables.Long(r, "TPOS_NAT") == nationTID) == ServerTables.Row("TroopsPosition", troopsTID))
                m_accounts.Update(() => session.Account.PDunRunStart = DateTime.UtcNow.Ticks);
            bool last = ServerTables.Long(ServerTables.Row("TroopsPosition", troopsTID), "TPOS_NEXT_TROOP") == 0;
            return (s, battle, won) =>
            {
                then(s, battle, won);
                if (!won || !last)
                    return;
                long clearMs = (DateTime.UtcNow.Ticks - m_accounts.Read(() => s.Account.PDunRunStart)) / TimeSpan.TicksPerMillisecond;
                Task.Delay((int)long.Parse(m_settings.Get("PDunEnterMs", "3000"))).ContinueWith(_ => ClearPrivateDungeon(s, dungeonTID, clearMs));
            };
        }

        /// <summary>
        /// A private dungeon cleared in clearMs: the record, then the dungeon channel (its teams
        /// and troops from TroopsPosition), the scene and the clear. False when the TID is no
        /// private dungeon, none of the nation's channel rows exists or no entry is left today.
        /// </summary>
        public bool ClearPrivateDungeon(Session session, long dungeonTID, long clearMs)
        {
            Dictionary<string, string> dungeon = ServerTables.Row("Dungeon", dungeonTID);
            if (dungeon == null || ServerTables.Long(dungeon, "DG_MODE") != (long)DUNGEON_TYPE.PERSONAL)
                return false;
            long nation = ServerTables.Long(dungeon, "DG_NAT_ID");
            Dictionary<string, string> channel = ServerTables.Rows("Dungeon").FirstOrDefault(row =>
                ServerTables.Long(row, "DG_MODE") == (long)DUNGEON_TYPE.DT_PRIVATE && ServerTables.Long(row, "DG_NAT_ID") == nation);
            if (channel == null)
                return false;
            long channelTID = long.Parse(channel.Values.First());
            List<long> formations = Formations(dungeonTID);

            Account account = session.Account;
            bool entered = false;
            m_accounts.Update(() =>
            {
                long entryVar = (long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT;
                long left;
                account.PlayerVars.TryGetValue(entryVar, out left);
                if (left <= 0)
                    return;
                account.PlayerVars[entryVar] = left - 1;
                Account.PDunRecord record;
                if (!account.PDunRecords.TryGetValue(dungeonTID, out record))
                    account.PDunRecords[dungeonTID] = record = new Account.PDunRecord { Best = long.MaxValue, WeekBest = long.MaxValue };
                record.Level = account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long level) ? level : 1;
                record.Time = clearMs;
                record.Best = Math.Min(record.Best, clearMs);
                record.WeekBest = Math.Min(record.WeekBest, clearMs);
                record.Clears++;
                account.InDungeonTID = dungeonTID;
                account.InDungeonId = account.Aid * 1000 + record.Clears % 1000;
                account.InDungeonTroopId = account.InDungeonId * 100;
                account.PDunChoices = RewardChoices(dungeon);
                account.PDunChosen = -1;
                entered = true;
            });
            if (!entered)
                return false;
            SendPlayerVars(session);

            long dungeonId = account.InDungeonId;
            long maxHp = 1000;
            VarDataPair channelKey = new VarDataPair { Var = (long)DungeonVar.VAR_PLAY_CHANNEL__DUNGEONID_PAR1, Value = dungeonId };
            session.Connection.SendCategorized(dungeonId, channelKey, channelKey,
                new SortedDictionary<long, long> { { DUNGEON_OID_VAR, channelTID }, { DUNGEON_ID_VAR, dungeonId } });
            foreach (DungeonTeamType team in new[] { DungeonTeamType.TEAM_PLAYER, DungeonTeamType.TEAM_ENEMY })
                session.Connection.SendCategorized(dungeonId, channelKey, new VarDataPair { Var = (long)DungeonVar.VAR_YOURTEAM__DUNGEONTEAMID_PAR1, Value = (long)team },
                    new SortedDictionary<long, long> { { (long)TROOP_KEY.TEAM, (long)team } });
            // Each troop's place (no table gives one; chosen to fit the map's camera, which sees about
            // 5 units around the centre): the player's on the left, the enemies in a column on the
            // right, 2 units apart.
            SendTroopObject(session, dungeonId, DungeonTeamType.TEAM_PLAYER, account.InDungeonTroopId, account.Aid, 0, maxHp, -3, 0);
            for (int i = 0; i < formations.Count; i++)
                SendTroopObject(session, dungeonId, DungeonTeamType.TEAM_ENEMY, account.InDungeonTroopId + 1 + i, 0, formations[i], 0, 3, formations.Count - 1 - 2 * i);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DUNGEON_MAKE, account.Aid, dungeonId, maxHp);
            long choiceMs = long.Parse(m_settings.Get("PDunChoiceMs", "10000"));
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_ONEND_DUNGEON_PAR3, 1, choiceMs, clearMs);
            // g22_4's countdown ends in the automatic choice: the first slot, unless one was taken.
            Task.Delay((int)choiceMs).ContinueWith(_ =>
            {
                if (m_accounts.Read(() => account.InDungeonId == dungeonId && account.PDunChosen < 0))
                    SelectPDunReturn(session, 0);
            });
            return true;
        }

        /// <summary>
        /// A troop object in two parts: its state (226xx), then the ids the first commit reads
        /// (163xx) with its place (x, y). The state comes first: the client takes its player
        /// (the player's own troop, DungeonManager.PlayerTOID) only from an object's first part.
        /// </summary>
        private static void SendTroopObject(Session session, long dungeonId, DungeonTeamType team, long troopId, long aid, long formation, long hp, long x, long y)
        {
            VarDataPair teamKey = new VarDataPair { Var = (long)DungeonVar.VAR_YOURTEAM__DUNGEONTEAMID_PAR1, Value = (long)team };
            VarDataPair objectKey = new VarDataPair { Var = (long)DungeonVar.VAR_OBJECT__SPRITEID_PAR1, Value = troopId };
            session.Connection.SendCategorized(dungeonId, teamKey, objectKey, new SortedDictionary<long, long>
            {
                { (long)TROOPOBJECT_KEY.ID, troopId }, { (long)TROOPOBJECT_KEY.HP, hp }, { (long)TROOPOBJECT_KEY.HP_MAX, hp },
                { (long)DungeonVar.VAR_YOURTEAM__PLAYERID_PAR1, aid },
            });
            session.Connection.SendCategorized(dungeonId, teamKey, objectKey,
                new SortedDictionary<long, long> { { (long)TROOPOBJECT_KEY.AID, aid }, { (long)TROOPOBJECT_KEY.CO_TPOS_ID, formation },
                    { TROOP_LEVEL_VAR, ServerTables.Long(ServerTables.Row("TroopsPosition", formation), "TPOS_LV") },
                    { CSCharacterObjectInfoManager.TROOP_POS_X, x }, { CSCharacterObjectInfoManager.TROOP_POS_Y, y } });
        }

        /// <summary>The troops (TroopsPosition) of the dungeon's nation, the channel's enemies.</summary>
        private static List<long> Formations(long dungeonTID)
        {
            long nation = ServerTables.Long(ServerTables.Row("Dungeon", dungeonTID), "DG_NAT_ID");
            return ServerTables.Rows("TroopsPosition").Where(row => ServerTables.Long(row, "TPOS_NAT") == nation)
                .Select(row => long.Parse(row.Values.First())).ToList();
        }

        /// <summary>Five slots from the dungeon's drops: its silver (OBJECT), then each DG_DROPITEM_n (ITEM), in turn.</summary>
        private static List<long[]> RewardChoices(Dictionary<string, string> dungeon)
        {
            List<long[]> drops = new List<long[]>();
            long silver = ServerTables.Long(dungeon, "DG_DROP_SILVER");
            if (silver > 0)
                drops.Add(new[] { (long)NikeShopItemType.OBJECT, silver, 1L });
            for (int n = 1; dungeon.ContainsKey("DG_DROPITEM_" + n); n++)
            {
                long item = ServerTables.Long(dungeon, "DG_DROPITEM_" + n);
                if (item > 0)
                    drops.Add(new[] { (long)NikeShopItemType.ITEM, item, Math.Max(1, ServerTables.Long(dungeon, "DG_DROPITEM_COUNT_" + n)) });
            }
            List<long[]> choices = new List<long[]>();
            for (int i = 0; i < 5 && drops.Count > 0; i++)
                choices.Add(drops[(i + drops.Count / 2) % drops.Count]);
            return choices;
        }

        [Answers(PacketCommandID.PLAYERDUN_SELECT_RETURN)]
        void PDunSelectReturn(Session session, CInputBuffer request)
        {
            SelectPDunReturn(session, request.ReadVarint64());
        }

        /// <summary>The reward of the slot and the fixed returns; nothing when already chosen or out of the channel.</summary>
        private void SelectPDunReturn(Session session, long slot)
        {
            Account account = session.Account;
            List<long[]> choices = null;
            List<long> newItems = new List<long>();
            m_accounts.Update(() =>
            {
                if (account.InDungeonTID == 0 || account.PDunChosen >= 0 || slot < 0 || slot >= account.PDunChoices.Count)
                    return;
                Dictionary<string, string> dungeon = ServerTables.Row("Dungeon", account.InDungeonTID);
                long[] chosen = account.PDunChoices[(int)slot];
                long silver = ServerTables.Long(dungeon, "DG_RETURN_SILVER");
                if (chosen[0] == (long)NikeShopItemType.OBJECT)
                    silver += chosen[1];
                else
                    newItems.AddRange(GiveItem(account, chosen[1], chosen[2]));
                long returnItem = ServerTables.Long(dungeon, "DG_RETURN_ITEM");
                if (returnItem > 0)
                    newItems.AddRange(GiveItem(account, returnItem, ServerTables.Long(dungeon, "DG_RETURN_ITEM_COUNT")));
                account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_silver, out long had);
                account.PlayerVars[VAR_NAME.VARNAME_silver] = had + Math.Max(0, silver);
                account.PDunChosen = slot;
                choices = account.PDunChoices.ToList();
            });
            if (choices == null)
                return;
            SendPlayerVars(session);
            foreach (long id in newItems.Distinct())
                session.SendNationObject((long)NationVar.ITEM_AID, id, m_accounts.Read(() => new SortedDictionary<long, long>(account.Objects((long)NationVar.ITEM_AID)[id])));
            for (int i = 0; i < choices.Count; i++)
                session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DELETE_INFO_RETURN_PDUN,
                    choices[i][0], i == slot ? account.InDungeonTroopId : 0, choices[i][1], i, choices[i][2]);
        }

        /// <summary>
        /// An attack (CHAR_ATTACK, GameService.Guild.cs) on an enemy troop of the dungeon channel:
        /// the player's squad against the troop's formation, ended as a troop's battle
        /// (TroopBattleEnded). Nothing when the target is no enemy troop there or no commander is placed.
        /// </summary>
        private void FightDungeonTroop(Session session, long troopId)
        {
            // The channel's enemy troop objects follow the player's (InDungeonTroopId), one per formation.
            long formation = m_accounts.Read(() =>
            {
                List<long> formations = Formations(session.Account.InDungeonTID);
                long index = troopId - session.Account.InDungeonTroopId - 1;
                return session.Account.InDungeonTID != 0 && index >= 0 && index < formations.Count ? formations[(int)index] : 0;
            });
            if (formation == 0)
                return;
            List<Fighter> left = FightersOfSquad(session.Account);
            if (left.Count == 0)
            {
                Console.WriteLine("game: " + session.Account.CharacterName + " has no commander placed");
                return;
            }
            m_accounts.Update(() => session.Account.PlayerVars[(long)ePlayerData.PLAYER_TROOP_POSID_TID] = formation);
            SendPlayerVars(session);
            Battle battle = StartBattle(session, left, FightersOfTroop(formation, 900000 + session.Account.Aid), (long)BattleDetailType.BDT_BFW_Dungeon, formation, TroopBattleEnded);
            battle.NationTID = ServerTables.Long(ServerTables.Row("TroopsPosition", formation), "TPOS_NAT");
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_DUNGEONCHANNEL_BIN_VAR1)]
        void LeaveDungeonChannel(Session session, CInputBuffer request)
        {
            Account account = session.Account;
            m_accounts.Update(() =>
            {
                account.InDungeonTID = 0;
                account.InDungeonId = 0;
                account.PDunChoices.Clear();
                account.PDunChosen = -1;
                LeaveGuildAgit(account);
            });
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1, output => output.WriteVariant64(1));
        }
    }
}
