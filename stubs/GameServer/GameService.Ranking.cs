// Stand-in for the game's login and game server
//
// The 1v1 ranking (CSG24_1's first tile, CSG49_1, CSG49_2, CSRankManager). "->" is the answer.
//   At load: the season's times as global info (categorised GLOBALINFO 22406: 12228 its start,
//     today's midnight; 12229 its end, the next midnight; client time ticks) and the player's 1v1
//     vars: 10016 orders (filled up to ManToManOrders once a day), 10156 points, 10157 rank, 10141
//     defence power (the 1v1 squad's attack, defence and force added up), 10142 attack power (the
//     same sum: the 1v1 squad both attacks and defends), and the orders' next fill as the nation's
//     user command 181 (its 708 the next midnight; g24_1's tile counts down to it at 0 orders). The 1v1 squad is the
//     selected squad of group 20 (the one g49_1's squad button edits); while it has no commander,
//     the selected squad of group 10 (the one a new character starts with).
//   PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0 (empty) -> every character's name
//     (CS_USER_UPDATE_CHARACTER_NAME_BIN1) and its level and defence power (USERINFO owned by its
//     AID), serial PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0, one PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR per
//     character by points (varints AID, rank, points), one _ATTACKLIST_VAR / _DEFENCDLIST_VAR per
//     fight of the player (varints opponent AID, win (the attacker's, in both lists), the player's
//     points gained, time), then
//     PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0 (opens or redraws g49_1)
//   PCCOMMAND_CG_REQ_MANTOMAN_BIN (empty; one order) -> PCCOMMAND_GC_END_PRELOADER_VAR0 and the
//     battle (GameService.Battle.cs StartBattle, detail type BDT_PVP) of the player's 1v1 squad
//     against the 1v1 squad of the character ranked just above (the top one: just below); at its end the
//     winner gains ManToManWinPoints, the loser loses ManToManLosePoints (not below 0), both keep
//     the fight in their history, PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5 (detail type, 0,
//     win, 0...) and the vars again. No order, or no other character with a squad -> the preloader
//     ends and nothing starts.
//
// The other rankings: no activity land or free war is played on this stand-in, so their boards are
// empty (no rank of the player's: the windows show "no rank").
//   PCCOMMAND_CG_REQ_ACTIVITYRANK_VAR0 (g47_1's first tile) -> the player's land points (10041-10043,
//     0 until earned), serial PCCOMMAND_GC_INIT_ACTIVITYRANK_VAR0,
//     PCCOMMAND_GC_SENDCOMPLETE_ACTIVITYRANK_VAR0 (opens g44_1)
//   PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0 (g24_1's fourth tile) -> serial
//     PCCOMMAND_GC_ACK_FREEWARINFO_PAR0 (opens g23_2, the latest season's board)
// Settings: ManToManStartPoints, ManToManOrders, ManToManWinPoints, ManToManLosePoints.
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long VAR_MTM_POINT = 10156, VAR_MTM_RANK = 10157, VAR_DEFENCE_POWER = 10141, VAR_ATTACK_POWER = 10142;
        private const long GLOBAL_MTM_START = 12228, GLOBAL_MTM_END = 12229;
        private const long USERCOMMAND_MTM_FILL = 181, VAR_USERCOMMAND_END = 708;

        private long Setting(string key, long value)
        {
            return long.Parse(m_settings.Get(key, value.ToString()));
        }

        [OnNewCharacter]
        private void GiveManToManStart(Account account)
        {
            account.ManToManPoints = Setting("ManToManStartPoints", 1000);
        }

        [OnLoad(20)]
        private void LoadManToMan(Session session)
        {
            long start = DateTime.Today.Ticks - new DateTime(1601, 1, 1).Ticks;
            VarDataPair key = new VarDataPair { Var = VarConstInt64.GLOBALINFO_CATEGORIE, Value = 0 };
            session.Connection.SendCategorized(session.Account.Aid, key, key, new SortedDictionary<long, long>
                { { GLOBAL_MTM_START, start }, { GLOBAL_MTM_END, start + TimeSpan.TicksPerDay } });
            UpdateManToManVars();
            SendPlayerVars(session);
            SendManToManFill(session);
        }

        /// <summary>The 1v1 orders' next fill (UpdateManToManVars fills them on the first call of a day).</summary>
        private static void SendManToManFill(Session session)
        {
            session.SendNationObject((long)NationVar.USERCOMMAND_AID, USERCOMMAND_MTM_FILL, new SortedDictionary<long, long> { { VAR_USERCOMMAND_END, TimeValue(DateTime.Today.AddDays(1)) } });
        }

        /// <summary>The characters by 1v1 points, the most first.</summary>
        private List<Account> ManToManRanking()
        {
            return m_accounts.Read(() => m_accounts.Characters().OrderByDescending(a => a.ManToManPoints).ThenBy(a => a.Aid).ToList());
        }

        private const long MTM_SQUAD_GID = 20, FIRST_SQUAD_GID = 10;

        /// <summary>The 1v1 squad's commanders on their positions 1..12 (see the top of this file).</summary>
        private List<Fighter> ManToManFighters(Account account, bool left)
        {
            return m_accounts.Read(() =>
            {
                List<Fighter> list = new List<Fighter>();
                foreach (long group in new[] { MTM_SQUAD_GID, FIRST_SQUAD_GID })
                {
                    SortedDictionary<long, long> squad = account.Objects((long)NationVar.FORMTAION_AID)
                        .Where(s => s.Key > group && s.Key <= group + 3 && s.Value.TryGetValue(VAR_SQUAD_SELECTED, out long on) && on == 1).Select(s => s.Value).FirstOrDefault();
                    for (long i = 0; squad != null && i < 12; ++i)
                    {
                        if (squad.TryGetValue(VAR_SQUAD_POS_FIRST + i, out long uid) && uid > 0 && account.Objects((long)NationVar.COMMANDER_AID).TryGetValue(uid, out SortedDictionary<long, long> cmd))
                            list.Add(MakeFighter(uid, cmd.TryGetValue(VAR_CMD_TID, out long tid) ? tid : 0, cmd.TryGetValue(VAR_CMD_LEVEL, out long level) ? level : 1, left, i + 1, account.Aid));
                    }
                    if (list.Count > 0)
                        break;
                }
                return list;
            });
        }

        private long DefencePower(Account account)
        {
            return ManToManFighters(account, true).Sum(f => f.Attack + f.Defence + f.MaxHp);
        }

        /// <summary>Every character's 1v1 vars: the day's orders, points, rank and defence power.</summary>
        private void UpdateManToManVars()
        {
            List<Account> ranking = ManToManRanking();
            Dictionary<long, long> power = ranking.ToDictionary(a => a.Aid, DefencePower);
            m_accounts.Update(() =>
            {
                for (int i = 0; i < ranking.Count; ++i)
                {
                    Account a = ranking[i];
                    if (a.ManToManOrdersDay != DateTime.Today.Ticks)
                    {
                        a.ManToManOrdersDay = DateTime.Today.Ticks;
                        a.PlayerVars[VAR_NAME.VARNAME_curOrderManToMan] = Setting("ManToManOrders", 10);
                    }
                    a.PlayerVars[VAR_MTM_POINT] = a.ManToManPoints;
                    a.PlayerVars[VAR_MTM_RANK] = i + 1;
                    a.PlayerVars[VAR_DEFENCE_POWER] = power[a.Aid];
                    a.PlayerVars[VAR_ATTACK_POWER] = power[a.Aid];
                }
            });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0)]
        private void AnswerManToManRank(Session session, CInputBuffer request)
        {
            UpdateManToManVars();
            SendPlayerVars(session);
            SendManToManFill(session);
            List<Account> ranking = ManToManRanking();
            foreach (Account a in ranking)
            {
                SendName(session, a);
                if (a.Aid == session.Account.Aid)
                    continue;
                SortedDictionary<long, long> vars = m_accounts.Read(() => new SortedDictionary<long, long>
                    { { AccountStore.PLAYER_LEVEL_VAR, a.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long l) ? l : 1 }, { VAR_DEFENCE_POWER, a.PlayerVars.TryGetValue(VAR_DEFENCE_POWER, out long p) ? p : 0 } });
                VarDataPair key = new VarDataPair { Var = (long)PlayerInfoVar.USERINFO_PAR4, Value = a.Aid };
                session.Connection.SendCategorized(a.Aid, key, key, vars);
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0);
            for (int i = 0; i < ranking.Count; ++i)
            {
                long aid = ranking[i].Aid, order = i + 1, points = m_accounts.Read(() => ranking[i].ManToManPoints);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR, o => { o.WriteVariant64(aid); o.WriteVariant64(order); o.WriteVariant64(points); });
            }
            foreach (var list in new[] { (PacketCommandID.PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR, session.Account.ManToManAttacks), (PacketCommandID.PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR, session.Account.ManToManDefences) })
            {
                foreach (ManToManRecord r in m_accounts.Read(() => list.Item2.ToList()))
                    session.SendSerial(list.Item1, o => { o.WriteVariant64(r.OpponentAid); o.WriteVariant64(r.Win); o.WriteVariant64(r.GainPoint); o.WriteVariant64(r.Time); });
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN)]
        private void AnswerManToMan(Session session, CInputBuffer request)
        {
            Account me = session.Account;
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_END_PRELOADER_VAR0);
            List<Fighter> left = ManToManFighters(me, true);
            // The opponent: the nearest character above (or, for the top one, below) with a squad.
            List<Account> ranking = ManToManRanking().Where(a => a.Aid == me.Aid || ManToManFighters(a, false).Count > 0).ToList();
            int mine = ranking.FindIndex(a => a.Aid == me.Aid);
            Account other = mine > 0 ? ranking[mine - 1] : ranking.Count > 1 ? ranking[1] : null;
            bool hasOrder = m_accounts.Read(() => me.PlayerVars.TryGetValue(VAR_NAME.VARNAME_curOrderManToMan, out long n) && n > 0);
            if (other == null || left.Count == 0 || !hasOrder)
            {
                Console.WriteLine("game: no 1v1 fight for " + me.CharacterName);
                return;
            }
            m_accounts.Update(() => me.PlayerVars[VAR_NAME.VARNAME_curOrderManToMan]--);
            SendPlayerVars(session);
            StartBattle(session, left, ManToManFighters(other, false), (long)BattleDetailType.BDT_PVP, 0, (s, battle, won) => ManToManEnded(s, other, won));
        }

        private void ManToManEnded(Session session, Account other, bool won)
        {
            Account me = session.Account;
            Account winner = won ? me : other, loser = won ? other : me;
            long time = DateTime.Now.Ticks - new DateTime(1601, 1, 1).Ticks;
            m_accounts.Update(() =>
            {
                long gain = Setting("ManToManWinPoints", 20);
                long loss = Math.Min(loser.ManToManPoints, Setting("ManToManLosePoints", 10));
                winner.ManToManPoints += gain;
                loser.ManToManPoints -= loss;
                me.ManToManAttacks.RemoveAll(r => r.OpponentAid == other.Aid);
                me.ManToManAttacks.Insert(0, new ManToManRecord { OpponentAid = other.Aid, Win = won ? 1 : 0, GainPoint = won ? gain : -loss, Time = time });
                other.ManToManDefences.RemoveAll(r => r.OpponentAid == me.Aid);
                // A defence row's Win is the attacker's (CSG49_1 shows 1 as the lost defence, in red),
                // its points the defender's own change.
                other.ManToManDefences.Insert(0, new ManToManRecord { OpponentAid = me.Aid, Win = won ? 1 : 0, GainPoint = won ? -loss : gain, Time = time });
            });
            UpdateManToManVars();
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5, o =>
            {
                foreach (long v in new long[] { (long)BattleDetailType.BDT_PVP, 0, won ? 1 : 0, 0, 0, 0, 0, 0 })
                    o.WriteVariant64(v);
            });
            SendPlayerVars(session);
            Session online = Online(other.Aid);
            if (online != null)
                SendPlayerVars(online);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_ACTIVITYRANK_VAR0)]
        private void AnswerActivityRank(Session session, CInputBuffer request)
        {
            m_accounts.Update(() =>
            {
                for (long land = 10041; land <= 10043; ++land)
                    session.Account.PlayerVars.TryAdd(land, 0);
            });
            SendPlayerVars(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_INIT_ACTIVITYRANK_VAR0);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_ACTIVITYRANK_VAR0);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0)]
        private void AnswerFreeWarInfo(Session session, CInputBuffer request)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_FREEWARINFO_PAR0);
        }
    }
}
