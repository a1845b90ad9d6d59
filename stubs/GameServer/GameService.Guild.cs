// Guild: the guild's data pushed at load, the guild area.
// The client has no request to list, make or join a guild: a character is put in a guild in the
// accounts file (Account.Guild.cs: GuildId, GuildName, GuildNotice, GuildDuty); the guild's
// members are the characters of the file with the same GuildId.
//   At load (a character with GuildId > 0):
//     -> the player var 10018 (the guild id) again in USERINFO
//     -> kind 6 per member (22103 guild / 22101 AID): duty (22105 and 22702), war state 22104,
//        war role 22106; the guild (22103 / 22103): member count 22721, level 22741 and
//        contribution 22742 (kept on the master's character); each building of GaBldgList
//        (22103 / 22102 id)
//     -> PCCOMMAND_GC_GUILDINFO_BIN_VAR6: varint guild id, unicode name, notice, intro
//   PCCOMMAND_CG_REQ_CREATE_DUNGEONCHANNEL_BIN_VAR2: varint dungeon type, varint guild id
//     Guild_Agit (2) of the character's own guild
//       -> kind 6 the area (22201): 16102 the Dungeon row of DG_MODE 2, 16103 the area's id;
//          team 1 with a troop object per member (AID)
//       -> args(AID, area id, 0) + PCCOMMANDID_GC_DUNGEON_MAKE (the GUILDAREA scene)
//       -> the members and buildings again
//     another type or guild -> nothing (logged)
//   Leaving (LEAVE_DUNGEONCHANNEL) is answered in GameService.Dungeon.cs.
//   PCCOMMAND_CG_REQ_USE_SKILL_PAR2 outside a battle naming the character's own guild (g1_32,
//   handed on by GameService.Battle.cs): varints GuildSkill TID, guild id; by the guild's master, a skill of level > 0, once a day,
//   paid with GLDSKL_REQ_PRES of the guild's contribution
//     -> kind 6 the guild (22103 / 22103): contribution 22742 left
//     else -> PCCOMMAND_GC_GUILD_ERROR_MSG_VAR2: varints the refused command (108), skill TID
//   At load, every character: the castles of the Castle table (kind 6 22412 castle / 22355
//   castle): its owner guild 22351 (setting CastleGuilds=castle:guild,..., none by default)
//   PCID_CLI_GUILDBATTLE_ADD_BT_TIME (g38_6): varints castle TID, 0
//     -> the castle again, and the player as its battle member (22409 castle / 22352 AID: 22351
//        the player's guild); an unknown castle -> nothing
//   GUILD_GWAR_APPLY_REQ (g48_1): varints kind (0 apply, 1 cancel, 2 approve, 3 cancel the
//   participation), member AID, option; only the member itself applies or cancels, only a master
//   or sub-master (duty 1, 2) approves
//     -> kind 6 the member (22104 0 / 1 / 2) -> PCCOMMAND_GC_RESULT_OPERATE_GWAR_VAR2: varints
//        last season, season (setting GuildWarSeason, default 1)
//   PCCOMMAND_CG_REQ_CHANGE_GWAR_ROLE_VAR2 (g48_1 roster): varints member AID, role 0..2; by a
//   master or sub-master -> kind 6 the member (22106) -> RESULT_OPERATE_GWAR_VAR2
//   PCCOMMAND_CG_REQ_GWAR_RESERVIST_VAR0 / _SUMMON_SUPPLY_VAR0 (g48_2): no answer (logged)
//   PCCOMMAND_CG_REQ_CHAR_ATTACK_BIN_VAR2: varint target troop, 4 floats
//     -> PCCOMMAND_GC_END_ATTACK_REQUEST_VAR1: varint the player's troop object there
//     -> in a private dungeon's channel, an enemy troop: its battle (GameService.Dungeon.cs)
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
            Account master = GuildMaster(guildId);
            session.Connection.SendCategorized(session.Account.Aid, guildKey, guildKey, m_accounts.Read(() => new SortedDictionary<long, long>
            {
                { (long)global::Enums.DataVarNameGuild.GUILD_MEMBER_COUNT, members.Count },
                { (long)GuildInfoIntType.GUILD_LEVEL, master == null ? 0 : master.GuildLevel },
                { (long)GuildInfoIntType.CONTRIBUTION, master == null ? 0 : master.GuildContribution },
            }));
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
            // The members stand at the area's centre (0, 0).
            foreach (Account member in GuildMembers(account, guildId))
                SendTroopObject(session, areaId, DungeonTeamType.TEAM_PLAYER, member.Aid, member.Aid, 0, 0, 0, 0);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_DUNGEON_MAKE, account.Aid, areaId, 0);
            SendGuildData(session, guildId);
        }

        /// <summary>The guild's master (duty 1), who keeps the guild's level, contribution and used skills; null when none.</summary>
        private Account GuildMaster(long guildId)
        {
            return m_accounts.Characters().FirstOrDefault(c => c.GuildId == guildId && c.GuildDuty == 1);
        }

        /// <summary>USE_SKILL outside a battle: the guild skill g1_32 uses (GuildManager.ActUseGuildSkill).</summary>
        private void UseGuildSkill(Session session, long skillTID, long guildId)
        {
            Dictionary<string, string> skill = ServerTables.Row("GuildSkill", skillTID);
            Account master = GuildMaster(guildId);
            bool used = false;
            m_accounts.Update(() =>
            {
                if (master != session.Account || skill == null || ServerTables.Long(skill, "GLDSKL_CURLV") <= 0)
                    return;
                if (master.GuildSkillsDay != DateTime.Today.Ticks)
                {
                    master.GuildSkillsUsed.Clear();
                    master.GuildSkillsDay = DateTime.Today.Ticks;
                }
                long price = ServerTables.Long(skill, "GLDSKL_REQ_PRES");
                if (master.GuildSkillsUsed.Contains(skillTID) || master.GuildContribution < price)
                    return;
                master.GuildContribution -= price;
                master.GuildSkillsUsed.Add(skillTID);
                used = true;
            });
            if (!used)
            {
                Console.WriteLine("game: guild skill " + skillTID + " refused to " + session.Account.Aid);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_GUILD_ERROR_MSG_VAR2, output =>
                {
                    output.WriteVariant64((long)PacketCommandID.PCCOMMAND_CG_REQ_USE_SKILL_PAR2);
                    output.WriteVariant64(skillTID);
                });
                return;
            }
            VarDataPair guildKey = new VarDataPair { Var = (long)GuildVar.USER_TID, Value = guildId };
            session.Connection.SendCategorized(session.Account.Aid, guildKey, guildKey,
                new SortedDictionary<long, long> { { (long)GuildInfoIntType.CONTRIBUTION, m_accounts.Read(() => master.GuildContribution) } });
        }

        [Answers(PacketCommandID.GUILD_GWAR_APPLY_REQ)]
        void GuildWarApply(Session session, CInputBuffer request)
        {
            long kind = request.ReadVarint64();
            long aid = request.ReadVarint64();
            Account me = session.Account;
            Account member = m_accounts.FindCharacter(aid);
            bool done = false;
            m_accounts.Update(() =>
            {
                if (member == null || me.GuildId <= 0 || member.GuildId != me.GuildId)
                    return;
                bool self = member == me;
                bool editor = me.GuildDuty == 1 || me.GuildDuty == 2;
                long state = kind == 0 && self ? 1 : kind == 1 && self ? 0 : kind == 2 && editor ? 2 : kind == 3 && editor ? 1 : -1;
                if (state < 0)
                    return;
                member.GuildWarApply = state;
                done = true;
            });
            if (done)
                SendGuildWarResult(session, member);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_GWAR_ROLE_VAR2)]
        void GuildWarRole(Session session, CInputBuffer request)
        {
            long aid = request.ReadVarint64();
            long role = request.ReadVarint64();
            Account me = session.Account;
            Account member = m_accounts.FindCharacter(aid);
            bool done = false;
            m_accounts.Update(() =>
            {
                if (member == null || me.GuildId <= 0 || member.GuildId != me.GuildId || (me.GuildDuty != 1 && me.GuildDuty != 2) || role < 0 || role > 2)
                    return;
                member.GuildWarRole = role;
                done = true;
            });
            if (done)
                SendGuildWarResult(session, member);
        }

        /// <summary>The member's war vars, then the season the roster redraws with.</summary>
        private void SendGuildWarResult(Session session, Account member)
        {
            long guildId = m_accounts.Read(() => member.GuildId);
            SortedDictionary<long, long> vars = m_accounts.Read(() => new SortedDictionary<long, long>
            {
                { (long)GuildVar.GUILD_Gwar_ApplyState, member.GuildWarApply }, { (long)GuildVar.GUILD_Gwar_Role, member.GuildWarRole },
            });
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = (long)GuildVar.USER_TID, Value = guildId },
                new VarDataPair { Var = (long)GuildVar.MENBER_AID, Value = member.Aid }, vars);
            long season = long.Parse(m_settings.Get("GuildWarSeason", "1"));
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_OPERATE_GWAR_VAR2, output =>
            {
                output.WriteVariant64(season - 1);
                output.WriteVariant64(season);
            });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_RESERVIST_VAR0)]
        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GWAR_SUMMON_SUPPLY_VAR0)]
        void GuildWarSupport(Session session, CInputBuffer request)
        {
            Console.WriteLine("game: guild war reservist/supply of " + session.Account.Aid);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CHAR_ATTACK_BIN_VAR2)]
        void CharAttack(Session session, CInputBuffer request)
        {
            Account account = session.Account;
            long target = request.ReadVarint64();
            long mine = m_accounts.Read(() => account.InDungeonTID != 0 ? account.InDungeonTroopId : account.InGuildAgit != 0 ? account.Aid : 0);
            if (mine != 0)
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_END_ATTACK_REQUEST_VAR1, output => output.WriteVariant64(mine));
            FightDungeonTroop(session, target);
        }

        /// <summary>The owner guild of each castle of the Castle table (setting CastleGuilds).</summary>
        private Dictionary<long, long> CastleOwners()
        {
            Dictionary<long, long> owners = ServerTables.Rows("Castle").ToDictionary(row => long.Parse(row.Values.First()), row => 0L);
            foreach (string pair in m_settings.Get("CastleGuilds", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(':');
                if (parts.Length == 2 && owners.ContainsKey(long.Parse(parts[0])))
                    owners[long.Parse(parts[0])] = long.Parse(parts[1]);
            }
            return owners;
        }

        private static void SendCastle(Session session, long castleTID, long ownerGuild)
        {
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = VarConstInt64.GUILDBATTLECASTLE_PARENT_VAR, Value = castleTID },
                new VarDataPair { Var = (long)GuildBattleVar.GUILDBATTLECASTLE_PARENT_ID, Value = castleTID },
                new SortedDictionary<long, long> { { (long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID, ownerGuild } });
        }

        [OnLoad(171)]
        void SendCastles(Session session)
        {
            foreach (KeyValuePair<long, long> castle in CastleOwners())
                SendCastle(session, castle.Key, castle.Value);
        }

        [Answers(PacketCommandID.PCID_CLI_GUILDBATTLE_ADD_BT_TIME)]
        void CastleAddBattleTime(Session session, CInputBuffer request)
        {
            long castleTID = request.ReadVarint64();
            Dictionary<long, long> owners = CastleOwners();
            if (!owners.ContainsKey(castleTID))
                return;
            SendCastle(session, castleTID, owners[castleTID]);
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = VarConstInt64.GUILDBATTLECASTLEMEMBER_VAR, Value = castleTID },
                new VarDataPair { Var = (long)GuildBattleVar.GUILDBATTLECASTLEMEMBER_ID, Value = session.Account.Aid },
                new SortedDictionary<long, long> { { (long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID, m_accounts.Read(() => session.Account.GuildId) } });
        }
    }
}
