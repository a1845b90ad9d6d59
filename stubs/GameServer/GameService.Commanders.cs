// Stand-in for the game's login and game server
//
// Commanders, items and squads. A new character gets the settings' StartCommanders and
// StartItems (comma-separated TIDs; "TID*N" gives N), the squads of groups 10, 20 and 30 with the first
// of each chosen, the first commanders placed in each group's first squad, the first commander as leader, and
// CommanderSlots / ItemSlots places for commanders and items. At
// load the equipped items follow the commanders (category Commander_AID / ITEM_COMPONENT_AID).
// Commanders are nation objects 22004 (vars: UID 177, TID 132, use 178, level 105, exp 117/118,
// grade 112, reinforce 114 and its points 141, material kind 171, troop type 125, stats 135/137/138, skills 126-131), items 22012 (UID 2,
// TID 3, enchant 6, amount 11, slot 16), squads 22010 (squad 503, chosen 504, positions 505-516).
// Other jobs give commanders and items with GiveCommander / GiveItem (Account under the store's
// lock, or Session: changed and sent now).
// Requests ("->" the answer; a request that names what the account doesn't hold changes nothing):
//   CG_REQ_CMDREINFORCE_BIN_7: varint cmd UID, varint count, count x varint material UID
//     -> the materials' points (CMDProvide) go to the commander, whose points buy reinforce levels
//        (CMDMastery) up to 5; categorised commander, then per material args (nation 1, UID) +
//        DELETE_COMMANDER; serial
//        ACK_REQ_CMDREINFORCE_BIN_3: varint cmd UID
//   CG_REQ_CMDEVO_BIN_7: same payload, as many materials as the commander's grade -> grade + 1,
//     materials deleted; serial ACK_REQ_CMDEVO_BIN_1: varint cmd UID
//   CG_REQ_CMD_COMPOSE_BIN_2: varint cmd UID, varint material UID -> both go, a commander of the
//     next grade comes (the Commander table's first of that grade, else the same TID); serial
//     CMD_COMPOSE_COMPLETE_BIN_1: varint its TID
//   CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1: varint squad TID -> the squad chosen in its group
//     (categorised squads); serial ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1: varint squad TID
//   CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1: varint cmd UID -> player var 10003; serial
//     CHANGED_LEADER_CMD_BIN_VAR1: varint cmd UID
//   CG_EQUIPITEM_BIN_VAR3: varint cmd UID, varint item UID, varint slot -> the item leaves the
//     inventory (serial DELETED_ITEM_BIN_VAR2: varint UID) for the commander (categorised
//     Commander_AID), the slot's former item goes back (args cmd, item + UNEQUIP_ITEM_FROM_COMMANDER,
//     categorised item); serial GC_EQUIPITEM_BIN_VAR2: varint cmd UID, slot, item UID
//   CG_REQ_DMT_ITEM_BIN_VAR11: varint count, count x varint item UID -> each item goes (off its
//     commander first) with DELETED_ITEM_BIN_VAR2 and gives its ITEM_IMPROVE_REQ_SILVER in silver
//     (player vars again); serial END_DMT_ITEM_BIN_0
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        // Squads: groups 10, 20 and 30, each with squads GID+1..GID+3 (CSG3_1, Nation.GetCurrentSquadTID).
        private static readonly long[] s_squadGroups = { 10, 20, 30 };
        private const long SQUAD_TID_VAR = 503;
        private const long SQUAD_CHOSEN_VAR = 504;
        private const long ITEM_ENCHANT_VAR = 6;
        private const long ITEM_AMOUNT_VAR = 11;
        private const long CMD_CREATE_ORDER_VAR = 109;
        private const long VAR_GENDER = 10047;
        // Skill vars by CSCMDBasicInfo.GetSkillTID index 1..6.
        private static readonly long[] s_skillVars = { 127, 128, 129, 130, 131, 126 };

        [OnNewCharacter]
        private void GiveStart(Account account)
        {
            foreach (long tid in StartList("StartCommanders", "1001,1002,1003,1004,1005,1006"))
                GiveCommander(account, tid);
            foreach (long tid in StartList("StartItems", "2001,2001,2002,2003,2004*3,2005*2,2006*10"))
                GiveItem(account, tid, 1);

            List<long> commanders = account.Objects((long)NationVar.COMMANDER_AID).Keys.ToList();
            foreach (long group in s_squadGroups)
            {
                for (long squad = group + 1; squad <= group + 3; ++squad)
                {
                    SortedDictionary<long, long> vars = new SortedDictionary<long, long>
                    {
                        { SQUAD_TID_VAR, squad },
                        { SQUAD_CHOSEN_VAR, squad == group + 1 ? 1 : 0 },
                    };
                    // Each group's first squad holds the first three commanders (the battles fight group 30's).
                    for (int i = 0; i < 12; ++i)
                        vars[505 + i] = squad == group + 1 && i < 3 && i < commanders.Count ? commanders[i] : 0;
                    account.Objects((long)NationVar.FORMTAION_AID)[squad] = vars;
                }
            }
            if (commanders.Count > 0)
            {
                account.PlayerVars[VAR_NAME.VARNAME_curLeaderCmdUID] = commanders[0];
                // The character's gender (10047, g37_1's mail) is its first leader's, by the client's
                // own rule (CSCMDBasicInfo.GetCMD_Gender_TID): 0 for a CMD_M sprite, else 1.
                long tid = account.Objects((long)NationVar.COMMANDER_AID)[commanders[0]].TryGetValue(VAR_CMD_TID, out long t) ? t : 0;
                Dictionary<string, string> row = ServerTables.Row("Commander", tid);
                account.PlayerVars[VAR_GENDER] = row != null && row.TryGetValue("CMD_SPR", out string spr) && spr.Contains("CMD_M") ? 0 : 1;
            }
            account.PlayerVars[(long)Resource.COMMANDER_SLOT_COUNT] = long.Parse(m_settings.Get("CommanderSlots", "30"));
            account.PlayerVars[VAR_NAME.VARNAME_MAX_HAVE_EQUIP] = long.Parse(m_settings.Get("ItemSlots", "50"));
        }

        // "1001,1002*3": each TID once, or N times.
        private IEnumerable<long> StartList(string key, string fallback)
        {
            foreach (string entry in m_settings.Get(key, fallback).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] parts = entry.Split('*');
                long count = parts.Length > 1 ? long.Parse(parts[1]) : 1;
                for (long i = 0; i < count; ++i)
                    yield return long.Parse(parts[0]);
            }
        }

        /// <summary>The equipped items, after the commanders they sit on.</summary>
        [OnLoad(0)]
        private void SendEquippedItems(Session session)
        {
            var equipped = m_accounts.Read(() => session.Account.EquippedItems.SelectMany(c => c.Value.Select(i =>
                Tuple.Create(c.Key, new SortedDictionary<long, long>(i.Value)))).ToList());
            foreach (var item in equipped)
                SendEquippedItem(session, item.Item1, item.Item2);
        }

        private void SendEquippedItem(Session session, long cmdUID, SortedDictionary<long, long> vars)
        {
            session.Connection.SendCategorized(session.Account.Aid,
                new VarDataPair { Var = (long)PlayerInfoVar.Commander_AID, Value = cmdUID },
                new VarDataPair { Var = (long)CommanderVar.ITEM_COMPONENT_AID, Value = vars[(long)ItemEnum.ItemComponent_TID] }, vars);
        }

        #region Commander requests
        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7)]
        private void Reinforce(Session session, CInputBuffer request)
        {
            long cmdUID = request.ReadVarint64();
            List<long> materials = ReadList(request);
            ChangeCommander(session, cmdUID, materials, (account, target) =>
            {
                // As Commander.GetExpectPlusMasteryPoint and CSCMDBasicInfo.GetTotalEnchantEXP
                // reckon it: each material gives its CMDProvide points, the commander's points
                // buy reinforce levels at their CMDMastery cost up to the player's maximum.
                long points = target[(long)COMMAND_ID.COMMAND_ID_CMD_TALENT_POINTS];
                foreach (long material in materials)
                    points += MaterialPoints(Commanders(account)[material]);
                long level = target[(long)COMMAND_ID.COMMAND_ID_CMD_TALENTS];
                string column = "CMDMSTR_REQ_" + target[(long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER];
                for (long next = level + 1; next <= MAX_REINFORCE_LEVEL; ++next)
                {
                    long cost = ServerTables.Long(ServerTables.Row("CMDMastery", next), column);
                    if (cost <= 0 || cost > points)
                        break;
                    points -= cost;
                    level = next;
                }
                target[(long)COMMAND_ID.COMMAND_ID_CMD_TALENTS] = level;
                target[(long)COMMAND_ID.COMMAND_ID_CMD_TALENT_POINTS] = points;
                return true;
            });
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQ_CMDREINFORCE_BIN_3, output => output.WriteVariant64(cmdUID));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CMDEVO_BIN_7)]
        private void Evolve(Session session, CInputBuffer request)
        {
            long cmdUID = request.ReadVarint64();
            List<long> materials = ReadList(request);
            ChangeCommander(session, cmdUID, materials, (account, target) =>
            {
                long grade = target[(long)ENUMLIST.CMD_EVOLUTION];
                if (materials.Count != grade || grade >= CSReadOnly.DEF_CMD_EVOLUTION_GRADE_MAX)
                    return false;
                target[(long)ENUMLIST.CMD_EVOLUTION] = grade + 1;
                target[(long)ENUMLIST.CMDREQ_EXP] = ExpToNextLevel(grade + 1, target[(long)ENUMLIST.Lv]);
                return true;
            });
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQ_CMDEVO_BIN_1, output => output.WriteVariant64(cmdUID));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2)]
        private void Compose(Session session, CInputBuffer request)
        {
            long cmdUID = request.ReadVarint64();
            long materialUID = request.ReadVarint64();
            long newTID = 0;
            ChangeCommander(session, cmdUID, new List<long> { materialUID }, (account, target) =>
            {
                long grade = target[(long)ENUMLIST.CMD_EVOLUTION] + 1;
                Dictionary<string, string> row = ServerTables.Rows("Commander").FirstOrDefault(r => ServerTables.Long(r, "CMD_GRADE") == grade);
                newTID = row != null ? ServerTables.Long(row, "CMD_TID") : target[(long)COMMAND_ID.COMMAND_ID_CMD_TID];
                return true;
            });
            if (newTID != 0)
            {
                // The commander itself is used up too; the new one takes its place.
                foreach (long gone in RemoveCommanders(session, new List<long> { cmdUID }))
                    session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DELETE_COMMANDER, 1, gone);
                GiveCommander(session, newTID);
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1, output => output.WriteVariant64(newTID));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1)]
        private void ChangeSquad(Session session, CInputBuffer request)
        {
            long squadTID = request.ReadVarint64();
            long group = squadTID / 10 * 10;
            List<KeyValuePair<long, SortedDictionary<long, long>>> squads = new List<KeyValuePair<long, SortedDictionary<long, long>>>();
            m_accounts.Update(() =>
            {
                SortedDictionary<long, SortedDictionary<long, long>> all = session.Account.Objects((long)NationVar.FORMTAION_AID);
                if (!all.ContainsKey(squadTID))
                    return;
                for (long squad = group + 1; squad <= group + 3; ++squad)
                {
                    if (!all.ContainsKey(squad))
                        continue;
                    all[squad][SQUAD_CHOSEN_VAR] = squad == squadTID ? 1 : 0;
                    squads.Add(new KeyValuePair<long, SortedDictionary<long, long>>(squad, new SortedDictionary<long, long>(all[squad])));
                }
            });
            foreach (KeyValuePair<long, SortedDictionary<long, long>> squad in squads)
                session.SendNationObject((long)NationVar.FORMTAION_AID, squad.Key, squad.Value);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1, output => output.WriteVariant64(squadTID));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1)]
        private void ChangeLeader(Session session, CInputBuffer request)
        {
            long cmdUID = request.ReadVarint64();
            bool held = false;
            m_accounts.Update(() =>
            {
                held = Commanders(session.Account).ContainsKey(cmdUID);
                if (held)
                    session.Account.PlayerVars[VAR_NAME.VARNAME_curLeaderCmdUID] = cmdUID;
            });
            if (held)
                SendPlayerVars(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1, output => output.WriteVariant64(cmdUID));
        }

        // CSPlayer.GetMaxReinforceLevel.
        private const long MAX_REINFORCE_LEVEL = 5;

        // What a commander gives as reinforce material (Commander.GetMyMasterPoint and
        // GetPlusMyMasterPointByAwaken): its CMDProvide points for its next level, and those of
        // level 1 for each copy it holds.
        private static long MaterialPoints(SortedDictionary<long, long> vars)
        {
            string column = "CMDPRV_REQ_" + vars[(long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER];
            long points = ServerTables.Long(ServerTables.Row("CMDProvide", vars[(long)COMMAND_ID.COMMAND_ID_CMD_TALENTS] + 1), column);
            long copies = vars[(long)COMMAND_ID.COMMAND_ID_CMD_NUMBER_OF];
            if (copies > 0)
                points += ServerTables.Long(ServerTables.Row("CMDProvide", 1), column) * copies;
            return points;
        }

        private static SortedDictionary<long, SortedDictionary<long, long>> Commanders(Account account)
        {
            return account.Objects((long)NationVar.COMMANDER_AID);
        }

        private static List<long> ReadList(CInputBuffer request)
        {
            List<long> list = new List<long>();
            for (long count = request.ReadVarint64(), i = 0; i < count; ++i)
                list.Add(request.ReadVarint64());
            return list;
        }

        /// <summary>
        /// A change of one commander that uses others up: when the account holds the commander and
        /// every material (none the commander itself), the change runs on the commander's vars and,
        /// if it takes, the materials go; the commander is sent, then each material's deletion.
        /// </summary>
        private void ChangeCommander(Session session, long cmdUID, List<long> materials, Func<Account, SortedDictionary<long, long>, bool> change)
        {
            SortedDictionary<long, long> sent = null;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, SortedDictionary<long, long>> commanders = Commanders(session.Account);
                if (!commanders.ContainsKey(cmdUID) || materials.Count == 0 || materials.Distinct().Count() != materials.Count
                    || materials.Any(m => m == cmdUID || !commanders.ContainsKey(m)))
                    return;
                SortedDictionary<long, long> target = new SortedDictionary<long, long>(commanders[cmdUID]);
                if (!change(session.Account, target))
                    return;
                commanders[cmdUID] = target;
                sent = new SortedDictionary<long, long>(target);
            });
            if (sent == null)
                return;
            session.SendNationObject((long)NationVar.COMMANDER_AID, cmdUID, sent);
            foreach (long gone in RemoveCommanders(session, materials))
                session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DELETE_COMMANDER, 1, gone);
        }

        /// <summary>
        /// Commanders leave the account: out of their squads (sent), their items back to the
        /// inventory (sent), the leader passed to another. Returns those removed.
        /// </summary>
        private List<long> RemoveCommanders(Session session, List<long> uids)
        {
            List<long> removed = new List<long>();
            List<KeyValuePair<long, SortedDictionary<long, long>>> squads = new List<KeyValuePair<long, SortedDictionary<long, long>>>();
            List<Tuple<long, long, SortedDictionary<long, long>>> unequipped = new List<Tuple<long, long, SortedDictionary<long, long>>>();
            bool leaderChanged = false;
            m_accounts.Update(() =>
            {
                Account account = session.Account;
                foreach (long uid in uids)
                {
                    if (!Commanders(account).Remove(uid))
                        continue;
                    removed.Add(uid);
                    foreach (KeyValuePair<long, SortedDictionary<long, long>> squad in account.Objects((long)NationVar.FORMTAION_AID))
                    {
                        bool placed = false;
                        foreach (long var in squad.Value.Keys.Where(v => v >= 505 && v <= 516 && squad.Value[v] == uid).ToList())
                        {
                            squad.Value[var] = 0;
                            placed = true;
                        }
                        if (placed)
                            squads.Add(new KeyValuePair<long, SortedDictionary<long, long>>(squad.Key, squad.Value));
                    }
                    SortedDictionary<long, SortedDictionary<long, long>> items;
                    if (account.EquippedItems.TryGetValue(uid, out items))
                    {
                        account.EquippedItems.Remove(uid);
                        foreach (KeyValuePair<long, SortedDictionary<long, long>> item in items)
                        {
                            item.Value[(long)COMMAND_ID.COMMAND_ID_ITEM_SLOT] = 0;
                            account.Objects((long)NationVar.ITEM_AID)[item.Key] = item.Value;
                            unequipped.Add(Tuple.Create(uid, item.Key, new SortedDictionary<long, long>(item.Value)));
                        }
                    }
                    long leader;
                    if (account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_curLeaderCmdUID, out leader) && leader == uid)
                    {
                        account.PlayerVars[VAR_NAME.VARNAME_curLeaderCmdUID] = Commanders(account).Keys.FirstOrDefault();
                        leaderChanged = true;
                    }
                }
                squads = squads.Select(s => new KeyValuePair<long, SortedDictionary<long, long>>(s.Key, new SortedDictionary<long, long>(s.Value))).ToList();
            });
            foreach (KeyValuePair<long, SortedDictionary<long, long>> squad in squads)
                session.SendNationObject((long)NationVar.FORMTAION_AID, squad.Key, squad.Value);
            foreach (var item in unequipped)
            {
                session.SendCommand(PacketCommandID.PCCOMMANDID_GC_UNEQUIP_ITEM_FROM_COMMANDER, item.Item1, item.Item2);
                session.SendNationObject((long)NationVar.ITEM_AID, item.Item2, item.Item3);
            }
            if (leaderChanged)
                SendPlayerVars(session);
            return removed;
        }
        #endregion

        #region Item requests
        [Answers(PacketCommandID.PCCOMMAND_CG_EQUIPITEM_BIN_VAR3)]
        private void EquipItem(Session session, CInputBuffer request)
        {
            long cmdUID = request.ReadVarint64();
            long itemUID = request.ReadVarint64();
            long slot = request.ReadVarint64();
            SortedDictionary<long, long> equipped = null;
            Tuple<long, SortedDictionary<long, long>> former = null;
            m_accounts.Update(() =>
            {
                Account account = session.Account;
                SortedDictionary<long, SortedDictionary<long, long>> items = account.Objects((long)NationVar.ITEM_AID);
                SortedDictionary<long, long> item;
                if (!Commanders(account).ContainsKey(cmdUID) || !items.TryGetValue(itemUID, out item) || slot <= 0
                    || !IsEquipable(item[(long)ItemEnum.ItemComponent_TID]))
                    return;
                SortedDictionary<long, SortedDictionary<long, long>> onCommander;
                if (!account.EquippedItems.TryGetValue(cmdUID, out onCommander))
                    account.EquippedItems[cmdUID] = onCommander = new SortedDictionary<long, SortedDictionary<long, long>>();
                KeyValuePair<long, SortedDictionary<long, long>> old = onCommander.FirstOrDefault(i => i.Value[(long)COMMAND_ID.COMMAND_ID_ITEM_SLOT] == slot);
                if (old.Value != null)
                {
                    onCommander.Remove(old.Key);
                    old.Value[(long)COMMAND_ID.COMMAND_ID_ITEM_SLOT] = 0;
                    items[old.Key] = old.Value;
                    former = Tuple.Create(old.Key, new SortedDictionary<long, long>(old.Value));
                }
                items.Remove(itemUID);
                item[(long)COMMAND_ID.COMMAND_ID_ITEM_SLOT] = slot;
                onCommander[itemUID] = item;
                equipped = new SortedDictionary<long, long>(item);
            });
            if (equipped != null)
            {
                if (former != null)
                {
                    session.SendCommand(PacketCommandID.PCCOMMANDID_GC_UNEQUIP_ITEM_FROM_COMMANDER, cmdUID, former.Item1);
                    session.SendNationObject((long)NationVar.ITEM_AID, former.Item1, former.Item2);
                }
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETED_ITEM_BIN_VAR2, output => output.WriteVariant64(itemUID));
                SendEquippedItem(session, cmdUID, equipped);
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_EQUIPITEM_BIN_VAR2, output =>
            {
                output.WriteVariant64(cmdUID);
                output.WriteVariant64(slot);
                output.WriteVariant64(itemUID);
            });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11)]
        private void DismantleItems(Session session, CInputBuffer request)
        {
            List<long> uids = ReadList(request);
            List<Tuple<long, long>> gone = new List<Tuple<long, long>>();
            m_accounts.Update(() =>
            {
                Account account = session.Account;
                foreach (long uid in uids.Distinct())
                {
                    SortedDictionary<long, long> item;
                    long owner = 0;
                    if (account.Objects((long)NationVar.ITEM_AID).TryGetValue(uid, out item))
                        account.Objects((long)NationVar.ITEM_AID).Remove(uid);
                    else
                    {
                        KeyValuePair<long, SortedDictionary<long, SortedDictionary<long, long>>> holder = account.EquippedItems.FirstOrDefault(c => c.Value.ContainsKey(uid));
                        if (holder.Value == null)
                            continue;
                        item = holder.Value[uid];
                        holder.Value.Remove(uid);
                        owner = holder.Key;
                    }
                    long silver = ServerTables.Long(ServerTables.Row("Item", item[(long)ItemEnum.ItemComponent_TID]), "ITEM_IMPROVE_REQ_SILVER");
                    long held;
                    account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_silver, out held);
                    account.PlayerVars[VAR_NAME.VARNAME_silver] = held + silver * Math.Max(1, item[ITEM_AMOUNT_VAR]);
                    gone.Add(Tuple.Create(owner, uid));
                }
            });
            foreach (Tuple<long, long> item in gone)
            {
                if (item.Item1 != 0)
                    session.SendCommand(PacketCommandID.PCCOMMANDID_GC_UNEQUIP_ITEM_FROM_COMMANDER, item.Item1, item.Item2);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETED_ITEM_BIN_VAR2, output => output.WriteVariant64(item.Item2));
            }
            if (gone.Count > 0)
                SendPlayerVars(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_END_DMT_ITEM_BIN_0);
        }
        #endregion

        #region Giving commanders and items
        /// <summary>
        /// A new commander of this TID for the account, at level 1 with its table's grade, troop
        /// type, stats and skills; run it under the store's lock. Returns its UID.
        /// </summary>
        public long GiveCommander(Account account, long tid)
        {
            Dictionary<string, string> row = ServerTables.Row("Commander", tid);
            long grade = ServerTables.Long(row, "CMD_GRADE");
            long mos = ServerTables.Long(row, "CMD_CUR_TMOS");
            Dictionary<string, string> mosRow = ServerTables.Row("Mos", mos);
            SortedDictionary<long, long> vars = new SortedDictionary<long, long>
            {
                { (long)COMMAND_ID.COMMAND_ID_CMD_TID, tid },
                { (long)COMMAND_ID.COMMAND_ID_CMD_USES, (long)CommanderUsesState.COMY },
                { (long)ENUMLIST.Lv, 1 },
                { (long)ENUMLIST.CMDEXP, 0 },
                { (long)ENUMLIST.CMDREQ_EXP, ExpToNextLevel(grade, 1) },
                { (long)ENUMLIST.CMD_EVOLUTION, grade },
                { (long)COMMAND_ID.COMMAND_ID_CMD_TALENTS, 0 },
                { (long)COMMAND_ID.COMMAND_ID_CMD_TALENT_POINTS, 0 },
                { (long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER, ServerTables.Long(row, "CMD_MIN_GRADE") },
                { (long)COMMAND_ID.COMMAND_ID_CMD_NUMBER_OF, 0 },
                { (long)COMMAND_ID.COMMAND_ID_CMD_PACKING, 0 },
                { (long)ENUMLIST.CMD_CUR_TMOS, mos },
                { (long)ENUMLIST.CMD_LOCK, 0 },
                { (long)ENUMLIST.CMD_MY_STR, ServerTables.Long(row, "CMD_STR") },
                { (long)ENUMLIST.CMD_MY_INT, ServerTables.Long(row, "CMD_INT") },
                { (long)ENUMLIST.CMD_MY_WIL, ServerTables.Long(row, "CMD_WIL") },
            };
            // Troop skills step by grade from their grade-1 TID, as CSCMDBasicInfo.GetSkillTID reads the tables.
            string[] mosSkills = { "MOS_TASK_BS", "MOS_TASK_1", "MOS_TASK_2" };
            for (int i = 0; i < 3; ++i)
            {
                long skill = ServerTables.Long(mosRow, mosSkills[i]);
                vars[s_skillVars[i]] = skill > 0 ? skill + grade - 1 : 0;
            }
            vars[s_skillVars[3]] = ServerTables.Long(row, "CMD_GET_SKILL_1");
            vars[s_skillVars[4]] = ServerTables.Long(row, "CMD_GET_SKILL_2");
            vars[s_skillVars[5]] = ServerTables.Long(row, "CMD_TPSK_SP");

            long uid = account.AddObject((long)NationVar.COMMANDER_AID, vars);
            vars[(long)COMMAND_ID.COMMAND_ID_CMD_UID] = uid;
            vars[CMD_CREATE_ORDER_VAR] = uid;
            return uid;
        }

        /// <summary>Gives a commander and sends it to the connected client; returns its UID.</summary>
        public long GiveCommander(Session session, long tid)
        {
            long uid = 0;
            SortedDictionary<long, long> vars = null;
            m_accounts.Update(() =>
            {
                uid = GiveCommander(session.Account, tid);
                vars = new SortedDictionary<long, long>(session.Account.Objects((long)NationVar.COMMANDER_AID)[uid]);
            });
            session.SendNationObject((long)NationVar.COMMANDER_AID, uid, vars);
            return uid;
        }

        /// <summary>
        /// Items of this TID for the account: gear and jewels one object each, anything else one
        /// stack whose amount grows. Run it under the store's lock. Returns the UIDs changed.
        /// </summary>
        public List<long> GiveItem(Account account, long tid, long count)
        {
            List<long> changed = new List<long>();
            SortedDictionary<long, SortedDictionary<long, long>> items = account.Objects((long)NationVar.ITEM_AID);
            if (!IsEquipable(tid))
            {
                foreach (KeyValuePair<long, SortedDictionary<long, long>> item in items)
                {
                    if (item.Value[(long)ItemEnum.ItemComponent_TID] == tid)
                    {
                        item.Value[ITEM_AMOUNT_VAR] += count;
                        changed.Add(item.Key);
                        return changed;
                    }
                }
            }
            for (long i = 0; i < (IsEquipable(tid) ? count : 1); ++i)
            {
                SortedDictionary<long, long> vars = new SortedDictionary<long, long>
                {
                    { (long)ItemEnum.ItemComponent_TID, tid },
                    { ITEM_ENCHANT_VAR, 0 },
                    { ITEM_AMOUNT_VAR, IsEquipable(tid) ? 1 : count },
                    { (long)COMMAND_ID.COMMAND_ID_ITEM_SLOT, 0 },
                };
                long uid = account.AddObject((long)NationVar.ITEM_AID, vars);
                vars[(long)ItemEnum.ItemComponent_UID] = uid;
                changed.Add(uid);
            }
            return changed;
        }

        /// <summary>Gives items and sends them to the connected client; returns the UIDs changed.</summary>
        public List<long> GiveItem(Session session, long tid, long count)
        {
            List<KeyValuePair<long, SortedDictionary<long, long>>> sent = null;
            List<long> changed = null;
            m_accounts.Update(() =>
            {
                changed = GiveItem(session.Account, tid, count);
                sent = changed.Select(uid => new KeyValuePair<long, SortedDictionary<long, long>>(uid,
                    new SortedDictionary<long, long>(session.Account.Objects((long)NationVar.ITEM_AID)[uid]))).ToList();
            });
            foreach (KeyValuePair<long, SortedDictionary<long, long>> item in sent)
                session.SendNationObject((long)NationVar.ITEM_AID, item.Key, item.Value);
            return changed;
        }
        #endregion

        // Gear (types 10-60) and jewels (110-170) are single objects (CSItemBasicInfo.IsEquipable).
        private static bool IsEquipable(long tid)
        {
            long type = ServerTables.Long(ServerTables.Row("Item", tid), "ITEM_TYPE");
            return (type >= 10 && type <= 60 || type >= 110 && type <= 170) && type % 10 == 0;
        }

        // Commander exp from one level to the next, by grade (Exp table, as GetCMDReqExpToLv reads it).
        private static long ExpToNextLevel(long grade, long level)
        {
            return ServerTables.Long(ServerTables.Row("Exp", level), "EXP_REQ_" + grade);
        }
    }
}
