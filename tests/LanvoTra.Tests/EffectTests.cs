/*
 * Drives effect components, a sound group, a test bullet, an animator state-machine behaviour and
 * the Enable extension through EngineLoop frames, then asserts on active flags, volumes, positions
 * and destruction. The constructor resets the loop so each test starts from fresh engine state,
 * and the shared "engine" collection keeps these tests from running in parallel with others in
 * that collection.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class EffectTests
{
    public EffectTests() { EngineLoop.Reset(); }

    [Fact]
    public void AutoDelayShowsTheEffectAfterTheDelayOfScaledTime()
    {
        var effect = new GameObject("Effect");
        effect.SetActive(false);
        var delay = new GameObject("Delay").AddComponent<CSAutoDelay>();
        delay.effect = effect;
        delay.delaytime = 1f;

        // Scaled time after each step is 0.5, still 0.5 after the paused 5 s, 1.0, then 1.5; the
        // effect is still hidden at 1.0 and shown only after the last step, and the paused 5 s add
        // nothing.
        EngineLoop.Step(0.5f);
        Time.timeScale = 0f;
        EngineLoop.Step(5f);
        Assert.False(effect.activeSelf);
        Time.timeScale = 1f;
        EngineLoop.Step(0.5f);
        Assert.False(effect.activeSelf);
        EngineLoop.Step(0.5f);
        Assert.True(effect.activeSelf);
    }

    [Fact]
    public void AutoHideHidesTheEffectAfterTheDelay()
    {
        var effect = new GameObject("Effect");
        var hide = new GameObject("Hide").AddComponent<CSAutoHide>();
        hide.effect = effect;
        hide.delaytime = 0.5f;

        // At 0.25 s of the 0.5 s delay the effect is still shown; by 0.75 s it is hidden.
        EngineLoop.Step(0.25f);
        Assert.True(effect.activeSelf);
        EngineLoop.Step(0.5f);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void SoundGroupSetsVolumeOnInactiveChildrenAndRemovesItselfOncePlayed()
    {
        var group = new GameObject("Group");
        var sounds = group.AddComponent<CSSoundGroupController>();
        var child = new GameObject("Sound");
        child.transform.parent = group.transform;
        AudioSource source = child.AddComponent<AudioSource>();
        child.SetActive(false);

        // The child is inactive, yet OnUpdateVolume still reaches its AudioSource; one 0.1 s step
        // later the group object is destroyed, and a destroyed UnityEngine.Object compares equal
        // to null.
        sounds.OnUpdateVolume(0.3f);
        Assert.Equal(0.3f, source.volume);
        EngineLoop.Step(0.1f);
        Assert.True(group == null);
    }

    [Fact]
    public void BulletArcsUpToItsTargetAndIsDestroyedOnArrival()
    {
        var bullet = new GameObject("Bullet").AddComponent<CSTestBullet>();
        // The target is (10, 0, 0); after two 0.25 s steps x is 5, halfway, and y is above 3, so
        // the path arcs; after four steps the bullet has been destroyed.
        bullet.Fire_Move(new Vector3(10f, 0f, 0f), 0f, 2f, 0f, 0f, 1f);

        EngineLoop.Step(0.25f);
        EngineLoop.Step(0.25f);
        Assert.Equal(5f, bullet.transform.position.x, 3);
        Assert.True(bullet.transform.position.y > 3f);
        EngineLoop.Step(0.25f);
        EngineLoop.Step(0.25f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void IdleIndexIsSetOnlyOnBattleCharactersInAnIdleLikeState()
    {
        var plain = new GameObject("Plain").AddComponent<Animator>();
        var hero = new GameObject("Hero").AddComponent<Animator>();
        hero.gameObject.AddComponent<CharacterBattleEvent>();
        // Both animators enter CHARGING, but only the one that also carries CharacterBattleEvent
        // gains the single IdleIndex parameter.
        plain.Play("CHARGING");
        hero.Play("CHARGING");

        var behaviour = new CSCoreSMAnimator();
        behaviour.OnStateMachineEnter(plain, 0);
        behaviour.OnStateMachineEnter(hero, 0);
        Assert.Empty(plain.parameters);
        Assert.Equal("IdleIndex", Assert.Single(hero.parameters).name);
    }

    [Fact]
    public void EnableTogglesTheComponentsObjectAndIgnoresNull()
    {
        // Enable is an extension method, so calling it through a null Component passes null as its
        // receiver, and the test requires that this does not throw.
        Component none = null;
        none.Enable(true);
        var go = new GameObject("Go");
        // Enable on a Transform switches the active flag of the Transform's GameObject.
        go.transform.Enable(false);
        Assert.False(go.activeSelf);
    }
}
