// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    /// <summary>
    /// One client socket. Packets are framed as CSConnector2.ParsingPacket reads them (the basic
    /// info's length covers the whole packet) and made with VarParser, except the categorised
    /// packet, which VarParser has no maker for.
    /// </summary>
    public class PacketConnection : IDisposable
    {
        private const byte SERIAL_PACKET = 7;
        private const byte CATEGORIZED_PACKET = 6;

        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;

        public PacketConnection(TcpClient client)
        {
            m_client = client;
            m_stream = client.GetStream();
        }

        /// <summary>The next whole packet, or null once the client has closed.</summary>
        public byte[] Receive()
        {
            int headerSize = CPacketBasicInfo.GetSize();
            byte[] header = new byte[headerSize];
            if (!Fill(header, 0, headerSize))
                return null;

            int length = BitConverter.ToInt16(header, 1);
            if (length < headerSize)
                throw new InvalidDataException("packet length " + length);

            byte[] packet = new byte[length];
            Array.Copy(header, packet, headerSize);
            return Fill(packet, headerSize, length - headerSize) ? packet : null;
        }

        /// <summary>A serial packet's command, or null for another kind.</summary>
        public static PacketCommandID? SerialCommand(byte[] packet)
        {
            if (packet[0] != SERIAL_PACKET)
                return null;
            return (PacketCommandID)BitConverter.ToInt32(packet, 3);
        }

        /// <summary>Reads a serial packet's data, as CSPlayer.ProcessSerializedPacket does.</summary>
        public static CInputBuffer SerialData(byte[] packet)
        {
            return new CInputBuffer(packet, SerialPacketHeaderPart.GetLength());
        }

        public void SendSerial(PacketCommandID command, Action<COutputBuffer> write)
        {
            byte[] data = new byte[VarParser.PACKETSIZE_1024];
            COutputBuffer output = new COutputBuffer(data);
            write?.Invoke(output);

            int outlength = 0;
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeSerialPacket((int)command, output.Length(), data, ref outlength, buf);
            Write(buf, outlength);
        }

        public void SendData(List<VarDataPair> vars, VarOwnerType ownerType, long ownerId)
        {
            int outlength;
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeDataPacket(vars, out outlength, buf, ownerType, ownerId, 0);
            Write(buf, outlength);
        }

        public void SendCommand(PacketCommandID command, VarOwnerType ownerType, long ownerId)
        {
            List<CommandDataPair> commands = new List<CommandDataPair>();
            commands.Add(new CommandDataPair { CommandID = command });

            int outlength;
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeCommandPacket(commands, out outlength, buf, ownerType, ownerId);
            Write(buf, outlength);
        }

        public void SendBinary(VariableStringPacket_Parameter param, byte[] data)
        {
            int outlength;
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeBinaryPacket(param, data.Length, data, out outlength, buf, VarOwnerType.EOT_NONE, 0);
            Write(buf, outlength);
        }

        /// <summary>
        /// The categorised packet CSConnector2.OnDataPacket4 reads: owner, the two key pairs, then
        /// the vars from the lowest id on, one flag bit each, the flagged values as varints.
        /// </summary>
        public void SendCategorized(long ownerId, VarDataPair first, VarDataPair second, SortedDictionary<long, long> vars)
        {
            long startId = 0;
            long lastId = -1;
            foreach (long id in vars.Keys)
            {
                if (lastId < 0)
                    startId = id;
                lastId = id;
            }
            int count = (int)(lastId - startId + 1);
            byte[] flags = new byte[(count + 7) / 8];
            byte[] values = new byte[vars.Count * 10];
            COutputBuffer valueOutput = new COutputBuffer(values);
            foreach (KeyValuePair<long, long> var in vars)
            {
                int bit = (int)(var.Key - startId);
                flags[bit / 8] |= (byte)(1 << (bit % 8));
                valueOutput.WriteVariant64(var.Value);
            }

            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write(ownerId);
            writer.Write((byte)VarOwnerType.VAROWNER_USER);
            foreach (VarDataPair pair in new[] { first, second })
            {
                writer.Write(checked((short)pair.Var));
                writer.Write(pair.Value);
            }
            writer.Write(checked((short)startId));
            writer.Write(checked((ushort)count));
            writer.Write(checked((byte)flags.Length));
            writer.Write(flags);
            writer.Write(values, 0, valueOutput.Length());

            int length = CPacketBasicInfo.GetSize() + (int)body.Length;
            byte[] packet = new byte[length];
            packet[0] = CATEGORIZED_PACKET;
            Array.Copy(BitConverter.GetBytes(checked((short)length)), 0, packet, 1, 2);
            Array.Copy(body.ToArray(), 0, packet, CPacketBasicInfo.GetSize(), body.Length);
            Write(packet, length);
        }

        public void Dispose()
        {
            m_client.Dispose();
        }

        /// <summary>Ends the connection from another thread: its Receive then returns null.</summary>
        public void Shutdown()
        {
            m_client.Client.Shutdown(SocketShutdown.Both);
        }

        // Another character's session may push to this socket too.
        private void Write(byte[] buf, int length)
        {
            lock (m_stream)
                m_stream.Write(buf, 0, length);
        }

        /// <summary>A command with its parameters and a body (kind 4), as CSPlayer.OnCommandWithVariableLengthString reads it.</summary>
        public void SendCommandWithBody(VariableStringPacket_Parameter param, byte[] body, long ownerId)
        {
            int outlength;
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeCommandPacketWithVariableLenString(param, body.Length, body, out outlength, buf, VarOwnerType.VAROWNER_USER, ownerId);
            Write(buf, outlength);
        }

        private bool Fill(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int read = m_stream.Read(buf, offset, count);
                if (read <= 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }
    }
}
