/*
 * Starts the game from a CSGameBeginning object, waits for the lobby UI g2_3, then sends OnClick
 * to its battle button. It then checks that the g24_1 arena UI is active, driven by a CSG24_1
 * manager and listed on the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's buttons, clicked as NGUI sends OnClick, in the program started as Unity starts it
/// against the game server stand-in.
/// </summary>
[Collection("engine")]
public class LobbyNavigationTests : ClientAgainstServer
{
    public LobbyNavigationTests()
        : base(Settings())
    {
    }

    /// <summary>
    /// Checks the condition before each of up to 1500 frames of 0.05 s, about 75 s of game time,
    /// with a 2 ms real sleep per frame, and tests it once more after the last frame.
    /// </summary>
    private static bool Run(Func<bool> until)
    {
        for (int frame = 0; frame < 1500; frame++)
        {
            if (until()) return true;
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
        }
        return until();
    }

    [Fact]
    public void TheLobbysBattleButtonOpensTheArena()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.True(Run(() => TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_3")));

        GameObject.Find("g2_3_3_1_BattleBtn").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        // One frame is stepped after the click before the arena is checked.
        EngineLoop.Step(0.05f);

        Assert.True(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g24_1"));
        Assert.IsType<CSG24_1>(GameObject.Find("g24_1").GetComponent<UIManager2>());
        Assert.Contains("[g24_1]", ScreenView.Describe());
    }
}
