/*
 * Runs the bird and sea-animal spawners on the stepped engine loop and follows one spawned object
 * from its start until it is destroyed. The birds test serves the flock through a Resources.Loader
 * that answers only the bird effect path. Dispose therefore reinstalls the default views for later
 * tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SpawnerTests : System.IDisposable
{
    public SpawnerTests() { EngineLoop.Reset(); }

    public void Dispose() { ResourcesViews.Install(); }

    private static void Run(float seconds)
    {
        // Half-second steps are exact in float, so Run(20f) is exactly 40 steps.
        for (float t = 0f; t < seconds; t += 0.5f) EngineLoop.Step(0.5f);
    }

    [Fact]
    public void BirdsFlyWestEveryFifteenSecondsAndAreGoneAfterTheirFlight()
    {
        var flock = new GameObject("Birds");
        Resources.Loader = (path, type) => path == "Internal/Effect/Birds_8-25" ? flock : null;
        var spawner = new GameObject("Spawner").AddComponent<CSBirdSpawner>();
        spawner.LoadBirdData();
        spawner.StartSpawnBirds();

        EngineLoop.Step(0.5f);
        GameObject first = GameObject.Find("Birds(Clone)");
        Assert.Equal(250f, first.transform.position.x, 0);
        // At 20.5 s the first flock has moved from 250 to between -330 and 0, and the 15-second
        // spawn has added a second clone.
        Run(20f);
        Assert.InRange(first.transform.position.x, -330f, 0f);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Birds(Clone)"));
        Run(14f);
        // At 34.5 s the first flock's flight is over and it has been destroyed.
        Assert.True(first == null);
    }

    [Fact]
    public void SeaAnimalDriftsToItsSpawnPointThenSinksAndIsGone()
    {
        new GameObject("Sea").AddComponent<CSSeaAnimalSpawner>();
        EngineLoop.Step(0.5f);
        GameObject animal = GameObject.Find("OKOKOKO");
        Assert.NotNull(animal);

        // "OKOKOKO" is the name the spawned clone carries. The object found after 67.5 s is
        // therefore a new animal, not the one followed.
        Run(34f);
        Assert.InRange(animal.transform.position.y, -200f, -50f);
        Run(33f);
        Assert.True(animal == null);
        Assert.NotNull(GameObject.Find("OKOKOKO"));
    }
}
