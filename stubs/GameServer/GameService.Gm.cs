// Stand-in for the game's login and game server: the GM mark and the GM's commands.
//
// At load (no request): an account with "Gm": true in the accounts file is sent GM_MODE 1 with
// its AID (GameService.Load), and its player var VARNAME_GM_MODE (10010) 1 in the USERINFO
// category, which CSPlayer.IsGM reads once the load is done; the lobby then draws the GM menu
// (CSSceneManager.OnGUI).
//   PCCOMMAND_CB_REQ_LS_CALL (`/lua FILE args` in the chat, the GM menu's Win/Lose): 4 varint args,
//     ascii file; a GM's only. "win"/"lose" -> the session's current battle ends at its next turn
//     with that result (GameService.Battle.cs, through Battle.Decide/Decided). Another file, no
//     battle, or not a GM -> logged, nothing.
//   PCCOMMAND_CG_REQ_GM_USER_ACTION_BIN_VAR2 (the GM chat commands, CSChatManager.Request_Chat):
//     unicode character name, varint GMActionType; a GM's only, else logged and nothing.
//     -> to the GM a system line (GC_CHAT_CHANNEL from AID 0) with the result, and:
//     GetUserOnline: whether that character is connected
//     KickOff / UnKickOff: Account.Kicked; a kicked character is dropped now and refused at login
//       (PCOMMANDID_LC_BLOCKING_LOGIN, LoginService)
//     BanChat / UnBanChat: that character's var BANCHAT (10051) 1 / 0, sent to it if connected (its
//       client then sends no line, CSChatManager.IsSendableChatting); its lines are not delivered
//       (GameService.Chat.cs)
//     SetSummonZero, or no such character -> the system line says so, nothing changes.
using System;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        [OnLoad]
        void SendGmMode(Session session)
        {
            Account account = session.Account;
            m_accounts.Update(() => account.PlayerVars[LanvoTra.VAR_NAME.VARNAME_GM_MODE] = account.Gm ? 1 : 0);
            SendPlayerVars(session);
        }

        [Answers(PacketCommandID.PCCOMMAND_CB_REQ_LS_CALL)]
        void CallLuaScript(Session session, CInputBuffer request)
        {
            for (int i = 0; i < 4; ++i)
                request.ReadVarint64();
            string file = request.ReadAsciiString();
            Battle battle = session.Account.Battle;
            if (!session.Account.Gm || (file != "win" && file != "lose") || battle == null)
            {
                Console.WriteLine("game: lua " + file + " of " + session.Account.CharacterName + " ignored");
                return;
            }
            bool won = file == "win";
            Func<bool, bool> decide = battle.Decide;
            battle.Decide = _ => decide == null ? won : decide(won);
            battle.Decided = true;
            battle.Chosen.Release();
        }

        /// <summary>Whether a character may chat: not banned by a GM.</summary>
        private bool MayChat(Account account)
        {
            return m_accounts.Read(() => !account.PlayerVars.TryGetValue(PlayerDataControlRevision.BANCHAT, out long ban) || ban != (long)CSEnum.GROWTH.BanAccount.BAN);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GM_USER_ACTION_BIN_VAR2)]
        void GmUserAction(Session session, CInputBuffer request)
        {
            string name = request.ReadUnicodeString();
            long action = request.ReadVarint64();
            if (!session.Account.Gm)
            {
                Console.WriteLine("game: GM action " + action + " of " + session.Account.CharacterName + " refused");
                return;
            }
            Account target = m_accounts.FindCharacter(-1, name);
            Session online = target == null ? null : Online(target.Aid);
            string result;
            if (target == null)
                result = name + ": no such character";
            else if (action == PB.GMActionType.GetUserOnline)
                result = name + (online != null ? ": online" : ": offline");
            else if (action == PB.GMActionType.KickOff || action == PB.GMActionType.UnKickOff)
            {
                bool kick = action == PB.GMActionType.KickOff;
                m_accounts.Update(() => target.Kicked = kick);
                if (kick && online != null)
                    online.Connection.Shutdown();
                result = name + (kick ? ": kicked off" : ": may log in");
            }
            else if (action == PB.GMActionType.BanChat || action == PB.GMActionType.UnBanChat)
            {
                CSEnum.GROWTH.BanAccount ban = action == PB.GMActionType.BanChat ? CSEnum.GROWTH.BanAccount.BAN : CSEnum.GROWTH.BanAccount.NONE;
                m_accounts.Update(() => target.PlayerVars[PlayerDataControlRevision.BANCHAT] = (long)ban);
                if (online != null)
                    SendPlayerVars(online);
                result = name + (ban == CSEnum.GROWTH.BanAccount.BAN ? ": chat banned" : ": chat allowed");
            }
            else
                result = name + ": GM action " + action + " not kept here";
            Console.WriteLine("game: GM " + session.Account.CharacterName + ": " + result);
            SendChatLine(session, 0, CHANNEL_SYSTEM, result, "");
        }
    }
}
