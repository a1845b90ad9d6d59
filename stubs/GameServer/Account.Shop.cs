// Stand-in for the game's login and game server
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The state of the shops, the lucky temple, the special missions and the coupons.</summary>
    public partial class Account
    {
        // The NikeShop row each symbol-shop slot shows (its base price).
        public Dictionary<long, long> ShopRows = new Dictionary<long, long>();
        // The lucky temple's slot (0-based) the last launch stopped on, until its reward is taken; -1 for none.
        public long LuckyTempleSlot = -1;
        // The coupon codes this account has redeemed.
        public List<string> UsedCoupons = new List<string>();
        // The days this character has logged in on (the attendance missions count them), and the last one.
        public long LoginDays;
        public long LastLoginDay;
    }
}
