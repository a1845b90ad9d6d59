using UnityEngine;
using Xunit;

/// <summary>
/// Squads (issue 25): a commander placed by a drag and drop from g3_1's list onto a g3_2 slot,
/// against the game server stand-in.
/// </summary>
[Collection("engine")]
public class SquadTests : ClientAgainstServer
{
    public SquadTests()
        : base(Settings())
    {
        // The daily dungeon index CSVDataParser.Init builds once; an engine reset of an earlier test drops it.
        CSDicDataManager.Instance.Init_DailyDungeonDic();
    }

    [Fact]
    public void ACommanderDroppedOnAnEmptySquadsSlotIsPlacedThere()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        ToDailyDungeon();
        Click("g27_1_2_1_1_3_0_SetBtn");
        RunUntil(s => s.Contains("[g3_2]"));
        Click("g3_1_2_1_1_2_2_Toggle");
        Assert.Contains("g3_1_2_1_2_1_2_2_1_Label: [ff0000]0/3[-]", RunUntil(s => s.Contains("]0/3[")));

        // The list's first cell: 관우, in squad 31.
        UICamera.Drag(GameObject.Find("g3_1_2_2_1_1_1_0_12_Col"), GameObject.Find("g3_2_2_1_2_1_1_0_BG"));
        string screen = RunUntil(s => s.Contains("]1/3["), 200);
        Assert.Contains("g3_1_2_1_2_1_2_2_1_Label: [ff0000]1/3[-]", screen);
        long uid = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(32).GetVarValue(505);
        Assert.Equal("관우", CSCMDBasicInfo.Instance.GetCMDName(uid));
    }
}
