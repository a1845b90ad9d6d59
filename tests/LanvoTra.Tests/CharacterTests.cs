/*
 * Checks that CS3DCharacterMgr loads a character prefab once, pools it by name and maps clip names
 * per body part. Resources.Loader is replaced for the test and restored by Dispose.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class CharacterTests : System.IDisposable
{
    public CharacterTests() { EngineLoop.Reset(); }

    public void Dispose() { ResourcesViews.Install(); }

    [Fact]
    public void CharacterLoadsOnceIntoThePoolAndPlaysTheMappedClipOnItsParts()
    {
        var prefab = new GameObject("Hero");
        prefab.AddComponent<Animator>();
        new GameObject("Horse").transform.SetParent(prefab.transform, false);
        prefab.transform.GetChild(0).gameObject.AddComponent<Animator>();
        // Only this path yields the prefab; any other load gets null.
        Resources.Loader = (path, type) => path == "Chars/Hero" ? prefab : null;
        CS3DCharacterMgr mgr = TSingleton<CS3DCharacterMgr>.Instance;

        GameObject hero = mgr.Load3dCharacter("Chars/Hero", "hero1");
        Assert.Equal("hero1", hero.name);
        mgr.Add3dCharacter("hero1", hero);
        // Once the character is in the pool, loading the same name returns the same object instead
        // of a new copy.
        Assert.Same(hero, mgr.Load3dCharacter("Chars/Hero", "hero1"));

        mgr.PlayAnimation("hero1", "Dead_01", 0f, 0f, 2f);
        Animator horse = hero.transform.GetChild(0).GetComponent<Animator>();
        // The horse part plays Dead_01 as Damage_01, at the speed of 2 that was passed in.
        Assert.Equal(Animator.StringToHash("Damage_01"), horse.GetCurrentAnimatorStateInfo(0).shortNameHash);
        Assert.Equal(2f, horse.speed);
        Assert.Equal("Stand_01", mgr.GetExportedAniName("Dance_09"));
    }
}
