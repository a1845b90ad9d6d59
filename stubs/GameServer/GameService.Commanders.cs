// Stand-in for the game's login and game server
//
// Commanders, items and squads (issue 15). A new character gets the settings' StartCommanders and
// StartItems (comma-separated TIDs; "TID*N" gives N), the squads of groups 10, 20 and 30 with the first
// of each chosen, the first commanders placed in squad 11, and the first commander as leader. At
// load the equipped items follow the commanders (category Commander_AID / ITEM_COMPONENT_AID).
// Commanders are nation objects 22004 (vars: UID 177, TID 132, use 178, level 105, exp 117/118,
// grade 112, reinforce 114, troop type 125, stats 135/137/138, skills 126-131), items 22012 (UID 2,
// TID 3, enchant 6, amount 11, slot 16), squads 22010 (squad 503, chosen 504, positions 505-516).
// Other jobs give commanders and items with GiveCommander / GiveItem (Account under the store's
// lock, or Session: changed and sent now).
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
                    // Squad 11 holds the first three commanders.
                    for (int i = 0; i < 12; ++i)
                        vars[505 + i] = squad == 11 && i < 3 && i < commanders.Count ? commanders[i] : 0;
                    account.Objects((long)NationVar.FORMTAION_AID)[squad] = vars;
                }
            }
            if (commanders.Count > 0)
                account.PlayerVars[VAR_NAME.VARNAME_curLeaderCmdUID] = commanders[0];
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
                { (long)ENUMLIST.CMD_REINFORCE, 0 },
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
