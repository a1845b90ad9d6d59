// Stand-in for the game's login and game server
//
// The player card s1_3 and field duels (CSS1_3, CSS1_6, CSS1_8). Every request is serial:
//   PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1: varint AID -> that character's name, its vars
//     (kind 6 USERINFO owned by that AID), its commanders and items (kind 6 NATION 1 owned by that
//     AID), then args(AID) + command PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1 (opens g25_1)
//   504 (s1_3's duel): varint target AID -> the target, if connected: args(requester AID) + command
//     PCCOMMAND_GC_NOTIFY_DUEL_PAR1 (s1_6); else, or oneself, the requester gets
//     PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0 (closes s1_8)
//   REQ_GUILD_MAIL_RESULT (s1_6 refuse): varint requester, varint 1; PCCOMMAND_CG_VALIDATE_REQUEST_USER_ANSWER
//     (refused by the player's setting): varint requester, varint 2 -> the requester gets
//     PCCOMMAND_GC_DENY_DUEL_VAR2: varint refuser AID, varint reason
//   AGIT_DESTROY_REQ (s1_8 cancel): varint target -> the target gets PCCOMMAND_GC_CANCEL_DUEL_VAR1:
//     varint requester AID
// The 1v1 ranking (g24_1's first tile, g49_1):
//   PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0 -> PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0; every other
//     character's name, vars and commanders (g49_1's rows read them); PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR:
//     per character of the server, by points (ManToManStartPoint until it has fought), varints AID,
//     order, points; then PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0 (opens g49_1)
//   PCCOMMAND_CG_REQ_MANTOMAN_BIN (g49_1's attack, one duel order of the player var
//     VARNAME_curOrderManToMan; a new character has ManToManOrders): the character ranked just
//     above (else below) -> a battle of the two squads (GameService.Battle.cs StartBattle); at its
//     end the winner gains ManToManWinPoint from the loser, PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5
//     (detail type, 0, won 1/0, 0...); no opponent or no squad -> PCCOMMAND_GC_END_PRELOADER_VAR0
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const PacketCommandID REQ_DUEL = (PacketCommandID)504;

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1)]
        private void AnswerOtherPlayerInfo(Session session, CInputBuffer request)
        {
            Account of = m_accounts.FindCharacter(request.ReadVarint64());
            if (of == null)
                return;
            SendOtherPlayer(session, of);
            session.SendCommand(PacketCommandID.PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1, of.Aid);
        }

        /// <summary>Another character's name, vars, commanders and items, owned by its AID (s1_3 and g25_1 read them).</summary>
        private void SendOtherPlayer(Session session, Account of)
        {
            SendName(session, of);
            VarDataPair info = new VarDataPair { Var = (long)PlayerInfoVar.USERINFO_PAR4, Value = of.Aid };
            session.Connection.SendCategorized(of.Aid, info, info, m_accounts.PlayerVarsOf(of));
            VarDataPair nation = new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = 1 };
            var objects = m_accounts.Read(() => new[] { (long)NationVar.COMMANDER_AID, (long)NationVar.ITEM_AID }
                .SelectMany(key => of.Objects(key).Select(o => (key, o.Key, new SortedDictionary<long, long>(o.Value)))).ToList());
            foreach (var (key, id, vars) in objects)
                session.Connection.SendCategorized(of.Aid, nation, new VarDataPair { Var = key, Value = id }, vars);
        }

        private long ManToManPoint(Account account)
        {
            return account.ManToManPoint >= 0 ? account.ManToManPoint : long.Parse(m_settings.Get("ManToManStartPoint", "1000"));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0)]
        private void AnswerManToManRank(Session session, CInputBuffer request)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0);
            List<Account> ranked = m_accounts.Characters().OrderByDescending(a => ManToManPoint(a)).ThenBy(a => a.Aid).ToList();
            foreach (Account of in ranked.Where(a => a != session.Account))
                SendOtherPlayer(session, of);
            // One packet per 40 characters keeps each under the packet's size.
            for (int first = 0; first == 0 || first < ranked.Count; first += 40)
            {
                int start = first;
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR, output =>
                {
                    for (int i = start; i < ranked.Count && i < start + 40; ++i)
                    {
                        output.WriteVariant64(ranked[i].Aid);
                        output.WriteVariant64(i + 1);
                        output.WriteVariant64(ManToManPoint(ranked[i]));
                    }
                });
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0);
        }

        [OnNewCharacter]
        private void GiveManToManOrders(Account account)
        {
            account.PlayerVars[VAR_NAME.VARNAME_curOrderManToMan] = long.Parse(m_settings.Get("ManToManOrders", "10"));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN)]
        private void AnswerManToManAttack(Session session, CInputBuffer request)
        {
            Account me = session.Account;
            List<Account> ranked = m_accounts.Characters().OrderByDescending(a => ManToManPoint(a)).ThenBy(a => a.Aid).ToList();
            int mine = ranked.IndexOf(me);
            Account opponent = mine > 0 ? ranked[mine - 1] : ranked.Count > 1 ? ranked[1] : null;
            List<Fighter> left = FightersOfSquad(me);
            List<Fighter> right = opponent == null ? null : FightersOfOther(opponent);
            long orders = m_accounts.Read(() => me.PlayerVars.GetValueOrDefault(VAR_NAME.VARNAME_curOrderManToMan));
            if (opponent == null || orders <= 0 || left.Count == 0 || right.Count == 0)
            {
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_END_PRELOADER_VAR0);
                return;
            }
            m_accounts.Update(() => me.PlayerVars[VAR_NAME.VARNAME_curOrderManToMan] = orders - 1);
            SendPlayerVars(session);
            StartBattle(session, left, right, (long)BattleDetailType.BDT_PVP, 0, (s, battle, won) =>
            {
                long gain = long.Parse(m_settings.Get("ManToManWinPoint", "20"));
                m_accounts.Update(() =>
                {
                    long mePoint = ManToManPoint(me), otherPoint = ManToManPoint(opponent);
                    me.ManToManPoint = Math.Max(0, mePoint + (won ? gain : -gain));
                    opponent.ManToManPoint = Math.Max(0, otherPoint + (won ? -gain : gain));
                });
                s.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5, o =>
                {
                    foreach (long v in new long[] { battle.DetailType, 0, won ? 1 : 0, 0, 0, 0, 0, 0 })
                        o.WriteVariant64(v);
                });
            });
        }

        [Answers(REQ_DUEL)]
        private void AnswerDuel(Session session, CInputBuffer request)
        {
            long target = request.ReadVarint64();
            Session other = target == session.Account.Aid ? null : Online(target);
            if (other == null)
            {
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0);
                return;
            }
            other.SendCommand(PacketCommandID.PCCOMMAND_GC_NOTIFY_DUEL_PAR1, session.Account.Aid);
        }

        [Answers(PacketCommandID.REQ_GUILD_MAIL_RESULT)]
        [Answers(PacketCommandID.PCCOMMAND_CG_VALIDATE_REQUEST_USER_ANSWER)]
        private void AnswerDuelRefused(Session session, CInputBuffer request)
        {
            Session requester = Online(request.ReadVarint64());
            long reason = request.ReadVarint64();
            requester?.SendSerial(PacketCommandID.PCCOMMAND_GC_DENY_DUEL_VAR2, output =>
            {
                output.WriteVariant64(session.Account.Aid);
                output.WriteVariant64(reason);
            });
        }

        [Answers(PacketCommandID.AGIT_DESTROY_REQ)]
        private void AnswerDuelCancelled(Session session, CInputBuffer request)
        {
            Online(request.ReadVarint64())?.SendSerial(PacketCommandID.PCCOMMAND_GC_CANCEL_DUEL_VAR1,
                output => output.WriteVariant64(session.Account.Aid));
        }
    }
}
