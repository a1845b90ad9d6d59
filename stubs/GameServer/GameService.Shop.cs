// Stand-in for the game's login and game server
//
// The symbol shop (g9_1), as CSG9_1, CSG9_3, CSG9_5 and CSPlayer_Packet read it. Its slots are
// nation objects NICESHOP_AID (22014) keyed by slot number; player var 10128 is the first slot not
// open yet (the one to unlock; slots count from 0, as g9_1's rows), 10125 the time of the next restock. Products and prices come from
// the NikeShop table (a row per product: NS_ITEM_TYPE, NS_PRODUCT_ID, NS_AMOUNT, paid NS_PRICE of
// NS_MONEY_TYPE; slot N unlocks for row N + 1's price, as g9_1 shows it) and the discounts from
// NikeShopDiscount (a rate in a row's range; the price is divided by rate / 100).
//   PCCOMMAND_CG_REQ_NICESHOP_ITEMLIST_COUNT_TID_BIN_VAR3 (empty; g9_1's countdown, the lobby's
//   shop button): a due restock rolls the products again
//     -> PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0, the slots, PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0
//   CS_NIKESHOP_BUY_REQ, PACKET_C_HDR_CASHBUY_REQ (g9_3), NikeRequestPurchaseItemReq (g9_5): varint slot
//     -> the money taken (player vars), the item (22012) or money added, the slot bought,
//        PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1 (slot)
//     short of money -> PACKET_COMMAND_MSG_GENERAL SYS_LACK_..., PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1 (slot)
//   CS_NIKESHOP_REFRESH_DIRECT (prices, 30 gold) / CS_NIKESHOP_LIST_DIRECT (products, 50 gold), empty
//     -> INIT, the slots, PCCOMMAND_GC_NIKESHOPLIST_UPDATE_COMPLETE_BIN_VAR0 (short of gold: the
//        message first, nothing changed)
//   PCCOMMAND_CG_REQ_NICESHOP_LOCK_OFF_BIN_VAR2: varint slot (the one var 10128 names)
//     -> paid, the slot gets a product, 10128 moves on; INIT, the slots, OPEN_NIKESHOPLIST
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long SHOP_MAX_SLOT_VAR = 10128;
        private const long SHOP_RESTOCK_TIME_VAR = 10125;
        private const long ITEM_SLOT_COUNT_VAR = 10005;
        // The slots g9_1 lists (CSG9_1.GetMaxSlotCount).
        private const long SHOP_SLOT_COUNT = 10;
        // The refresh prices g9_1 shows and confirms (CSG9_1.OnClick_g9_1_3_1_Btn, _3_2_Btn), in gold.
        private const long SHOP_PRICE_REFRESH_COST = 30;
        private const long SHOP_LIST_REFRESH_COST = 50;
        private static readonly Random s_random = new Random();

        [OnNewCharacter]
        private void NewShopCharacter(Account account)
        {
            account.PlayerVars[VAR_NAME.VARNAME_gold] += long.Parse(m_settings.Get("StartGold", "0"));
            account.PlayerVars[VAR_NAME.VARNAME_silver] += long.Parse(m_settings.Get("StartSilver", "0"));
            // Gold mix (CSPlayer.GetMyGold) adds the event gold, which the client must hold too.
            if (!account.PlayerVars.ContainsKey(VAR_NAME.VARNAME_gold_event))
                account.PlayerVars[VAR_NAME.VARNAME_gold_event] = 0;
            if (!account.PlayerVars.ContainsKey(ITEM_SLOT_COUNT_VAR))
                account.PlayerVars[ITEM_SLOT_COUNT_VAR] = long.Parse(m_settings.Get("ItemSlots", "30"));
            long open = long.Parse(m_settings.Get("ShopOpenSlots", "4"));
            account.PlayerVars[SHOP_MAX_SLOT_VAR] = open;
            RestockShop(account);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_NICESHOP_ITEMLIST_COUNT_TID_BIN_VAR3)]
        private void ShopList(Session session, CInputBuffer request)
        {
            bool restocked = m_accounts.Read(() => IsDue(session.Account.PlayerVars, SHOP_RESTOCK_TIME_VAR));
            if (restocked)
            {
                m_accounts.Update(() => RestockShop(session.Account));
                SendPlayerVars(session);
            }
            SendShopSlots(session, PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0);
        }

        [Answers(PacketCommandID.CS_NIKESHOP_BUY_REQ)]
        [Answers(PacketCommandID.PACKET_C_HDR_CASHBUY_REQ)]
        [Answers(PacketCommandID.NikeRequestPurchaseItemReq)]
        private void ShopBuy(Session session, CInputBuffer request)
        {
            long slot = request.ReadVarint64();
            Account account = session.Account;
            string lack = null;
            List<long> items = new List<long>();
            bool bought = false;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, long> product;
                if (!account.Objects((long)NationVar.NICESHOP_AID).TryGetValue(slot, out product) || Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE) != 0)
                    return;
                long moneyType = Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE);
                if (!Pay(account, moneyType, Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_COST)))
                {
                    lack = LackMessage(moneyType);
                    return;
                }
                long amount = Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_AMOUNT);
                long id = Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID);
                if (Var(product, COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_TYPE) == (long)NikeShopItemType.MR)
                    AddMoney(account, id, amount);
                else
                    items.AddRange(GiveItem(account, id, amount));
                product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE] = 1;
                bought = true;
            });
            if (!bought)
            {
                if (lack != null)
                    SendGameMessage(session, lack);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1, output => output.WriteVariant64(slot));
                return;
            }
            SendMoney(session);
            foreach (long item in items)
                SendObject(session, (long)NationVar.ITEM_AID, item);
            SendObject(session, (long)NationVar.NICESHOP_AID, slot);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1, output => output.WriteVariant64(slot));
        }

        [Answers(PacketCommandID.CS_NIKESHOP_REFRESH_DIRECT)]
        private void ShopRefreshPrices(Session session, CInputBuffer request)
        {
            ShopRefresh(session, SHOP_PRICE_REFRESH_COST, false);
        }

        [Answers(PacketCommandID.CS_NIKESHOP_LIST_DIRECT)]
        private void ShopRefreshList(Session session, CInputBuffer request)
        {
            ShopRefresh(session, SHOP_LIST_REFRESH_COST, true);
        }

        private void ShopRefresh(Session session, long cost, bool products)
        {
            Account account = session.Account;
            bool paid = false;
            m_accounts.Update(() =>
            {
                paid = Pay(account, (long)MoneyType.GOLD_MIX, cost);
                if (!paid)
                    return;
                HashSet<long> shown = ShownProducts(account);
                foreach (KeyValuePair<long, SortedDictionary<long, long>> slot in account.Objects((long)NationVar.NICESHOP_AID).ToList())
                {
                    if (products)
                        RollSlot(account, slot.Key, shown);
                    else
                        SetPrice(slot.Value, ShopRow(account, slot.Key));
                }
            });
            if (!paid)
                SendGameMessage(session, LackMessage((long)MoneyType.GOLD_MIX));
            else
                SendMoney(session);
            SendShopSlots(session, PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_UPDATE_COMPLETE_BIN_VAR0);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_NICESHOP_LOCK_OFF_BIN_VAR2)]
        private void ShopUnlock(Session session, CInputBuffer request)
        {
            long slot = request.ReadVarint64();
            Account account = session.Account;
            string lack = null;
            bool opened = false;
            m_accounts.Update(() =>
            {
                if (slot != account.PlayerVars[SHOP_MAX_SLOT_VAR] || slot >= SHOP_SLOT_COUNT)
                    return;
                Dictionary<string, string> row = ServerTables.Row("NikeShop", slot + 1);
                long moneyType = ServerTables.Long(row, "NS_MONEY_TYPE");
                if (row == null || !Pay(account, moneyType, ServerTables.Long(row, "NS_PRICE")))
                {
                    lack = LackMessage(moneyType);
                    return;
                }
                RollSlot(account, slot, ShownProducts(account));
                account.PlayerVars[SHOP_MAX_SLOT_VAR] = slot + 1;
                opened = true;
            });
            if (lack != null)
                SendGameMessage(session, lack);
            if (opened)
                SendMoney(session);
            SendShopSlots(session, PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0);
        }

        /// <summary>INIT (the client forgets its slots), every slot, then the answer that redraws g9_1.</summary>
        private void SendShopSlots(Session session, PacketCommandID done)
        {
            List<KeyValuePair<long, SortedDictionary<long, long>>> slots = m_accounts.Read(() =>
                session.Account.Objects((long)NationVar.NICESHOP_AID).Select(o => new KeyValuePair<long, SortedDictionary<long, long>>(o.Key, new SortedDictionary<long, long>(o.Value))).ToList());
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0);
            foreach (KeyValuePair<long, SortedDictionary<long, long>> slot in slots)
                session.SendNationObject((long)NationVar.NICESHOP_AID, slot.Key, slot.Value);
            session.SendSerial(done);
        }

        /// <summary>New products on every open slot and the next restock time.</summary>
        private void RestockShop(Account account)
        {
            HashSet<long> shown = ShownProducts(account);
            for (long slot = 0; slot < account.PlayerVars[SHOP_MAX_SLOT_VAR] && slot < SHOP_SLOT_COUNT; ++slot)
                RollSlot(account, slot, shown);
            account.PlayerVars[SHOP_RESTOCK_TIME_VAR] = TimeValue(DateTime.Now.AddHours(double.Parse(m_settings.Get("ShopRestockHours", "6"))));
        }

        /// <summary>
        /// A product of the NikeShop table, not bought, at a rolled price, on the slot; one of those
        /// the slots showed before (a_Shown, which gains it) only when no other is left.
        /// </summary>
        private void RollSlot(Account account, long slot, HashSet<long> shown)
        {
            SortedDictionary<long, SortedDictionary<long, long>> slots = account.Objects((long)NationVar.NICESHOP_AID);
            List<Dictionary<string, string>> rows = ServerTables.Rows("NikeShop").Where(r => ServerTables.Long(r, "NS_ITEM_TYPE") > 0).ToList();
            List<Dictionary<string, string>> free = rows.Where(r => !shown.Contains(ServerTables.Long(r, "NS_ID"))).ToList();
            if (free.Count == 0)
                free = rows;
            if (free.Count == 0)
                return;
            Dictionary<string, string> row = free[s_random.Next(free.Count)];
            SortedDictionary<long, long> product = new SortedDictionary<long, long>();
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_TYPE] = ServerTables.Long(row, "NS_ITEM_TYPE");
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PRODUCT_ID] = ServerTables.Long(row, "NS_PRODUCT_ID");
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_AMOUNT] = ServerTables.Long(row, "NS_AMOUNT");
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_PAYMENT_TYPE] = ServerTables.Long(row, "NS_MONEY_TYPE");
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_BUY_POSSIBLE] = 0;
            account.ShopRows[slot] = ServerTables.Long(row, "NS_ID");
            shown.Add(ServerTables.Long(row, "NS_ID"));
            SetPrice(product, ServerTables.Long(row, "NS_ID"));
            slots[slot] = product;
        }

        /// <summary>No discount half the time, else a rate in a NikeShopDiscount row's range.</summary>
        private static void SetPrice(SortedDictionary<long, long> product, long row)
        {
            long rate = 100;
            List<Dictionary<string, string>> discounts = ServerTables.Rows("NikeShopDiscount");
            if (discounts.Count > 0 && s_random.Next(2) == 0)
            {
                Dictionary<string, string> discount = discounts[s_random.Next(discounts.Count)];
                long min = ServerTables.Long(discount, "NSD_DISCOUNT_MIN_RATE");
                rate = min + s_random.Next((int)Math.Max(1, ServerTables.Long(discount, "NSD_DISCOUNT_MAX_RATE") - min));
            }
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_DISCOUNT_RATE] = rate;
            product[(long)COMMAND_ID.COMMAND_ID_NIKE_SHOP_ITEM_COST] = Math.Max(1, ServerTables.Long(ServerTables.Row("NikeShop", row), "NS_PRICE") * 100 / rate);
        }

        private static HashSet<long> ShownProducts(Account account)
        {
            return new HashSet<long>(account.Objects((long)NationVar.NICESHOP_AID).Keys.Select(slot => ShopRow(account, slot)));
        }

        private static long ShopRow(Account account, long slot)
        {
            long row;
            return account.ShopRows.TryGetValue(slot, out row) ? row : 0;
        }

        #region Money, items, messages (shared by the shop, the lucky temple, the missions and the coupons)
        private static long Var(SortedDictionary<long, long> vars, COMMAND_ID id)
        {
            long value;
            return vars.TryGetValue((long)id, out value) ? value : 0;
        }

        // The player var a currency (MoneyType) is held in; gold mix is gold with event gold.
        private static long CurrencyVar(long moneyType)
        {
            switch ((MoneyType)moneyType)
            {
                case MoneyType.GOLD:
                case MoneyType.GOLD_MIX:
                    return VAR_NAME.VARNAME_gold;
                case MoneyType.SILVER:
                    return VAR_NAME.VARNAME_silver;
                case MoneyType.SILVER_CHECK:
                    return VAR_NAME.VARNAME_gold_event;
            }
            return 0;
        }

        private static long Money(Account account, long moneyType)
        {
            long held;
            account.PlayerVars.TryGetValue(CurrencyVar(moneyType), out held);
            if (moneyType == (long)MoneyType.GOLD_MIX)
            {
                long eventGold;
                account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_gold_event, out eventGold);
                held += eventGold;
            }
            return held;
        }

        /// <summary>Takes the price (gold mix: event gold first); false, taking nothing, when short.</summary>
        private static bool Pay(Account account, long moneyType, long price)
        {
            if (CurrencyVar(moneyType) == 0 || Money(account, moneyType) < price)
                return false;
            if (moneyType == (long)MoneyType.GOLD_MIX)
            {
                long eventGold;
                account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_gold_event, out eventGold);
                long fromEvent = Math.Min(eventGold, price);
                account.PlayerVars[VAR_NAME.VARNAME_gold_event] = eventGold - fromEvent;
                price -= fromEvent;
            }
            account.PlayerVars[CurrencyVar(moneyType)] -= price;
            return true;
        }

        private static void AddMoney(Account account, long moneyType, long amount)
        {
            long var = CurrencyVar(moneyType);
            if (var == 0)
                return;
            long held;
            account.PlayerVars.TryGetValue(var, out held);
            account.PlayerVars[var] = held + amount;
        }

        /// <summary>The game's shortage message of the currency.</summary>
        private static string LackMessage(long moneyType)
        {
            switch ((MoneyType)moneyType)
            {
                case MoneyType.GOLD: return "SYS_LACK_GOLD";
                case MoneyType.SILVER: return "SYS_LACK_SILVER";
                case MoneyType.SILVER_CHECK: return "SYS_LACK_SILVERCHECK";
            }
            return "SYS_LACK_GOLDMIX";
        }

        /// <summary>A reward of the tables' kind (RewardType: 1 commander, 2 item, 3 money) given; false for a kind not given here.</summary>
        private bool GiveReward(Account account, long type, long id, long amount, List<long> items)
        {
            if (type == (long)RewardType.MONEY)
                AddMoney(account, id, amount);
            else if (type == (long)RewardType.ITEM)
                items.AddRange(GiveItem(account, id, amount));
            else
                return false;
            return true;
        }

        /// <summary>A reward given, as g14_2 lists it: an item by the UIDs given since held, else the table's id.</summary>
        private static void ListReward(List<long[]> rewards, long type, long id, long amount, List<long> items, int held)
        {
            if (type == (long)RewardType.ITEM)
                rewards.AddRange(items.Skip(held).Select(item => new[] { type, item, amount }));
            else
                rewards.Add(new[] { type, id, amount });
        }

        /// <summary>The player's vars after the money changed, then PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0 (the lobby's money redrawn).</summary>
        private void SendMoney(Session session)
        {
            SendPlayerVars(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0);
        }

        /// <summary>Sends a nation object of the player's as it is now.</summary>
        private void SendObject(Session session, long keyVar, long id)
        {
            SortedDictionary<long, long> vars = m_accounts.Read(() =>
            {
                SortedDictionary<long, long> held;
                return session.Account.Objects(keyVar).TryGetValue(id, out held) ? new SortedDictionary<long, long>(held) : null;
            });
            if (vars != null)
                session.SendNationObject(keyVar, id, vars);
        }

        /// <summary>
        /// PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2 listing the rewards (type, id, amount): the
        /// reward window g14_2, titled by the root (a_Title its parameter).
        /// </summary>
        private static void SendRewards(Session session, RewardGetRoot root, long title, List<long[]> rewards)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2, output =>
            {
                output.WriteVariant64((long)root);
                output.WriteVariant64(rewards.Count);
                output.WriteVariant64(title);
                output.WriteVariant64(1);
                foreach (long[] reward in rewards)
                    foreach (long value in reward)
                        output.WriteVariant64(value);
            });
        }

        /// <summary>PACKET_COMMAND_MSG_GENERAL: the message's number in the MsgSystem table, then its parameters.</summary>
        private static void SendGameMessage(Session session, string id, params long[] parameters)
        {
            Dictionary<string, string> row = ServerTables.Rows("MsgSystem").FirstOrDefault(r => r.TryGetValue("MSGS_ID", out string name) && name == id);
            if (row == null)
            {
                Console.WriteLine("game: no message " + id + " in MsgSystem");
                return;
            }
            session.SendSerial(PacketCommandID.PACKET_COMMAND_MSG_GENERAL, output =>
            {
                output.WriteVariant64(ServerTables.Long(row, "MSGS_NUM"));
                foreach (long value in parameters)
                    output.WriteVariant64(value);
            });
        }

        /// <summary>The client's time value (CSUtils.GetConvertedDateTimeFromLong: ticks from the year 1601, local time).</summary>
        private static long TimeValue(DateTime time)
        {
            return time.AddYears(-1600).Ticks;
        }

        /// <summary>Whether the time the player var holds has come (or none is held).</summary>
        private static bool IsDue(SortedDictionary<long, long> vars, long var)
        {
            long value;
            return !vars.TryGetValue(var, out value) || value <= TimeValue(DateTime.Now);
        }
        #endregion
    }
}
