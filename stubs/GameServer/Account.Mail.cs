// Stand-in for the game's login and game server
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A mail in a character's mailbox, with what CSMailManager.OnArrivedMailBasicInfo2 reads.</summary>
    public class Mail
    {
        public long Id;
        // 0 from a player, 1 from the GM/system (the text a message key).
        public long Type;
        public long SrcAid;
        public long UnixTime;
        public long IsRead;
        // The attached money: 20 gold, 10 cash (the types g2_9 asks to move), with its amount.
        public long MoneyType;
        public long Money;
        public long CommanderTid;
        public long ItemTid;
        public string Text = "";
    }

    public partial class Account
    {
        public List<Mail> Mails = new List<Mail>();
    }
}
