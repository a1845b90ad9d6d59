// Stand-in for the game's login and game server
// The lobby's buildings and the silver building (g18_1).
//   new character: StartBuildings (building ids of BuildingBasic) -> nation objects 22022
//          (602 building id, 603 the object's id, 604 level, 605 last harvest, in the client's ticks)
//   PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0 -> PCCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2 (stock)
//   PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1 (building id) -> USERINFO silver, 22022 (605 now),
//          PCCOMMAND_GC_HARVEST_BIN_VAR3 (AID, silver harvested, stock left), the silver gained
//          (PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2 unlisted: a floating text); quests done by it (GameService.Quest.cs)
//   load, and the stock asked for: PCCOMMAND_GC_SILVER_FULL_VAR0 when the stock is full (the lobby's
//          silver building badge, which the harvest clears)
// The stock grows from the last harvest by BuildingBasic BLD_SPE_PAR3 + PAR4 x level per second, up
// to PAR5 + PAR6 x level, as g18_1 shows them; a harvest within 600 s of the last one gets nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long BUILDING_ID_VAR = 602, BUILDING_UID_VAR = 603, BUILDING_LEVEL_VAR = 604, BUILDING_HARVEST_VAR = 605;
        private const long HARVEST_COOLDOWN_SECONDS = 600;

        /// <summary>Now as the client reads a time var: local ticks counted from the year 1601 (CSUtils.GetConvertedDateTimeFromLong).</summary>
        private static long ClientTicksNow()
        {
            return DateTime.Now.Ticks - new DateTime(1601, 1, 1).Ticks;
        }

        [OnNewCharacter]
        private void GiveStartBuildings(Account account)
        {
            foreach (string id in m_settings.Get("StartBuildings").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var vars = new SortedDictionary<long, long> { [BUILDING_ID_VAR] = long.Parse(id), [BUILDING_LEVEL_VAR] = 1, [BUILDING_HARVEST_VAR] = ClientTicksNow() - HARVEST_COOLDOWN_SECONDS * TimeSpan.TicksPerSecond };
                long uid = account.AddObject((long)NationVar.USERBUILDING_AID, vars);
                vars[BUILDING_UID_VAR] = uid;
            }
        }

        /// <summary>The account's building of this building id's thousand (its group), or null.</summary>
        private static KeyValuePair<long, SortedDictionary<long, long>>? BuildingOfGroup(Account account, long buildingId)
        {
            long group = buildingId - buildingId % 1000;
            foreach (var building in account.Objects((long)NationVar.USERBUILDING_AID))
            {
                long id = building.Value[BUILDING_ID_VAR];
                if (id - id % 1000 == group)
                    return building;
            }
            return null;
        }

        private static double TableDouble(Dictionary<string, string> row, string column)
        {
            double value;
            return row != null && row.TryGetValue(column, out string text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>Silver stored in the building since its last harvest.</summary>
        private long SilverStock(Account account, SortedDictionary<long, long> building)
        {
            var row = ServerTables.Row("BuildingBasic", building[BUILDING_ID_VAR]);
            long level = account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long l) ? l : 1;
            double perSecond = TableDouble(row, "BLD_SPE_PAR3") + TableDouble(row, "BLD_SPE_PAR4") * level;
            double capacity = TableDouble(row, "BLD_SPE_PAR5") + TableDouble(row, "BLD_SPE_PAR6") * level;
            double seconds = Math.Max(0, (ClientTicksNow() - building[BUILDING_HARVEST_VAR]) / (double)TimeSpan.TicksPerSecond);
            return (long)Math.Min(capacity, perSecond * seconds);
        }

        private long SilverBuildingId()
        {
            return long.Parse(m_settings.Get("SilverBuilding", "1001"));
        }

        /// <summary>The silver building's stock, and whether it is full; 0 without the building.</summary>
        private long SilverStock(Account account, out bool full)
        {
            var building = BuildingOfGroup(account, SilverBuildingId());
            full = false;
            if (building == null)
                return 0;
            long stock = SilverStock(account, building.Value.Value);
            var row = ServerTables.Row("BuildingBasic", building.Value.Value[BUILDING_ID_VAR]);
            long level = account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long l) ? l : 1;
            full = stock > 0 && stock >= (long)(TableDouble(row, "BLD_SPE_PAR5") + TableDouble(row, "BLD_SPE_PAR6") * level);
            return stock;
        }

        [OnLoad(50)]
        private void SendSilverFull(Session session)
        {
            bool full = false;
            m_accounts.Read(() => SilverStock(session.Account, out full));
            if (full)
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_SILVER_FULL_VAR0);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0)]
        private void AnswerSilverInfo(Session session, CInputBuffer request)
        {
            bool full = false;
            long stock = m_accounts.Read(() => SilverStock(session.Account, out full));
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2, output => output.WriteVariant64(stock));
            if (full)
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_SILVER_FULL_VAR0);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1)]
        private void AnswerHarvest(Session session, CInputBuffer request)
        {
            long buildingId = request.ReadVarint64();
            long harvested = 0, uid = 0;
            SortedDictionary<long, long> vars = null;
            m_accounts.Update(() =>
            {
                var building = BuildingOfGroup(session.Account, buildingId);
                if (building == null || buildingId != SilverBuildingId())
                    return;
                uid = building.Value.Key;
                vars = building.Value.Value;
                if (ClientTicksNow() - vars[BUILDING_HARVEST_VAR] < HARVEST_COOLDOWN_SECONDS * TimeSpan.TicksPerSecond)
                    return;
                harvested = SilverStock(session.Account, vars);
                session.Account.PlayerVars[VAR_NAME.VARNAME_silver] = session.Account.PlayerVars.GetValueOrDefault(VAR_NAME.VARNAME_silver) + harvested;
                vars[BUILDING_HARVEST_VAR] = ClientTicksNow();
                vars = new SortedDictionary<long, long>(vars);
            });
            if (vars != null)
                session.SendNationObject((long)NationVar.USERBUILDING_AID, uid, vars);
            SendPlayerVars(session);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_HARVEST_BIN_VAR3, output =>
            {
                output.WriteVariant64(session.Account.Aid);
                output.WriteVariant64(harvested);
                output.WriteVariant64(0);
            });
            if (harvested <= 0)
                return;
            // The silver gained, as a floating text (unlisted).
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_RETRIEVE_COLLECT_BIN_VAR2, output =>
            {
                foreach (long value in new[] { (long)RewardGetRoot.DAILY, 1, 0, 0, (long)RewardType.MONEY, (long)MoneyType.SILVER, harvested })
                    output.WriteVariant64(value);
            });
            CompleteQuestsDoneBy(session, PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1);
        }
    }
}
