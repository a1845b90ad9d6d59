using Xunit;

[Collection("engine")]
public class ChatTests
{
    [Fact]
    public void BannedWordInAChatLineIsReplaced()
    {
        GameTables.Load();
        // As CSChatManager.Request_Chat filters a line before sending it.
        string line = CSBanString.Instance.GetFiltedContainingBanChatField("you Darnit fool");
        Assert.Equal("you ??? fool", line.TrimEnd());
    }
}
