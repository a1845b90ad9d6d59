/*
 * Unit tests that drive UI components through a simulated engine loop and check their visible
 * state: button lock timing, a language popup bound to Localization, delegate-based text and
 * collider updates, a child list built from a loaded prefab, and an intro background picked from
 * loaded textures. Each test starts from a reset EngineLoop, and several replace Resources.Loader
 * to control which assets load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs tests in the same collection one at a time, so the shared engine state and loader are
/// never used by two tests at once.
/// </summary>
[Collection("engine")]
public class UITests : System.IDisposable
{
    public UITests() { EngineLoop.Reset(); }

    /// <summary>
    /// Runs ResourcesViews.Install after each test, as some tests assign their own
    /// Resources.Loader.
    /// </summary>
    public void Dispose() { ResourcesViews.Install(); }

    [Fact]
    public void ActiveTrueTimerLocksTheClickedButtonForItsDelay()
    {
        var go = new GameObject("Btn");
        var button = go.AddComponent<UIButton>();
        var timer = go.AddComponent<CSButtonActiveTimer>();
        timer.m_Active = CSButtonActiveTimer.eBUTTON_ACTIVE.ActiveTrue;
        timer.m_DelayTime = 1f;
        // One frame runs before the click, so the click comes after the components have already
        // been through a frame.
        EngineLoop.Step(0.1f);

        go.SendMessage("OnClick");
        Assert.False(button.isEnabled);
        // Eight steps of 0.1 give 0.8 seconds, still under the 1 second delay, so the button must
        // remain disabled.
        for (int i = 0; i < 8; i++) EngineLoop.Step(0.1f);
        Assert.False(button.isEnabled);
        // 0.3 more brings the total to 1.1 seconds, past the delay, so the button is enabled
        // again.
        EngineLoop.Step(0.3f);
        Assert.True(button.isEnabled);
    }

    [Fact]
    public void ZeroDelayLeavesTheButtonAlone()
    {
        var go = new GameObject("Btn");
        var button = go.AddComponent<UIButton>();
        var timer = go.AddComponent<CSButtonActiveTimer>();
        timer.m_Active = CSButtonActiveTimer.eBUTTON_ACTIVE.ActiveFalse;
        EngineLoop.Step(0.1f);

        go.SendMessage("OnClick");
        EngineLoop.Step(0.1f);
        Assert.True(button.isEnabled);
    }

    [Fact]
    public void LanguageListFillsFromLocalizationAndChoosingSwitchesTheLanguage()
    {
        Localization.knownLanguages = new[] { "English", "Korean" };
        Localization.language = "Korean";
        var go = new GameObject("Lang");
        var list = go.AddComponent<UIPopupList>();
        go.AddComponent<LanguageSelection>();
        Assert.Equal(new[] { "English", "Korean" }, list.items);
        Assert.Equal("Korean", list.value);

        EngineLoop.Step(0.1f);
        list.value = "English";
        Assert.Equal("English", Localization.language);
    }

    [Fact]
    public void ProcessorAppliesTextAndColliderStateThroughItsDelegates()
    {
        var label = new GameObject("Label").AddComponent<UILabel>();
        var box = new GameObject("Box").AddComponent<BoxCollider>();
        CSUIProcessor ui = TSingleton<CSUIProcessor>.Instance;

        // The singleton hands each value to the given delegate for the target object: the text for
        // the label, the flag for the collider.
        ui.SetDelegate(label.gameObject, "12", new DelegateUI(ui.Set_Text));
        ui.SetDelegate(box.gameObject, false, new DelegateActive(ui.SetActive_Collider<BoxCollider>));
        Assert.Equal("12", label.text);
        Assert.False(box.enabled);
    }

    [Fact]
    public void ChildListOpensOneNamedClonePerIdAndRemovesThem()
    {
        var prefab = new GameObject("Row");
        prefab.AddComponent<CSChildItem>();
        // Any path starting with this prefix matches, so "g_row2" below loads the same prefab.
        Resources.Loader = (path, type) => path.StartsWith("Internal/UI/2D/g_row") ? prefab : null;
        var root = new GameObject("Grid").transform;
        var list = new GameObject("List").AddComponent<CSChildManagement>();

        list.InitSettings(root, "g_row", new List<long> { 7, 9 });
        Assert.NotNull(root.Find("7"));
        list.RemovePrefab(7);
        // Removal is checked only after a frame has run.
        EngineLoop.Step(0.1f);
        Assert.Null(root.Find("7"));
        Assert.NotNull(root.Find("9"));

        // Set up again with another prefab: the earlier rows still go.
        list.InitSettings(root, "g_row2", new List<long> { 3 });
        EngineLoop.Step(0.1f);
        // A count of one shows rows 7 and 9 are gone and only row 3 remains.
        Assert.Equal(1, root.childCount);
        Assert.NotNull(root.Find("3"));
    }

    [Fact]
    public void IntroPicksABackgroundAmongTheNumberedOnes()
    {
        var bgs = new Dictionary<string, Texture>();
        for (int i = 1; i <= 3; i++) bgs["Internal/UI/Image/LoginBG/LoginBG_0" + i] = new Texture { name = "bg" + i };
        Resources.Loader = (path, type) => bgs.TryGetValue(path, out Texture t) ? t : null;
        var intro = new GameObject("Intro");
        var bg = new GameObject("0001_0_BG").AddComponent<UITexture>();
        bg.transform.SetParent(intro.transform, false);

        intro.AddComponent<CSIntroUIManager>();
        // Any of the three numbered backgrounds passes, since the choice among them is not fixed.
        Assert.Contains(bg.mainTexture, bgs.Values);
    }
}
