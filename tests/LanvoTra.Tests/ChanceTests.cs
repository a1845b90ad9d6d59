using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// The chance events (g43_3) as a new user meets them: the lobby's chance button opens the first
/// chance the server gave, its gain button claims it against the game server stand-in.
/// </summary>
[Collection("engine")]
public class ChanceTests : ClientAgainstServer
{
    public ChanceTests()
        : base(Settings("StartSilver=1000", "StartChances=1,2"))
    {
    }

    public override void Dispose()
    {
        base.Dispose();
        CSPlayer.Instance.Init();
    }

    private static bool RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int frame = 0; frame < frames && !done(); frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
        }
        return done();
    }

    private static long Silver { get { return CSPlayer.Instance.GetPlayerData(0, VAR_NAME.VARNAME_silver); } }

    private static int Chances { get { return CSPlayer.Instance.GetChanceListByType(QuestFlagType.FLAG_CHANCE).Count; } }

    private static int Items(long tid)
    {
        return CSPlayer.Instance.GetPlayerNation().m_ItemComponentData.Values.Count(item => item.GetItemTID() == tid);
    }

    [Fact]
    public void ChanceButtonOpensTheChanceAndItsGainButtonAddsTheReward()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("[g2_1]") && Chances == 2, 1500));
        Account account = m_accounts.Characters().Single();
        long silver = Silver;
        int items = Items(2001);

        GameObject.Find("g2_3_3_13_ChanceBtn").SendMessage("OnClick");
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("label g43_3_0_1_Label: 은광의 기회")));
        long uid = CSPlayer.Instance.GetChanceListByType(QuestFlagType.FLAG_CHANCE)[0];

        // Chance 1's ChanceReward row: silver 500 and item 2001.
        GameObject.Find("g43_3_0_3_GainBtn").SendMessage("OnClick");
        Assert.True(RunUntil(() => Chances == 1 && Silver == silver + 500 && Items(2001) == items + 1));
        Assert.Single(m_accounts.Read(() => account.Objects((long)NationVar.CHANCE_AID).Keys.ToList()));

        // A chance already claimed gives nothing again.
        TSingleton<CSGamePacket>.Instance.RequestGainReward(uid);
        RunUntil(() => false, 40);
        Assert.Equal(silver + 500, Silver);
        Assert.Equal(silver + 500, m_accounts.Read(() => account.PlayerVars[VAR_NAME.VARNAME_silver]));
    }
}
