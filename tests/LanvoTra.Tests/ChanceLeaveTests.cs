using System;
using System.IO;
using System.Linq;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// The chance window left unclaimed, then a battle: a new user opens g43_3 from the lobby's chance
/// button, leaves it by its background, and fights the daily dungeon; leaving the lobby destroys
/// g43_3, which resets the tweens of the button that opened it.
/// </summary>
[Collection("engine")]
public class ChanceLeaveTests : ClientAgainstServer
{
    public ChanceLeaveTests()
        : base(Settings("StartCommanders=1001,1002", "StartChances=1,2", "BattleTurnMs=100", "BattleTurnWaitMs=100"))
    {
        // The daily dungeon index CSVDataParser.Init builds once; an engine reset of an earlier test drops it.
        CSDicDataManager.Instance.Init_DailyDungeonDic();
    }

    [Fact]
    public void TheChanceLeftUnclaimedThenABattleThrowsNothing()
    {
        TextWriter stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        try
        {
            new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
            RunUntil(s => s.Contains("[g2_1]") && CSPlayer.Instance.GetChanceListByType(QuestFlagType.FLAG_CHANCE).Count == 2);
            Click("g2_3_3_13_ChanceBtn");
            Assert.Contains("label g43_3_0_1_Label: 은광의 기회", RunUntil(s => s.Contains("label g43_3_0_1_Label: 은광의 기회"), 200));

            Click("g43_3_1_BG");
            Assert.DoesNotContain("[g43_3]", RunUntil(s => !s.Contains("[g43_3]"), 20));
            Assert.Single(m_accounts.Characters());
            Assert.Equal(2, m_accounts.Read(() => m_accounts.Characters().Single().Objects((long)NationVar.CHANCE_AID).Count));

            ToDailyDungeon();
            Click("g27_1_2_1_1_3_1_StartBtn");
            Assert.Contains("[g6_2]", RunUntil(s => s.Contains("[g6_2]"), 3000));
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain("Exception", errors.ToString());
    }
}
