// Stand-in for the game's login and game server
//
// Special missions (g29_2..g29_7, g41_1) and the coupon (g29_8), as SMission, Nation and CSG29_*
// read them. A mission group is a SpecialMission row (S_MISSION_COUNT: what its progress counts,
// 1 the days logged in, 2 the player's level); its steps are the SpecialMissionReturn rows of its
// GID (TIDs GID+1.., SR_MISSION_AMOUNT the progress a step needs, SR_MISSION_ITEM_TYPE_n 1 money /
// 2 item, SR_MISSION_ITEM_n, SR_MISSION_ITEM_COUNT_n its rewards). Each group is a nation object
// SMISSION_AID (22017) keyed by its GID: vars 10703 GID, 10705 progress, 10706 the last step paid,
// 10707 active (1). The progress is brought up to date at each load.
//   PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1: varint step TID (the next step, its progress reached)
//     -> the rewards added (player vars, items 22012), the group (22017),
//        PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2 (root MISSIONRETURN, the step), then
//        PCCOMMAND_GC_CANGAIN_SELL_AND_SMISSION_VAR1 (steps still to claim); a step not claimable
//        gets only the last
//   PCCOMMAND_CG_COUPON_REGISTER: ascii code. The valid codes are the setting
//   Coupons=CODE:moneyType:amount,... (each once per account)
//     -> the money added (player vars), PACKET_COMMAND_MSG_GENERAL SYS_COUPON_SUCCESS,
//        PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1 (0)
//     used before -> SYS_COUPON_USED, ACK (2); unknown -> SYS_COUPON_WRONG, ACK (1)
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long SMISSION_GID_VAR = 10703;
        private const long SMISSION_PROGRESS_VAR = 10705;
        private const long SMISSION_PAID_VAR = 10706;
        private const long SMISSION_ACTIVE_VAR = 10707;

        [OnLoad(20)]
        private void LoadMissions(Session session)
        {
            Account account = session.Account;
            List<long> groups = new List<long>();
            m_accounts.Update(() =>
            {
                long today = DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay;
                if (account.LastLoginDay != today)
                {
                    account.LastLoginDay = today;
                    account.LoginDays++;
                }
                SortedDictionary<long, SortedDictionary<long, long>> missions = account.Objects((long)NationVar.SMISSION_AID);
                foreach (Dictionary<string, string> row in ServerTables.Rows("SpecialMission"))
                {
                    long gid = ServerTables.Long(row, "S_MISSION_GID");
                    SortedDictionary<long, long> mission;
                    if (!missions.TryGetValue(gid, out mission))
                        missions[gid] = mission = new SortedDictionary<long, long> { { SMISSION_GID_VAR, gid }, { SMISSION_PAID_VAR, 0 }, { SMISSION_ACTIVE_VAR, 1 } };
                    long level;
                    account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out level);
                    mission[SMISSION_PROGRESS_VAR] = ServerTables.Long(row, "S_MISSION_COUNT") == 2 ? level : account.LoginDays;
                    groups.Add(gid);
                }
            });
            foreach (long gid in groups)
                SendObject(session, (long)NationVar.SMISSION_AID, gid);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1)]
        private void GainMission(Session session, CInputBuffer request)
        {
            long tid = request.ReadVarint64();
            Account account = session.Account;
            Dictionary<string, string> step = ServerTables.Row("SpecialMissionReturn", tid);
            long gid = ServerTables.Long(step, "SR_MISSION_GID");
            List<long> items = new List<long>();
            List<long[]> rewards = new List<long[]>();
            bool gained = false;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, long> mission;
                if (step == null || !account.Objects((long)NationVar.SMISSION_AID).TryGetValue(gid, out mission) || tid != NextMissionStep(mission))
                    return;
                long amount = ServerTables.Long(step, "SR_MISSION_AMOUNT");
                if (amount <= 0 || mission[SMISSION_PROGRESS_VAR] < amount)
                    return;
                mission[SMISSION_PAID_VAR] = tid;
                for (int n = 1; n <= 4; ++n)
                {
                    long[] reward = { RewardOfMission(ServerTables.Long(step, "SR_MISSION_ITEM_TYPE_" + n)), ServerTables.Long(step, "SR_MISSION_ITEM_" + n), ServerTables.Long(step, "SR_MISSION_ITEM_COUNT_" + n) };
                    int held = items.Count;
                    if (reward[2] > 0 && GiveReward(account, reward[0], reward[1], reward[2], items))
                        ListReward(rewards, reward[0], reward[1], reward[2], items, held);
                }
                gained = true;
            });
            if (gained)
            {
                SendMoney(session);
                foreach (long item in items)
                    SendObject(session, (long)NationVar.ITEM_AID, item);
                SendObject(session, (long)NationVar.SMISSION_AID, gid);
                SendRewards(session, RewardGetRoot.MISSIONRETURN, tid, rewards);
            }
            long claimable = m_accounts.Read(() => account.Objects((long)NationVar.SMISSION_AID).Values.Count(IsMissionClaimable));
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_CANGAIN_SELL_AND_SMISSION_VAR1, output => output.WriteVariant64(claimable));
        }

        /// <summary>The step after the last one paid (SMission.GetFinishedTID walks them in order).</summary>
        private static long NextMissionStep(SortedDictionary<long, long> mission)
        {
            long paid = mission[SMISSION_PAID_VAR];
            return paid == 0 ? mission[SMISSION_GID_VAR] + 1 : paid + 1;
        }

        private static bool IsMissionClaimable(SortedDictionary<long, long> mission)
        {
            long amount = ServerTables.Long(ServerTables.Row("SpecialMissionReturn", NextMissionStep(mission)), "SR_MISSION_AMOUNT");
            return amount > 0 && mission[SMISSION_PROGRESS_VAR] >= amount;
        }

        // A SpecialMissionReturn reward kind (CSEnum.SPECIAL_MISSION.REWARD_TYPE 1 resource, 2 item, 3 commander) as a RewardType.
        private static long RewardOfMission(long type)
        {
            switch (type)
            {
                case 1: return (long)RewardType.MONEY;
                case 2: return (long)RewardType.ITEM;
                case 3: return (long)RewardType.CMD;
            }
            return 0;
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_COUPON_REGISTER)]
        private void UseCoupon(Session session, CInputBuffer request)
        {
            string code = request.ReadAsciiString().Trim();
            Account account = session.Account;
            string[] coupon = m_settings.Get("Coupons").Split(',').Select(c => c.Trim().Split(':'))
                .FirstOrDefault(c => c.Length == 3 && code.Length > 0 && string.Equals(c[0], code, StringComparison.OrdinalIgnoreCase));
            long result = 1;
            m_accounts.Update(() =>
            {
                if (coupon == null)
                    return;
                if (account.UsedCoupons.Contains(coupon[0]))
                {
                    result = 2;
                    return;
                }
                account.UsedCoupons.Add(coupon[0]);
                AddMoney(account, long.Parse(coupon[1]), long.Parse(coupon[2]));
                result = 0;
            });
            if (result == 0)
            {
                SendMoney(session);
                SendGameMessage(session, "SYS_COUPON_SUCCESS");
            }
            else
                SendGameMessage(session, result == 2 ? "SYS_COUPON_USED" : "SYS_COUPON_WRONG");
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1, output => output.WriteVariant64(result));
        }
    }
}
