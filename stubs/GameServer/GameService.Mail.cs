// Stand-in for the game's login and game server
//
// Mail (CSMailManager, g2_7 mailbox, g2_9 one mail, g2_8 writing). Every request is serial:
//   at load: PCCOMMAND_CS_USER_UPDATE_CHARACTER_NAME_BIN1 serial: varint AID, unicode name (the
//     player's own user info, which g2_8 checks the receiver against)
//   PCCOMMAND_CG_REQ_BASICINFO_PAR1: varint AID -> the same name packet for that character
//   PCCOMMAND_CG_REQ_MAIL_LOGIN_BIN_VAR1: varint 0 -> the senders' names (as above), one PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR per mail
//     (varints id, type, sender AID, unix time, read, money type, commander TID, item TID, par1
//     (the money's amount), par2-4, unicode text), then PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0,
//     then the chat's welcome line (GameService.Chat.cs)
//   PCCOMMAND_CG_REQ_MAIL_BIN_VAR1: varint 0 -> the rows, then args(count) + command
//     PCCOMMANDID_GC_SENDCOMPLETE_MAILLIST_PAR1 (opens g2_7)
//   PCCOMMAND_CG_REQ_MAIL_RECV_BIN_VAR1: varint mail id -> marked read, no answer
//   PCCOMMAND_CG_REQ_MAIL_SND_BIN_VAR3: unicode receiver, varint type (0 player, 1 guild master),
//     unicode text -> stored for the character of that name (type 1: the master of the sender's
//     guild), command PCCOMMANDID_GC_SEND_MAIL_SUCCESS, and a receiver online gets the sender's
//     name, its row and ACK_GETALLMAIL_COMPLETE; an unknown name, oneself or no guild master ->
//     command PCCOMMANDID_GC_SEND_MAIL_FAIL
//   PCCOMMAND_CB_REQ_MAIL_DEL_BIN_VAR1: varint mail id -> args(id) + command PCCOMMANDID_GC_DELETE_MAIL_PAR1
//   PCCOMMAND_CG_REQ_MAIL_MOVE_BIN_VAR2: varint mail id, varint kind (1 money type 20, 2 money type
//     10, 3 item, 4 commander) -> the attachment into the account (gold/cash in USERINFO and
//     PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0 to redraw the HUD, the item or commander as a nation
//     object), then PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4: varints mail id, TID (or amount), 0, 0 (the client then deletes the mail)
// A new character gets the welcome mail of the settings: WelcomeMailText, WelcomeMailGold.
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long MAIL_MONEY_GOLD = 20;
        private const long MAIL_MONEY_CASH = 10;

        [OnNewCharacter]
        private void GiveWelcomeMail(Account account)
        {
            long gold = long.Parse(m_settings.Get("WelcomeMailGold", "0"));
            string text = m_settings.Get("WelcomeMailText", "");
            if (gold <= 0 && text.Length == 0)
                return;
            account.Mails.Add(new Mail
            {
                Id = NewMailId(account), Type = 0, SrcAid = 0, UnixTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                MoneyType = gold > 0 ? MAIL_MONEY_GOLD : 0, Money = gold, Text = text,
            });
        }

        private static long NewMailId(Account account)
        {
            return account.Aid * 100000 + ++account.LastObjectId;
        }

        [OnLoad(-10)]
        private void SendOwnName(Session session)
        {
            SendName(session, session.Account);
        }

        private static void SendName(Session session, Account of)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_CS_USER_UPDATE_CHARACTER_NAME_BIN1, output =>
            {
                output.WriteVariant64(of.Aid);
                output.WriteUnicodeString(of.CharacterName);
            });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_BASICINFO_PAR1)]
        private void AnswerBasicInfo(Session session, CInputBuffer request)
        {
            Account of = m_accounts.FindCharacter(request.ReadVarint64());
            if (of != null)
                SendName(session, of);
        }

        private static void SendMailRow(Session session, Mail mail)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR, output =>
            {
                output.WriteVariant64(mail.Id);
                output.WriteVariant64(mail.Type);
                output.WriteVariant64(mail.SrcAid);
                output.WriteVariant64(mail.UnixTime);
                output.WriteVariant64(mail.IsRead);
                output.WriteVariant64(mail.MoneyType);
                output.WriteVariant64(mail.CommanderTid);
                output.WriteVariant64(mail.ItemTid);
                output.WriteVariant64(mail.Money);
                output.WriteVariant64(0);
                output.WriteVariant64(0);
                output.WriteVariant64(0);
                output.WriteUnicodeString(mail.Text);
            });
        }

        private List<Mail> SendMailRows(Session session)
        {
            List<Mail> mails = m_accounts.Read(() => session.Account.Mails.ToList());
            // The senders' names first, so the rows show them.
            foreach (long sender in mails.Select(m => m.SrcAid).Where(aid => aid > 0).Distinct())
            {
                Account of = m_accounts.FindCharacter(sender);
                if (of != null)
                    SendName(session, of);
            }
            foreach (Mail mail in mails)
                SendMailRow(session, mail);
            return mails;
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MAIL_LOGIN_BIN_VAR1)]
        private void AnswerMailLogin(Session session, CInputBuffer request)
        {
            SendMailRows(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0);
            SendChatWelcome(session);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MAIL_BIN_VAR1)]
        private void AnswerMailList(Session session, CInputBuffer request)
        {
            List<Mail> mails = SendMailRows(session);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_SENDCOMPLETE_MAILLIST_PAR1, mails.Count);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MAIL_RECV_BIN_VAR1)]
        private void AnswerReadMail(Session session, CInputBuffer request)
        {
            long id = request.ReadVarint64();
            m_accounts.Update(() => session.Account.Mails.Where(m => m.Id == id).ToList().ForEach(m => m.IsRead = 1));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MAIL_SND_BIN_VAR3)]
        private void AnswerSendMail(Session session, CInputBuffer request)
        {
            string receiverName = request.ReadUnicodeString();
            long type = request.ReadVarint64();
            string text = request.ReadUnicodeString();
            Account me = session.Account;
            // The guild master's mail comes addressed to "system": it goes to the master of the
            // sender's guild (Account.Guild.cs).
            Account receiver = type == 0 ? m_accounts.FindCharacter(-1, receiverName)
                : m_accounts.Characters().FirstOrDefault(a => me.GuildId > 0 && a.GuildId == me.GuildId && a.GuildDuty == 1);
            if (receiver == null || receiver == session.Account)
            {
                session.SendCommand(PacketCommandID.PCCOMMANDID_GC_SEND_MAIL_FAIL);
                return;
            }
            Mail mail = new Mail { Type = 0, SrcAid = session.Account.Aid, UnixTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Text = text };
            m_accounts.Update(() =>
            {
                mail.Id = NewMailId(receiver);
                receiver.Mails.Add(mail);
            });
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_SEND_MAIL_SUCCESS);
            Session online = Online(receiver.Aid);
            if (online != null)
            {
                SendName(online, session.Account);
                SendMailRow(online, mail);
                online.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0);
            }
        }

        [Answers(PacketCommandID.PCCOMMAND_CB_REQ_MAIL_DEL_BIN_VAR1)]
        private void AnswerDeleteMail(Session session, CInputBuffer request)
        {
            long id = request.ReadVarint64();
            bool deleted = false;
            m_accounts.Update(() => deleted = session.Account.Mails.RemoveAll(m => m.Id == id) > 0);
            if (!deleted)
                return;
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DELETE_MAIL_PAR1, id);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_MAIL_MOVE_BIN_VAR2)]
        private void AnswerMoveAttachment(Session session, CInputBuffer request)
        {
            long id = request.ReadVarint64();
            long kind = request.ReadVarint64();
            Account account = session.Account;
            long tid = 0;
            long itemTid = 0;
            long commanderTid = 0;
            bool moved = false;
            m_accounts.Update(() =>
            {
                Mail mail = account.Mails.FirstOrDefault(m => m.Id == id);
                if (mail == null)
                    return;
                if ((kind == 1 && mail.MoneyType == MAIL_MONEY_GOLD) || (kind == 2 && mail.MoneyType == MAIL_MONEY_CASH))
                {
                    long var = mail.MoneyType == MAIL_MONEY_GOLD ? VAR_NAME.VARNAME_gold : VAR_NAME.VARNAME_cash;
                    account.PlayerVars[var] = account.PlayerVars.GetValueOrDefault(var) + mail.Money;
                    tid = mail.Money;
                    mail.MoneyType = 0;
                    mail.Money = 0;
                }
                else if (kind == 3 && mail.ItemTid > 0)
                {
                    tid = itemTid = mail.ItemTid;
                    mail.ItemTid = 0;
                }
                else if (kind == 4 && mail.CommanderTid > 0)
                {
                    tid = commanderTid = mail.CommanderTid;
                    mail.CommanderTid = 0;
                }
                else
                    return;
                moved = true;
            });
            if (!moved)
                return;
            // Items and commanders as GameService.Commanders.cs gives them.
            if (itemTid > 0)
                GiveItem(session, itemTid, 1);
            else if (commanderTid > 0)
                GiveCommander(session, commanderTid);
            else
            {
                SendPlayerVars(session);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0);
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4, output =>
            {
                output.WriteVariant64(id);
                output.WriteVariant64(tid);
                output.WriteVariant64(0);
                output.WriteVariant64(0);
            });
        }
    }
}
