using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The daily dungeon's battle as a player fights it: the client in-process against the game
/// server stand-in, from the lobby through g24_1's tile, g27_1's start, the battle scene, to the
/// result and the money it brings.
/// </summary>
[Collection("engine")]
public class StageBattleTests : ClientAgainstServer
{
    private readonly Account m_account;

    public StageBattleTests()
        : base(Settings("BattleTurnMs=100", "BattleTurnWaitMs=100"))
    {
        // The daily dungeon index CSVDataParser.Init builds once; an engine reset of an earlier test drops it.
        CSDicDataManager.Instance.Init_DailyDungeonDic();

        // A character with two commanders of its own.
        m_account = m_accounts.Register("device");
        m_accounts.MakeCharacter(m_account, "Tester", false);
        m_accounts.Update(() =>
        {
            foreach (long tid in new long[] { 1001, 1002 })
            {
                var vars = new SortedDictionary<long, long> { { (long)COMMAND_ID.COMMAND_ID_CMD_TID, tid }, { 105, 10 } };
                vars[177] = m_account.AddObject(22004, vars);
            }
        });
        PlayerPrefsInfo.Instance.SetGuestId(m_account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(m_account.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
    }

    [Fact]
    public void DailyDungeonStartMakesTheBattleOfTheSquadAgainstTheTroop()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
        RunUntil(s => s.Contains("[g24_1]"), 20);
        Click("g24_1_2_1_3_0_BG");
        RunUntil(s => s.Contains("[g27_1]"), 20);

        Click("g27_1_2_1_1_3_1_StartBtn");
        GameService.Battle battle = null;
        RunUntil(s => (battle = m_account.Battle) != null, 400);

        // The first troop of today's dungeon: the squad's two commanders against its one enemy (TPOS_CORD_5).
        Assert.Equal(10011, battle.TroopsTID);
        Assert.Single(battle.Fighters.Where(f => !f.Left));
        Assert.Equal(new long[] { 100001, 100002 }, battle.Fighters.Where(f => f.Left).Select(f => f.Id));

        var bars = new HashSet<string>();
        string screen = RunUntil(s =>
        {
            foreach (string line in s.Split('\n').Where(l => l.Contains("bar 8201_2_3_2_2_HP")))
                bars.Add(line);
            return s.Contains("[g6_2]");
        }, 3000);
        Assert.Contains("[g6_1]", screen);
        Assert.True(bars.Count > 1, "the enemy's force bar changed over the frames");
        // Both troops of the day beaten in one run (TPOS_SILVER 300 and 500).
        Assert.Equal(800, m_accounts.Read(() => m_account.PlayerVars[LanvoTra.VAR_NAME.VARNAME_silver]));
        Assert.Equal(m_accounts.Read(() => m_account.PlayerVars[LanvoTra.VAR_NAME.VARNAME_silver]), CSPlayer.Instance.GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_silver));
    }

    [Fact]
    public void StartingWithAnEmptySquadShowsTheGamesMessageAndNoBattle()
    {
        // The battle squad of group 30 is chosen but holds nobody.
        m_accounts.Update(() =>
        {
            var squad = new SortedDictionary<long, long> { { 503, 31 }, { 504, 1 } };
            for (long position = 505; position <= 516; position++)
                squad[position] = 0;
            m_account.Objects(22010)[31] = squad;
        });
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
        RunUntil(s => s.Contains("[g24_1]"), 20);
        Click("g24_1_2_1_3_0_BG");
        RunUntil(s => s.Contains("[g27_1]"), 20);

        Click("g27_1_2_1_1_3_1_StartBtn");
        string screen = RunUntil(s => s.Contains("분대에 배치된 지휘관이 없습니다"), 100);

        Assert.Contains("분대에 배치된 지휘관이 없습니다. 분대를 편성하세요.", screen);
        Assert.Null(m_account.Battle);
    }
}
