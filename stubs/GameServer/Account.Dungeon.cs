using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A character's private dungeon records and the dungeon it is in (GameService.Dungeon.cs).</summary>
    public partial class Account
    {
        public class PDunRecord
        {
            public long Level;
            public long Time;
            public long Best;
            public long WeekBest;
            public long Clears;
        }

        // By private dungeon TID (DG_MODE 0).
        public SortedDictionary<long, PDunRecord> PDunRecords = new SortedDictionary<long, PDunRecord>();
        // The cleared dungeon whose channel the character is in (0: none), its channel id, the
        // player's troop object there, the five reward choices (type, amount or item TID, count)
        // and the choice taken (-1: none yet).
        public long InDungeonTID;
        public long InDungeonId;
        public long InDungeonTroopId;
        public List<long[]> PDunChoices = new List<long[]>();
        public long PDunChosen = -1;
        // The day (local ticks) the day's entries (player var 10049) were given.
        public long PDunEntriesDay;
        // When the running private dungeon's first troop started (UTC ticks).
        public long PDunRunStart;
    }
}
