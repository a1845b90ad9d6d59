// Stand-in for the game's login and game server
//
// Chance events (g43_3, opened by the lobby's g2_3_3_13_ChanceBtn), as CSG43_3 and CSGameConnector
// read them. A new character gets the chances of StartChances (Chance TIDs), nation objects
// CHANCE_AID (22003) keyed by their UID: 23001 the Chance TID, 23002 type 1 (normal: claimable),
// 10013 flag 4 (FLAG_CHANCE, what the lobby lists), 1956 the ChanceReward row (the same TID).
//   PCCOMMAND_CG_REQ_GAIN_CHANCE_REWARD_VAR1: varint chance UID
//     -> its ChanceReward row given (CHANCE_REWARD_TYPE_n 1 money / 2 item, _ITEM_n MoneyType or Item
//        TID, _NUM_n), the chance dropped: PCCOMMAND_GC_DELETE_CHANCE_VAR1 (UID), the player's vars and
//        PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0, the items (22012), PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2
//        (listed -> g14_2 under its generic title; an item by its UID)
//     a UID the account does not hold -> nothing
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long CHANCE_TID_VAR = (long)CSEnum.CHANCE_KEY.CHANCE_TID;
        private const long CHANCE_TYPE_VAR = (long)CSEnum.CHANCE_KEY.CHANCE_TYPE;
        // CSG43_3.CHANCE_REWARD_TID_KEY.
        private const long CHANCE_REWARD_TID_VAR = 1956;
        private const int CHANCE_REWARD_SLOTS = 6;
        // No RewardGetRoot is the chance's: a value past them takes g14_2's generic title.
        private const RewardGetRoot CHANCE_REWARD_ROOT = (RewardGetRoot)11;

        [OnNewCharacter]
        private void GiveStartChances(Account account)
        {
            SortedDictionary<long, SortedDictionary<long, long>> chances = account.Objects((long)NationVar.CHANCE_AID);
            foreach (long tid in SettingIds("StartChances"))
            {
                long uid = chances.Count == 0 ? 1 : chances.Keys.Max() + 1;
                chances[uid] = new SortedDictionary<long, long>
                {
                    [CHANCE_TID_VAR] = tid,
                    [CHANCE_TYPE_VAR] = (long)CSEnum.CHANCE_TYPE.CHANCE_NORMAL,
                    [VAR_NAME.VARNAME_chance_flag] = (long)QuestFlagType.FLAG_CHANCE,
                    [CHANCE_REWARD_TID_VAR] = tid,
                };
            }
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_CHANCE_REWARD_VAR1)]
        private void GainChanceReward(Session session, CInputBuffer request)
        {
            long uid = request.ReadVarint64();
            Account account = session.Account;
            List<long> items = new List<long>();
            List<long[]> rewards = null;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, SortedDictionary<long, long>> chances = account.Objects((long)NationVar.CHANCE_AID);
                SortedDictionary<long, long> chance;
                if (!chances.TryGetValue(uid, out chance))
                    return;
                chances.Remove(uid);
                rewards = new List<long[]>();
                Dictionary<string, string> row = ServerTables.Row("ChanceReward", chance.GetValueOrDefault(CHANCE_REWARD_TID_VAR));
                for (int n = 1; row != null && n <= CHANCE_REWARD_SLOTS; n++)
                {
                    long type = ServerTables.Long(row, "CHANCE_REWARD_TYPE_" + n);
                    // The table's kinds (CSEnum.SPECIAL_MISSION.REWARD_TYPE) in the reward packet's (RewardType).
                    long given = type == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE ? (long)RewardType.MONEY
                        : type == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM ? (long)RewardType.ITEM : 0;
                    long id = ServerTables.Long(row, "CHANCE_REWARD_ITEM_" + n), amount = ServerTables.Long(row, "CHANCE_REWARD_NUM_" + n);
                    int held = items.Count;
                    if (!GiveReward(account, given, id, amount, items))
                        continue;
                    ListReward(rewards, given, id, amount, items, held);
                }
            });
            if (rewards == null)
            {
                Console.WriteLine("game: no chance " + uid + " for " + account.Aid);
                return;
            }
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1, output => output.WriteVariant64(uid));
            SendMoney(session);
            foreach (long item in items)
                SendObject(session, (long)NationVar.ITEM_AID, item);
            SendRewards(session, CHANCE_REWARD_ROOT, 0, rewards);
        }
    }
}
