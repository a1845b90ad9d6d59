/*
 * Each test starts from a reset engine loop and freshly loaded tables. Dispose sets the game speed
 * back to 1 and resets again, because the GM test changes a global speed that would otherwise leak
 * into other tests in the engine collection. The assertions read ScreenView.Describe, whose text
 * lists windows in brackets and controls as a kind, a name and their text.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>The window framework and the engine stand-in as the jobs' code uses them: a window's
/// first refresh after its opener's data, its controls' keys, and the GM menu drawn by OnGUI.</summary>
[Collection("engine")]
public class WindowFrameworkTests : IDisposable
{
    private static UIPrefabManager UI => TSingleton<UIPrefabManager>.Instance;

    public WindowFrameworkTests()
    {
        EngineLoop.Reset();
        GameTables.Load();
    }

    public void Dispose()
    {
        TSingleton<CSUtilManager>.Instance.SetGameSpeed(1f);
        EngineLoop.Reset();
    }

    [Fact]
    public void QuestRewardDialogOpensWithTheRewardItIsHandedAfterOpening()
    {
        // The reward is stored under key 1, and the last argument of the queued message points the
        // dialog at that key. Processing the queue and then one step lets the dialog refresh with
        // the reward.
        var rewards = new QuestDialogManager.RewardListInfo();
        rewards.SetTitleInfo(RewardGetRoot.QUEST, 0);
        rewards.AddRewardInfo(1, new RewardInfo { m_type = (long)RewardType.MONEY, m_ID = (long)MoneyType.GOLD, m_amount = 300 });
        QuestDialogManager dialogs = TSingleton<QuestDialogManager>.Instance;
        dialogs.AddRewardListInfo(rewards, 1);
        // As the reward packet does (CSPlayer_Packet, GC_RESULT_RETRIEVE_COLLECT).
        dialogs.EnqueMsg(QuestDialogManager.Const_RewardWindow_MSGID, 0, 0, 0, 1);
        dialogs.CheckQuestDialogSystemQueue();
        EngineLoop.Step(0.1f);

        string screen = ScreenView.Describe();
        Assert.Contains("[g14_2]", screen);
        Assert.Contains("label g14_2_1_1_3_Title: 임무 보상", screen);
        Assert.Contains("label g14_2_1_2_1_1_1_2_Name: 골드 300", screen);
    }

    [Fact]
    public void UserCardsButtonsActForTheUserTheCardWasOpenedWith()
    {
        // 4321 is the user the card acts for; whispering passes that id to the chat manager and
        // closes the card.
        UIManager2 card = UI.UIValOpen("s1_3", 0, 4321, false);
        card.GetUIGameObject("s1_3_3_WhisperBtn").gameObject.SendMessage("OnClick");

        Assert.Equal(4321, CSChatManager.Instance.WhisperUserAID);
        Assert.False(UI.IsUIManger("s1_3"));
    }

    [Fact]
    public void GmAccountsLobbyDrawsTheGmMenuWhoseButtonRaisesTheGameSpeed()
    {
        // A GM guest account is registered and a local server starts on free ports. The client
        // then gets a copy of its settings file through LANVOTRA_SETTINGS, with LoginServerPort
        // rewritten to the server's actual port.
        var accounts = new AccountStore();
        Account account = accounts.Register("device");
        account.Gm = true;
        string settings = Path.GetTempFileName();
        using var server = new LocalServer(ServerSettings.Parse(new[] { "LoginServerPort=0", "GameServerIP=127.0.0.1", "GameServerPort=0" }), accounts);
        server.Start(0, 0);
        File.WriteAllLines(settings, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt"))
            .Select(line => line.StartsWith("LoginServerPort=") ? "LoginServerPort=" + server.LoginPort : line));
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", settings);
        // Prefs go to a random temp folder, so the stored guest login never meets prefs left by
        // other runs.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs.xml");
        PlayerPrefsInfo.Instance.SetGuestId(account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(account.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
        try
        {
            new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
            // The loop runs up to 1500 steps of 0.05 s, sleeping 2 ms each time so server replies
            // can arrive, until the expected lobby text appears. One more step then draws the GM
            // menu.
            for (int frame = 0; frame < 1500 && !ScreenView.Describe().Contains("레벨 1"); frame++)
            {
                EngineLoop.Step(0.05f);
                Thread.Sleep(2);
            }
            EngineLoop.Step(0.05f);
            Assert.Contains("button OnOff", ScreenView.Describe());
            // The menu shows from the start (CSSceneManager.isShowSystemMenuForDebug); OnOff toggles it.
            Assert.True(GUI.Press("OnOff"));
            EngineLoop.Step(0.05f);
            Assert.DoesNotContain("button >>", ScreenView.Describe());
            Assert.True(GUI.Press("OnOff"));
            EngineLoop.Step(0.05f);
            Assert.Contains("button >>", ScreenView.Describe());

            float speed = TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed();
            // Pressing >> adds 0.1 to the current speed, which is compared to three decimal
            // places.
            Assert.True(GUI.Press(">>"));
            EngineLoop.Step(0.05f);
            Assert.Equal(speed + 0.1f, TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed(), 3);
        }
        finally
        {
            // Both connectors are disconnected and the settings override is removed here; Dispose
            // restores the speed afterwards.
            CSLoginConnector.Instance.Disconnect();
            CSGameConnector.Instance.Disconnect();
            Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", null);
            File.Delete(settings);
        }
    }
}
