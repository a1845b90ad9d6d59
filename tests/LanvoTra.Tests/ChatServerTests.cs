using System;
using System.IO;
using System.Linq;
using System.Threading;
using DralaTec;
using GameServer;
using UnityEngine;
using Xunit;
using LanvoTra;

/// <summary>
/// Chat through the client's own windows (s1_7 bubble, s1_1 chat) against the game server
/// stand-in: the welcome line opens the bubble, a typed line comes back filtered, a name opens s1_3.
/// </summary>
[Collection("engine")]
public class ChatServerTests : ClientAgainstServer
{
    public ChatServerTests()
        : base(Settings("ChatWelcome=Hello there"))
    {
    }

    public override void Dispose()
    {
        base.Dispose();
        CSPlayer.Instance.Init();
        CSUsersInfo.Instance.Init();
        CSChatManager.Instance.Release();
    }

    [Fact]
    public void TypedLineIsEchoedFilteredAndItsNameOpensThePlayerCard()
    {
        using RawPlayer bob = new RawPlayer(m_accounts, m_server, "Bob");
        long bobsCommander = m_accounts.Read(() => bob.Account.Objects(22004).Keys.First());
        m_accounts.Update(() => bob.Account.PlayerVars[VAR_NAME.VARNAME_curLeaderCmdUID] = bobsCommander);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        string screen = RunUntil(s => s.Contains("Hello there"));
        Assert.Contains("label s1_7_0_1_0_Label:", screen);

        Click("s1_7_0_Center");
        RunUntil(s => s.Contains("[s1_1]"));
        // An empty line is not sent; a line with a banned word comes back with it replaced.
        Click("s1_1_2_4_SendBtn");
        GameObject.Find("s1_1_2_2_Group").GetComponent<UIInput>().value = "you darn fool";
        Click("s1_1_2_4_SendBtn");
        screen = RunUntil(s => s.Contains("???"));
        string chat = screen.Substring(screen.IndexOf("label s1_1_1_1_0_0_Label"));
        Assert.Contains("you ??? fool", chat);
        Assert.DoesNotContain("darn", chat);
        // The welcome line and this one: the empty one never came back.
        Assert.Equal(2, CSChatManager.Instance.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.ALL).Split('\n').Length);
        // A line of more words than the filter has slots for is filtered to its last word.
        Say("a b c d e f g h i j k l m n o p q darn");
        Assert.Contains("o p q ???", RunUntil(s => s.Contains("q ???")));

        // A player who has set no war commander has a card too.
        using RawPlayer ann = new RawPlayer(m_accounts, m_server, "Ann");
        ann.Send(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, o => { o.WriteVariant64(1); o.WriteUnicodeString("hello"); });
        RunUntil(s => s.Contains("hello"));
        Assert.True(UICamera.Tap(GameObject.Find("s1_1_1_1_0_0_Label").GetComponent<UILabel>(), "Ann"));
        Assert.Contains("label s1_3_1_6_UserName: Ann", RunUntil(s => s.Contains("label s1_3_1_6_UserName: Ann")));
        Click("s1_3_5_ExitBtn");

        // Another player's line shows; its name is a link to that player's card.
        bob.Send(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, o => { o.WriteVariant64(1); o.WriteUnicodeString("hi all"); });
        RunUntil(s => s.Contains("hi all"));
        Assert.True(UICamera.Tap(GameObject.Find("s1_1_1_1_0_0_Label").GetComponent<UILabel>(), "Bob"));
        screen = RunUntil(s => s.Contains("label s1_3_1_6_UserName: Bob"));
        Assert.Contains("label s1_3_1_6_UserName: Bob", screen);

