using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

/// <summary>
/// Private dungeons (issue 17) and the guild (issue 18), from the lobby, against the game server
/// stand-in, as StartTests runs the program.
/// </summary>
[Collection("engine")]
public class DungeonGuildTests : IDisposable
{
    private readonly LocalServer m_server;
    private readonly AccountStore m_accounts = new AccountStore();
    private readonly string m_settings = Path.GetTempFileName();
    private readonly string m_prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs.xml");

    public DungeonGuildTests()
    {
        EngineLoop.Reset();
        GameTables.Load();
        m_server = new LocalServer(ServerSettings.Parse(new[] { "LoginServerPort=0", "GameServerIP=127.0.0.1", "GameServerPort=0" }), m_accounts);
        m_server.Start(0, 0);
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt");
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

    private Account Character(string name)
    {
        Account account = m_accounts.Register(name);
        m_accounts.MakeCharacter(account, name, false);
        return account;
    }

    private static void LogIn(Account account)
    {
        PlayerPrefsInfo.Instance.SetGuestId(account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(account.Password);
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(() => ScreenView.Describe().Contains("[g2_1]"));
    }

    private static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 1500 && !done(); frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
        }
    }

    [Fact]
    public void PrivateDungeonListOpensWithTheRecordsOfTheServer()
    {
        Account me = Character("Me");
        Account other = Character("Other");
        me.PDunRecords[1701] = new Account.PDunRecord { Level = 3, Time = 50000, Best = 40000, WeekBest = 45000, Clears = 2 };
        other.PDunRecords[1701] = new Account.PDunRecord { Level = 5, Time = 30000, Best = 30000, WeekBest = 30000, Clears = 1 };
        LogIn(me);

        DungeonManager.Instance.RequestPrivateDunAllInfoList();
        RunUntil(() => ScreenView.Describe().Contains("[g22_1]"));

        Assert.Contains("[g22_1]", ScreenView.Describe());
        Assert.Equal(40000, CSRankManager.Instance.GetPDunRank(1701).Best);
        Assert.Equal(new[] { other.Aid, me.Aid }, CSRankManager.Instance.GetPDunWeekRkList(1701));
    }

    [Fact]
    public void GuildMembersDataArrivesAtLoad()
    {
        Account me = Character("Master");
        Account member = Character("Member");
        me.GuildId = member.GuildId = 77;
        me.GuildName = "Lions";
        me.GuildDuty = 1;
        LogIn(me);
        RunUntil(() => GuildManager.Instance.GetGuildName(77) == "Lions");

        Guild guild = GuildManager.Instance.Find_Guild(77);
        Assert.Equal(77, CSPlayer.Instance.Get_GuildID_Me());
        Assert.Equal("Lions", guild.Name);
        Assert.True(GuildManager.Instance.IsGuildJoin(77, member.Aid));
        Assert.True(GuildManager.Instance.IsUsableGuildSkills());
        Assert.Equal(4, guild.GetBuildingList().Count);
    }
}
