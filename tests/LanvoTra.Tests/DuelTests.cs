using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using DralaTec;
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

        // A win shows g6_1's stamp, a loss g1_14's.
        string screen = RunUntil(s => s.Contains("[g6_1]") || s.Contains("[g1_14]"), 3000);
        Assert.True(screen.Contains("[g6_1]") || screen.Contains("[g1_14]"));
        Assert.Equal(BattleDetailType.BDT_PVP, CSBattleObjectMgr.Instance.m_battleResultInfo.battleDetailType);
    }

    [Fact]
    public void RequestWaitsUntilRefusedOrCancelled()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        using RawPlayer rival = new RawPlayer(m_accounts, m_server, "Rival");
        Account me = m_accounts.Characters().Single(a => a != rival.Account);

        // The card's duel button waits in s1_8; the rival's refusal brings back the card.
        CSChatManager.Instance.OnClicked_ChatLInk(rival.Account.Aid + "|0|0|0");
        RunUntil(s => s.Contains("[s1_3]"));
        Click("s1_3_4_AttackBtn");
        Assert.Contains("[s1_8]", RunUntil(s => s.Contains("[s1_8]"), 100));
        rival.Send(PacketCommandID.REQ_GUILD_MAIL_RESULT, me.Aid, 1);
        string screen = RunUntil(s => !s.Contains("[s1_8]"), 400);
        Assert.Contains("[s1_3]", screen);

        // Asked again and cancelled: the rival is told who cancelled.
        Click("s1_3_4_AttackBtn");
        RunUntil(s => s.Contains("[s1_8]"), 100);
        Click("s1_8_1_2_CancelBtn");
        CInputBuffer cancel = rival.WaitFor(PacketCommandID.PCCOMMAND_GC_CANCEL_DUEL_VAR1);
        Assert.Equal(me.Aid, cancel.ReadVarint64());

        // A request to a player gone offline fails: s1_8 closes.
        rival.Dispose();
        SpinWait.SpinUntil(() => m_server.Game.Online(rival.Account.Aid) == null, 5000);
        RunUntil(s => s.Contains("[s1_3]"), 100);
        Click("s1_3_4_AttackBtn");
        Assert.Contains("[s1_8]", RunUntil(s => s.Contains("[s1_8]"), 100));
        Assert.DoesNotContain("[s1_8]", RunUntil(s => !s.Contains("[s1_8]"), 400));
    }

    [Fact]
    public void AcceptedDuelIsFoughtOnBothSidesWithOppositeResults()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil(s => s.Contains("[g2_1]"));
        using RawPlayer rival = new RawPlayer(m_accounts, m_server, "Rival");
        Account me = m_accounts.Characters().Single(a => a != rival.Account);

        // The rival accepts this client's request: both get a battle of their own squad, and both fight.
        rival.Send(PacketCommandID.REQ_GUILD_MAIL_ACCEPT, me.Aid);
        rival.WaitFor(PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 0);
        rival.Send(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, 1);
        RunUntil(s => me.Battle != null, 400);
        Assert.Equal(rival.Account.Aid, me.Battle.Fighters.Single(f => !f.Left).OwnerAid);

        // The first battle to end decides: one side wins, the other loses, on both screens.
        RunUntil(s => s.Contains("[g6_1]") || s.Contains("[g1_14]"), 3000);
        long myResult = (long)CSBattleObjectMgr.Instance.m_battleResultInfo.winType;
        CInputBuffer result = rival.WaitFor(PacketCommandID.PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2);
        result.ReadVarint64();
        result.ReadVarint64();
        long rivalResult = result.ReadVarint64();
        Assert.Equal(1 - myResult, rivalResult);
        Assert.Equal(rivalResult, rival.WaitFor(PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1).ReadVarint64());
        Assert.Null(rival.Account.Battle);
    }
}

/// <summary>A second player on the game port as raw packets: its login, its requests and the serial packets it gets.</summary>
internal sealed class RawPlayer : IDisposable
{
    public readonly Account Account;
    private readonly PacketConnection m_connection;
    private readonly BlockingCollection<(PacketCommandID, CInputBuffer)> m_serials = new BlockingCollection<(PacketCommandID, CInputBuffer)>();

    /// <summary>A character with one commander, logged in (its squad is made at load).</summary>
    public RawPlayer(AccountStore accounts, LocalServer server, string name)
    {
        Account = accounts.Register(name);
        accounts.MakeCharacter(Account, name, false);
        new GameService(accounts, LocalServer.SERVER_ID).GiveCommander(Account, 1001);
        accounts.Login(Account.Id, Account.Password);
        m_connection = new PacketConnection(new TcpClient("127.0.0.1", server.GamePort));
        new Thread(() =>
        {
            try
            {
                byte[] packet;
                while ((packet = m_connection.Receive()) != null)
                    if (PacketConnection.SerialCommand(packet) is PacketCommandID command)
                        m_serials.Add((command, PacketConnection.SerialData(packet)));
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
        Send(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN, Account.PubId, Account.AuthCode, LocalServer.SERVER_ID);
        SpinWait.SpinUntil(() => server.Game.Online(Account.Aid) != null, 5000);
    }

    public void Send(PacketCommandID command, params long[] args)
    {
        Send(command, output => { foreach (long arg in args) output.WriteVariant64(arg); });
    }

    public void Send(PacketCommandID command, Action<COutputBuffer> write)
    {
        m_connection.SendSerial(command, write);
    }

    /// <summary>The data of the next serial packet of that command (others are skipped).</summary>
    public CInputBuffer WaitFor(PacketCommandID command)
    {
        while (m_serials.TryTake(out var serial, 10000))
            if (serial.Item1 == command)
                return serial.Item2;
        throw new TimeoutException(command.ToString());
    }

    public void Dispose()
    {
        m_connection.Dispose();
    }
}
