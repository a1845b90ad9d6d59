/*
 * Runs a TCP client that frames, sends and receives typed binary packets. In the Windows and macOS
 * Unity editors it uses a blocking TcpClient: ProcessNetwork polls for and reads incoming bytes,
 * and Send writes directly. Everywhere else it uses an asynchronous Socket: callbacks fill a
 * receive queue, and queued sends are sent one after another. Either way, ProcessNetwork parses
 * complete packets out of the receive queue and dispatches them by header type to handlers. The
 * handlers decode each packet and call empty virtual hooks that subclasses override. Init must
 * have run before any queue is used; Connect calls it once on first use.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.IO;
using LanvoTra;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace DralaTec
{
    /// <summary>
    /// Subclasses override the On* hooks to consume decoded data and override GetName to label log
    /// lines; the public Send* helpers build packets through VarParser and pass them to Send.
    /// </summary>
    public class CSConnector2
    {
        /// <summary>
        /// Size of each blocking-mode read; a read may return fewer bytes, and larger bursts arrive
        /// over several polls.
        /// </summary>
        private const int READ_BUFFER_SIZE = 10240;
        /// <summary>
        /// Every packet starts with a one-byte type, a two-byte length and a four-byte commander
        /// ID: 1 + 2 + 4 = 7.
        /// </summary>
        public const int PACKETINFO_HEADERSIZE = 7;

        protected TcpClient client;
        /// <summary>
        /// Blocking mode only: scratch buffer for each stream read before its bytes are appended to
        /// m_recvQueue.
        /// </summary>
        protected byte[] readBuffer = new byte[READ_BUFFER_SIZE];
        /// <summary>
        /// Blocking mode only: writer over the TcpClient stream; Close also uses it to tell whether
        /// there is a connection to tear down.
        /// </summary>
        private BinaryWriter socket_writer;

        /// <summary>
        /// Byte queues created by Init. m_recvQueue is filled by reads or receive callbacks and
        /// drained by ParsingPacket; m_sendQueue holds asynchronous sends until EndSend confirms
        /// them.
        /// </summary>
        private PacketQueue2 m_recvQueue;
        private PacketQueue2 m_sendQueue;
        private Socket m_socket;
        /// <summary>
        /// Serialises Send and _SendCallback, so appending, removing and starting a send on
        /// m_sendQueue never interleave.
        /// </summary>
        private object m_sendLock = new object();
        /// <summary>
        /// Signalled by _ConnectCallback so that Connect can stop waiting on BeginConnect.
        /// </summary>
        private ManualResetEvent m_connectEvent = new ManualResetEvent(false);
        /// <summary>
        /// Asynchronous mode only: every BeginReceive writes into this one 64 KiB buffer, and the
        /// callback appends it to m_recvQueue before starting the next receive.
        /// </summary>
        private byte[] m_recvBuffer = new byte[65536];

        /// <summary>
        /// Set by Close and consumed by ProcessNetwork, which raises OnDisconnected once per close
        /// on the polling thread.
        /// </summary>
        private bool m_closeCalled = false;
        protected bool m_isInit = false;
        /// <summary>
        /// An int rather than a bool so that Close can use Interlocked.Decrement on it; any value
        /// above zero means connected.
        /// </summary>
        protected int m_connected = 0;
        /// <summary>
        /// Written by the connect callback on failure and handed back to Connect's caller through
        /// excep.
        /// </summary>
        private Exception m_connectException = null;

        /// <summary>
        /// Signature shared by the packet handlers; m_handlers is indexed by the packet's one-byte
        /// type.
        /// </summary>
        private delegate void PacketHandler(Int32 PacketCommanderID, int bufLength, byte[] buf);
        private PacketHandler[] m_handlers;

        /// <summary>
        /// Reused by every SendSerialPacket call instead of allocating a new buffer each time.
        /// </summary>
        byte[] SharedOutBuf = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];

        /// <summary>
        /// Decides between the two modes: true only inside the Windows or macOS Unity editor.
        /// </summary>
        private bool IsUsingSychronousSocket()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                return true;

            return false;
        }

        /// <summary>
        /// Label added to log lines about connecting, closing and receiving; subclasses return
        /// their own.
        /// </summary>
        protected virtual string GetName()
        {
            return "Root";
        }

        /// <summary>
        /// For example, 1 after a successful connect, and 0 after Close or a failed attempt.
        /// </summary>
        public bool IsConnected()
        {
            return m_connected > 0;
        }

        /// <summary>
        /// Both queues get 524288 bytes; Send and the receive paths fail and close the connection
        /// once a queue cannot take more.
        /// </summary>
        public virtual void Init()
        {
            m_recvQueue = new PacketQueue2();
            m_recvQueue.Initialize(524288);

            m_sendQueue = new PacketQueue2();
            m_sendQueue.Initialize(524288);

            InitPacketHandler();
        }

        /// <summary>
        /// Disconnect and every send or receive failure end up here. Setting m_closeCalled defers
        /// the OnDisconnected hook to the next ProcessNetwork call.
        /// </summary>
        public void Close()
        {

            if (IsUsingSychronousSocket())
            {
                // socket_writer is null before the first successful blocking connect, and
                // m_closeCalled blocks a second teardown of the same connection.
                if (socket_writer != null && m_closeCalled == false)
                {
                    try
                    {
                        socket_writer.Close();
                        client.GetStream().Dispose();
                        client.Close();
                    }
                    catch (System.Exception e)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("Exception Call Close()  " + e.ToString());
                    }
                }
            }
            else
            {
                // Only the call that brings 1 down to 0 closes the socket. A later call finds 0,
                // decrements it to -1, skips the close, and is reset to 0 just below.
                if (Interlocked.Decrement(ref m_connected) == 0)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("Socket close" + GetName());
                    m_socket.Close();
                }
            }
            // Forced to 0 on both paths, so IsConnected is false after any Close, including the -1
            // case above.
            m_connected = 0;
            m_closeCalled = true;
        
        }

        /// <summary>
        /// Slot 0 stays null: ParsingPacket accepts only types 1 to 7, and each type maps to the
        /// handler that decodes that layout.
        /// </summary>
        protected void InitPacketHandler()
        {
            m_handlers = new PacketHandler[8];

            m_handlers[1] = OnDataPacket;
            m_handlers[2] = OnCommandPacket;
            m_handlers[3] = OnVariabelLengthStringPacket;
            m_handlers[4] = OnCommandPacketWithVariabelLengthString;
            m_handlers[5] = OnBinaryPacketWithVariableLength;
            m_handlers[6] = OnDataPacket4;
            m_handlers[7] = OnSerializedPacket;
        }

        /// <summary>
        /// Returns true on success. In blocking mode excep is always left null; in asynchronous
        /// mode it carries the failure, if one was caught. The asynchronous path waits at most 5000
        /// ms for the connect callback.
        /// </summary>
        public bool Connect(string ip, int port, out Exception excep)
        {
            if (CSUtils.IsDebug())
                Debug.Log("Connect " + ip + " port:" + port);
            excep = null;

            // Queues and handlers are created only on the first Connect, so later reconnects keep
            // the same queues.
            if (!m_isInit)
            {
                m_isInit = true;
                Init();
            }

            // Cleared before each attempt so that state left by a previous connection does not
            // leak into this one.
            m_connected = 0;
            m_closeCalled = false;

            if (System.Net.Sockets.Socket.OSSupportsIPv6 == false)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("Your system does not support IPv6\r\nCheck you have IPv6 enabled and have changed machine.config");
                }
            }

            if (IsUsingSychronousSocket())
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Using Sychronous Socket");

                try
                {
                    // A dual-stack IPv6 TcpClient is preferred whenever the OS supports IPv6.
                    if (System.Net.Sockets.Socket.OSSupportsIPv6 == true)
                    {
                        client = new TcpClient(AddressFamily.InterNetworkV6);
                    }
                    else
                    {
                        client = new TcpClient(AddressFamily.InterNetwork);
                    }

                    client.Connect(ip, port);


                    socket_writer = new BinaryWriter(client.GetStream());
                    m_connected = 1;
                    if (CSUtils.IsDebug())
                        Debug.Log("aa created TcpClient ");


                    return true;
                }
                catch (Exception e)
                {
                    // Marks the attempt closed, so the next ProcessNetwork will still raise
                    // OnDisconnected.
                    Close();
                    if (CSUtils.IsDebug())
                        Debug.Log("Connect Exception: " + e.ToString());
                    return false;

                }
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Using Asychronous Socket");
                try
                {
                    // This path always uses an IPv4 socket, unlike the blocking path above.
                    m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // A signal left by an earlier attempt's late callback doesn't answer this one.
                    m_connectEvent.Reset();
                    m_socket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), this);
                    // No answer in time: the pending connect is cancelled, so it can't connect later.
                    if (!m_connectEvent.WaitOne(5000))
                        m_socket.Close();
                    m_connectEvent.Reset();

                    // m_connected is set only by _ConnectCallback once EndConnect succeeds, so a
                    // timeout or a failed connect leaves it at 0.
                    if (IsConnected())
                    {
                        m_socket.Blocking = false;
                    }
                }
                catch (Exception e)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("Connector connect start exception" + GetName() + "ip:" + ip + "port: " + port);
                    m_connectException = e;
                    excep = m_connectException;

                    if (m_socket != null)
                    {
                        // A socket that never connected can't be shut down (that throws); it is only closed.
                        if (m_socket.Connected)
                            m_socket.Shutdown(SocketShutdown.Both);
                        m_socket.Close();
                    }
                    return false;
                }

                // The receive chain starts only after a connection; from here on each
                // _ReceiveCallback issues the next BeginReceive.
                if (IsConnected())
                {
                    try
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("Try BeginReceive ");
                        m_socket.BeginReceive(m_recvBuffer, 0, 65536, 0, new AsyncCallback(ReceiveCallback), this);
                    }
                    catch (Exception exc)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("Connector connect BeginReceive exception" + exc.ToString());
                        m_socket.Shutdown(SocketShutdown.Both);
                        m_socket.Close();
                        m_connected = 0;
                    }
                }
                else
                {
                    // excep carries the exception the connect callback stored, if any.
                    excep = m_connectException;
                }

                return IsConnected();
            }
        }

        /// <summary>
        /// Static-style trampoline: the instance comes from AsyncState, which Connect set to this.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            CSConnector2 conn = (CSConnector2)ar.AsyncState;
            conn._ConnectCallback(ar);
        }

        /// <summary>
        /// Runs on a thread-pool thread. It must Set m_connectEvent on every path so that Connect
        /// stops waiting without the full 5000 ms.
        /// </summary>
        private void _ConnectCallback(IAsyncResult ar)
        {
            try
            {
                m_socket.EndConnect(ar);
                // This is the only place the asynchronous path marks the connection up; Connect
                // reads it after the wait.
                m_connected = 1;
                if (CSUtils.IsDebug())
                    Debug.Log("_ConnectCallback m_keySerial" + ar.ToString());
            }
            catch (System.ArgumentException e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("_ConnectCallback ArgumentException :" + e.ToString());
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("_ConnectCallback Exception :" + e.ToString());
                m_connectException = e;
                // A socket that never connected can't be shut down (that throws); it is only closed.
                if (m_socket.Connected)
                    m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Close();
            }

            if (CSUtils.IsDebug())
                Debug.Log("called _ConnectCallback :");
            m_connectEvent.Set();
        }

        /// <summary>
        /// Blocking-mode poll, called by ProcessNetwork. It reads only when data is already
        /// buffered, so it never blocks the caller. It returns false only if a stream call throws,
        /// and the caller then closes.
        /// </summary>
        protected bool ReceiveOnShynchnous()
        {
            try
            {
                if (client.GetStream().DataAvailable == true)
                {
                    int bytesRead;
                    bytesRead = client.GetStream().Read(readBuffer, 0, READ_BUFFER_SIZE);
                    m_recvQueue.Add(bytesRead, readBuffer);

                    ParsingPacket();
                }
            }
            catch (System.Exception e)
            {

                if (CSUtils.IsDebug())
                    Debug.Log("ReceiveOnShynchnous Exception :" + e.ToString());
                return false;


            }
            return true;
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            CSConnector2 conn = (CSConnector2)ar.AsyncState;
            conn._ReceiveCallback(ar);
        }

        /// <summary>
        /// Runs on a thread-pool thread and only queues the bytes; parsing waits for
        /// ProcessNetwork.
        /// </summary>
        private void _ReceiveCallback(IAsyncResult ar)
        {
            // After Close, a pending receive that completes is ignored, and no new receive is
            // started.
            if (!IsConnected())
                return;

            try
            {
                SocketError error;
                int bytesRead = m_socket.EndReceive(ar, out error);

                // Zero bytes means the peer closed the connection, which the else branch treats as
                // a disconnect.
                if (bytesRead > 0)
                {
                    if (!m_recvQueue.Add(bytesRead, m_recvBuffer))
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("RecvBuffer overflow");
                        Close();
                        return;
                    }

                    // Re-arms the receive only after m_recvBuffer has been queued, since the next
                    // receive reuses that buffer.
                    m_socket.BeginReceive(m_recvBuffer, 0, 65536, 0, new AsyncCallback(ReceiveCallback), this);
                }
                else
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("else _ReceiveCallback " + GetName() + " bytesRead : " + bytesRead + " error code: " + error);

                    Close();
                }
            }
            catch (System.ArgumentException e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("_ReceiveCallback ArgumentException: " + e.ToString());
            }
            catch (System.Net.Sockets.SocketException se)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("_ReceiveCallback SocketException " + se.ToString());
                // Reset, aborted and refused are the normal ways a peer goes away and get no extra
                // log; every socket error closes the connection.
                switch (se.SocketErrorCode)
                {
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionAborted:
                    case SocketError.ConnectionRefused:
                        break;
                    default:
                        if (CSUtils.IsDebug())
                            Debug.Log("recv socket exception: " + se.SocketErrorCode);
                        if (CSUtils.IsDebug())
                            Debug.Log(se.ToString());
                        break;
                }
                Close();
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log(e.ToString());
                Close();
            }
        }

        /// <summary>
        /// Returns false when not connected, on a blocking write failure, or on send-queue
        /// overflow; the last two also close the connection. In asynchronous mode, true means the
        /// data was queued, not that it was sent.
        /// </summary>
        public bool Send(Int32 length, byte[] byteData)
        {
            if (!IsConnected())
            {
                if (CSUtils.IsDebug())
                    Debug.Log("1 Send  not connected");
                return false;
            }

            if (IsUsingSychronousSocket())
            {
                if (!SendOnSynchronous(length, byteData))
                {
                    Close();
                    return false;
                }

                return true;
            }


            // The lock spans the append and the in-progress check, so _SendCallback cannot drain
            // the queue in between.
            lock (m_sendLock)
            {
                if (!m_sendQueue.Add(length, byteData))
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("SendBuffer overflow");
                    Close();
                    return false;
                }

                // If the queue holds more than what was just added, an earlier send is still in
                // flight and its callback will send this too. For example, queueing 50 bytes while
                // a 100-byte send is pending gives 150 > 50.
                int queueLength = m_sendQueue.GetLength();
                if (queueLength > length)
                {
                    // there is send in progress
                    return true;
                }

                // The queue held only this data, so nothing else is sending; start from its first
                // length bytes.
                return StartSend(length);
            }
        }

        /// <summary>
        /// Peek leaves the bytes queued; they are removed only in _SendCallback once EndSend
        /// reports how many were sent. A partial send therefore leaves the rest for the next
        /// StartSend.
        /// </summary>
        private bool StartSend(Int32 length)
        {
            Byte[] sendBuf = new byte[length];
            m_sendQueue.Peek(length, sendBuf);

            try
            {
                m_socket.BeginSend(sendBuf, 0, length, 0, new AsyncCallback(SendCallback), this);
            }
            catch (ObjectDisposedException e)
            {
                return false;
            }
            catch (System.Exception e)
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Blocking-mode write of the first length bytes of buf, flushed at once; Send closes the
        /// connection when this returns false.
        /// </summary>
        public bool SendOnSynchronous(Int32 length, byte[] buf)
        {
            if (CSUtils.IsDebug())
                Debug.Log("SendOnSynchronous " + length);

            try
            {
                socket_writer.Write(buf, 0, length);
                socket_writer.Flush();
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("SendOnSynchronous Exception : " + e.ToString());
                return false;
            }

            return true;
        }

        private void SendCallback(IAsyncResult ar)
        {
            CSConnector2 conn = (CSConnector2)ar.AsyncState;
            conn._SendCallback(ar);
        }

        /// <summary>
        /// Drains the send queue one BeginSend at a time. Continuing with the example above:
        /// EndSend reports 100, Remove(100) leaves 50, and StartSend(50) sends the 50 bytes queued
        /// during the first send.
        /// </summary>
        private void _SendCallback(IAsyncResult ar)
        {
            if (!IsConnected())
                return;

            try
            {
                int bytesCnt = m_socket.EndSend(ar);

                lock (m_sendLock)
                {
                    // Removes only the bytes confirmed sent, so anything still unsent stays at the
                    // head of the queue.
                    m_sendQueue.Remove(bytesCnt);
                    int queueLength = m_sendQueue.GetLength();
                    if (queueLength == 0)
                        return;

                    // Sends everything queued so far in one call rather than one message at a
                    // time.
                    StartSend(queueLength);
                }
            }
            catch (System.ArgumentException e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("_SendCallback ArgumentException: " + e.ToString());
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                    Debug.Log(e.ToString());
                Close();
            }
        }

        /// <summary>
        /// Polling entry point for the owner's update loop. It raises OnDisconnected first when a
        /// close happened, then reads (blocking mode only) and parses. It returns whether the
        /// connection is still up.
        /// </summary>
        public bool ProcessNetwork()
        {
            // Raises OnDisconnected on this caller's thread rather than in the socket callback
            // that closed the connection.
            if (m_closeCalled == true)
            {

                if (CSUtils.IsDebug())
                    Debug.Log("Call OnDisconnected " + GetName());
                OnDisconnected();
                m_closeCalled = false;

            }


            if (!IsConnected())
                return false;

            if (IsUsingSychronousSocket() == true)
            {
                if (ReceiveOnShynchnous() == false)
                {
                    Close();
                    return false;
                }
            }

            // In blocking mode this is a second parsing pass after the one ReceiveOnShynchnous
            // already ran.
            ParsingPacket();

            return true;
        }

        /// <summary>
        /// Handles at most 500 packets per call, so a burst cannot stall the caller; packets past
        /// that wait for the next call. It stops early when fewer than 7 bytes, or less than a
        /// whole packet, are queued.
        /// </summary>
        protected void ParsingPacket()
        {
            for (int i = 0; i < 500; ++i)
            {
                if (m_recvQueue.GetLength() < CSConnector2.PACKETINFO_HEADERSIZE)
                    break;

                CPacketBasicInfo headerInfo = new CPacketBasicInfo();

                Byte[] headerBuf = new Byte[CSConnector2.PACKETINFO_HEADERSIZE];
                m_recvQueue.Peek(CSConnector2.PACKETINFO_HEADERSIZE, headerBuf);

                // Header bytes are read with BitConverter, so the byte order is the machine's. On
                // a little-endian host, length bytes 0x20 0x00 give 32.
                headerInfo.PacketHeader = headerBuf[0];
                headerInfo.PacketLength = System.BitConverter.ToInt16(headerBuf, 1);
                headerInfo.PacketCommanderID = System.BitConverter.ToInt32(headerBuf, 3);


                // PacketLength counts the whole packet, header included, since the header was only
                // peeked and is still queued. An incomplete packet stays queued until more bytes
                // arrive.
                if (m_recvQueue.GetLength() < headerInfo.PacketLength)
                    break;

                // A non-positive length passes the check above but could never advance the queue,
                // so the connection is closed instead.
                if (headerInfo.PacketLength <= 0)
                {
                    Debug.Log("Arrived PacketLength == . Close" + headerInfo.PacketLength);
                    Close();
                    break;
                }

                // The handler receives the full packet, header included, and parses the header
                // again itself.
                byte[] recvBuf = new Byte[headerInfo.PacketLength];
                m_recvQueue.Get(headerInfo.PacketLength, recvBuf);

                // The packet is already consumed, so an unknown type drops it and ends this pass;
                // the following packets are parsed on the next call.
                if (headerInfo.PacketHeader < 1 || headerInfo.PacketHeader >= 8)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("Invalid header type: " + headerInfo.PacketHeader);
                    ResourceMgr.WriteStack();
                    break;
                }

                // The header type indexes m_handlers directly; for example, type 6 goes to
                // OnDataPacket4.
                m_handlers[headerInfo.PacketHeader](headerInfo.PacketCommanderID, headerInfo.PacketLength, recvBuf);
            }

        }
        /// <summary>
        /// Builds a variable-length string packet with owner EOT_NONE and owner ID 10; any
        /// exception is swallowed, so the caller gets no result.
        /// </summary>
        protected void SendASCIIString(Int32 varType, String str)
        {
            try
            {
                if (CSUtils.IsDebug()) Debug.Log("SendASCIIString ");


                Int32 outlength;
                byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];

                byte[] TEXTPacket = VarParser.ASCII.GetBytes(str);
                Int32 length = TEXTPacket.Length;

                VarParser.MakeVariableLengthStringPacket(varType, length, TEXTPacket, out outlength, buf, VarOwnerType.EOT_NONE, 10L);
                Send(outlength, buf);
            }
            catch (System.Exception e)
            {

            }
        }

        public void SendCommandWithVariableASCIIString(LanvoTra.VariableStringPacket_Parameter Param, String str, VarOwnerType OwnerType, Int64 OwnerID)
        {
            Int32 outlength;
            byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];

            byte[] TEXTPacket = VarParser.ASCII.GetBytes(str);

            Int32 length = TEXTPacket.Length;
            VarParser.MakeCommandPacketWithVariableLenString(Param, length, TEXTPacket, out outlength, buf, OwnerType, OwnerID);
            Send(outlength, buf);
        }

        /// <summary>
        /// Encodes with Encoding.Unicode (UTF-16, two bytes per character, so "ab" is 4 bytes) into
        /// a PACKETSIZE_256 buffer, which is smaller than the buffers the other senders use.
        /// </summary>
        public void SendCommandWithVariableUnicodeString(VariableStringPacket_Parameter Param, String str, VarOwnerType OwnerType, Int64 OwnerID)
        {
            int outlength;

            byte[] buf = new Byte[VarParser.PACKETSIZE_256];
            Array.Clear(buf, 0, VarParser.PACKETSIZE_256);

            byte[] TEXTPacket = new Byte[VarParser.PACKETSIZE_256];
            Array.Clear(TEXTPacket, 0, VarParser.PACKETSIZE_256);

            // Replaces the cleared array allocated above with the encoder's own array.
            TEXTPacket = System.Text.Encoding.Unicode.GetBytes(str);
            Int32 length = TEXTPacket.Length;

            VarParser.MakeCommandPacketWithVariableLenString(Param, length, TEXTPacket, out outlength, buf, OwnerType, OwnerID);
            Send(outlength, buf);

        }

        public void SendBinaryPacket(VariableStringPacket_Parameter Param, int datalength, byte[] Data, VarOwnerType OwnerType, Int64 OwnerID)
        {
            int outlength;
            byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];
            Array.Clear(buf, 0, VarParser.MAX_PACKETSIZE);
            VarParser.MakeBinaryPacket(Param, datalength, Data, out outlength, buf, OwnerType, OwnerID);
            Send(outlength, buf);
        }

        /// <summary>
        /// The enum overload below this one forwards here; both build into SharedOutBuf.
        /// </summary>
        public void SendSerialPacket(PacketCommandID PacketHeader, int datalength, byte[] Data)
        {
            Int32 outlength = 0;
            VarParser.MakeSerialPacket((int)PacketHeader, datalength, Data, ref outlength, SharedOutBuf);
            Send(outlength, SharedOutBuf);
        }

        public void SendSerialPacket(int PacketHeader, int datalength, byte[] Data) { SendSerialPacket((PacketCommandID)PacketHeader, datalength, Data); }

        /// <summary>
        /// Sends a command packet carrying exactly one command for the given owner.
        /// </summary>
        public void SendCommandOne(PacketCommandID commandID, VarOwnerType OwnerType, Int64 OwnerID)
        {
            Int32 outlength;
            List<CommandDataPair> cdList = new List<CommandDataPair>();
            CommandDataPair hometown_main_view = new CommandDataPair();
            hometown_main_view.CommandID = commandID;
            cdList.Add(hometown_main_view);

            byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeCommandPacket(cdList, out outlength, buf, OwnerType, OwnerID);
            Send(outlength, buf);
        }

        public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, Int64 OwnerID)
        {
            SendVarOne(varID, Value, OwnerType, OwnerID, 0);
        }

        /// <summary>
        /// The shorter overload passes 0 for commander1. The single pair goes through the same
        /// MakeDataPacket path as SendVar.
        /// </summary>
        public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, Int64 OwnerID, int commander1)
        {
            Int32 outlength;
            List<VarDataPair> vardataList = new List<VarDataPair>();
            VarDataPair vardata = new VarDataPair();
            vardata.Var = varID;
            vardata.Value = Value;
            vardataList.Add(vardata);

            byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeDataPacket(vardataList, out outlength, buf, OwnerType, OwnerID, commander1);
            Send(outlength, buf);
        }

        public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, Int64 OwnerID)
        {
            SendVar(vardataList, OwnerType, OwnerID, 0);
        }

        public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, Int64 OwnerID, int commander1)
        {
            Int32 outlength;
            byte[] buf = new Byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeDataPacket(vardataList, out outlength, buf, OwnerType, OwnerID, commander1);
            Send(outlength, buf);
        }


        /// <summary>
        /// Handler for type 1: every parsed pair is delivered through OnData, one call per pair, in
        /// packet order.
        /// </summary>
        protected void OnDataPacket(Int32 PacketCommanderID, int length, byte[] buf)
        {
            VarDataPacketHeaderPart headerpart;
            List<VarDataPair> dataList = LanvoTra.VarParser.ParseDataPacket(length, buf, out headerpart);
            // Packets with this owner type are logged as errors and none of their pairs are
            // delivered.
            if (headerpart.OwnerType == (int)VarOwnerType.EOT_REPEATED_VAR_PACKETS)
            {
                Debug.LogError("CatagorieDataSet arrived header: " + PacketCommanderID + " length: " + length);
            }
            else
            {
                for (int i = 0; i < dataList.Count; ++i)
                {
                    VarDataPair v = dataList[i];
                    OnData(v.Var, v.Value);
                }
            }
        }



        /// <summary>
        /// Decodes a base-128 varint. Each byte gives its low 7 bits, lowest group first, and a set
        /// high bit means another byte follows. index is advanced past the bytes read. For example,
        /// 0xAC 0x02 gives 0x2C | (0x02 &lt;&lt; 7) = 300.
        /// </summary>
        public void ReadVarint64(byte[] buf, ref int index, ref ulong result)
        {
            int shift = 0;
            result = 0U;
            while (shift < 64)
            {
                byte b = buf[index++];
                // The mask keeps the shift within 0 to 63; the loop stops after ten bytes, once
                // shift passes 63.
                result |= (ulong)(b & 0x7F) << ((shift & 0x3F));

                if ((b & 0x80) == 0)
                {
                    return;
                }
                shift += 7;
            }
        }

        /// <summary>
        /// Checks that the varint at index ends before end: it looks for a byte with the high bit
        /// clear within ten bytes. Ten in-range bytes that all have the continuation bit also
        /// count, since ReadVarint64 stops after ten bytes anyway.
        /// </summary>
        private static bool HasVarint64(byte[] buf, int index, int end)
        {
            for (int n = 0; n < 10; ++n)
            {
                if (index + n >= end)
                    return false;
                if ((buf[index + n] & 0x80) == 0)
                    return true;
            }
            return true;
        }


        /// <summary>
        /// Handler for type 6. After the 7-byte header come an Int64 owner ID, an owner-type byte,
        /// two fixed pairs (Int16 var, Int64 value) and Int16 StartID. Then UInt16 FlagCount, a
        /// FlagLen byte, FlagLen bitmask bytes and one varint per set bit. Var IDs count up from
        /// StartID.
        /// </summary>
        protected void OnDataPacket4(Int32 PacketCommanderID, int length, byte[] buf)
        {
            VarDataPacketHeaderPart2 headerpart = new VarDataPacketHeaderPart2();
            int bufferIdx = 0;

            // Header 7, owner ID 8, owner type 1, two 10-byte pairs, StartID 2, FlagCount 2,
            // FlagLen 1: 41 bytes before the bitmask.
            const int fixedPartLength = 1 + 2 + 4 + 8 + 1 + 10 + 10 + 2 + 2 + 1;
            // Bounds all reads by both the declared length and the real buffer size.
            int end = Math.Min(length, buf.Length);
            if (end < fixedPartLength)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Invalid DataPacket4 length: " + length);
                return;
            }

            headerpart.hbasic.PacketHeader = buf[bufferIdx];
            bufferIdx += 1;
            headerpart.hbasic.PacketLength = System.BitConverter.ToInt16(buf, bufferIdx);
            bufferIdx += 2;
            headerpart.hbasic.PacketCommanderID = System.BitConverter.ToInt32(buf, bufferIdx);
            bufferIdx += 4;

            Int64 id = System.BitConverter.ToInt64(buf, bufferIdx);
            bufferIdx += 8;


            byte OwnerType = buf[bufferIdx];
            bufferIdx += 1;


            List<VarDataPair> DataList = new List<VarDataPair>();

            VarDataPair v1 = new VarDataPair();
            v1.Var = System.BitConverter.ToInt16(buf, bufferIdx);
            bufferIdx += 2;
            v1.Value = System.BitConverter.ToInt64(buf, bufferIdx);
            bufferIdx += 8;
            DataList.Add(v1);

            VarDataPair v2 = new VarDataPair();
            v2.Var = System.BitConverter.ToInt16(buf, bufferIdx);
            bufferIdx += 2;
            v2.Value = System.BitConverter.ToInt64(buf, bufferIdx);
            bufferIdx += 8;
            DataList.Add(v2);




            // Flag bit i stands for variable StartID + i.
            Int16 StartID = System.BitConverter.ToInt16(buf, bufferIdx);
            bufferIdx += 2;
            UInt16 FlagCount = System.BitConverter.ToUInt16(buf, bufferIdx);
            bufferIdx += 2;

            int i;
            // Categorized packets first get one zero-valued entry per flag, at list index i + 2
            // after the two fixed pairs; set bits overwrite them below. Other owner types append
            // only the variables whose bit is set.
            if (OwnerType == (int)VarOwnerType.EOT_CATEGORIZED_VAR_PACKETS)
            {
                for (i = 0; i < FlagCount; ++i)
                {
                    VarDataPair v = new VarDataPair();
                    v.Var = StartID + i;
                    v.Value = 0;
                    DataList.Add(v);
                }
            }

            byte FlagLen = buf[bufferIdx];
            bufferIdx++;
            // The bitmask must fit in the packet and hold at least FlagCount bits. For example,
            // FlagCount 10 needs FlagLen of at least 2.
            if (bufferIdx + FlagLen > end || FlagCount > FlagLen * 8)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Invalid DataPacket4 flags: " + FlagLen + " count: " + FlagCount);
                return;
            }
            byte[] Flags = new byte[FlagLen];

            Array.Copy(buf, bufferIdx, Flags, 0, FlagLen);
            bufferIdx += FlagLen;

            // Bits are read lowest first within each byte. For example, i = 9 tests bit 1 of
            // Flags[1].
            for (i = 0; i < FlagCount; ++i)
            {
                int index = i / 8;
                int pos = i % 8;
                if ((Flags[index] & (0x00000001 << pos)) != 0)
                {
                    VarDataPair v = new VarDataPair();
                    v.Var = StartID + i;

                    ulong result = 0;
                    if (!HasVarint64(buf, bufferIdx, end))
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("Invalid DataPacket4 value at: " + bufferIdx);
                        return;
                    }
                    ReadVarint64(buf, ref bufferIdx, ref result);
                    v.Value = (long)result;

                    // Categorized packets replace the pre-filled zero at the same position, so
                    // their list always has 2 + FlagCount entries.
                    if (OwnerType == (int)VarOwnerType.EOT_CATEGORIZED_VAR_PACKETS)
                    {
                        DataList[i + 2] = v;
                    }
                    else
                    {
                        DataList.Add(v);
                    }
                }
            }


            // The Int64 read after the header is passed as the owner ID.
            OnCatagorieData(DataList, id);
        }


        /// <summary>
        /// Handler for type 2: each command is delivered separately, all with the owner type and ID
        /// from the packet header.
        /// </summary>
        protected void OnCommandPacket(Int32 PacketCommanderID, int length, byte[] buf)
        {
            CommandPacketHeaderPart headerpart;
            List<CommandDataPair> dataList = VarParser.ParseCommandPacket(length, out headerpart, buf);
            for (int i = 0; i < dataList.Count; ++i)
            {
                CommandDataPair v = dataList[i];
                OnCommand(v.CommandID, (VarOwnerType)headerpart.OwnerType, headerpart.OwnerID);
            }
        }

        /// <summary>
        /// The hook gets the decoded length together with the whole MAX_PACKETSIZE buffer.
        /// </summary>
        protected void OnVariabelLengthStringPacket(Int32 PacketCommanderID, int length, byte[] buf)
        {
            int outlength;
            byte[] outbuf = new byte[VarParser.MAX_PACKETSIZE];

            VariableStringPacketHeaderPart headerpart;
            VarParser.ParseVariableLengthStringPacket(out headerpart, out outlength, outbuf, length, buf);
            OnVariableString(headerpart.varType, outlength, (VarOwnerType)headerpart.OwnerType, headerpart.OwnerID, outbuf);
        }

        protected void OnCommandPacketWithVariabelLengthString(Int32 PacketCommanderID, int length, byte[] buf)
        {
            int outlength;
            byte[] outbuf = new byte[VarParser.MAX_PACKETSIZE];

            CommandPacketWithVariableLenStringHeaderPart headerPartPacket;
            VarParser.ParseCommandPacketWithVariableLenString(out headerPartPacket, out outlength, outbuf, length, buf);
            OnCommandWithVariableLengthString(headerPartPacket, outlength, outbuf);
        }

        protected void OnBinaryPacketWithVariableLength(Int32 PacketCommanderID, int length, byte[] buf)
        {
            int outlength;
            byte[] outbuf = new byte[VarParser.MAX_PACKETSIZE];
            BinaryPacketHeaderPart headerPartPacket;
            VarParser.ParseBinaryPacket(out headerPartPacket, out outlength, outbuf, length, buf);
            OnBinaryPacketArrived(headerPartPacket, outlength, outbuf);

        }

        /// <summary>
        /// Handler for type 7. The payload is everything after SerialPacketHeaderPart, and the hook
        /// receives the commander ID from the packet header. A packet shorter than that header part
        /// is logged and not delivered.
        /// </summary>
        protected void OnSerializedPacket(Int32 PacketCommanderID, int length, byte[] arrivedBuf)
        {
            Int32 SerialPacketHeaderPartLength = SerialPacketHeaderPart.GetLength();

            Int32 dataLength = length - SerialPacketHeaderPartLength;
            int buflen = dataLength;
            // An empty payload still gets a one-byte buffer. When length equals the header-part
            // length, the hook receives dataLength 0 and that single zero byte.
            if (buflen <= 0)
            {
                buflen = 1;
            }
            byte[] DataBuf = new Byte[buflen];


            if (length >= SerialPacketHeaderPartLength)
            {
                if (dataLength > 0)
                {
                    Array.Copy(arrivedBuf, SerialPacketHeaderPart.GetLength(), DataBuf, 0, dataLength);
                }

                OnSerializedPacketArrived(PacketCommanderID, dataLength, DataBuf);
            }
            else
            {
                Debug.LogError("Sericalized Packet Error");
            }
        }


        /// <summary>
        /// Default hooks do nothing. ParsingPacket calls them from inside ProcessNetwork, on the
        /// caller's thread.
        /// </summary>
        protected virtual void OnData(Int64 Var, Int64 Value)
        {
        }

        protected virtual void OnIntDataList(long var, List<CommandDataPair> DataList)
        {
        }

        protected virtual void OnCatagorieData(List<VarDataPair> DataList, long OwnerID)
        {
        }

        protected virtual void OnCommand(PacketCommandID CommandID, VarOwnerType type, Int64 OwnerID)
        {
        }

        protected virtual void OnVariableString(Int32 varType, Int32 length, VarOwnerType type, Int64 OwnerID, params byte[] buf)
        {
        }

        protected virtual void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, Int32 strLength, params byte[] strContents)
        {
        }

        protected virtual void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, Int32 strLength, params byte[] strContents)
        {
        }

        protected virtual void OnSerializedPacketArrived(Int32 a_PacketCommanderID, Int32 dataLength, params byte[] DataBuf)
        {
        }

        /// <summary>
        /// Closes immediately; OnDisconnected follows on the next ProcessNetwork call.
        /// </summary>
        public virtual void Disconnect()
        {
            Close();
        }

        /// <summary>
        /// Called once per Close, through ProcessNetwork's check of m_closeCalled.
        /// </summary>
        public virtual void OnDisconnected()
        {
        }
    }
}
