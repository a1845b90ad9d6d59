using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A character's guild (GameService.Guild.cs): set in the accounts file. Members are other
    /// characters of the file naming the same GuildId, or listed here by name with their duty.
    /// </summary>
    public partial class Account
    {
        public long GuildId;
        public string GuildName = "";
        public string GuildNotice = "";
        // Duty in the guild: 1 master, 2 sub-master, 3 member (GuildMGrade).
        public long GuildDuty = 3;
        // The guild war: 0 not applied, 1 applied, 2 joined (GUILD_Gwar_ApplyState); role 0 random, 1 attack, 2 defence.
        public long GuildWarApply;
        public long GuildWarRole;
        // The guild area the character is in (0: none).
        public long InGuildAgit;
        // Kept on the master's character for the whole guild: its level and contribution
        // (GuildInfoIntType), and the guild skills used on the day GuildSkillsDay.
        public long GuildLevel = 1;
        public long GuildContribution;
        public List<long> GuildSkillsUsed = new List<long>();
        public long GuildSkillsDay;
    }
}
