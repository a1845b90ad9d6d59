using UnityEngine;
using Xunit;

[Collection("engine")]
public class UITests
{
    public UITests() { EngineLoop.Reset(); }

    [Fact]
    public void ActiveTrueTimerLocksTheClickedButtonForItsDelay()
    {
        var go = new GameObject("Btn");
        var button = go.AddComponent<UIButton>();
        var timer = go.AddComponent<CSButtonActiveTimer>();
        timer.m_Active = CSButtonActiveTimer.eBUTTON_ACTIVE.ActiveTrue;
        timer.m_DelayTime = 1f;
        EngineLoop.Step(0.1f);

        go.SendMessage("OnClick");
        Assert.False(button.isEnabled);
        for (int i = 0; i < 8; i++) EngineLoop.Step(0.1f);
        Assert.False(button.isEnabled);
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

        ui.SetDelegate(label.gameObject, "12", new DelegateUI(ui.Set_Text));
        ui.SetDelegate(box.gameObject, false, new DelegateActive(ui.SetActive_Collider<BoxCollider>));
        Assert.Equal("12", label.text);
        Assert.False(box.enabled);
    }
}
