using System;
using System.Collections.Generic;
using DralaTec;

/// <summary>
/// The player's mailbox: the mails the server lists (by mail ID), the commanders and items picked
/// to attach to a mail being written, and the unread / new-mail flags the alarms show.
/// </summary>
public class CSMailManager
{
    public class MailBasic_INFO
    {
        public long GMB_EID;
        public long GMB_Type;          // 1: from the GM, the contents being a message key
        public long GMB_SrcAID;
        public DateTime GMB_GetTime;
        public long GMB_IsRead;
        public long GMB_MoneyType;
        public long GMB_commanderTID;
        public long GMB_itemTID;
        public long GMB_Par1;
        public long GMB_Par2;
        public long GMB_Par3;
        public long GMB_Par4;
        public string GMB_Contents;

        public bool IsHavingAttatched()
        {
            return GMB_MoneyType > 0 || GMB_commanderTID > 0 || GMB_itemTID > 0;
        }
    }

    private static CSMailManager instance = null;
    public static CSMailManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSMailManager();
            return instance;
        }
    }

    private Dictionary<long, MailBasic_INFO> m_MailH = new Dictionary<long, MailBasic_INFO>();
    // Mail IDs newest first, rebuilt by InitMailInven.
    private List<long> m_MailInven = new List<long>();

    public List<long> CmdAttatchedList = new List<long>();
    public List<long> ItemAttatchedList = new List<long>();
    public bool IsHavingNewMail { get; set; }
    /// <summary>Set when the mailbox changed in a way the alarms show.</summary>
    public bool IsUpdateAlarm { get; private set; }

    public bool IsHavingUnreadMail
    {
        get
        {
            foreach (MailBasic_INFO mail in m_MailH.Values)
            {
                if (mail.GMB_IsRead == 0)
                    return true;
            }
            return false;
        }
    }

    public MailBasic_INFO GetMailBasicInfo(long mailID)
    {
        MailBasic_INFO mail;
        return m_MailH.TryGetValue(mailID, out mail) ? mail : null;
    }

    public void ResetMailBasicInfo()
    {
        m_MailH.Clear();
        m_MailInven.Clear();
        IsUpdateAlarm = true;
    }

    /// <summary>
    /// A page of the mailbox, one record per mail: ID, type, sender, arrival time (Unix seconds),
    /// read flag, money type, commander TID, item TID, four parameters, then the contents.
    /// </summary>
    public void OnArrivedMailBasicInfo2(int dataLength, byte[] DataBuf)
    {
        CInputBuffer buf = new CInputBuffer(DataBuf, 0);
        while (buf.Length() < dataLength)
        {
            MailBasic_INFO mail = new MailBasic_INFO();
            mail.GMB_EID = buf.ReadVarint64();
            mail.GMB_Type = buf.ReadVarint64();
            mail.GMB_SrcAID = buf.ReadVarint64();
            mail.GMB_GetTime = DateTimeOffset.FromUnixTimeSeconds(buf.ReadVarint64()).LocalDateTime;
            mail.GMB_IsRead = buf.ReadVarint64();
            mail.GMB_MoneyType = buf.ReadVarint64();
            mail.GMB_commanderTID = buf.ReadVarint64();
            mail.GMB_itemTID = buf.ReadVarint64();
            mail.GMB_Par1 = buf.ReadVarint64();
            mail.GMB_Par2 = buf.ReadVarint64();
            mail.GMB_Par3 = buf.ReadVarint64();
            mail.GMB_Par4 = buf.ReadVarint64();
            mail.GMB_Contents = buf.ReadUnicodeString();
            m_MailH[mail.GMB_EID] = mail;
        }
        IsHavingNewMail = false;
        IsUpdateAlarm = true;
    }

    public void InitMailInven()
    {
        List<MailBasic_INFO> mails = new List<MailBasic_INFO>(m_MailH.Values);
        mails.Sort((a, b) => b.GMB_GetTime.CompareTo(a.GMB_GetTime));
        m_MailInven = mails.ConvertAll(m => m.GMB_EID);
    }

    /// <summary>The mail IDs newest first, as InitMailInven last built them.</summary>
    public List<long> GetMailInven()
    {
        return m_MailInven;
    }

    public void DeleteMail(long mailID)
    {
        IsUpdateAlarm = m_MailH.Remove(mailID);
        m_MailInven.Remove(mailID);
    }
}
