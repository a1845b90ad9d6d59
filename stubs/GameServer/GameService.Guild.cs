// Guild (issue 18): the guild's data pushed at load, the guild area.
// The client has no request to list, make or join a guild: a character is put in a guild in the
// accounts file (Account.Guild.cs: GuildId, GuildName, GuildNotice, GuildDuty); the guild's
// members are the characters of the file with the same GuildId.
//   At load (a character with GuildId > 0):
//     -> the player var 10018 (the guild id) again in USERINFO
//     -> kind 6 per member (22103 guild / 22101 AID): duty (22105 and 22702), war state 22104,
//        war role 22106; the guild (22103 / 22103): member count 22721; each building of
//        GaBldgList (22103 / 22102 id)
//     -> PCCOMMAND_GC_GUILDINFO_BIN_VAR6: varint guild id, unicode name, notice, intro
//   PCCOMMAND_CG_REQ_CREATE_DUNGEONCHANNEL_BIN_VAR2: varint dungeon type, varint guild id
//     Guild_Agit (2) of the character's own guild
//       -> kind 6 the area (22201): 16102 the Dungeon row of DG_MODE 2, 16103 the area's id;
//          team 1 with a troop object per member (AID)
//       -> args(guild id) + PCCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1 (CurAgitID)
//       -> args(AID, area id, 0) + PCCOMMANDID_GC_DUNGEON_MAKE (the GUILDAREA scene)
//       -> the members and buildings again
//     another type or guild -> nothing (logged)
//   Leaving (LEAVE_DUNGEONCHANNEL) is answered in GameService.Dungeon.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        private const long GUILD_ID_PLAYER_VAR = 10018;

        private static void LeaveGuildAgit(Account account)
        {
            account.InGuildAgit = 0;
        }

        [OnLoad(170)]
        void SendGuild(Session session)
        {
            Account account = session.Account;
            long guildId = m_accounts.Read(() => account.GuildId);
            if (guildId <= 0)
                return;
            m_accounts.Update(() => account.PlayerVars[GUILD_ID_PLAYER_VAR] = guildId);
            SendPlayerVars(session);
            SendGuildData(session, guildId);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_GUILDINFO_BIN_VAR6, output =>
            {
                output.WriteVariant64(guildId);
                output.WriteUnicodeString(m_accounts.Read(() => account.GuildName));
                output.WriteUnicodeString(m_accounts.Read(() => account.GuildNotice));
                output.WriteUnicodeString("");
            });
        }

        /// <summary>The characters of the guild, the character's own first.</summary>
        private List<Account> GuildMembers(Account account, long guildId)
        {
            return new[] { account }.Concat(m_accounts.Characters().Where(c => c.GuildId == guildId && c.Aid != account.Aid)).ToList();
        }

        private void SendGuildData(Session session, long guildId)
        {
            VarDataPair guildKey = new VarDataPair { Var = (long)GuildVar.USER_TID, Value = guildId };
            List<Account> members = GuildMembers(session.Account, guildId);
            foreach (Account member in members)
            {
                SortedDictionary<long, long> vars = m_accounts.Read(() => new SortedDictionary<long, long>
                {
                    { (long)GuildVar.GUILD_Duty, member.GuildDuty }, { (long)global::Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, member.GuildDuty },
                    { (long)global::Enums.DataVarNameGuildMember.GUILD_MEMBER_AID, member.Aid },
                    { (long)GuildVar.GUILD_Gwar_ApplyState, member.GuildWarApply }, { (long)GuildVar.GUILD_Gwar_Role, member.GuildWarRole },
                });
                session.Connection.SendCategorized(session.Account.Aid, guildKey, new VarDataPair { Var = (long)GuildVar.MENBER_AID, Value = member.Aid }, vars);
            }
            session.Connection.SendCategorized(session.Account.Aid, guildKey, guildKey,
                new SortedDictionary<long, long> { { (long)global::Enums.DataVarNameGuild.GUILD_MEMBER_COUNT, members.Count } });
            foreach (Dictionary<string, string> building in ServerTables.Rows("GaBldgList"))
            {
                long id = long.Parse(building.Values.First());
                session.Connection.SendCategorized(session.Account.Aid, guildKey, new VarDataPair { Var = (long)GuildVar.VAR_BUILDING_TID, Value = id },
                    new SortedDictionary<long, long> { { (long)GuildVar.VAR_BUILDING_TID, id } });
            }
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CREATE_DUNGEONCHANNEL_BIN_VAR2)]
        void CreateDungeonChannel(Session session, CInputBuffer request)
        {
            long type = request.ReadVarint64();
            long guildId = request.ReadVarint64();
            Account account = session.Account;
            Dictionary<string, string> area = ServerTables.Rows("Dungeon").FirstOrDefault(row => ServerTables.Long(row, "DG_MODE") == (long)DUNGEON_TYPE.Guild_Agit);
            if (type != (long)DUNGEON_TYPE.Guild_Agit || guildId <= 0 || guildId != m_accounts.Read(() => account.GuildId) || area == null)
            {
                Console.WriteLine("game: no guild area " + type + " of guild " + guildId + " for " + account.Aid);
                return;
            }
            long areaId = guildId;
            m_accounts.Update(() => account.InGuildAgit = areaId);
            VarDataPair channelKey = new VarDataPair { Var = (long)DungeonVar.VAR_PLAY_CHANNEL__DUNGEONID_PAR1, Value = areaId };
            session.Connection.SendCategorized(areaId, channelKey, channelKey,
                new SortedDictionary<long, long> { { DUNGEON_OID_VAR, long.Parse(area.Values.First()) }, { DUNGEON_ID_VAR, areaId } });
            session.Connection.SendCategorized(areaId, channelKey, new VarDataPair { Var = (long)DungeonVar.VAR_YOURTEAM__DUNGEONTEAMID_PAR1, Value = (long)DungeonTeamType.TEAM_PLAYER },
                new SortedDictionary<long, long> { { (long)TROOP_KEY.TEAM, (long)DungeonTeamType.TEAM_PLAYER } });
            foreach (Account member in GuildMembers(account, guildId))
                SendTroopObject(session, areaId, DungeonTeamType.TEAM_PLAYER, member.Aid, member.Aid, 0, 0);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1, guildId);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DUNGEON_MAKE, account.Aid, areaId, 0);
            SendGuildData(session, guildId);
        }
    }
}
