/*
 * Cross-checks the shipped text tables against the source. One test scans every .cs file under
 * LanvoTra/src for literal text keys and asks the tables for each one. The other follows a shop
 * question popup from its two buttons back to the window that asked.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>The text tables against the keys the code names.</summary>
[Collection("engine")]
public class TextTableTests
{
    /// <summary>
    /// CallerFilePath is filled at compile time with this file's path. Two levels up from
    /// tests/LanvoTra.Tests is the folder that holds LanvoTra/src.
    /// </summary>
    private static string SourceRoot([CallerFilePath] string path = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));

    [Fact]
    public void EveryLiteralKeyOfTheCodeHasItsShippedRow()
    {
        GameTables.Load();
        string root = SourceRoot();
        string code = string.Join("\n", new[] { "LanvoTra/src" }
            .SelectMany(dir => Directory.GetFiles(Path.Combine(root, dir), "*.cs", SearchOption.AllDirectories))
            .Select(File.ReadAllText));

        // Local keys must contain a double underscore, as in GetLocalString("A__b"). Message ids
        // are the quoted id in OnMessage( or GetConstStr(, either as the first argument or after
        // one argument with no quotes, brackets or semicolons, as in OnMessage(x, "SYS_A"). Any
        // quoted SYS_, GSYS_ or TEXTBOX_ string counts as well.
        var localKeys = Regex.Matches(code, "GetLocalString\\(\"(\\w+__\\w*)\"\\)").Select(m => m.Groups[1].Value).Distinct().ToList();
        var messageIds = Regex.Matches(code, "(?:OnMessage\\(|GetConstStr\\()(?:[^;\"(){}]*?, )??\"([A-Z][A-Z0-9_]+)\"").Select(m => m.Groups[1].Value)
            .Concat(Regex.Matches(code, "\"((?:G?SYS|TEXTBOX)_[A-Z0-9_]+)\"").Select(m => m.Groups[1].Value)).Distinct().ToList();

        // The minimum counts keep the test from passing when a regex stops matching anything.
        Assert.True(localKeys.Count > 500 && messageIds.Count > 60);
        Assert.DoesNotContain(localKeys, key => CSUtils.GetLocalString(key) == null);
        Assert.DoesNotContain(messageIds, id => MsgSystem2.Instance.GetConstStr(id) == null);
    }

    [Fact]
    public void QuestionShowsItsTwoButtonsAndOnlyYesAnswersTheWindowThatAsked()
    {
        EngineLoop.Reset();
        GameTables.Load();
        UIPrefabManager ui = TSingleton<UIPrefabManager>.Instance;
        TSingleton<CSNoticeWrapper>.Instance.ResetData();
        UIManager2 shop = ui.UIOpen("g9_1");
        // A zero-length step lets the opened window finish its setup.
        EngineLoop.Step(0f);
        const string popup = "Internal/UI/2D/9999_4_popup";

        // The price refresh asks first (CSG9_1.OnClick_g9_1_3_1_Btn); yes runs its OnUpdateConfirm.
        shop.GetUIGameObject("g9_1_3_1_Btn").gameObject.SendMessage("OnClick");
        EngineLoop.Step(0f);
        string screen = ScreenView.Describe();
        Assert.Contains("label 9999_4_1_2_1_Label: 금 30을 사용하시겠습니까?", screen);
        Assert.Contains("label 9999_4_1_4_1_Label: 사용", screen);
        Assert.Contains("label 9999_4_1_5_1_Label: 취소", screen);
        // 9999_4_1_5_Btn closes the popup without answering, so the notice state stays true. On
        // the second try, 9999_4_1_4_Btn runs the answer and clears it.
        ui.GetUIManager(popup).GetUIGameObject("9999_4_1_5_Btn").gameObject.SendMessage("OnClick");
        Assert.False(ui.IsUIManger(popup));
        Assert.True(CSPlayer.Instance._IsNoticeState_g9_1__1);

        shop.GetUIGameObject("g9_1_3_1_Btn").gameObject.SendMessage("OnClick");
        ui.GetUIManager(popup).GetUIGameObject("9999_4_1_4_Btn").gameObject.SendMessage("OnClick");
        Assert.False(ui.IsUIManger(popup));
        Assert.False(CSPlayer.Instance._IsNoticeState_g9_1__1);
        // Reset again at the end so the open shop and popup do not carry over into later tests.
        EngineLoop.Reset();
    }
}
