/*
 * Boots the client with CSGameBeginning, plays frames until the lobby, then reaches each window
 * either by opening it through UIPrefabManager or by clicking, and asserts on the text
 * ScreenView.Describe gives and on the player's singletons. Play is the frame loop the helpers
 * share: OpenCommanderList and ListCells set up the commander list, and both Click overloads send
 * OnClick and then call Play. Each test gets a fresh engine, server and prefs from the base
 * constructor, so no test depends on another's order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using LanvoTra;

/// <summary>
/// Commanders and inventory: a new user's starting commanders and items, the commander
/// list g3_1 and what it opens, against the game server stand-in.
/// </summary>
[Collection("engine")]
public class CommanderTests : ClientAgainstServer
{
    /// <summary>
    /// The server runs on the shipped settings file, the same lines the base class copies into the
    /// client's own settings.
    /// </summary>
    public CommanderTests()
        : base(File.ReadAllLines(Shipped))
    {
    }

    /// <summary>
    /// The condition is checked before any step, so one that already holds costs no frame. Each
    /// frame advances 0.05 s of engine time and sleeps 2 ms so the server's threads can answer; 100
    /// frames is 5 s of engine time. The last screen is returned even when frames run out, so the
    /// caller's assert reports what was shown.
    /// </summary>
    private static string Play(Func<string, bool> until, int frames = 1500)
    {
        string screen = ScreenView.Describe();
        for (int frame = 0; frame < frames && !until(screen); frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
            screen = ScreenView.Describe();
        }
        return screen;
    }

    /// <summary>
    /// Adding CSGameBeginning starts the client's boot; this waits until the lobby window g2_1
    /// shows.
    /// </summary>
    private static string ToLobby()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        return Play(screen => screen.Contains("[g2_1]"));
    }

    // As g49_1's squad button opens it: NONE, the squad group and its chosen squad, then the mode.
    private static CSG3_1 OpenCommanderList(CSEnum.COMMANDER.WINDOW_TYPE mode = CSEnum.COMMANDER.WINDOW_TYPE.INFO, long squadGID = 10)
    {
        CSG3_1 g3_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false) as CSG3_1;
        g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
        // The client keeps a current squad per squad group; the first test expects group 10's to
        // be 11.
        g3_1.OnUpdateUI(squadGID, CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(squadGID));
        g3_1.OnOpenUI(mode);
        return g3_1;
    }

    /// <summary>
    /// Counts the lines of one row that are a Grade sprite ending in Common_1033, the stars lit for
    /// its grade; 관우's row gives 3, 황충's 1.
    /// </summary>
    private static int CountStars(string row)
    {
        return row.Split('\n').Count(line => line.Contains("_3_Grade") && line.EndsWith(": Common_1033"));
    }

    [Fact]
    public void NewUserGetsTheStartingCommandersItemsAndSquads()
    {
        ToLobby();
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        Assert.Equal(new[] { "관우", "장비", "조운", "황충", "마초", "제갈량" },
            nation.GetCommanderIDList().Select(uid => CSCMDBasicInfo.Instance.GetCMDName(uid)));
        Assert.Equal(4, nation.GetListEquipItemUID().Count);
        Assert.Equal(10, CSItemBasicInfo.Instance.GetItemAmountTID(2006));
        Assert.Equal(11, nation.GetCurrentSquadTID(10));
        // The leader is the first commander in the nation's list.
        Assert.Equal(nation.GetCommanderIDList()[0], CSPlayer.Instance.GetLeaderCommander());
    }

    [Fact]
    public void NewUserListsTheStartingCommandersInG3_1()
    {
        ToLobby();
        OpenCommanderList();
        string screen = Play(s => s.Contains("관우"), 100);

        // Each row: its grade's stars, its level, its name (and the leader mark on the leader's).
        string[] rows = screen.Substring(screen.IndexOf("[g3_1]")).Split("_0_BG: Commander_1025").Skip(1).ToArray();
        // Splitting on each row's background sprite and skipping the text before the first gives
        // one entry per row, one for each of the six starting commanders.
        Assert.Equal(6, rows.Length);
        string guanYu = rows.Single(row => row.Contains("_10_Name: 관우"));
        Assert.Contains("_5_Level: Lv.1", guanYu);
        Assert.Contains("_7_Leader: UI_1388", guanYu);
        Assert.Equal(3, CountStars(guanYu));
        Assert.Equal(1, CountStars(rows.Single(row => row.Contains("_10_Name: 황충"))));
    }

    // The list's rows in order (the grid's cells), each the Col button the user clicks.
    private static GameObject[] ListCells()
    {
        // Inactive cells are left out, so cells the grid keeps but has hidden are not counted as
        // rows.
        return UnityEngine.Object.FindObjectsOfType<UIContents>().Select(c => c.gameObject)
            .Where(go => go.name == "g3_1_2_2_1_1_1_0_12_Col" && go.activeInHierarchy).ToArray();
    }

    private static string Click(GameObject go, Func<string, bool> until, int frames = 200)
    {
        // Unlike the base Click, this sends OnClick straight to the object, and
        // DontRequireReceiver keeps an object without a handler from raising an error.
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return Play(until, frames);
    }

    private static string Click(string name, Func<string, bool> until, int frames = 200)
    {
        return Click(GameObject.Find(name), until, frames);
    }

    [Fact]
    public void ACommandersDetailsAndSkillsShowFromTheList()
    {
        ToLobby();
        OpenCommanderList();
        Play(s => s.Contains("관우"), 100);

        // The first cell is 관우's; clicking it opens the details (g3_30) and the skills (g3_8), and
        // the wait holds until both show.
        string screen = Click(ListCells()[0], s => s.Contains("g3_30_0_1_Name: 관우") && s.Contains("[g3_8]"));
        Assert.Contains("label g3_30_0_2_Level: Lv.1", screen);
        Assert.Contains("label g3_30_0_4_Grade: ★★★", screen);
        Assert.Contains("label g3_8_0_4_2_Name: 일기당천", screen);
        Assert.Contains("label g3_8_0_1_2_Name: 보병 방진", screen);

        // The skill row's button opens the skill popup g3_6.
        screen = Click("g3_8_0_4_Btn", s => s.Contains("[g3_6]"));
        Assert.Contains("일기당천", screen.Substring(screen.IndexOf("[g3_6]")));
        // The description's second line is a row of its own, without the first line's text.
        Assert.Contains("label g3_6_1_3_0_0_1_Label: 재사용 대기 10초.\n", screen);
    }

    [Fact]
    public void ACommanderIsReinforcedWithAnotherAfterTheNoMaterialMessage()
    {
        ToLobby();
        OpenCommanderList();
        Play(s => s.Contains("관우"), 100);
        Click(ListCells()[0], s => s.Contains("g3_30_0_1_Name: 관우"));
        string screen = Click("g3_30_0_5_ReinforceBtn", s => s.Contains("g3_17_1_3_1_Name: 관우"));
        Assert.Contains("label g3_17_1_3_1_Name: 관우 Lv.1", screen);

        // Confirming before any material is chosen gives the message; its button closes the popup
        // and returns to the material list.
        screen = Click("g3_17_1_4_1_ConfirmBtn", s => s.Contains("강화에 쓸 재료 장수를 고르세요."));
        Assert.Contains("강화에 쓸 재료 장수를 고르세요.", screen);
        Click("9999_1_1_4_Btn", s => !s.Contains("9999_1_popup"));

        // The materials' list (the target and the squad's commanders left out): 황충, 마초, 제갈량.
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        GameObject[] materials = ListCells();
        Assert.Equal(3, materials.Length);
        // Each pick raises the counter, e.g. from 0 to 1 of the 5 slots.
        Click(materials[0], s => s.Contains("재료 1 / 5"));
        Click(materials[1], s => s.Contains("재료 2 / 5"));
        // This waits up to 400 frames, until the new enchant shows and the g7_4 window has gone.
        screen = Click("g3_17_1_4_1_ConfirmBtn", s => s.Contains("g3_30_0_6_Enchant: 강화 +1") && !s.Contains("[g7_4]"), 400);

        // Two grade-1 materials give 200 points: level 1 costs 100, 100 stay toward level 2.
        Assert.Contains("label g3_30_0_6_Enchant: 강화 +1 (100)", screen);
        // The two materials used, 황충 and 마초, are gone from the nation's list.
        Assert.Equal(new[] { "관우", "장비", "조운", "제갈량" }, nation.GetCommanderIDList().Select(uid => CSCMDBasicInfo.Instance.GetCMDName(uid)));
        // Only the one unused material is left in the list; each cell's first param is a commander
        // UID.
        Assert.Equal(new[] { "제갈량" }, ListCells().Select(cell => CSCMDBasicInfo.Instance.GetCMDName(cell.GetComponent<UIContents>().GetParam(0))));
    }

    [Fact]
    public void AnItemIsEquippedAndTheCommanderShowsIt()
    {
        ToLobby();
        OpenCommanderList();
        Play(s => s.Contains("관우"), 100);
        Click(ListCells()[0], s => s.Contains("g3_30_0_1_Name: 관우"));
        string screen = Click("g3_7_0_1_1_2_Button", s => s.Contains("[g3_10]"));
        screen = Click("g3_10_0_1_Btn", s => s.Contains("g3_13_0_1_1_Name: 철검"));
        Assert.Contains("label g3_13_0_2_1_Name: 철검", screen);
        // Before the equip, the third row's name is empty; after it, the second row's is.
        Assert.Contains("label g3_13_0_3_1_Name: \n", screen);

        screen = Click("g3_13_0_1_Btn", s => s.Contains("[g3_35]"));
        screen = Click("g3_35_0_3_0_Btn", s => s.Contains("g3_10_0_1_1_Name: 철검"));

        Assert.Contains("label g3_10_0_1_1_Name: 철검", screen);
        Assert.Contains("label g3_13_0_1_1_Name: 철검", screen);
        Assert.Contains("label g3_13_0_2_1_Name: \n", screen);
        LanvoTra.PlayerData.Commander guanYu = CSPlayer.Instance.GetCommander(CSPlayer.Instance.GetLeaderCommander());
        // 2001 is the sword's TID, the same one the tooltip test selects the sword by.
        Assert.Equal(new[] { 2001L }, guanYu.GetAllEquipedItemTIDList());
    }

    [Fact]
    public void JewelsAreDecomposed()
    {
        ToLobby();
        // Silver is read before decomposing, so the check below is a difference, not an absolute
        // amount.
        long silver = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_silver);
        CSG4_1 g4_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false) as CSG4_1;
        g4_1.OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP, false);
        string screen = Play(s => s.Contains("g4_19_0_1_1_Name: 붉은 보석"), 100);
        Assert.Contains("label g4_19_0_5_1_Name: 푸른 보석", screen);

        // With a condition that is already true, Play returns without stepping a frame; the toggle
        // takes effect from the click alone.
        Click("g4_19_0_1_Toggle", s => true, 1);
        Click("g4_19_0_5_Toggle", s => true, 1);
        Click("g4_19_0_7_DecompBtn", s => s.Contains("[g4_12]"));
        // The wait ends only when the window has closed and the nation holds three jewels.
        screen = Click("g4_12_3_1_RegisterBtn", s => s.Contains("[g4_19]") == false && CSPlayer.Instance.GetPlayerNation().GetListJewelUID().Count == 3);

        Assert.Equal(new[] { "붉은 보석", "붉은 보석", "푸른 보석" },
            CSPlayer.Instance.GetPlayerNation().GetListJewelUID().Select(uid => CSItemBasicInfo.Instance.GetItemName(uid)).OrderBy(n => n));
        // Decomposing the two chosen jewels adds 300 silver.
        Assert.Equal(silver + 300, CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_silver));
    }
    [Fact]
    public void TooltipsAndItemPopupsShowTheirCommanderOrItem()
    {
        ToLobby();
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        long sword = nation.GetListEquipItemUID().First(uid => CSItemBasicInfo.Instance.GetItemTID(uid) == 2001);
        long jewel = nation.GetListJewelUID()[0];
        UIPrefabManager ui = TSingleton<UIPrefabManager>.Instance;

        // The commander tooltip by TID, the item tooltips by UID and by TID, as their openers give them.
        ui.UIValOpen("s4_4", 0, 1001, false);
        Assert.Contains("label s4_4_1_1_Name: 관우", Play(s => s.Contains("s4_4_1_1_Name: 관우"), 40));
        ui.UIValOpen("s4_5", 0, sword, false);
        Assert.Contains("label s4_5_1_1_1_Name: 철검", Play(s => s.Contains("s4_5_1_1_1_Name: 철검"), 40));
        ui.UIValOpen("s4_6", 0, 2005, false);
        string screen = Play(s => s.Contains("s4_6_1_2_Name: 푸른"), 40);
        Assert.Contains("label s4_6_1_2_Name: 푸른 보석", screen);
        Assert.Contains("label s4_6_1_4_Rarity: 고급", screen);
        // Clicking the tooltip's background closes it before the popups open.
        Click("s4_6_0_BG", s => !s.Contains("[s4_6]"), 20);

        // The item popups: gear, jewel, and the one an item row of another player's commander opens.
        ui.UIValOpen("s1_5", 0, sword, false);
        screen = Play(s => s.Contains("잘 벼린 쇠 칼."), 40);
        Assert.Contains("철검", screen);
        Assert.Contains("잘 벼린 쇠 칼.", screen);
        ui.UIValOpen("s1_10", 0, jewel, false);
        Assert.Contains("label s1_10_1_0_1_1_Name: 붉은 보석", Play(s => s.Contains("s1_10_1_0_1_1_Name: 붉은"), 40));
        ui.UIValOpen("g25_3", 0, sword, false);
        Assert.Contains("label g25_3_0_0_4_0_Desc: 잘 벼린 쇠 칼.", Play(s => s.Contains("g25_3_0_0_4_0_Desc: 잘"), 40));
    }

    // As g6_2.FinishEquip shows an equip's stat changes: the s6_1 log plays its lines one by one.
    [Fact]
    public void TheEquipEffectLogShowsItsLines()
    {
        // One frame is stepped before s6_1 is cloned.
        EngineLoop.Step(0.05f);
        CSS6_1 s6_1 = TSingleton<CS2DAssetManager>.Instance.OpenClone("s6_1").GetComponent<CSS6_1>();
        s6_1.Init();
        s6_1.AddMsg(new MsgData { text = "관우 : 물리공격력 +20", move = new Vector3(0f, 100f, 0f), time = 2.6f });
        s6_1.AddMsg(new MsgData { text = "관우 : 명중 +0.5%", move = new Vector3(0f, 100f, 0f), time = 2.6f });
        // PlayQueue shows the queued lines one after another; both are still on screen once the
        // second appears.
        s6_1.PlayQueue();

        string screen = Play(s => s.Contains("관우 : 명중 +0.5%"), 100);
        Assert.Contains("label s6_2_1_Label: 관우 : 물리공격력 +20", screen);
        Assert.Contains("label s6_2_1_Label: 관우 : 명중 +0.5%", screen);
    }

    // A request naming what the account can't use changes nothing, but is still answered (the
    // client waits on the answer): a commander as its own material, a squad that isn't held.
    [Fact]
    public void RequestsTheAccountCantMakeChangeNothingButAreAnswered()
    {
        ToLobby();
        LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
        long leader = CSPlayer.Instance.GetLeaderCommander();
        bool answered = false;
        OpenCommanderList();
        CSGamePacket.Instance.OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(leader, new System.Collections.Generic.List<long> { leader });
        // The condition also sets answered, so the flag records whether g7_4 appeared within the
        // 100 frames.
        Play(s => (answered = s.Contains("[g7_4]")), 100);
        Assert.True(answered);
        // Still six commanders, and the leader's enchant level is still 0.
        Assert.Equal(6, nation.GetCommanderCount());
        Assert.Equal(0, CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(leader));

        // Squad 12 is accepted, which gives a known value to compare against after the request
        // that is refused.
        CSGamePacket.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(12);
        Play(s => nation.GetCurrentSquadTID(10) == 12, 100);
        Assert.Equal(12, nation.GetCurrentSquadTID(10));
        CSGamePacket.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(15);
        // A condition that is never true always runs all 20 frames, giving the server time to
        // answer before the squad is checked.
        Play(s => false, 20);
        Assert.Equal(12, nation.GetCurrentSquadTID(10));
    }
}
