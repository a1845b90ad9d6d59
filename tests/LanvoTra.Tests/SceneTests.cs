/*
 * Exercises CSSceneManager's scene changes. GameBeginning enters INTRO and clones the intro view.
 * ChangeScene exits the current scene at once, but the next scene only caches and enters on the
 * following engine step. Unknown scenes and duplicate registrations leave the current state alone.
 * The constructor's ResourcesViews.Install supplies the views the scenes load.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SceneTests
{
    private const string IntroView = "Internal/UI/2D/0001_intro";

    public SceneTests() { EngineLoop.Reset(); ResourcesViews.Install(); }

    private static CSSceneManager Scenes { get { return TSingleton<CSSceneManager>.Instance; } }
    /// <summary>
    /// Used as the sign that INTRO's view is up.
    /// </summary>
    private static bool IntroShown { get { return TSingleton<CS2DAssetManager>.Instance.IsClone(IntroView, IntroView); } }

    [Fact]
    public void GameBeginningEntersTheIntroAndAChangeExitsItThenCachesAndEntersTheNext()
    {
        Scenes.GameBeginning();
        EngineLoop.Step(0.1f);
        Assert.Equal(eGameScene.INTRO, Scenes.eCurrentScene);
        Assert.True(IntroShown);

        BaseScene temp = Scenes.GetScene(eGameScene.TEMP);
        Scenes.ChangeScene(eGameScene.TEMP);
        Assert.False(IntroShown);
        // Exit happens at once, but caching waits for the next step.
        Assert.False(temp.m_IsCachingDone);

        // A camera that appears now is taken up only by the next scene's Enter.
        Camera camera = new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // This step caches TEMP and runs its Enter, which picks up the camera made above.
        EngineLoop.Step(0.1f);
        Assert.True(temp.m_IsCachingDone);
        Assert.Same(camera, TSingleton<CSCameraManager>.Instance._MainCamera);
        Assert.Equal(eGameScene.INTRO, Scenes.ePrevScene);
        Assert.Equal(eGameScene.TEMP, Scenes.eCurrentScene);
    }

    [Fact]
    public void UnregisteredSceneIsIgnoredAndASecondRegistrationKeepsTheFirst()
    {
        Scenes.GameBeginning();
        Scenes.Add<TempScene>(eGameScene.INTRO);
        // No scene is registered as 99, so the change is dropped and the step leaves INTRO in
        // place with its view still shown.
        Scenes.ChangeScene((eGameScene)99);
        EngineLoop.Step(0.1f);

        Assert.IsType<IntroScene>(Scenes.GetScene(eGameScene.INTRO));
        Assert.Equal(eGameScene.INTRO, Scenes.eCurrentScene);
        Assert.True(IntroShown);
    }
}
