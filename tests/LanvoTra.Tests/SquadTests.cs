using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Squads: commanders placed by a drag and drop from g3_1's list onto the cells of
/// g3_2's grid, against the game server stand-in.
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
    public void ThreeCommandersDroppedOnThreeCellsFillTheSquadAndOneMoves()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        ToDailyDungeon();
        Click("g27_1_2_1_1_3_0_SetBtn");
        RunUntil(s => CellNames().Length == 9);
        Click("g3_1_2_1_1_2_2_Toggle");
        RunUntil(s => s.Contains("]0/3["));

        // The list's first three (관우, 장비, 조운, who stay first) onto cells 1, 5 and 9 of squad 32.
        for (int i = 1; i <= 3; i++)
        {
            UICamera.Drag(Shown("g3_1_2_2_1_1_1_0_12_Col", i), Shown("g3_2_2_1_2_1_1_0_BG", i * 4 - 3));
            RunUntil(s => s.Contains("]" + i + "/3["), 200);
        }
        Assert.Equal(new[] { "관우", "", "", "", "장비", "", "", "", "조운" }, CellNames());
        // A cell's key, as CSG3_1.OnDropItem reads it: the commander there, its slot index.
        UIContents cell = Shown("g3_2_2_1_2_1_1_0_BG", 5).GetComponent<UIContents>();
        Assert.Equal(("장비", 4L), (CSCMDBasicInfo.Instance.GetCMDName(cell.GetKeyname()), cell.GetKeyValue()));

        // 장비 dropped on cell 2 leaves cell 5.
        UICamera.Drag(Shown("g3_1_2_2_1_1_1_0_12_Col", 2), Shown("g3_2_2_1_2_1_1_0_BG", 2));
        RunUntil(s => CellNames()[1] == "장비", 200);
        Assert.Equal(new[] { "관우", "장비", "", "", "", "", "", "", "조운" }, CellNames());
        Assert.Contains("g3_1_2_1_2_1_2_2_1_Label: [ffff00]3/3[-]", ScreenView.Describe());
    }

    [Fact]
    public void AFourthCommanderDroppedOnAFullSquadIsRefused()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        ToDailyDungeon();
        Click("g27_1_2_1_1_3_0_SetBtn");
        RunUntil(s => CellNames().Length == 9 && s.Contains("]3/3["));

        UICamera.Drag(Shown("g3_1_2_2_1_1_1_0_12_Col", 4), Shown("g3_2_2_1_2_1_1_0_BG", 5));
        string screen = RunUntil(s => s.Contains("]4/3["), 100);
        Assert.Contains("g3_1_2_1_2_1_2_2_1_Label: [ffff00]3/3[-]", screen);
        Assert.Equal("", CellNames()[4]);
    }

    /// <summary>The Nth shown object of that name (a grid's rows share theirs).</summary>
    private static GameObject Shown(string name, int n)
    {
        return Object.FindObjectsOfType<GameObject>().Where(g => g.name == name).ElementAt(n - 1);
    }

    private static string[] CellNames()
    {
        return Object.FindObjectsOfType<UILabel>().Where(l => l.name == "g3_2_2_1_2_1_1_1_Name").Select(l => l.text).ToArray();
    }
}
