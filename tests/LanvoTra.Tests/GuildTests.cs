/*
 * Logs a guild master in as a guest against the game server, opens the guild area and uses guild
 * skills, checking the guild's CONTRIBUTION variable as each skill is paid for. Character
 * registers accounts that share guild 77, so both appear in the area. Contribution reads that
 * variable through GuildManager. It returns -1 while the guild is not yet known, so waits on a
 * real amount keep stepping until the guild arrives.
 */
using System;
using GameServer;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild against the game server stand-in: the guild area's buildings and members,
/// and the guild skill used there.
/// The guild's entry, castles and war are in DungeonGuildTests.
/// </summary>
[Collection("engine")]
public class GuildTests : ClientAgainstServer
{
    public GuildTests()
        : base(Settings())
    {
    }

    private Account Character(string name, long duty)
    {
        Account account = m_accounts.Register(name);
        m_accounts.MakeCharacter(account, name, false);
        account.GuildId = 77;
        account.GuildName = "Lions";
        account.GuildDuty = duty;
        return account;
    }

    private static long Contribution()
    {
        Guild guild = GuildManager.Instance.Find_Guild(77);
        return guild == null ? -1 : guild.GetVarValue((long)GuildInfoIntType.CONTRIBUTION);
    }

    [Fact]
    public void GuildAreaShowsBuildingsAndMembersItsGuildButtonASkillWhoseUsePaysTheGuildsContributionOnceADay()
    {
        Account master = Character("Master", 1);
        Account member = Character("Member", 3);
        master.GuildContribution = 250;
        PlayerPrefsInfo.Instance.SetGuestId(master.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(master.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        // Waits for the lobby screen g2_1 and for the guild to report the master's 250
        // contribution.
        RunUntil(screen => screen.Contains("[g2_1]") && Contribution() == 250);

        // The first click enters the guild area, whose world list must hold four GuildAgit objects
        // and one DunTroops entry per member, keyed by Aid; a second click on the same button
        // shows the guild at Lv.1.
        Click("g2_3_3_5_GuildBtn");
        string area = RunUntil(screen => screen.Contains("world: GuildAgit_"));
        Assert.Contains("world: GuildAgit_Board, GuildAgit_Portal, GuildAgit_Resolution, GuildAgit_Sign, DunTroops_" + master.Aid + ", DunTroops_" + member.Aid, area);
        Click("g2_3_3_5_GuildBtn");
        string shown = RunUntil(screen => screen.Contains("Lv.1"));
        Assert.Contains("Lv.1", shown);

        // Using the first skill drops the contribution from 250 to 150, a cost of 100.
        Click("g1_32_1_5_Btn");
        RunUntil(screen => Contribution() == 150);
        Assert.Equal(150, Contribution());
        Assert.True(GuildManager.Instance.IsUsingGuildSkill(1001));

        // The same skill again the same day is refused; the next one (150) is paid.
        GuildManager.Instance.ActUseGuildSkill(1001);
        GuildManager.Instance.ActUseGuildSkill(2001);
        RunUntil(screen => Contribution() == 0);
        Assert.Equal(0, Contribution());
        // The master's list holds each paid skill once, in use order; the repeated 1001 was not
        // added.
        Assert.Equal(new long[] { 1001, 2001 }, master.GuildSkillsUsed);
    }
}
