// Stand-in for the game's login and game server
//
// The lucky temple (g16_1), as CSG16_1 and CSGameConnector read it. Its wheel is the LuckyTempleSlot
// table: a row per slot (L_SLOT_RATIO its chance in hundredths of a percent; the prize L_SLOT_TYPE
// 1 item / 7 money, L_SLOT_PRODUCT_ID, L_SLOT_AMOUNT), sent as nation objects LUCKYTEMPLE_AID
// (22013) keyed by the slot's index from 0. Player var 10130 is when the next free spin comes,
// 10129 when the list is next asked for; a spin not free costs 50 gold (CSG16_1.GetCost).
//   PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0 (empty)
//     -> PCCOMMAND_GC_LUCKYTEMPLE_INIT_BIN_VAR0, the slots, PCCOMMAND_GC_RESULT_LUCKTEMPLE_WINDOW_BIN_VAR1
//        (opens g16_1)
//   PCCOMMAND_CG_LUCKYTEMPLE_LAUNCH_BIN_VAR0 (empty): the spin paid (or the free one used), a slot
//   picked by the ratios -> PCCOMMAND_GC_RESULT_GET_LUCKYTEMPLE_VALUE_BIN_VAR1 (slot index; the wheel spins to it)
//     short of gold -> PACKET_COMMAND_MSG_GENERAL SYS_LACK_GOLDMIX, PCCOMMAND_GC_LUCKYTEMPLE_REWARD_FAIL_BIN_VAR1
//   PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE_BIN_VAR1: varint slot (the wheel stopped)
//     the picked slot -> its prize added (player vars / item 22012), PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2
//        (root LUCKYTEMPLE; money by its MoneyType, an item by the given item's UID),
//        PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0
//     another slot -> PCCOMMAND_GC_LUCKYTEMPLE_REWARD_FAIL_BIN_VAR1
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long LUCKYTEMPLE_LIST_TIME_VAR = 10129;
        private const long LUCKYTEMPLE_FREE_TIME_VAR = 10130;
        // CSG16_1.GetCost, in gold with event gold.
        private const long LUCKYTEMPLE_SPIN_COST = 50;

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0)]
        private void LuckyTempleList(Session session, CInputBuffer request)
        {
            bool due = m_accounts.Read(() => IsDue(session.Account.PlayerVars, LUCKYTEMPLE_LIST_TIME_VAR));
            if (due)
            {
                m_accounts.Update(() => session.Account.PlayerVars[LUCKYTEMPLE_LIST_TIME_VAR] = TimeValue(DateTime.Now.AddHours(double.Parse(m_settings.Get("LuckyTempleListHours", "24")))));
                SendPlayerVars(session);
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_INIT_BIN_VAR0);
            List<Dictionary<string, string>> rows = ServerTables.Rows("LuckyTempleSlot");
            for (int slot = 0; slot < rows.Count; ++slot)
            {
                session.SendNationObject((long)NationVar.LUCKYTEMPLE_AID, slot, new SortedDictionary<long, long>
                {
                    { (long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_AMOUNT, ServerTables.Long(rows[slot], "L_SLOT_AMOUNT") },
                    { (long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_POSSIBLE_PERCENTAGE, ServerTables.Long(rows[slot], "L_SLOT_RATIO") },
                    { (long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_PRODUCT_ID, ServerTables.Long(rows[slot], "L_SLOT_PRODUCT_ID") },
                    { (long)COMMAND_ID.COMMAND_ID_GACHA_ITEM_TYPE, ServerTables.Long(rows[slot], "L_SLOT_TYPE") },
                });
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_LUCKTEMPLE_WINDOW_BIN_VAR1);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_LAUNCH_BIN_VAR0)]
        private void LuckyTempleLaunch(Session session, CInputBuffer request)
        {
            Account account = session.Account;
            long picked = -1;
            m_accounts.Update(() =>
            {
                if (IsDue(account.PlayerVars, LUCKYTEMPLE_FREE_TIME_VAR))
                    account.PlayerVars[LUCKYTEMPLE_FREE_TIME_VAR] = TimeValue(DateTime.Now.AddHours(double.Parse(m_settings.Get("LuckyTempleFreeHours", "8"))));
                else if (!Pay(account, (long)MoneyType.GOLD_MIX, LUCKYTEMPLE_SPIN_COST))
                    return;
                picked = account.LuckyTempleSlot = PickLuckyTempleSlot();
            });
            if (picked < 0)
            {
                SendGameMessage(session, LackMessage((long)MoneyType.GOLD_MIX));
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_REWARD_FAIL_BIN_VAR1, output => output.WriteVariant64(account.Aid));
                return;
            }
            SendMoney(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_GET_LUCKYTEMPLE_VALUE_BIN_VAR1, output => output.WriteVariant64(picked));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE_BIN_VAR1)]
        private void LuckyTempleComplete(Session session, CInputBuffer request)
        {
            long slot = request.ReadVarint64();
            Account account = session.Account;
            List<long> items = new List<long>();
            long[] prize = null;
            List<long[]> rewards = new List<long[]>();
            m_accounts.Update(() =>
            {
                List<Dictionary<string, string>> rows = ServerTables.Rows("LuckyTempleSlot");
                if (slot != account.LuckyTempleSlot || slot < 0 || slot >= rows.Count)
                    return;
                account.LuckyTempleSlot = -1;
                long type = ServerTables.Long(rows[(int)slot], "L_SLOT_TYPE") == (long)NikeShopItemType.ITEM ? (long)RewardType.ITEM : (long)RewardType.MONEY;
                prize = new[] { type, ServerTables.Long(rows[(int)slot], "L_SLOT_PRODUCT_ID"), ServerTables.Long(rows[(int)slot], "L_SLOT_AMOUNT") };
                GiveReward(account, prize[0], prize[1], prize[2], items);
                ListReward(rewards, prize[0], prize[1], prize[2], items, 0);
            });
            if (prize == null)
            {
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_REWARD_FAIL_BIN_VAR1, output => output.WriteVariant64(account.Aid));
                return;
            }
            SendMoney(session);
            foreach (long item in items)
                SendObject(session, (long)NationVar.ITEM_AID, item);
            SendRewards(session, RewardGetRoot.LUCKYTEMPLE, 0, rewards);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0);
        }

        /// <summary>A slot index drawn by the L_SLOT_RATIO weights.</summary>
        private static long PickLuckyTempleSlot()
        {
            List<Dictionary<string, string>> rows = ServerTables.Rows("LuckyTempleSlot");
            long total = 0;
            foreach (Dictionary<string, string> row in rows)
                total += Math.Max(0, ServerTables.Long(row, "L_SLOT_RATIO"));
            long draw = total > 0 ? s_random.NextInt64(total) : 0;
            for (int slot = 0; slot < rows.Count; ++slot)
            {
                draw -= Math.Max(0, ServerTables.Long(rows[slot], "L_SLOT_RATIO"));
                if (draw < 0)
                    return slot;
            }
            return 0;
        }
    }
}
