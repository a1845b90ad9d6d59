using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The program started as Unity starts it (CSGameBeginning on the first scene's object), on the
/// engine stand-in, against the game server stand-in on free loopback ports.
/// </summary>
[Collection("engine")]
public class StartTests : ClientAgainstServer
{
    public StartTests()
        : base(Settings())
    {
    }

    /// <summary>Creates the first scene's object and plays frames until the screen shows the text.</summary>
    private static string RunUntilScreenShows(string text)
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        return RunUntil(s => s.Contains(text));
    }

    [Fact]
    public void GuestFirstRunRegistersAndReachesTheLobbyWithTheAccountsData()
    {
        string screen = RunUntilScreenShows("레벨 1");

        Assert.Equal(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        Assert.Contains("label g2_1_1_1_Level: 레벨 1", screen);
        Assert.Contains("label g2_1_1_2_Gold: 골드 0", screen);
        Assert.False(string.IsNullOrEmpty(PlayerPrefsInfo.Instance.GetGuestId()));
    }

    [Fact]
    public void StoredGuestWithAWrongPasswordIsRefusedWithTheGamesMessage()
    {
        Account account = m_accounts.Register("device");
        PlayerPrefsInfo.Instance.SetGuestId(account.Id);
        PlayerPrefsInfo.Instance.SetGuestPw(account.Password + "x");
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);

        string screen = RunUntilScreenShows("아이디 또는 비밀번호가 맞지 않습니다.");

        Assert.Contains("아이디 또는 비밀번호가 맞지 않습니다.", screen);
        Assert.NotEqual(eGameScene.LOBBY, TSingleton<CSSceneManager>.Instance.eCurrentScene);
        Assert.DoesNotContain("[g2_1]", screen);
    }

    [Fact]
    public void GameServerConnectThatCantStartReturnsFalseWithItsError()
    {
        Exception error;
        Assert.False(CSGameConnector.Instance.Connect("127.0.0.1", 70000, out error));
        Assert.IsType<ArgumentOutOfRangeException>(error);
    }
}
