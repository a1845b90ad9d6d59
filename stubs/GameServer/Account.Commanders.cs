// Stand-in for the game's login and game server
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        // Items on commanders, by commander UID, then item UID, each with its vars; sent at load in
        // the commander's category (Commander_AID / ITEM_COMPONENT_AID), not in the inventory.
        public SortedDictionary<long, SortedDictionary<long, SortedDictionary<long, long>>> EquippedItems = new SortedDictionary<long, SortedDictionary<long, SortedDictionary<long, long>>>();
    }
}
