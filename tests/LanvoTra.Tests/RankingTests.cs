/*
 * Drives the 1v1 screens through the base class's Click and RunUntil, which read the client's
 * screen as text. m_accounts holds the server-side account state, which tests change through
 * Update and read back through Read. The constructor builds two characters and logs the client in
 * as a guest with the first one. Each test then starts the client by adding a CSGameBeginning
 * object and waits for the screens it needs. One test plays the other side with a RawPlayer, which
 * sends packets straight to the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using DralaTec;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// The 1v1 ranking as a player uses it: the client in-process against the game server stand-in,
/// from g24_1's first tile to g49_1's list, its attack through the battle to the points after it.
/// </summary>
[Collection("engine")]
public class RankingTests : ClientAgainstServer
{
    /// <summary>
    /// The client's own character and the one ranked above it. Their points, 1000 and 1100, fix the
    /// list order the first test expects.
    /// </summary>
    private readonly Account m_account, m_rival;

    /// <summary>
    /// Short battle turn and wait times let a whole battle finish within the waits the tests allow.
    /// </summary>
    public RankingTests()
        : base(Settings("BattleTurnMs=50", "BattleTurnWaitMs=50"))
    {
        // Two characters, each with a commander in its selected squad; the rival ranked above. The
        // client's is at level 10, which the 1v1 asks.
        m_account = MakeCharacter("device", "Tester", 1000);
        m_accounts.Update(() => m_account.PlayerVars[AccountStore.PLAYER_LEVEL_VAR] = 10);
        m_rival = MakeCharacter("device2", "Rival", 1100);
        // The guest id and password make the client log in as m_account rather than as a new
        // account.
        PlayerPrefsInfo.Instance.SetGuestId(m_account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(m_account.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
    }

    /// <summary>
    /// Registers an account on a device and makes its character. Inside one Update it sets the 1v1
    /// points and adds the object pair that the constructor comment calls a commander in the
    /// selected squad.
    /// </summary>
    private Account MakeCharacter(string device, string name, long points)
    {
        Account account = m_accounts.Register(device);
        m_accounts.MakeCharacter(account, name, false);
        m_accounts.Update(() =>
        {
            account.ManToManPoints = points;
            var cmd = new SortedDictionary<long, long> { { 175, 1 }, { 105, 10 } };
            // AddObject runs with the dictionary before key 177 is set. The returned uid is
            // written into 177 afterwards, and entry 21 of 22010 points to that same uid under
            // 509.
            long uid = cmd[177] = account.AddObject(22004, cmd);
            account.Objects(22010)[21] = new SortedDictionary<long, long> { { 503, 21 }, { 504, 1 }, { 509, uid } };
        });
        return account;
    }

    [Fact]
    public void ManToManListsTheCharactersAndAnAttackChangesThePoints()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        // RunUntil returns the screen text it stopped on, which later asserts search.
        RunUntil(s => s.Contains("[g2_1]"));
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
        RunUntil(s => s.Contains("[g24_1]"), 20);
        Click("g24_1_2_1_1_0_BG");
        string screen = RunUntil(s => s.Contains("[g49_1]") && s.Contains("Rival"), 400);
        Assert.Contains("Tester", screen);
        // Ranked by points, the rival's 1100 comes before the client's 1000.
        Assert.Equal(new long[] { m_rival.Aid, m_account.Aid }, CSRankManager.Instance.GetManToManRankList());
        Assert.Equal(1100, CSRankManager.Instance.GetManToManRankInfo(m_rival.Aid).Point);
        Assert.Equal(2, CSPlayer.Instance.GetPlayerData(0, 10157));

        Click("g49_1_1_2_3_AttackBtn");
        RunUntil(s => m_account.Battle != null, 400);
        // Fighters not on the left are the defending side; there is exactly one, and the rival
        // owns it.
        Assert.Equal(m_rival.Aid, m_account.Battle.Fighters.Single(f => !f.Left).OwnerAid);
        // Waits for whichever of the two screens appears after the battle, before the points are
        // read from the server state.
        RunUntil(s => s.Contains("[g6_1]") || s.Contains("[g1_14]"), 3000);

        long points = m_accounts.Read(() => m_account.ManToManPoints);
        Assert.NotEqual(1000, points);
        // The client's player-data slot 10156 must match the points the server stored, which shows
        // the new points reached the client.
        Assert.Equal(points, CSPlayer.Instance.GetPlayerData(0, 10156));
        // One attack leaves GetMyManToManOrder at 9.
        Assert.Equal(9, CSPlayer.Instance.GetMyManToManOrder());
        Assert.Single(m_accounts.Read(() => m_rival.ManToManDefences));
    }

    [Fact]
    public void TheManToManTileIsRefusedBelowLevel10AndOpensAtIt()
    {
        // The level is set to 1 before the client starts, so the first login already sees the
        // character below 10.
        m_accounts.Update(() => m_account.PlayerVars[AccountStore.PLAYER_LEVEL_VAR] = 1);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("sprite g2_3_3_1_BattleBtn"));
        Click("g2_3_3_1_BattleBtn");
        // Waits for the text the refused tile shows.
        RunUntil(s => s.Contains("10 레벨 필요"), 100);
        Click("g24_1_2_1_1_0_BG");
        // RunUntil gives back the last screen even when its condition never held, so the absence
        // of [g49_1] is checked on that screen.
        Assert.DoesNotContain("[g49_1]", RunUntil(s => s.Contains("[g49_1]"), 100));

        // After RaiseLevel, the tile screen is closed and opened again from the battle button
        // before the tile is tried.
        RaiseLevel(10);
        Click("g24_1_1_3_ExitBtn");
        RunUntil(s => !s.Contains("[g24_1]"), 20);
        Click("g2_3_3_1_BattleBtn");
        RunUntil(s => s.Contains("sprite g24_1_2_1_1_2_Title: LOCALIZE"), 100);
        Click("g24_1_2_1_1_0_BG");
        Assert.Contains("[g49_1]", RunUntil(s => s.Contains("[g49_1]"), 400));
    }

    [Fact]
    public void TheManToManTileAtNoOrdersCountsDownToTheNextFill()
    {
        m_accounts.Update(() =>
        {
            // With the orders day set to today and 0 orders, the client has no orders left, so the
            // tile shows a countdown instead of opening.
            m_account.ManToManOrdersDay = DateTime.Today.Ticks;
            m_account.PlayerVars[VAR_NAME.VARNAME_curOrderManToMan] = 0;
        });
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("sprite g2_3_3_1_BattleBtn"));
        Click("g2_3_3_1_BattleBtn");
        Match shown = Regex.Match(RunUntil(s => Regex.IsMatch(s, @"g24_1_2_1_1_9_1_Label: \d\d:\d\d"), 100), @"g24_1_2_1_1_9_1_Label: (\d\d):(\d\d)");

        // The hours cut off (CSG24_1 shows what follows the first ':'): minutes and seconds to midnight.
        TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
        long seconds = long.Parse(shown.Groups[1].Value) * 60 + long.Parse(shown.Groups[2].Value);
        // Worked example: at 22:58:30, left is 1:01:30, and its Minutes 1 and Seconds 30 give 90.
        // A label of 01:30 passes, and anything from 85 to 91 seconds is accepted.
        Assert.InRange(seconds, left.Minutes * 60 + left.Seconds - 5, left.Minutes * 60 + left.Seconds + 1);
    }

    [Fact]
    public void TheDuelScreenOpensAgainAfterItsBackButtonOnTheRankingTab()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
        RunUntil(s => s.Contains("sprite g24_1_2_1_1_2_Title: LOCALIZE"), 100);
        Click("g24_1_2_1_1_0_BG");
        RunUntil(s => s.Contains("[g49_1]") && s.Contains("Rival"), 400);

        // The tab shows its header filled; the tabs are one set.
        Click("g49_1_1_0_2_DefenseHistory");
        string screen = RunUntil(s => s.Contains("g49_1_1_1_1_2_1_0_Result"), 20);
        Assert.Contains("label g49_1_1_1_1_2_1_0_Result: 결과", screen);
        // While DefenseHistory is on, Ranking reads off, since the tabs are one set.
        Assert.Contains("toggle g49_1_1_0_0_Ranking: off", screen);

        // After Back, reopening from the tile must land on the Ranking tab with its own header,
        // not on the last tab used.
        Click("g49_1_0_BackBtn");
        RunUntil(s => !s.Contains("[g49_1]"), 20);
        Click("g24_1_2_1_1_0_BG");
        screen = RunUntil(s => s.Contains("[g49_1]"), 400);
        Assert.Contains("toggle g49_1_1_0_0_Ranking: on", screen);
        Assert.Contains("toggle g49_1_1_0_2_DefenseHistory: off", screen);
        Assert.Contains("label g49_1_1_1_1_0_1_0_Rank: 순위", screen);
    }

    [Fact]
    public void ALostDefenceShowsInTheDefendersHistoryAsLostWithThePointsTaken()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));

        // A stronger character ranked just below the client's attacks it and wins.
        using RawPlayer attacker = new RawPlayer(m_accounts, m_server, "Attacker");
        m_accounts.Update(() =>
        {
            // With 900 points, the attacker ranks just below the client's 1000. Its object mirrors
            // MakeCharacter's, but with 99 where MakeCharacter has 10 under key 105.
            attacker.Account.ManToManPoints = 900;
            var cmd = new SortedDictionary<long, long> { { 175, 1 }, { 105, 99 } };
            long uid = cmd[177] = attacker.Account.AddObject(22004, cmd);
            attacker.Account.Objects(22010)[21] = new SortedDictionary<long, long> { { 503, 21 }, { 504, 1 }, { 509, uid } };
        });
        // Requests the 1v1 and waits for the action list. It then ends the battle's acts for sides
        // 0 and 1 and waits for the result packet.
        attacker.Send(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN);
        attacker.WaitFor(PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2);
        attacker.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 0);
        attacker.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 1);
        CInputBuffer result = attacker.WaitFor(PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5);
        // The first two varints of the result are skipped; only the third is checked.
        result.ReadVarint64();
        result.ReadVarint64();
        Assert.Equal(1, result.ReadVarint64());

        // The client's defence history (CSRankManager's rows, CSG49_1's row) shows the loss, in red.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
        RunUntil(s => s.Contains("[g24_1]"), 20);
        Click("g24_1_2_1_1_0_BG");
        // The attacker's name on g49_1 shows the list was loaded after the attack.
        RunUntil(s => s.Contains("[g49_1]") && s.Contains("Attacker"), 400);
        Click("g49_1_1_0_2_DefenseHistory");
        string screen = RunUntil(s => s.Contains("g49_1_1_1_2_2_0_7_Point"), 100);
        Assert.Contains("g49_1_1_1_2_2_0_1_Result: SingleCombat_1022", screen);
        // The point cell holds -10 wrapped in an NGUI color tag.
        Assert.Contains("g49_1_1_1_2_2_0_7_Point: [D91C1CFF]-10[-]", screen);
    }
}
