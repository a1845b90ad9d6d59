using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Mail through the client's own windows (g2_7 mailbox, g2_9 one mail, g2_8 writing) against the
/// game server stand-in: the welcome mail's gold taken, a mail written to another character.
/// </summary>
[Collection("engine")]
public class MailTests : ClientAgainstServer
{
    public MailTests()
        : base(Settings("WelcomeMailText=Welcome", "WelcomeMailGold=1000"))
    {
    }

    public override void Dispose()
    {
        base.Dispose();
        // The player's data lives in singletons: the next test logs in afresh.
        CSPlayer.Instance.Init();
        CSUsersInfo.Instance.Init();
        CSMailManager.Instance.ResetMailBasicInfo();
    }

    private static void Type(string name, string text) { GameObject.Find(name).GetComponent<UIInput>().value = text; }

    /// <summary>The message whose popup is open (known by its number), the popup then closed.</summary>
    private static string ShownMessage()
    {
        UIManager2 popup = Enumerable.Range(1, 4).Select(i => TSingleton<UIPrefabManager>.Instance.GetUIManager("Internal/UI/2D/9999_" + i + "_popup")).FirstOrDefault(w => w != null);
        Assert.NotNull(popup);
        long number = popup.GetComponent<UIContents>().GetKeyname();
        TSingleton<UIPrefabManager>.Instance.UIDelete(popup.name);
        return new[] { "SYS_MAIL_WARN_RECEIVE_USER", "SYS_MAIL_WARN_NO_SELFMAIL" }
            .FirstOrDefault(id => CSVDataParser.Instance.GetCSVIntData("MessageSystem", "MESGS_NUMBER", id) == number);
    }

    [Fact]
    public void WelcomeMailGoldIsTakenAndAMailReachesAnotherCharacter()
    {
        Account other = m_accounts.Register("other");
        m_accounts.MakeCharacter(other, "Bob", false);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));

        // The lobby's mail button: the welcome mail is listed from the system.
        Click("g2_1_1_5_MessageBtn");
        string screen = RunUntil(s => s.Contains("label g2_7_1_0_1_Text: Welcome"));
        Assert.Contains("label g2_7_1_0_0_Sender: 시스템", screen);
        Assert.Contains("label g2_7_1_0_3_Attached: 첨부", screen);

        // Read it, take its gold: the mail is deleted after the move.
        Click("g2_7_1_0_Mail");
        // g2_9 opens at once; its labels fill at the end of the frame.
        screen = RunUntil(s => s.Contains("label g2_9_1_4_0_Label: 받기"));
        Assert.Contains("label g2_9_1_4_0_Label: 받기", screen);
        Click("g2_9_1_4_DeleteBtn");
        screen = RunUntil(s => s.Contains("골드 1000") && !s.Contains("[g2_9]"));
        Assert.Contains("label g2_1_1_2_Gold: 골드 1000", screen);
        Assert.DoesNotContain("g2_7_1_0_1_Text: Welcome", screen);
        Account me = m_accounts.Characters().First(a => a != other);
        Assert.Empty(me.Mails);

        // Writing: an empty receiver is warned of, then a mail to Bob is stored for him, filtered.
        Click("g2_7_2_WriteBtn");
        RunUntil(s => s.Contains("[g2_8]"));
        Click("g2_8_1_4_SendMailBtn");
        Assert.Equal("SYS_MAIL_WARN_RECEIVE_USER", ShownMessage());
        // Oneself (known from the own user info sent at load) is warned of too.
        Type("g2_8_1_2_Receiver", me.CharacterName.ToUpper());
        Click("g2_8_1_4_SendMailBtn");
        Assert.Equal("SYS_MAIL_WARN_NO_SELFMAIL", ShownMessage());
        Type("g2_8_1_2_Receiver", "Bob");
        Type("g2_8_1_1_Input", "hello you darn fool");
        Click("g2_8_1_4_SendMailBtn");
        RunUntil(s => other.Mails.Count > 0);
        Assert.Equal("hello you ??? fool", Assert.Single(other.Mails).Text.TrimEnd());
    }
}
