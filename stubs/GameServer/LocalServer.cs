// Stand-in for the game's login and game server
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// The login and the game port on 127.0.0.1, a thread per client, one account store.
    /// </summary>
    public class LocalServer : IDisposable
    {
        // The one game server the login server lists.
        public const long SERVER_ID = 1;

        private readonly ServerSettings m_settings;
        private readonly AccountStore m_accounts;
        private TcpListener m_loginListener;
        private TcpListener m_gameListener;

        public int LoginPort { get; private set; }
        public int GamePort { get; private set; }
        // The game port's service (its online sessions), for tests that act as another part of the server.
        public GameService Game { get; private set; }

        public LocalServer(ServerSettings settings, AccountStore accounts)
        {
            m_settings = settings;
            m_accounts = accounts;
        }

        /// <summary>Port 0 takes a free port; LoginPort and GamePort tell which.</summary>
        public void Start(int loginPort, int gamePort)
        {
            m_gameListener = Listen(gamePort);
            GamePort = ((IPEndPoint)m_gameListener.LocalEndpoint).Port;
            m_loginListener = Listen(loginPort);
            LoginPort = ((IPEndPoint)m_loginListener.LocalEndpoint).Port;

            // The client is told the game server's address from the settings, with the port
            // actually bound.
            LoginService login = new LoginService(m_accounts, SERVER_ID, m_settings.GameServerIP, GamePort);
            GameService game = Game = new GameService(m_accounts, SERVER_ID, m_settings);
            StartAccepting(m_loginListener, login.Serve);
            StartAccepting(m_gameListener, game.Serve);
        }

        public void Dispose()
        {
            m_loginListener?.Stop();
            m_gameListener?.Stop();
        }

        private static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            return listener;
        }

        private static void StartAccepting(TcpListener listener, Action<PacketConnection> serve)
        {
            Thread accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (SocketException)
                    {
                        return; // stopped
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    Thread session = new Thread(() => Serve(client, serve));
                    session.IsBackground = true;
                    session.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        private static void Serve(TcpClient client, Action<PacketConnection> serve)
        {
            using (PacketConnection connection = new PacketConnection(client))
            {
                try
                {
                    serve(connection);
                }
                catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is System.IO.InvalidDataException)
                {
                    Console.WriteLine("connection dropped: " + e.Message);
                }
            }
        }
    }
}
