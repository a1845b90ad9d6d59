/*
 * Checks CSChatManager's ban-word filter and how received lines are sorted into output tabs by
 * channel. The manager is a shared singleton, so the channel tests call Release first to drop what
 * earlier tests left in it.
 */
using LanvoTra;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ChatTests
{
    public ChatTests() { EngineLoop.Reset(); ResourcesViews.Install(); }

    private static CSChatManager Chat { get { return CSChatManager.Instance; } }

    [Fact]
    public void BannedWordInAChatLineIsReplaced()
    {
        // The ban list comes from the game tables, so they are loaded before filtering.
        GameTables.Load();
        // As CSChatManager.Request_Chat filters a line before sending it.
        string line = CSBanString.Instance.GetFiltedContainingBanChatField("you Darnit fool");
        Assert.Equal("you ??? fool", line.TrimEnd());
    }

    [Fact]
    public void ReceivedLineGoesToTheTabsOfItsChannel()
    {
        Chat.Release();
        // As LobbyScene binds the chat window.
        Chat.Set_ChatController();

        // A Guild line shows on the GUILD tab and on ALL, but not on NORMAL.
        Chat.OnReceiveChat(5, (long)ChannelNumber.Guild, 0, 0, 0, 0, 0, "hello guild", "bob");

        Assert.Contains("hello guild", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.GUILD));
        Assert.Contains("hello guild", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.ALL));
        Assert.DoesNotContain("hello guild", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.NORMAL));
    }

    [Fact]
    public void LineBeforeTheWindowIsBoundIsDroppedAndAnUnlistedChannelGoesToAll()
    {
        Chat.Release();
        // No chat window is bound yet, so this line is lost for good rather than held until
        // binding.
        Chat.OnReceiveChat(5, (long)ChannelNumber.Normal, 0, 0, 0, 0, 0, "too early", "bob");
        Chat.Set_ChatController();
        Chat.OnReceiveChat(5, (long)ChannelNumber.World, 0, 0, 0, 0, 0, "world news", "bob");

        Assert.DoesNotContain("too early", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.ALL));
        Assert.Contains("world news", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.ALL));
        // World has no tab of its own; its line lands on ALL and also shows on GUILD.
        Assert.Contains("world news", Chat.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.GUILD));
    }
}
