// Stand-in for the game's login and game server
//
// The player card s1_3 and field duels (CSS1_3, CSS1_6, CSS1_8). Every request is serial:
//   PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1: varint AID -> that character's name, its vars
//     (kind 6 USERINFO owned by that AID), its commanders and items (kind 6 NATION 1 owned by that
//     AID), then args(AID) + command PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1 (opens g25_1)
//   504 (s1_3's duel): varint target AID -> the target, if connected: the requester's name, vars
//     and commanders (s1_6 shows them), then args(requester AID) + command
//     PCCOMMAND_GC_NOTIFY_DUEL_PAR1 (s1_6); else, or oneself, the requester gets
//     PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0 (closes s1_8)
//   REQ_GUILD_MAIL_RESULT (s1_6 refuse): varint requester, varint 1; PCCOMMAND_CG_VALIDATE_REQUEST_USER_ANSWER
//     (refused by the player's setting): varint requester, varint 2 -> the requester gets
//     PCCOMMAND_GC_DENY_DUEL_VAR2: varint refuser AID, varint reason
//   AGIT_DESTROY_REQ (s1_8 cancel): varint target -> the target gets PCCOMMAND_GC_CANCEL_DUEL_VAR1:
//     varint requester AID
//   REQ_GUILD_MAIL_ACCEPT (s1_6 accept): varint requester -> the accepter's battle (GameService.Battle.cs
//     StartBattle, detail type BDT_PVP) of its selected squad against the requester's and, if the
//     requester is connected, the requester's of its squad against the accepter's (READY_BATTLE on
//     both sides). The first battle to end decides (Battle.Decide); the other stops at its next turn
//     (Battle.Decided) with the opposite result. Each ends with PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2
//     (detail type, end 0, win 1/0, no rewards), then BATTLE_END. No such character, or a side
//     without commanders -> nothing starts.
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
            SendOtherPlayer(other, session.Account);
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

        [Answers(PacketCommandID.REQ_GUILD_MAIL_ACCEPT)]
        private void AnswerDuelAccepted(Session session, CInputBuffer request)
        {
            Account requester = m_accounts.FindCharacter(request.ReadVarint64());
            if (requester == null || requester == session.Account)
                return;
            List<Fighter> left = FightersOfSquad(session.Account), right = FightersOfOther(requester);
            if (left.Count == 0 || right.Count == 0)
            {
                Console.WriteLine("game: no duel for " + session.Account.CharacterName);
                return;
            }
            // Each side fights its own battle (its squad on the left); the first to end decides the
            // duel, and the other battle ends there with the opposite result.
            Session other = Online(requester.Aid);
            Action<Session, Battle, bool> ended = (s, battle, won) => SendDuelResult(s, won);
            Battle mine = StartBattle(session, left, right, (long)BattleDetailType.BDT_PVP, 0, ended);
            if (other == null)
                return;
            Battle theirs = StartBattle(other, FightersOfSquad(requester), FightersOfOther(session.Account), (long)BattleDetailType.BDT_PVP, 0, ended);
            object gate = new object();
            bool? mineWon = null;
            mine.Decide = won => { lock (gate) { if (mineWon == null) { mineWon = won; theirs.Decided = true; theirs.Chosen.Release(); } return mineWon.Value; } };
            theirs.Decide = won => { lock (gate) { if (mineWon == null) { mineWon = !won; mine.Decided = true; mine.Chosen.Release(); } return !mineWon.Value; } };
        }

        private static void SendDuelResult(Session session, bool won)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2, o =>
            {
                foreach (long v in new long[] { (long)BattleDetailType.BDT_PVP, 0, won ? 1 : 0, 0, 0, 0, 0, 0 })
                    o.WriteVariant64(v);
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
