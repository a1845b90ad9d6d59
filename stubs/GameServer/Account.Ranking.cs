// Stand-in for the game's login and game server
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A 1v1 fight as one side's history shows it (CSRankManager.ManToManHistory_INFO).</summary>
    public class ManToManRecord
    {
        public long OpponentAid;
        public long Win;
        public long GainPoint;
        public long Time;
    }

    public partial class Account
    {
        // The 1v1 ranking's points, and the fights this character attacked and defended (newest first).
        public long ManToManPoints;
        public List<ManToManRecord> ManToManAttacks = new List<ManToManRecord>();
        public List<ManToManRecord> ManToManDefences = new List<ManToManRecord>();
        // The day (ticks of its midnight) the 1v1 orders were last filled up.
        public long ManToManOrdersDay;
    }
}
