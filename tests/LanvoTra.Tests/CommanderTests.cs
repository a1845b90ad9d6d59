using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using LanvoTra;

/// <summary>
/// Commanders and inventory (issue 15): a new user's starting commanders and items, the commander
/// list g3_1 and what it opens, against the game server stand-in.
/// </summary>
[Collection("engine")]
public class CommanderTests : IDisposable
{
    private readonly LocalServer m_server;
    private readonly AccountStore m_accounts = new AccountStore();
    private readonly string m_settings = Path.GetTempFileName();
    private readonly string m_prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs.xml");

    public CommanderTests()
    {
        EngineLoop.Reset();
        // A new process's player: the tests before this one logged in within this process.
        CSPlayer.Instance.Init();
        GameTables.Load();
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt");
        m_server = new LocalServer(ServerSettings.Parse(File.ReadAllLines(shipped).Select(line =>
            line.StartsWith("LoginServerPort=") ? "LoginServerPort=0" : line.StartsWith("GameServerPort=") ? "GameServerPort=0" : line)), m_accounts);
        m_server.Start(0, 0);
        File.WriteAllLines(m_settings, File.ReadAllLines(shipped)
            .Select(line => line.StartsWith("LoginServerPort=") ? "LoginServerPort=" + m_server.LoginPort : line));
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", m_settings);
        PlayerPrefs.FilePath = m_prefs;
    }

    public void Dispose()
    {
        CSLoginConnector.Instance.Disconnect();
        CSGameConnector.Instance.Disconnect();
        EngineLoop.Reset();
        m_server.Dispose();
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", null);
        File.Delete(m_settings);
    }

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

    private static string ToLobby()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        return Play(screen => screen.Contains("[g2_1]"));
    }

    // As g49_1's squad button opens it: NONE, the squad group and its chosen squad, then SQUAD.
    private static CSG3_1 OpenCommanderList(long squadGID = 10)
    {
        CSG3_1 g3_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false) as CSG3_1;
        g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
        g3_1.OnUpdateUI(squadGID, CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(squadGID));
        g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
        return g3_1;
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
        Assert.Equal(nation.GetCommanderIDList()[0], CSPlayer.Instance.GetLeaderCommander());
    }
}
