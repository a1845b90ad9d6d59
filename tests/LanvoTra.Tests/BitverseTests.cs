/*
 * Exercises the Bitverse GUI controls: a label's colour animation and fancy-text trimming, a box's
 * image under the SmartUI setting, and a button's click inside a window. The config and the
 * current GUI event are process-wide, so the tests that change them restore them in a finally
 * block.
 */
using Bitverse.Unity.Gui;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class BitverseTests
{
    public BitverseTests() { EngineLoop.Reset(); }

    [Fact]
    public void TwinklingLabelCyclesItsColoursAndStopsOnTheFirst()
    {
        var label = new GameObject("Label").AddComponent<BitLabel>();
        label.Style = new GUIStyle();
        label.MakeTextAni(Color.red, Color.white, Color.black, Color.yellow);
        // The four colours are shown in turn: after 0.5 s of steps the second (white) is up, and
        // after 0.9 s the third (black).
        label.StartTextAni();
        for (int i = 0; i < 5; i++) EngineLoop.Step(0.1f);
        Assert.Equal(Color.white, label.Style.normal.textColor);
        for (int i = 0; i < 4; i++) EngineLoop.Step(0.1f);
        Assert.Equal(Color.black, label.Style.normal.textColor);

        label.StopTextAni();
        for (int i = 0; i < 5; i++) EngineLoop.Step(0.1f);
        Assert.Equal(Color.red, label.Style.normal.textColor);
    }

    [Fact]
    public void LongFancyTextDropsItsHeadUpToALineBreak()
    {
        var label = new GameObject("Chat").AddComponent<BitLabel>();
        label.IsUsingFancy = true;
        label.MaxStringLength = 20;
        label.PreFixStringLength = 5;
        // The 24-character text is over the limit of 20, so its head is cut at a line break. The
        // first two lines go and 14 characters remain.
        label.Text = "ab\ncdefgh\nijklmnopqrs\ntu";
        Assert.Equal("ijklmnopqrs\ntu", label.Text);
        // With no line break to cut at, the 26-character text stays whole even though it is over
        // the limit.
        label.Text = "abcdefghijklmnopqrstuvwxyz";
        Assert.Equal("abcdefghijklmnopqrstuvwxyz", label.Text);
    }

    [Fact]
    public void BoxKeepsItsImageInTheStyleOnTheSmartUIUnlessItIsTheSkinsBox()
    {
        var box = new GameObject("Box").AddComponent<BitBox>();
        box.Style = new GUIStyle();
        var image = new Texture2D { name = "frame" };
        string settings = System.IO.Path.GetTempFileName();
        // LANVOTRA_SETTINGS points the config at this temp file and InitConfig rereads it, so
        // TestSmartUI=1 holds only until the finally block.
        System.IO.File.WriteAllText(settings, "TestSmartUI=1\n");
        System.Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", settings);
        GlobalConfig.Instance.InitConfig();
        try
        {
            // Under SmartUI the image goes into the style's normal background, not into
            // Content.image.
            box.SetImage(image);
            Assert.Same(image, box.Style.normal.background);
            Assert.Null(box.Content.image);
            Assert.Same(image, box.GetImage());

            // Once the background is another texture (named "box"), GetImage gives null instead of
            // it.
            box.Style.normal.background = new Texture2D { name = "box" };
            Assert.Null(box.GetImage());
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("LANVOTRA_SETTINGS", null);
            GlobalConfig.Instance.InitConfig();
            System.IO.File.Delete(settings);
        }
    }

    [Fact]
    public void ButtonClickReachesItsHandlersOnlyWhenTheWindowLetsIt()
    {
        var window = new GameObject("Window").AddComponent<BitWindow>();
        var button = new GameObject("OK").AddComponent<BitButton>();
        button.ParentWindow = window;
        button.Position = new Rect(10, 10, 50, 20);
        // The Rect (10, 10, 50, 20) spans x 10 to 60 and y 10 to 30, so a mouse at (20, 15) is
        // inside it.
        button.Init();
        int clicks = 0;
        button.ButtonClick += (sender, e) => clicks++;
        try
        {
            Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(20, 15) };
            button.DoDraw();
            Assert.Equal(1, clicks);
            Assert.Equal(EventType.Used, Event.current.type);

            // A modal window at the top depth keeps the click from the handler, so the count stays
            // 1, yet the event is still marked Used.
            window.FormMode = WindowMode.Modal;
            window.WindowDepth = WindowDepth.Top;
            Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(20, 15) };
            button.DoDraw();
            Assert.Equal(1, clicks);
            Assert.Equal(EventType.Used, Event.current.type);
        }
        finally
        {
            // Event.current is static, so it is cleared for later tests.
            Event.current = null;
        }
    }
}
