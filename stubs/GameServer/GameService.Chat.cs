// Stand-in for the game's login and game server
//
// Chat (CSChatManager, s1_1 window, s1_7 bubble). Every request is serial:
//   With the login mail (PCCOMMAND_CG_REQ_MAIL_LOGIN_BIN_VAR1, sent 2 s after the lobby is up and
//   its chat bound) -> the settings' ChatWelcome as a system line (GC_CHAT_CHANNEL from AID 0 on
//   the System channel), which shows the chat bubble s1_7
//   PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0: varint channel, unicode text -> PCCOMMAND_GC_CHAT_CHANNEL
//     to every connected character on that channel (a guild id: that guild's members; else all):
//     varints AID, channel, link type, link TID, link UID, before, after, flag 0, unicode text,
//     unicode name
//   PCCOMMAND_CG_SEND_CHATWHISPER_BIN_VAR1: unicode name, unicode text -> PCCOMMAND_GC_CHAT_WHISPER
//     to that character (if connected) and back to the sender: varints channel 999, sender AID,
//     unicode sender name, varints 0, 0, receiver AID, unicode receiver name, unicode text
//   PCCOMMAND_CG_REQ_CHATLINK_USER_PAR1: varint AID -> that character's name, vars, commanders and
//     items (as GameService.Duel.cs sends them), then PCCOMMAND_GC_CHATLINK_INFO_USER_VAR1: varint
//     AID (s1_3, which shows that character's leader commander)
//   A character chat-banned by a GM (GameService.Gm.cs) has neither its lines nor its whispers delivered.
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long CHANNEL_SYSTEM = 3;
        private const long CHANNEL_WHISPER = 999;

        private void SendChatWelcome(Session session)
        {
            string welcome = m_settings.Get("ChatWelcome", "");
            if (welcome.Length > 0)
                SendChatLine(session, 0, CHANNEL_SYSTEM, welcome, "");
        }

        private static void SendChatLine(Session to, long aid, long channel, string text, string name)
        {
            to.SendSerial(PacketCommandID.PCCOMMAND_GC_CHAT_CHANNEL, output =>
            {
                output.WriteVariant64(aid);
                output.WriteVariant64(channel);
                for (int i = 0; i < 6; ++i)
                    output.WriteVariant64(0);
                output.WriteUnicodeString(text);
                output.WriteUnicodeString(name);
            });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0)]
        private void AnswerChat(Session session, CInputBuffer request)
        {
            long channel = request.ReadVarint64();
            string text = request.ReadUnicodeString();
            Account me = session.Account;
            if (!MayChat(me))
                return;
            bool guild = me.GuildId > 0 && channel == me.GuildId;
            foreach (Session to in AllOnline().Where(s => !guild || s.Account.GuildId == me.GuildId))
                SendChatLine(to, me.Aid, channel, text, me.CharacterName);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_SEND_CHATWHISPER_BIN_VAR1)]
        private void AnswerWhisper(Session session, CInputBuffer request)
        {
            string name = request.ReadUnicodeString();
            string text = request.ReadUnicodeString();
            Account me = session.Account;
            Account target = m_accounts.FindCharacter(-1, name);
            if (!MayChat(me))
                target = null;
            Session online = target == null ? null : Online(target.Aid);
            if (online == null)
                return;
            foreach (Session to in new[] { online, session }.Distinct())
                to.SendSerial(PacketCommandID.PCCOMMAND_GC_CHAT_WHISPER, output =>
                {
                    output.WriteVariant64(CHANNEL_WHISPER);
                    output.WriteVariant64(me.Aid);
                    output.WriteUnicodeString(me.CharacterName);
                    output.WriteVariant64(0);
                    output.WriteVariant64(0);
                    output.WriteVariant64(target.Aid);
                    output.WriteUnicodeString(target.CharacterName);
                    output.WriteUnicodeString(text);
                });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_USER_PAR1)]
        private void AnswerChatLinkUser(Session session, CInputBuffer request)
        {
            Account of = m_accounts.FindCharacter(request.ReadVarint64());
            if (of == null)
                return;
            SendOtherPlayer(session, of);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_CHATLINK_INFO_USER_VAR1, output => output.WriteVariant64(of.Aid));
        }
    }
}
