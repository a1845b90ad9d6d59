using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// A field duel as its target plays it: the request's prompt s1_6 in the lobby, its accept,
/// the battle against the requester's squad on the game server stand-in, and its result.
/// </summary>
[Collection("engine")]
public class DuelTests : ClientAgainstServer
{
    public DuelTests()
        : base(Settings("BattleTurnMs=50", "BattleTurnWaitMs=50"))
    {
    }

    [Fact]
    public void AcceptedDuelIsFoughtAgainstTheRequesterAndItsResultShown()
    {
        // The requester: a character with one commander in its selected squad.
        Account requester = m_accounts.Register("requester");
        m_accounts.MakeCharacter(requester, "Rival", false);
        m_accounts.Update(() =>
        {
            var cmd = new SortedDictionary<long, long> { { 175, 1 }, { 105, 10 } };
            long uid = cmd[177] = requester.AddObject(22004, cmd);
            requester.Objects(22010)[31] = new SortedDictionary<long, long> { { 503, 31 }, { 504, 1 }, { 505, uid } };
        });
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        Account me = m_accounts.Characters().Single(a => a != requester);

        m_server.Game.Online(me.Aid).SendCommand(PacketCommandID.PCCOMMAND_GC_NOTIFY_DUEL_PAR1, requester.Aid);
        RunUntil(s => s.Contains("[s1_6]"), 400);
        GameObject.Find("s1_6_0_2_AcceptBtn").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        RunUntil(s => me.Battle != null, 400);
        Assert.Equal(requester.Aid, me.Battle.Fighters.Single(f => !f.Left).OwnerAid);

        string screen = RunUntil(s => s.Contains("[g6_1]"), 3000);
        Assert.Contains("[g6_1]", screen);
        Assert.Equal(BattleDetailType.BDT_PVP, CSBattleObjectMgr.Instance.m_battleResultInfo.battleDetailType);
    }
}
