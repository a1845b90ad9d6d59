/*
 * Checks two pieces of player state through the client's shared singletons. The first test follows
 * how the GC_LOAD command moves the GM check off the GM_MODE global variable and onto the
 * downloaded player data. The second follows how an inventory update mirrors a value into its
 * legacy key. The first test writes shared state, so it sets the loaded flag back to false and
 * GM_MODE back to 0 before it ends.
 */
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

/// <summary>
/// Test classes in the same xUnit collection never run in parallel, and every class here drives one
/// engine loop and one set of singletons.
/// </summary>
[Collection("engine")]
public class PlayerTests
{
    public PlayerTests() { EngineLoop.Reset(); }

    [Fact]
    public void LoadCommandMarksTheAccountLoadedSoGmModeIsReadFromThePlayerData()
    {
        CSPlayer.Instance.IsDBDataDownLoaded = false;
        GlobalVar.Instance.UpdateMyVarOne((long)GlobalVar.MyVarName.GM_MODE, 1);
        // Before the load, IsGM follows GM_MODE, so this reads true.
        bool gmBefore = CSPlayer.Instance.IsGM();
        // The server sends the player's nation before the load command (CSGameConnector adds it).
        CSPlayer.Instance.GetPlayerInfo(0).AddNewNation(1);

        // As CSGameConnector.OnCommand passes a command packet on.
        CSPlayer.Instance.OnCommand(PacketCommandID.PCCOMMANDID_GC_LOAD, VarOwnerType.VAROWNER_USER, 9);

        Assert.True(gmBefore);
        Assert.True(CSPlayer.Instance.IsDBDataDownLoaded);
        Assert.False(CSPlayer.Instance.IsGM());
        Assert.Equal(GameSceneSub.GSS_Lobby_City, TSingleton<CSSceneManager>.Instance._SubSceneType);
        CSPlayer.Instance.IsDBDataDownLoaded = false;
        GlobalVar.Instance.UpdateMyVarOne((long)GlobalVar.MyVarName.GM_MODE, 0);
    }

    [Fact]
    public void InventoryKeepsTheLastValueInTheLegacyKeyOnlyWhereTheEnumListHasOne()
    {
        GameTables.Load();
        var inventory = new InventoryBase();
        long legacy = 120 + InventoryBase._OLD_VAR_DIFF;

        // The legacy key, 120 + _OLD_VAR_DIFF, takes the first 5. The second update moves 120 to 7
        // but leaves the legacy key at 5, and 121 never gets a legacy key at all.
        inventory.UpdateDataPair(new List<VarDataPair> { new VarDataPair { Var = 120, Value = 5 }, new VarDataPair { Var = 121, Value = 5 } });
        Assert.Equal(5, inventory.GetVarValue(legacy));
        inventory.UpdateDataPair(new List<VarDataPair> { new VarDataPair { Var = 120, Value = 7 }, new VarDataPair { Var = 121, Value = 8 } });

        Assert.Equal(7, inventory.GetVarValue(120));
        Assert.Equal(5, inventory.GetVarValue(legacy));
        Assert.Equal(8, inventory.GetVarValue(121));
        Assert.False(inventory.IsHavingVar(121 + InventoryBase._OLD_VAR_DIFF));
    }
}