        // Its info button shows that player's commanders.
        Click("s1_3_2_InfoBtn");
        screen = RunUntil(s => s.Contains("g25_1_1_0_0_Name: " + CSCMDBasicInfo.Instance.GetCMDName(bobsCommander)));
        Assert.Contains("label g25_1_0_1_Name: Bob", screen);
        Assert.Contains("g25_1_1_0_0_Name: " + CSCMDBasicInfo.Instance.GetCMDName(bobsCommander), screen);
    }

    /// <summary>A GM's character with a commander, whose login the client's prefs hold.</summary>
    private Account Gm()
    {
        Account gm = m_accounts.Register("gm");
        m_accounts.MakeCharacter(gm, "Boss", false);
        m_accounts.Update(() => gm.Gm = true);
        new GameService(m_accounts, LocalServer.SERVER_ID).GiveCommander(gm, 1001);
        PlayerPrefsInfo.Instance.SetGuestId(gm.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(gm.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
        return gm;
    }

    private static void Say(string line)
    {
        GameObject.Find("s1_1_2_2_Group").GetComponent<UIInput>().value = line;
        Click("s1_1_2_4_SendBtn");
    }

    [Fact]
    public void GmChatBanStopsThatCharactersLinesUntilLifted()
    {
        Account gm = Gm();
        using RawPlayer lord = new RawPlayer(m_accounts, m_server, "Lord2");
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("Hello there"));
        Click("s1_7_0_Center");
        RunUntil(s => s.Contains("[s1_1]"));

        Say("/banchat Lord2");
        RunUntil(s => s.Contains("Lord2: chat banned"));
        lord.Send(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, o => { o.WriteVariant64(1); o.WriteUnicodeString("muted line"); });
        // A non-GM's GM request is refused.
        lord.Send(PacketCommandID.PCCOMMAND_CG_REQ_GM_USER_ACTION_BIN_VAR2, o => { o.WriteUnicodeString("Boss"); o.WriteVariant64(PB.GMActionType.BanChat); });
        lord.Send(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_USER_PAR1, lord.Account.Aid);
        lord.WaitFor(PacketCommandID.PCCOMMAND_GC_CHATLINK_INFO_USER_VAR1);
        Assert.False(gm.PlayerVars.ContainsKey(PlayerDataControlRevision.BANCHAT));

        Say("/unbanchat Lord2");
        RunUntil(s => s.Contains("Lord2: chat allowed"));
        lord.Send(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, o => { o.WriteVariant64(1); o.WriteUnicodeString("heard line"); });
        string chat = RunUntil(s => s.Contains("heard line"));
        Assert.Contains("heard line", chat);
        Assert.DoesNotContain("muted line", chat);
    }

    [Fact]
    public void ChatKeepsItsLinesThroughABattleAndItsBubbleOpensItAgain()
    {
        Account gm = Gm();
        using RawPlayer rival = new RawPlayer(m_accounts, m_server, "Lord2");
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("Hello there"));

        // A duel, ended lost by the GM menu; the lose stamp's confirm leaves for the lobby.
        rival.Send(PacketCommandID.REQ_GUILD_MAIL_ACCEPT, gm.Aid);
        rival.WaitFor(PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 0);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 1);
        RunUntil(s => gm.Battle != null && gm.Battle.Running, 800);
        GUI.Press("OnOff");
        RunUntil(s => GUI.DrawnButtons.Any(b => b.Key == "Lose"), 10);
        GUI.Press("Lose");
        RunUntil(s => s.Contains("[g1_14]"), 3000);
        Click("g1_14_4_1_Confirm");
        RunUntil(s => s.Contains("[g2_3]") && !s.Contains("[g1_14]"), 800);

        // In the lobby a new line shows the bubble, which opens the chat with the line from before.
        rival.Send(PacketCommandID.PCCOMMAND_CG_CHANNELWHISPER_BIN_VAR0, o => { o.WriteVariant64(1); o.WriteUnicodeString("after the battle"); });
        RunUntil(s => s.Contains("label s1_7_0_1_0_Label:") && s.Contains("after the battle"));
        Click("s1_7_0_Center");
        string screen = RunUntil(s => s.Contains("[s1_1]"));
        string chat = screen.Substring(screen.IndexOf("label s1_1_1_1_0_0_Label"));
        Assert.Contains("Hello there", chat);
        Assert.Contains("after the battle", chat);
    }

    [Fact]
    public void GmMenusWinEndsTheBattleWonWhileBothSidesStand()
    {
        Account gm = Gm();
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        using RawPlayer rival = new RawPlayer(m_accounts, m_server, "Lord2");

        // The rival accepts the GM's duel; both battles run at the stand-in's turn pace.
        rival.Send(PacketCommandID.REQ_GUILD_MAIL_ACCEPT, gm.Aid);
        rival.WaitFor(PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 0);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 1);
        GameService.Battle battle = null;
        RunUntil(s => (battle = gm.Battle) != null && battle.Running, 800);
        GUI.Press("OnOff");
        RunUntil(s => GUI.DrawnButtons.Any(b => b.Key == "Win"), 10);
        GUI.Press("Win");
        RunUntil(s => s.Contains("[g6_1]"), 3000);

        Assert.Equal(1, (long)CSBattleObjectMgr.Instance.m_battleResultInfo.winType);
        Assert.True(battle.Alive(true).Any() && battle.Alive(false).Any());
        CInputBuffer result = rival.WaitFor(PacketCommandID.PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2);
        result.ReadVarint64();
        result.ReadVarint64();
        Assert.Equal(0, result.ReadVarint64());
    }
}
