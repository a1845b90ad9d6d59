using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;

/// <summary>
/// The program started as Unity starts it, on the engine stand-in, against the game server
/// stand-in on free loopback ports: the client's settings point at it, its prefs are new, and the
/// player's singletons (which outlive an engine reset) start afresh.
/// </summary>
public abstract class ClientAgainstServer : IDisposable
{
    protected static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt");

    protected readonly AccountStore m_accounts = new AccountStore();
    protected readonly LocalServer m_server;
    private readonly string m_settings = Path.GetTempFileName();

    /// <summary>The server's own settings: ports and the given keys only.</summary>
    protected static string[] Settings(params string[] keys)
    {
        return new[] { "LoginServerPort=0", "GameServerIP=127.0.0.1", "GameServerPort=0" }.Concat(keys).ToArray();
    }

    protected ClientAgainstServer(IEnumerable<string> serverSettings)
    {
        EngineLoop.Reset();
        CSPlayer.Instance.Init();
        GameTables.Load();
        m_server = new LocalServer(ServerSettings.Parse(serverSettings), m_accounts);
        m_server.Start(0, 0);
        File.WriteAllLines(m_settings, File.ReadAllLines(Shipped)
            .Select(line => line.StartsWith("LoginServerPort=") ? "LoginServerPort=" + m_server.LoginPort : line));
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", m_settings);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs.xml");
    }

    /// <summary>Plays frames until the screen satisfies done; returns the screen.</summary>
    protected static string RunUntil(Func<string, bool> done, int frames = 1500)
    {
        string screen = ScreenView.Describe();
        for (int frame = 0; frame < frames && !done(screen); frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
            screen = ScreenView.Describe();
        }
        return screen;
    }

    /// <summary>From the lobby: the battle button, then g24_1's daily dungeon tile (g27_1), which
    /// opens from level 5.</summary>
    protected void ToDailyDungeon()
    {
        RunUntil(s => s.Contains("sprite g2_3_3_1_BattleBtn"));
        RaiseLevel(5);
        ToBattleTile(3, "[g27_1]");
    }

    /// <summary>From the lobby: the battle button, then g24_1's private dungeons tile (g22_1), which
    /// opens once stage 101's last troop (1012) is beaten.</summary>
    protected static void ToPrivateDungeons()
    {
        ToBattleTile(2, "[g22_1]");
    }

    /// <summary>The battle button, then g24_1's tile once filled (its lock applied), until the window shows.</summary>
    private static void ToBattleTile(int tile, string window)
    {
        RunUntil(s => s.Contains("sprite g2_3_3_1_BattleBtn"));
        Click("g2_3_3_1_BattleBtn");
        RunUntil(s => s.Contains("sprite g24_1_2_1_" + tile + "_2_Title: LOCALIZE"));
        Click("g24_1_2_1_" + tile + "_0_BG");
        RunUntil(s => s.Contains(window));
    }

    /// <summary>Raises the client's character to the level in the accounts, if below it; the server
    /// sends the player's vars again, as after a level-up.</summary>
    protected void RaiseLevel(long level)
    {
        Account account = m_accounts.FindCharacter(CSPlayer.Instance.GetMyAID());
        if (m_accounts.Read(() => account.PlayerVars[AccountStore.PLAYER_LEVEL_VAR]) >= level) return;
        m_accounts.Update(() => account.PlayerVars[AccountStore.PLAYER_LEVEL_VAR] = level);
        m_server.Game.SendPlayerVars(m_server.Game.Online(account.Aid));
        RunUntil(s => CSUsersInfo.Instance.GetPlayerLevel() == level, 100);
    }

    /// <summary>OnClick to the named control, as NGUI sends it (none while its collider is off).</summary>
    protected static void Click(string name)
    {
        UICamera.Click(GameObject.Find(name));
    }

    public virtual void Dispose()
    {
        CSLoginConnector.Instance.Disconnect();
        CSGameConnector.Instance.Disconnect();
        EngineLoop.Reset();
        m_server.Dispose();
        Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", null);
        File.Delete(m_settings);
    }
}
