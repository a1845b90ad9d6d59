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
        int weapons = m_accounts.Read(() => m_account.Objects(22012).Values.Count(i => i[3] == 2001));
        OpenDailyDungeon();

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
        // The items of the two troops' results: the first troop's two sweep tickets (TPOS_DROPITEM_1),
        // the last one's gear of ItemDrop row 1 (a grade 1 weapon), shown in g6_2.
        Assert.Contains("sprite g6_2_2_3_1_1_Icon: Item_2001", screen);
        Assert.Equal(2, CSItemBasicInfo.Instance.GetItemAmountTID(1));
        Assert.Equal(weapons + 1, m_accounts.Read(() => m_account.Objects(22012).Values.Count(i => i[3] == 2001)));
        // Both troops' exp (25 and 35) to each fighting commander too.
        Assert.Equal(60, CSPlayer.Instance.GetCommander(100001).GetVarValue((long)LanvoTra.ENUMLIST.CMDEXP));
    }

    [Fact]
    public void TheResultsCommanderRowsStartFromTheLevelAndExpBeforeTheBattle()
    {
        // The first commander 40 exp short of level 11: the day's second troop (35 after 25) levels it up.
        m_accounts.Update(() =>
        {
            m_account.Objects(22004)[100001][117] = 960;
            m_account.Objects(22004)[100001][118] = 1000;
        });
        OpenDailyDungeon();
        Click("g27_1_2_1_1_3_1_StartBtn");

        string screen = RunUntil(s => s.Contains("[g6_2]"), 3000);
        Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("label g6_2_3_3_1_2_Level: Lv 10")));
        Assert.DoesNotContain("NaN", screen);
        // The level-up is played from there; the other commander stays at 10.
        screen = RunUntil(s => s.Contains("label g6_2_3_3_1_2_Level: Lv.11"), 600);
        Assert.Contains("label g6_2_3_3_1_2_Level: Lv 10", screen);
        Assert.Equal(11, CSPlayer.Instance.GetCommander(100001).GetVarValue((long)LanvoTra.ENUMLIST.Lv));
    }

    private void EnterLobby()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
    }

    /// <summary>The lobby, then g24_1's daily dungeon tile: g27_1.</summary>
    private void OpenDailyDungeon()
    {
        EnterLobby();
        ToDailyDungeon();
    }

    [Fact]
    public void TheStagePickedInG10_20IsFoughtFromG10_5WhoseSweepWaitsForItsClear()
    {
        // Stage 101 beaten: stages 102 and 103 follow it.
        m_accounts.Update(() =>
        {
            m_account.ClearedTroops[1011] = 3;
            m_account.ClearedTroops[1012] = 3;
        });
        PlaceStageSquad();
        EnterLobby();
        // g6_2's "next" after 101's last troop opens the list of the stages that follow.
        ((CSG10_20)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_20", true, false)).InitUI(101, 1);
        RunUntil(s => s.Contains("[g10_20]"), 20);
        Click("g10_20_2_2_0_6_Btn");
        RunUntil(s => s.Contains("label g10_5_1_1_Title: 적의 선봉대"), 400);

        // Stage 102's first troop isn't beaten yet: g10_17 refuses its sweep.
        Click("g10_5_4_2_SweepBtn");
        RunUntil(s => s.Contains("[g10_17]"), 20);
        Click("g10_17_1_3_2_Sweep1Btn");
        Assert.Contains("클리어한 스테이지만 소탕할 수 있습니다.", RunUntil(s => s.Contains("클리어한 스테이지만"), 20));
        Click("g10_17_0_2_ExitBtn");

        Click("g10_5_4_1_StartBtn");
        GameService.Battle battle = null;
        RunUntil(s => (battle = m_account.Battle) != null, 400);
        Assert.Equal(1021, battle.TroopsTID);
        string screen = RunUntil(s => s.Contains("[g6_2]"), 3000);
        Assert.Contains("sprite g6_2_2_3_1_1_Icon: Item_1", screen);
        Assert.True(CSPlayer.Instance.GetPlayerInfo().IsClearTroopsPos(102, 1021));
        // The next troop of the stage is open to fight.
        Assert.NotNull(CSPlayer.Instance.GetPlayerInfo().GetTroopsPos(102, 1022));
    }

    /// <summary>The stages' squad (group 10, g10_5's) holds the two commanders.</summary>
    private void PlaceStageSquad()
    {
        m_accounts.Update(() =>
        {
            var squad = new SortedDictionary<long, long> { { 503, 11 }, { 504, 1 } };
            for (long position = 505; position <= 516; position++)
                squad[position] = 0;
            squad[509] = 100001;
            squad[510] = 100002;
            m_account.Objects(22010)[11] = squad;
        });
    }

    [Fact]
    public void BeatingStage101sLastTroopOpensThePrivateDungeonsTile()
    {
        // Troop 1011 beaten, the last fought.
        m_accounts.Update(() =>
        {
            m_account.ClearedTroops[1011] = 3;
            m_account.PlayerVars[(long)ePlayerData.PLAYER_TROOP_POSID_TID] = 1011;
        });
        PlaceStageSquad();
        EnterLobby();
        Click("g2_3_3_1_BattleBtn");
        string screen = RunUntil(s => s.Contains("sprite g24_1_2_1_2_2_Title: LOCALIZE"), 100);
        Assert.Contains("label g24_1_2_1_2_6_Condition: [ff5050]평원 1지역 클리어 필요", screen);
        Click("g24_1_2_1_2_0_BG");
        Assert.DoesNotContain("[g22_1]", RunUntil(s => s.Contains("[g22_1]"), 100));
        Click("g24_1_1_3_ExitBtn");

        // g6_2's next after 1011: the formation of troop 1012, won, then back to the lobby.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
        RunUntil(s => s.Contains("label g10_5_1_1_Title: 적의 본대"), 400);
        Click("g10_5_4_1_StartBtn");
        RunUntil(s => s.Contains("[g6_2]"), 3000);
        Click("g6_2_4_1_WorldMap");
        RunUntil(s => s.Contains("[g2_3]") && !s.Contains("[g6_2]"), 800);
        ToPrivateDungeons();
        Assert.Contains("[g22_1]", ScreenView.Describe());
    }

    [Fact]
    public void SweepingABeatenTroopTakesATicketAndOrdersAndGivesItsRewardsAndDrops()
    {
        m_accounts.Update(() =>
        {
            m_account.ClearedTroops[1011] = 3;
            m_account.ClearedTroops[1012] = 3;
            m_account.PlayerVars[(long)ePlayerData.PLAYER_TROOP_POSID_TID] = 1012;
            m_server.Game.GiveItem(m_account, 1, 1);
        });
        EnterLobby();
        long orders = CSPlayer.Instance.GetMyOrder();
        long silver = CSPlayer.Instance.GetMySilver();
        // g6_2's replay: the lobby with the formation of the troop just fought.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Win);
        RunUntil(s => s.Contains("label g10_5_1_1_Title: 적의 본대"), 400);
        Click("g10_5_4_2_SweepBtn");
        RunUntil(s => s.Contains("[g10_17]"), 20);

        Click("g10_17_1_3_2_Sweep1Btn");
        string screen = RunUntil(s => s.Contains("g10_17_1_1_0_0_0_1_0_Num: 1"), 400);

        // One run of troop 1012: its two tickets and a weapon, its silver (150), one order taken.
        Assert.Contains("sprite g10_17_1_1_0_0_0_2_0_0_1_Icon: Item_1", screen);
        Assert.Contains("sprite g10_17_1_1_0_0_0_2_0_0_1_Icon: Item_2001", screen);
        Assert.Equal(2, CSItemBasicInfo.Instance.GetItemAmountTID(1));
        Assert.Equal(silver + 150, CSPlayer.Instance.GetMySilver());
        Assert.Equal(orders - 1, CSPlayer.Instance.GetMyOrder());

        // A sweep g10_17 wouldn't send (troop 1021 not beaten) runs nothing and takes nothing.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(102, 1021, 1);
        RunUntil(s => false, 40);
        Assert.Equal(2, m_accounts.Read(() => m_account.Objects(22012).Values.Single(i => i[3] == 1)[11]));
        Assert.Equal(orders - 1, m_accounts.Read(() => m_account.PlayerVars[LanvoTra.VAR_NAME.VARNAME_curOrder]));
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
        OpenDailyDungeon();

        Click("g27_1_2_1_1_3_1_StartBtn");
        string screen = RunUntil(s => s.Contains("분대에 배치된 지휘관이 없습니다"), 100);

        Assert.Contains("분대에 배치된 지휘관이 없습니다. 분대를 편성하세요.", screen);
        Assert.Null(m_account.Battle);
    }

    [Fact]
    public void LostBattleShowsTheLoseStampWhoseConfirmLeavesForTheLobby()
    {
        m_accounts.Update(() => m_account.Gm = true);
        OpenDailyDungeon();
        Click("g27_1_2_1_1_3_1_StartBtn");
        GameService.Battle battle = null;
        RunUntil(s => (battle = m_account.Battle) != null && battle.Running, 800);

        // The GM menu's Lose ends the fight lost: no win screen, the lose stamp and its way out.
        GUI.Press("OnOff");
        RunUntil(s => GUI.DrawnButtons.Any(b => b.Key == "Lose"), 10);
        GUI.Press("Lose");
        string screen = RunUntil(s => s.Contains("[g1_14]"), 3000);
        Assert.DoesNotContain("[g6_2]", screen);
        Click("g1_14_4_1_Confirm");
        screen = RunUntil(s => s.Contains("[g2_3]") && !s.Contains("[g1_14]"), 800);
        Assert.Contains("[g2_3]", screen);
    }
}
