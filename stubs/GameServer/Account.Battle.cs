// Stand-in for the game's login and game server
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GameServer
{
    public partial class Account
    {
        // Troops (TroopsPosition TIDs) the player has beaten, with their stars.
        public SortedDictionary<long, long> ClearedTroops = new SortedDictionary<long, long>();
        // Daily dungeon entries of each nation today (the nation's var 305), and the day they count for.
        public SortedDictionary<long, long> DungeonEntries = new SortedDictionary<long, long>();
        public long DungeonEntriesDay;
        // The battle being fought now; not kept between runs.
        [JsonIgnore]
        public GameService.Battle Battle;
    }
}
