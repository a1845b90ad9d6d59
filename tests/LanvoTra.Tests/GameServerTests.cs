using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using DralaTec;
using GameServer;
using LanvoTra;
using Xunit;

/// <summary>
/// The login and game server stand-in on free loopback ports, asked as CSLoginConnector and
/// CSGameConnector ask, its answers read with the project's parsers.
/// </summary>
public class GameServerTests : IDisposable
{
    private readonly LocalServer m_server;

    public GameServerTests()
    {
        ServerSettings settings = ServerSettings.Parse(new[] { "LoginServerPort=0", "GameServerIP=127.0.0.1", "GameServerPort=0" });
        m_server = new LocalServer(settings, new AccountStore());
        m_server.Start(0, 0);
    }

    public void Dispose()
    {
        m_server.Dispose();
    }

    private sealed class Client : IDisposable
    {
        private readonly TcpClient m_tcp;

        public Client(IPAddress address, int port)
        {
            m_tcp = new TcpClient();
            m_tcp.ReceiveTimeout = 5000;
            m_tcp.Connect(address, port);
        }

        public void Send(PacketCommandID command, Action<COutputBuffer> write)
        {
            byte[] data = new byte[4096];
            COutputBuffer output = new COutputBuffer(data);
            write(output);
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            int outlength = 0;
            VarParser.MakeSerialPacket((int)command, output.Length(), data, ref outlength, buf);
            m_tcp.GetStream().Write(buf, 0, outlength);
        }

        /// <summary>The next packet, framed as CSConnector2.ParsingPacket frames it.</summary>
        public byte[] Receive(byte kind)
        {
            byte[] header = new byte[CPacketBasicInfo.GetSize()];
            m_tcp.GetStream().ReadExactly(header);
            byte[] packet = new byte[BitConverter.ToInt16(header, 1)];
            header.CopyTo(packet, 0);
            m_tcp.GetStream().ReadExactly(packet, header.Length, packet.Length - header.Length);
            Assert.Equal(kind, packet[0]);
            return packet;
        }

        public CInputBuffer ReceiveSerial(PacketCommandID command)
        {
            byte[] packet = Receive(7);
            Assert.Equal(command, (PacketCommandID)BitConverter.ToInt32(packet, 3));
            return new CInputBuffer(packet, SerialPacketHeaderPart.GetLength());
        }

        public PacketCommandID ReceiveCommand()
        {
            byte[] packet = Receive(2);
            return VarParser.ParseCommandPacket(packet.Length, out CommandPacketHeaderPart header, packet)[0].CommandID;
        }

        public void Dispose()
        {
            m_tcp.Dispose();
        }
    }

    private static void RequestLogin(Client login, string id, string password)
    {
        login.Send(PacketCommandID.CL_REQUEST_LOGIN, output =>
        {
            output.WriteASCIIString(id);
            output.WriteASCIIString(password);
            output.WriteVariant64(0);
            output.WriteVariant64(1);
        });
    }

    [Fact]
    public void GuestRegistersLogsInWithItsIdAndGetsToTheLobby()
    {
        string id, password;
        using (Client first = new Client(IPAddress.Loopback, m_server.LoginPort))
        {
            first.Send(PacketCommandID.CL_REQUEST_REGISTER_ACCOUNT, output =>
            {
                output.WriteASCIIString("0");
                output.WriteASCIIString("device-1");
            });
            CInputBuffer guest = first.ReceiveSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQGUESTID_BIN_VAR3);
            Assert.NotEqual(0, guest.ReadVarint64());
            id = guest.ReadAsciiString();
            password = guest.ReadAsciiString();
        }

        // A later run logs in with the stored id.
        using Client login = new Client(IPAddress.Loopback, m_server.LoginPort);
        RequestLogin(login, id, password);
        byte[] data = login.Receive(1);
        List<VarDataPair> ticket = VarParser.ParseDataPacket(data.Length, data, out VarDataPacketHeaderPart dataHeader);
        Assert.Equal(new[] { VarConstInt64.USER_PUB_ID_VAR, VarConstInt64.USER_OPT_N_AUTH_CODE_VAR }, ticket.ConvertAll(pair => pair.Var));

        byte[] binary = login.Receive(5);
        byte[] list = new byte[VarParser.MAX_PACKETSIZE];
        VarParser.ParseBinaryPacket(out BinaryPacketHeaderPart listHeader, out int listLength, list, binary.Length, binary);
        Assert.Equal((long)PacketCommandID.PCCOMMAND_GC_SERVERLIST_BIN, listHeader.Param.commandID);
        // Read as OnGameServerListArrived and ConnectGameServer read a packed address.
        int addressAt = 8 + BitConverter.ToInt32(list, 4);
        IPAddress gameAddress = new IPAddress((int)BitConverter.ToInt64(list, addressAt));
        int gamePort = BitConverter.ToInt32(list, addressAt + 8);

        CInputBuffer ok = login.ReceiveSerial(PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_OK);
        Assert.Equal("device-1", ok.ReadAsciiString());
        Assert.Equal(id, ok.ReadAsciiString());

        using Client game = new Client(gameAddress, gamePort);
        game.Send(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN, output =>
        {
            output.WriteVariant64(ticket[0].Value);
            output.WriteVariant64(ticket[1].Value);
            output.WriteVariant64(BitConverter.ToInt32(list, 0));
            output.WriteVariant64(0);
            output.WriteVariant64(1);
            output.WriteUnicodeString("0");
        });
        Assert.Equal(PacketCommandID.PCCOMMANDID_GC_INSERT_NEWCHARRACTER_NAME, game.ReceiveCommand());
        game.Send(PacketCommandID.PCCOMMAND_CG_REQ_OPEN_COMMANDER_BIN_VAR1, output =>
        {
            output.WriteVariant64(1);
            output.WriteUnicodeString("tempname");
        });
        byte[] mine = game.Receive(1);
        VarDataPair aid = VarParser.ParseDataPacket(mine.Length, mine, out dataHeader)[0];
        Assert.Equal((long)GlobalVar.MyVarName.ID, aid.Var);
        byte[] userInfo = game.Receive(6);
        Assert.Equal(aid.Value, BitConverter.ToInt64(userInfo, 7));
        game.Receive(6); // the nation
        Assert.Equal(PacketCommandID.PCCOMMANDID_GC_LOAD, game.ReceiveCommand());
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        using Client login = new Client(IPAddress.Loopback, m_server.LoginPort);
        login.Send(PacketCommandID.CL_REQUEST_REGISTER_ACCOUNT, output =>
        {
            output.WriteASCIIString("0");
            output.WriteASCIIString("device-2");
        });
        CInputBuffer guest = login.ReceiveSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQGUESTID_BIN_VAR3);
        guest.ReadVarint64();

        RequestLogin(login, guest.ReadAsciiString(), "not-the-password");
        login.ReceiveSerial(PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_DENY);
    }
}
