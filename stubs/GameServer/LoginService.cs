// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    /// <summary>
    /// The login port: guest registration and login, as CSLoginConnector asks and
    /// CSPlayer.ProcessSerializedPacket / OnGameServerListArrived read the answers.
    /// </summary>
    public class LoginService
    {
        // CL_REQUEST_LOGIN links nothing, so the link result is none of GuestIDLinkResult's
        // members: each of them makes the client drop or rewrite the stored guest login.
        private const long LINK_NONE = -1;

        private readonly AccountStore m_accounts;
        private readonly long m_serverId;
        private readonly string m_gameServerIP;
        private readonly int m_gameServerPort;

        public LoginService(AccountStore accounts, long serverId, string gameServerIP, int gameServerPort)
        {
            m_accounts = accounts;
            m_serverId = serverId;
            m_gameServerIP = gameServerIP;
            m_gameServerPort = gameServerPort;
        }

        public void Serve(PacketConnection connection)
        {
            byte[] packet;
            while ((packet = connection.Receive()) != null)
            {
                PacketCommandID? command = PacketConnection.SerialCommand(packet);
                if (command == PacketCommandID.CL_REQUEST_REGISTER_ACCOUNT)
                    Register(connection, PacketConnection.SerialData(packet));
                else if (command == PacketCommandID.CL_REQUEST_LOGIN)
                    Login(connection, PacketConnection.SerialData(packet));
                else
                    Console.WriteLine("login: no answer to packet kind " + packet[0] + " command " + command);
            }
        }

        private void Register(PacketConnection connection, CInputBuffer request)
        {
            request.ReadAsciiString(); // phone info
            Account account = m_accounts.Register(request.ReadAsciiString());
            Console.WriteLine("login: registered " + account.Id);

            // CSLoginConnector.ReceiveGuestID takes a non-zero result as success.
            connection.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQGUESTID_BIN_VAR3, output =>
            {
                output.WriteVariant64(account.Usn);
                output.WriteASCIIString(account.Id);
                output.WriteASCIIString(account.Password);
            });
        }

        private void Login(PacketConnection connection, CInputBuffer request)
        {
            string id = request.ReadAsciiString();
            string password = request.ReadAsciiString();
            request.ReadVarint64(); // platform
            request.ReadVarint64(); // exe version

            Account account = m_accounts.Login(id, password);
            if (account == null)
            {
                Console.WriteLine("login: refused " + id);
                connection.SendSerial(PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_DENY, null);
                return;
            }
            if (account.Kicked)
            {
                // Kicked off by a GM (GameService.Gm.cs) until let back.
                Console.WriteLine("login: blocked " + id);
                connection.SendSerial(PacketCommandID.PCOMMANDID_LC_BLOCKING_LOGIN, null);
                return;
            }
            Console.WriteLine("login: " + id);

            // The ticket CSGameConnector.RequestLoginToGameServer sends to the game server.
            List<VarDataPair> ticket = new List<VarDataPair>();
            ticket.Add(new VarDataPair { Var = VarConstInt64.USER_PUB_ID_VAR, Value = account.PubId });
            ticket.Add(new VarDataPair { Var = VarConstInt64.USER_OPT_N_AUTH_CODE_VAR, Value = account.AuthCode });
            connection.SendData(ticket, VarOwnerType.VAROWNER_USER, account.PubId);

            bool byName;
            byte[] list = ServerList(account, out byName);
            VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
            param.commandID = (long)PacketCommandID.PCCOMMAND_GC_SERVERLIST_BIN;
            param.par1 = byName ? 1 : 0;
            connection.SendBinary(param, list);

            connection.SendSerial(PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_OK, output =>
            {
                output.WriteASCIIString(account.DeviceId);
                output.WriteASCIIString(account.Id);
                output.WriteASCIIString(account.Password);
                output.WriteVariant64(LINK_NONE);
            });
        }

        /// <summary>
        /// One record as OnGameServerListArrived reads it. The address goes packed when it is an
        /// IPv4 address the client can rebuild (it keeps only a signed 32-bit value), else by name.
        /// </summary>
        private byte[] ServerList(Account account, out bool byName)
        {
            IPAddress address;
            int packed = 0;
            byName = true;
            if (IPAddress.TryParse(m_gameServerIP, out address) && address.AddressFamily == AddressFamily.InterNetwork)
            {
                packed = BitConverter.ToInt32(address.GetAddressBytes(), 0);
                byName = packed < 0;
            }

            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            byte[] name = Encoding.Unicode.GetBytes("Server " + m_serverId);
            writer.Write((int)m_serverId);
            writer.Write(name.Length);
            writer.Write(name);
            if (byName)
            {
                byte[] host = Encoding.ASCII.GetBytes(m_gameServerIP);
                writer.Write(host.Length);
                writer.Write(host);
            }
            else
            {
                writer.Write((long)packed);
            }
            writer.Write(m_gameServerPort);
            writer.Write(m_accounts.CharacterCount());
            writer.Write(0);                                    // flag: open
            long level;
            m_accounts.PlayerVarsOf(account).TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out level);
            writer.Write((int)level);
            writer.Write((byte)(account.LastServerId == m_serverId ? 1 : 0));
            writer.Write(1);                                    // flag2: recommended
            writer.Write((int)ServerRoleType.GameServerType);
            return stream.ToArray();
        }
    }
}
