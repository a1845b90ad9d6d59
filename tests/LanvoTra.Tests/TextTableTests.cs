using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The text tables against the keys the code names.</summary>
[Collection("engine")]
public class TextTableTests
{
    private static string SourceRoot([CallerFilePath] string path = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));

    [Fact]
    public void EveryLiteralKeyOfTheCodeHasItsShippedRow()
    {
        GameTables.Load();
        string root = SourceRoot();
        string code = string.Join("\n", new[] { "001_LanvoTra/src", "002_LanvoTra/src" }
            .SelectMany(dir => Directory.GetFiles(Path.Combine(root, dir), "*.cs", SearchOption.AllDirectories))
            .Select(File.ReadAllText));

        var localKeys = Regex.Matches(code, "GetLocalString\\(\"(\\w+__\\w*)\"\\)").Select(m => m.Groups[1].Value).Distinct().ToList();
        var messageIds = Regex.Matches(code, "(?:OnMessage\\(|GetConstStr\\()(?:[^;\"(){}]*?, )??\"([A-Z][A-Z0-9_]+)\"").Select(m => m.Groups[1].Value)
            .Concat(Regex.Matches(code, "\"((?:G?SYS|TEXTBOX)_[A-Z0-9_]+)\"").Select(m => m.Groups[1].Value)).Distinct().ToList();

        Assert.True(localKeys.Count > 500 && messageIds.Count > 60);
        Assert.Empty(localKeys.Where(key => CSUtils.GetLocalString(key) == null));
        Assert.Empty(messageIds.Where(id => MsgSystem2.Instance.GetConstStr(id) == null));
    }
}
