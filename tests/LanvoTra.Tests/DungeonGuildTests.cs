/*
 * Each test builds accounts on the local game server, logs the client in through its own start and
 * then drives the engine frame by frame until the screen or the server's account data shows the
 * expected state. Character makes an account whose private-dungeon tile is open, and LogIn stores
 * its credentials as the guest login before the client starts, so every later step plays as that
 * account. RunUntil only steps frames and never fails, so each wait is followed by its own assert.
 * Several tests skip the lobby by calling the server's ClearPrivateDungeon, which puts the client
 * straight onto the dungeon's reward screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

/// <summary>
/// Private dungeons and the guild, from the lobby, against the game server
/// stand-in, as StartTests runs the program.
/// </summary>
[Collection("engine")]
public class DungeonGuildTests : ClientAgainstServer
{
    /// <summary>
    /// Fifty-millisecond battle turns and the short private-dungeon enter and choice times keep
    /// battles and the reward countdown inside the frame limits the tests wait with.
    /// </summary>
    public DungeonGuildTests()
        : base(Settings("CastleGuilds=101:77", "BattleTurnMs=50", "BattleTurnWaitMs=50", "PDunEnterMs=100", "PDunChoiceMs=1500"))
    {
    }

    /// <summary>
    /// Each call registers a new account, so tests that need two players call it twice with
    /// different names.
    /// </summary>
    private Account Character(string name)
    {
        Account account = m_accounts.Register(name);
        m_accounts.MakeCharacter(account, name, false);
        // Stage 101 beaten: the private dungeons' tile opens.
        m_accounts.Update(() => account.ClearedTroops[1012] = 3);
        return account;
    }

    /// <summary>
    /// The guest id, password and login type are written before the start component is added, so
    /// they are in place when the client's start reads them.
    /// </summary>
    private static void LogIn(Account account)
    {
        PlayerPrefsInfo.Instance.SetGuestId(account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(account.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        // Returns once the lobby g2_1 is described, or after 1500 frames without it; the caller's
        // next step then fails instead.
        RunUntil(() => ScreenView.Describe().Contains("[g2_1]"));
    }

    /// <summary>
    /// The condition is checked before every frame, so one already true costs no frame; with frames
    /// = 100 the engine advances at most 100 × 0.05 s = 5 s of game time.
    /// </summary>
    private static void RunUntil(Func<bool> done, int frames = 1500)
    {
        for (int frame = 0; frame < frames && !done(); frame++)
        {
            EngineLoop.Step(0.05f);
            // The short sleep gives the server's threads time to answer between frames.
            Thread.Sleep(2);
        }
    }

    [Fact]
    public void PrivateDungeonFromTheLobbyClearedRewardChosenThenBackToTheLobby()
    {
        Account me = Character("Me");
        Account other = Character("Other");
        // One weekly record for another account, so the rank list asserted after opening the tile
        // holds exactly that account.
        other.PDunRecords[1701] = new Account.PDunRecord { Level = 5, Time = 30000, Best = 30000, WeekBest = 30000, Clears = 1 };
        // Three entries today: the lobby entry and the direct clear at the end each use one,
        // leaving the 1 asserted last.
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 3;
        foreach (long tid in new long[] { 1, 2 })
        {
            var vars = new System.Collections.Generic.SortedDictionary<long, long> { { 175, tid }, { 105, 10 } };
            vars[177] = me.AddObject((long)NationVar.COMMANDER_AID, vars);
        }
        LogIn(me);

        ToPrivateDungeons();
        Assert.Equal(new[] { other.Aid }, CSRankManager.Instance.GetPDunWeekRkList(1701));
        Click("g22_1_2_2_1_EnterBtn");
        // The battle exists on the server's side of the account once the enter request is handled.
        RunUntil(() => me.Battle != null);
        // The last dungeon the player's level fits is picked: its nation's first troop.
        Assert.Equal(17021, me.Battle.TroopsTID);

        // The dungeon's two troops are fought (auto) and won: the clear.
        RunUntil(() => ScreenView.Describe().Contains("[g22_4]"), 3000);
        Assert.Equal(eGameScene.DUNGEON, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        Assert.Equal(LanvoTra.DUNGEON_TYPE.DT_PRIVATE, DungeonManager.Instance.GetCurDungeonType());
        // Two enemy troops on the dungeon's field, the two the auto battle had to beat.
        Assert.Equal(2, DungeonManager.Instance.GetDefaultDungeon().GetDunTeam(DungeonTeamType.TEAM_ENEMY).GetListDunTroopObject().Count);

        // Silver is read before the choice, so the difference below is the fixed return alone.
        long silver = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_silver);
        Click("g22_4_1_2_0_2_SelectBtn");
        RunUntil(() => DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect);
        Dungeon dungeon = DungeonManager.Instance.GetDefaultDungeon();
        // Five return slots are sent for one choice; a second choice would raise this count.
        Assert.Equal(5, dungeon.DunReturnCount);
        Assert.Equal(me.Aid, dungeon.GetDunReturnInfo(0).AID);
        // Slot 0 is the drop item (2001); the fixed return is 500 silver and item 2002.
        Assert.Equal((long)LanvoTra.NikeShopItemType.ITEM, (long)dungeon.GetDunReturnInfo(0).type);
        Assert.Equal(500, CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_silver) - silver);
        Assert.Equal(new long[] { 2001, 2002 }, me.Objects((long)NationVar.ITEM_AID).Values.Select(item => item[(long)ItemEnum.ItemComponent_TID]).OrderBy(tid => tid).ToArray());

        // A second choice is refused: no slot is sent again.
        Click("g22_4_1_2_0_2_SelectBtn");
        // With the refusal, the condition never holds, so all 40 frames run before the count is
        // checked again.
        RunUntil(() => dungeon.DunReturnCount > 5, 40);
        Assert.Equal(5, dungeon.DunReturnCount);

        Click("g22_4_3_1_ExitBtn");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
        Assert.Equal(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        // A second dungeon: another entry of the day.
        Assert.True(m_server.Game.ClearPrivateDungeon(m_server.Game.Online(me.Aid), 1701, 50000));
        Assert.Equal(1L, me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT]);
    }

    [Fact]
    public void PrivateDungeonRankPageCountsDownToTheNextDaysReset()
    {
        LogIn(Character("Me"));
        ToPrivateDungeons();
        Click("g22_1_2_1_0_1_RankTab");
        // The label shows the time left as hh:mm:ss; the wait ends as soon as the first such text
        // is drawn.
        RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(ScreenView.Describe(), @"g22_1_2_1_2_1_2_1_1_Label: \d\d:\d\d:\d\d"), 100);

        Assert.Matches(@"g22_1_2_1_2_1_2_1_1_Label: \d\d:\d\d:\d\d", ScreenView.Describe());
        // The global var 12207 converts to tomorrow's midnight, the point the countdown runs to.
        Assert.Equal(DateTime.Today.AddDays(1), CSUtils.GetConvertedDateTimeFromLong(GlobalInfo.Instance.GetVarValue(12207)));
    }

    [Fact]
    public void GuildButtonEntersTheGuildAreaWithItsMembersAndBuildingsAndItsExitLeaves()
    {
        Account me = Character("Master");
        Account member = Character("Member");
        // Both characters share guild 77; duty 1 is set for the logging-in character only.
        me.GuildId = member.GuildId = 77;
        me.GuildName = "Lions";
        me.GuildDuty = 1;
        LogIn(me);
        // The guild's name reaches the client after login; clicking earlier could enter before the
        // guild is known.
        RunUntil(() => GuildManager.Instance.GetGuildName(77) == "Lions");

        Click("g2_3_3_5_GuildBtn");
        // The scene change alone is not enough: the wait also needs the dungeon bar g1_12, whose
        // exit button is clicked later.
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDAREA && ScreenView.Describe().Contains("[g1_12]"));
        Assert.Equal(eGameScene.GUILDAREA, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        Assert.Equal(LanvoTra.DUNGEON_TYPE.Guild_Agit, DungeonManager.Instance.GetCurDungeonType());
        // The guild area's player team holds two troops.
        Assert.Equal(2, DungeonManager.Instance.GetDefaultDungeon().GetDunTeam(DungeonTeamType.TEAM_PLAYER).GetListDunTroopObject().Count);

        Guild guild = GuildManager.Instance.Find_Guild(77);
        Assert.Equal(77, CSPlayer.Instance.Get_GuildID_Me());
        Assert.Equal("Lions", guild.Name);
        Assert.True(GuildManager.Instance.IsGuildJoin(77, member.Aid));
        Assert.True(GuildManager.Instance.IsUsableGuildSkills());
        // The guild as the client stores it lists four buildings.
        Assert.Equal(4, guild.GetBuildingList().Count);

        Click("g1_12_1_2_Exit");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
        Assert.Equal(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
    }

    [Fact]
    public void GuildWarApplyCancelAndTheMastersRoleChange()
    {
        Account me = Character("Master");
        Account member = Character("Member");
        me.GuildId = member.GuildId = 77;
        me.GuildDuty = 1;
        LogIn(me);
        RunUntil(() => GuildManager.Instance.IsGuildJoin(77, member.Aid));
        GuildMember mine = GuildManager.Instance.Find_GuildMember(77, me.Aid);
        GuildMember theirs = GuildManager.Instance.Find_GuildMember(77, member.Aid);

        // A first argument of 0 applies for the given member; the client's own member record then
        // shows the applied state.
        TSingleton<CSGamePacket>.Instance.RequestGWarApply(0, me.Aid, 0);
        RunUntil(() => mine.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.GWAR_STATE_APPLY);
        Assert.Equal(LanvoTra.GWAR_APPLY_STATE.GWAR_STATE_APPLY, mine.GetGWarState());
        // Applying for another member is refused: only the member applies.
        TSingleton<CSGamePacket>.Instance.RequestGWarApply(0, member.Aid, 0);
        // A first argument of 1 cancels the own application, taking mine back to NOAPPLY.
        TSingleton<CSGamePacket>.Instance.RequestGWarApply(1, me.Aid, 0);
        RunUntil(() => mine.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.GWAR_STATE_NOAPPLY);
        // The role change is sent by the duty-1 character for the other member and shows in that
        // member's record.
        TSingleton<CSGamePacket>.Instance.RequestChangedRole(member.Aid, (int)LanvoTra.GWAR_ROLE.GWAR_ROLE_DEFENCE);
        RunUntil(() => theirs.GetGuildMemberRole() == LanvoTra.GWAR_ROLE.GWAR_ROLE_DEFENCE);

        Assert.Equal(LanvoTra.GWAR_APPLY_STATE.GWAR_STATE_NOAPPLY, mine.GetGWarState());
        Assert.Equal(LanvoTra.GWAR_APPLY_STATE.GWAR_STATE_NOAPPLY, theirs.GetGWarState());
        Assert.Equal(LanvoTra.GWAR_ROLE.GWAR_ROLE_DEFENCE, theirs.GetGuildMemberRole());
    }

    [Fact]
    public void WorldButtonShowsTheCastlesAndTheCastleButtonAsksForItsBattle()
    {
        Account me = Character("Master");
        me.GuildId = 77;
        LogIn(me);
        // Castle 103 being known means the castle list has arrived after login, before the world
        // button is used.
        RunUntil(() => TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(103) != null);

        Click("g2_3_3_11_WorldBtn");
        RunUntil(() => ScreenView.Describe().Contains("[g38_1]"));
        Assert.Equal(eGameScene.GUILDWORLD, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        // The silver castle counts as available to this character and the iron one does not.
        Assert.True(TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(me.Aid, LanvoTra.CSEnum.Castle.RESOURCE.SILVER));
        Assert.False(TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(me.Aid, LanvoTra.CSEnum.Castle.RESOURCE.IRON));

        // The castle is selected and its window opened directly, as the castle button would,
        // before its battle button is pressed.
        TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID = 102;
        TSingleton<UIPrefabManager>.Instance.UIOpen("g38_6");
        Click("g38_6_2_4_Btn");
        RunUntil(() => TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(102, me.Aid) != null);
        // The battle member record for castle 102 carries the character's guild id, 77.
        Assert.Equal(77, TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(102, me.Aid).GetVarValue((long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID));
    }
    #region Private dungeons and the jewel nation
    [Fact]
    public void PrivateDungeonWithNoEntryLeftTodayShowsTheMessageAndStartsNoBattle()
    {
        Account me = Character("Me");
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 0;
        // The entries day is today, so the zero count is kept at load and no entry is left.
        me.PDunEntriesDay = DateTime.Today.Ticks;
        LogIn(me);

        ToPrivateDungeons();
        Click("g22_1_2_2_1_EnterBtn");
        // SYS_DUNGEON_COUNT_OVER's text (String 12030).
        RunUntil(() => ScreenView.Describe().Contains("오늘 입장 횟수를 모두 썼습니다."), 200);

        Assert.Contains("오늘 입장 횟수를 모두 썼습니다.", ScreenView.Describe());
        // The refusal comes before any battle is made, and the client stays in the lobby.
        Assert.Null(me.Battle);
        Assert.Equal(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
    }

    [Fact]
    public void PrivateDungeonEntriesUsedUpYesterdayAreGivenAgainOnTodaysLoad()
    {
        Account me = Character("Me");
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 0;
        // The entries day is yesterday, so the load gives the day's entries again, shown as 3/3 on
        // the battle window.
        me.PDunEntriesDay = DateTime.Today.AddDays(-1).Ticks;
        LogIn(me);

        Click("g2_3_3_1_BattleBtn");
        // Up to 300 frames for the battle window to open and its entry label to fill.
        RunUntil(() => ScreenView.Describe().Contains("g24_1_2_1_2_9_1_Label: 3/3"), 300);
        Assert.Contains("g24_1_2_1_2_9_1_Label: 3/3", ScreenView.Describe());
    }

    [Fact]
    public void PrivateDungeonRewardIsTakenForThePlayerWhenTheChoiceTimeRunsOut()
    {
        Account me = Character("Me");
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 1;
        LogIn(me);
        // The clear succeeds with the one entry left and sends the client to the dungeon's reward
        // screen without a lobby click.
        Assert.True(m_server.Game.ClearPrivateDungeon(m_server.Game.Online(me.Aid), 1701, 40000));
        RunUntil(() => ScreenView.Describe().Contains("[g22_4]"));
        // Nothing is chosen yet when the reward window opens.
        Assert.False(DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect);

        // No click: g22_4's countdown ends and the first slot (1701's drop item 2002) is the player's.
        RunUntil(() => DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect, 3000);
        Dungeon dungeon = DungeonManager.Instance.GetDefaultDungeon();
        // The slot taken on timeout is assigned to this player.
        Assert.Equal(me.Aid, dungeon.GetDunReturnInfo(0).AID);
        Assert.Equal(2002, dungeon.GetDunReturnInfo(0).Par1);
        // The chosen slot's item name is drawn in the reward window.
        Assert.Contains("g22_4_2_3_1_3_Name: 철검", ScreenView.Describe());
        // Out of the dungeon (DungeonManager keeps its dungeons until the lobby).
        Click("g22_4_3_1_ExitBtn");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
    }

    [Fact]
    public void PrivateDungeonEnemyTroopTappedOnTheFieldOpensItsInfo()
    {
        Account me = Character("Me");
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 1;
        LogIn(me);
        Assert.True(m_server.Game.ClearPrivateDungeon(m_server.Game.Online(me.Aid), 1701, 40000));
        RunUntil(() => ScreenView.Describe().Contains("[g22_4]"));

        // A finger lifted where the dungeon's camera sees the troop: CSInputCamera's ray hits its collider.
        DunTroopsObject enemy = DungeonManager.Instance.GetDefaultDungeon().GetDunTeam(DungeonTeamType.TEAM_ENEMY).GetListDunTroopObject()[0];
        // The troop's sprite is found by its key name and its world position projected to the
        // screen point the tap lands on.
        Input.Tap(Camera.main.WorldToScreenPoint(GameObject.Find(enemy.SpriteKeyName).transform.position));
        RunUntil(() => ScreenView.Describe().Contains("[g31_2]"), 100);
        Assert.Contains("[g31_2]", ScreenView.Describe());
        // The selected object id resolves to a troop of the enemy team, the one just tapped.
        Assert.Equal(DungeonTeamType.TEAM_ENEMY, DungeonManager.Instance.GetDunTroopsObject(CSCharacterObjectInfoManager.Instance.SelectObectID).GetMyTeamType());
        // Its reward button lists the troop's rewards (RaidRandomReward by its formation and level).
        Click("g31_2_2_7_RewardBtn");
        RunUntil(() => ScreenView.Describe().Contains("g46_10_1_1_0_Label: 레이드 보상"), 100);
        // The reward list shows an icon for item 2002 among the troop's rewards.
        Assert.Contains("g46_10_1_2_0_1_0_0_3_0_2_Icon: Item_2002", ScreenView.Describe());
        Click("g22_4_3_1_ExitBtn");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
    }

    /// <summary>A character with a dungeon entry left today and two level-10 commanders.</summary>
    private Account SquadCharacter()
    {
        Account me = Character("Me");
        // One entry left, as the direct clear in EnemyTroopInfo needs.
        me.PlayerVars[(long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT] = 1;
        foreach (long tid in new long[] { 1, 2 })
        {
            var vars = new System.Collections.Generic.SortedDictionary<long, long> { { 175, tid }, { 105, 10 } };
            vars[177] = me.AddObject((long)NationVar.COMMANDER_AID, vars);
        }
        return me;
    }

    /// <summary>Logs in, enters the private dungeon and taps its second enemy troop: its info [g31_2].</summary>
    private DunTroopsObject EnemyTroopInfo(Account me)
    {
        LogIn(me);
        Assert.True(m_server.Game.ClearPrivateDungeon(m_server.Game.Online(me.Aid), 1701, 40000));
        RunUntil(() => ScreenView.Describe().Contains("[g22_4]"));

        // Index 1 is the second enemy troop; the returned object lets callers compare its
        // formation id with the battle that follows.
        DunTroopsObject enemy = DungeonManager.Instance.GetDefaultDungeon().GetDunTeam(DungeonTeamType.TEAM_ENEMY).GetListDunTroopObject()[1];
        Input.Tap(Camera.main.WorldToScreenPoint(GameObject.Find(enemy.SpriteKeyName).transform.position));
        RunUntil(() => ScreenView.Describe().Contains("[g31_2]"), 100);
        // Whether g31_2 opened is not asserted here; a caller's next click fails if it did not.
        return enemy;
    }

    [Fact]
    public void PrivateDungeonEnemyTroopAttackedOnTheFieldFightsItsFormation()
    {
        Account me = SquadCharacter();
        DunTroopsObject enemy = EnemyTroopInfo(me);
        Click("g31_2_2_4_AttackBtn");
        RunUntil(() => me.Battle != null, 200);
        // The battle of the touched troop's formation (CO_TPOS_ID), then its result.
        Assert.Equal(enemy.GetVarValue((long)TROOPOBJECT_KEY.CO_TPOS_ID), me.Battle.TroopsTID);
        RunUntil(() => ScreenView.Describe().Contains("[g6_2]"), 3000);
        // The result window is shown while the scene is still the battle.
        Assert.Equal(eGameScene.BATTLE, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        Assert.Contains("[g6_2]", ScreenView.Describe());
        // The result's way out is the lobby's, where the dungeon is dropped.
        Click("g6_2_4_1_WorldMap");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
        // Back in the lobby the dungeon manager holds no default dungeon.
        Assert.Null(DungeonManager.Instance.GetDefaultDungeon());
    }

    [Fact]
    public void PrivateDungeonRepeatLeavesTheResultFourSecondsAfterItsAnimations()
    {
        Account me = SquadCharacter();
        // Three entry items (71025): RaidSummon asks one a fight, so the repeat button repeats.
        me.AddObject((long)NationVar.ITEM_AID, new System.Collections.Generic.SortedDictionary<long, long> { { (long)ItemEnum.ItemComponent_TID, 71025 }, { 11, 3 } });
        EnemyTroopInfo(me);
        // The repeat button starts the fight with the entry items added above.
        Click("g31_2_2_6_RepeatBtn");
        RunUntil(() => ScreenView.Describe().Contains("[g6_2]"), 3000);
        Assert.True(CSBattleObjectMgr.Instance.IsRepeat);
        // Time.time is taken when the result window is first described, so the span measured below
        // starts there.
        float shown = Time.time;
        // The stars, then the centre and bottom panels (0.3 s each), then the 4 s wait.
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene != eGameScene.BATTLE, 400);
        // A repeat leaves the result for the TEMP scene, not the lobby.
        Assert.Equal(eGameScene.TEMP, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        // The two panels take 0.3 s each and the wait 4 s, 4.6 s in all, so the span must exceed
        // 4.6 s once the stars are added.
        Assert.True(Time.time - shown > 4.6f, "left the result after " + (Time.time - shown) + " s");
    }

    [Fact]
    public void JewelNationButtonEntersItsSceneAndTheDungeonBarsExitComesBackToTheLobby()
    {
        LogIn(Character("Me"));

        // The jewel nation scene also shows the dungeon bar g1_12; the wait needs both.
        Click("g2_3_3_15_JewelNationBtn");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.JEWELNATION && ScreenView.Describe().Contains("[g1_12]"));
        Assert.Equal(eGameScene.JEWELNATION, TSingleton<CSSceneManager>.Instance.eCurrentScene);

        // This scene's exit is g1_12_1_1_Exit, unlike the guild area's g1_12_1_2_Exit.
        Click("g1_12_1_1_Exit");
        RunUntil(() => TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY);
        Assert.Equal(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        // Back in the lobby the dungeon bar is no longer described.
        Assert.DoesNotContain("[g1_12]", ScreenView.Describe());
    }
    #endregion
}
