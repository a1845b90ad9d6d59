namespace LanvoTra.Network.Guild
{
    /// <summary>One post on a club's message board.</summary>
    public class GuildBoardInfo
    {
        public long no;
        public long AID;
        public System.DateTime writeTime;
        public string comments;
    }
}
