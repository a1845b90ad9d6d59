using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's buttons, clicked as NGUI sends OnClick, in the program started as Unity starts it
/// against the game server stand-in.
/// </summary>
[Collection("engine")]
public class LobbyNavigationTests : IDisposable
{
    private readonly LocalServer m_server;
    private readonly string m_settings = Path.GetTempFileName();

    public LobbyNavigationTests()
    {
        EngineLoop.Reset();
        GameTables.Load();
        m_server = new LocalServer(ServerSettings.Parse(new[] { "LoginServerPort=0", "GameServerIP=127.0.0.1", "GameServerPort=0" }), new AccountStore());
        m_server.Start(0, 0);
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt");
        File.WriteAllLines(m_settings, File.ReadAllLines(shipped)
            .Select(line => line.StartsWith("LoginServerPort=") ? "LoginServerPort=" + m_server.LoginPort : line));
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", m_settings);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs.xml");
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

    private static bool Run(Func<bool> until)
    {
        for (int frame = 0; frame < 1500; frame++)
        {
            if (until()) return true;
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
        }
        return until();
    }

    [Fact]
    public void TheLobbysBattleButtonOpensTheArena()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.True(Run(() => TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_3")));

        GameObject.Find("g2_3_3_1_BattleBtn").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        EngineLoop.Step(0.05f);

        Assert.True(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g24_1"));
        Assert.IsType<CSG24_1>(GameObject.Find("g24_1").GetComponent<UIManager2>());
        Assert.Contains("[g24_1]", ScreenView.Describe());
    }
}
