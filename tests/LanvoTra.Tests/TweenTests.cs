/*
 * Steps the engine loop in small increments to follow CSActTweenManager's moves on a GameObject's
 * local y and on a UIToggle. It also follows CSCameraBounding pushing back an object that leaves
 * its trigger.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TweenTests
{
    public TweenTests() { EngineLoop.Reset(); }

    private static void Run(float seconds)
    {
        // 0.05 is not exact in float, so the summed t can drift and run one step more than seconds
        // / 0.05.
        for (float t = 0f; t < seconds; t += 0.05f) EngineLoop.Step(0.05f);
    }

    [Fact]
    public void MoveYReachesItsHeightAndEndsItsTweens()
    {
        var go = new GameObject("Panel");
        TSingleton<CSActTweenManager>.Instance.ActMoveY(go, 100f, 0.5f, 0.2f);
        Run(0.3f);
        Assert.InRange(go.transform.localPosition.y, 1f, 99f);
        Run(0.5f);
        Assert.Equal(100f, go.transform.localPosition.y);
        // After 0.8 s the move has finished at 100. Moving y back to 0 and running again shows
        // that no tween still writes to it.
        go.transform.localPosition = Vector3.zero;
        Run(0.2f);
        Assert.Equal(0f, go.transform.localPosition.y);
    }

    [Fact]
    public void MoveUpWindsDownFirstThenRises()
    {
        var go = new GameObject("Panel");
        TSingleton<CSActTweenManager>.Instance.ActMoveUP(go, 50f, 0.5f, 0f);
        EngineLoop.Step(0.3f);
        // One 0.3 s step puts the object at -30, below its start, before it climbs to 50.
        Assert.Equal(-30f, go.transform.localPosition.y);
        Run(0.6f);
        Assert.Equal(50f, go.transform.localPosition.y);
    }

    [Fact]
    public void ToggleMoveRunsOnlyWhenTheStateChanges()
    {
        var toggle = new GameObject("Tab").AddComponent<UIToggle>();
        CSActTweenManager act = TSingleton<CSActTweenManager>.Instance;
        // A new toggle's value is already false, so asking for false is no change: no move runs
        // and y stays 0.
        act.ActMoveYSingle(toggle, false, 40f, 0.2f, 0f);
        Run(0.3f);
        Assert.Equal(0f, toggle.transform.localPosition.y);

        act.ActMoveYSingle(toggle, true, 40f, 0.2f, 0f);
        Run(0.3f);
        Assert.True(toggle.value);
        Assert.Equal(40f, toggle.transform.localPosition.y);
    }

    [Fact]
    public void SeaObjectLeavingTheCameraBoundsIsPushedBackTowardIt()
    {
        var bounds = new GameObject("Bounds").AddComponent<CSCameraBounding>();
        bounds.transform.position = new Vector3(100f, 0f, 0f);
        var fish = new GameObject("Fish").AddComponent<BoxCollider>();
        fish.transform.position = new Vector3(0f, 5f, 0f);

        bounds.OnTriggerExit(fish);
        Run(0.6f);
        // The fish ends at x 50, halfway from its 0 toward the bounds' 100, and keeps its y of 5.
        Assert.Equal(new Vector3(50f, 5f, 0f), fish.transform.position);
    }
}
