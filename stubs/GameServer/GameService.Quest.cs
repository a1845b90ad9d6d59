// Stand-in for the game's login and game server
// Quests: no quest request is live in the client; the server pushes them.
//   new character: StartQuests (Scenario ids) -> nation objects 22016 keyed by the quest id
//          (801 dialog type 1 = under way, its start dialog shows at lobby entry)
//   a request named by QuestDoneBy.<id> (e.g. the silver harvest) completes it:
//          22016 (801 = 2, its end dialog), PCCOMMAND_GC_RESULT_MODIFY_QUEST_BIN_VAR1 (quest id: event 1509
//          shows the end dialog), the reward QuestReward.<id> = money id:amount,... added to the player's
//          vars, USERINFO, PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2 (root QUEST, listed -> g14_2), then
//          PCCOMMAND_GC_COMPLETE_QUEST_BIN_VAR1 (quest id) drops it and QuestNext.<id> is gained
//          (22016 + PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1).
using System;
using System.Collections.Generic;
using System.Linq;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long QUEST_DIALOGTYPE_VAR = 801;
        private const long QUEST_UNDER_WAY = 1, QUEST_DONE = 2;

        [OnNewCharacter]
        private void GiveStartQuests(Account account)
        {
            foreach (long quest in SettingIds("StartQuests"))
                account.Objects((long)NationVar.QUESTING_AID)[quest] = new SortedDictionary<long, long> { [QUEST_DIALOGTYPE_VAR] = QUEST_UNDER_WAY };
        }

        private IEnumerable<long> SettingIds(string key)
        {
            return m_settings.Get(key).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(long.Parse);
        }

        /// <summary>Completes the account's quests under way that this request finishes.</summary>
        private void CompleteQuestsDoneBy(Session session, PacketCommandID command)
        {
            var done = new List<(long quest, List<(long money, long amount)> reward)>();
            m_accounts.Update(() =>
            {
                var quests = session.Account.Objects((long)NationVar.QUESTING_AID);
                foreach (long quest in quests.Keys.ToList())
                {
                    if (m_settings.Get("QuestDoneBy." + quest) != command.ToString() || quests[quest][QUEST_DIALOGTYPE_VAR] != QUEST_UNDER_WAY)
                        continue;
                    var reward = new List<(long, long)>();
                    foreach (string pair in m_settings.Get("QuestReward." + quest).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    {
                        string[] parts = pair.Split(':');
                        long money = long.Parse(parts[0]), amount = long.Parse(parts[1]);
                        long var = CurrencyVar(money);
                        if (var == 0)
                            continue;
                        session.Account.PlayerVars[var] = session.Account.PlayerVars.GetValueOrDefault(var) + amount;
                        reward.Add((money, amount));
                    }
                    quests.Remove(quest);
                    foreach (long next in SettingIds("QuestNext." + quest))
                        quests[next] = new SortedDictionary<long, long> { [QUEST_DIALOGTYPE_VAR] = QUEST_UNDER_WAY };
                    done.Add((quest, reward));
                }
            });
            foreach (var (quest, reward) in done)
            {
                session.SendNationObject((long)NationVar.QUESTING_AID, quest, new SortedDictionary<long, long> { [QUEST_DIALOGTYPE_VAR] = QUEST_DONE });
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_MODIFY_QUEST_BIN_VAR1, output => output.WriteVariant64(quest));
                SendPlayerVars(session);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2, output =>
                {
                    output.WriteVariant64((long)RewardGetRoot.QUEST);
                    output.WriteVariant64(reward.Count);
                    output.WriteVariant64(0);
                    output.WriteVariant64(1);
                    foreach (var (money, amount) in reward)
                    {
                        output.WriteVariant64((long)RewardType.MONEY);
                        output.WriteVariant64(money);
                        output.WriteVariant64(amount);
                    }
                });
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_COMPLETE_QUEST_BIN_VAR1, output => output.WriteVariant64(quest));
                foreach (long next in SettingIds("QuestNext." + quest))
                {
                    session.SendNationObject((long)NationVar.QUESTING_AID, next, new SortedDictionary<long, long> { [QUEST_DIALOGTYPE_VAR] = QUEST_UNDER_WAY });
                    session.SendSerial(PacketCommandID.PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1, output => output.WriteVariant64(next));
                }
            }
        }
    }
}
