// Stand-in for the game's login and game server
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    /// <summary>
    /// The game port: the login with the login server's ticket, the first character, the account
    /// and player data and GC_LOAD, and the chat login that follows, as CSGameConnector asks and
    /// CSPlayer.OnCommand / CSGameConnector.OnCatagorieData read the answers.
    /// The jobs' requests are answered by methods marked [Answers] in the other GameService.*.cs
    /// files; [OnLoad] methods add their part of the player's data before GC_LOAD, and
    /// [OnNewCharacter] methods give a new character its start.
    /// </summary>
    public partial class GameService
    {
        private readonly AccountStore m_accounts;
        private readonly long m_serverId;
        private readonly ServerSettings m_settings;
        private readonly Dictionary<PacketCommandID, MethodInfo> m_handlers = new Dictionary<PacketCommandID, MethodInfo>();
        private readonly List<MethodInfo> m_onLoad = new List<MethodInfo>();
        private readonly List<MethodInfo> m_onNewCharacter = new List<MethodInfo>();
        // The characters connected now, by AID.
        private readonly ConcurrentDictionary<long, Session> m_online = new ConcurrentDictionary<long, Session>();

        public GameService(AccountStore accounts, long serverId, ServerSettings settings = null)
        {
            m_accounts = accounts;
            m_serverId = serverId;
            m_settings = settings ?? new ServerSettings();
            foreach (MethodInfo method in typeof(GameService).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                foreach (AnswersAttribute answers in method.GetCustomAttributes<AnswersAttribute>())
                    m_handlers.Add(answers.Command, method);
                if (method.GetCustomAttribute<OnLoadAttribute>() != null)
                    m_onLoad.Add(method);
                if (method.GetCustomAttribute<OnNewCharacterAttribute>() != null)
                    m_onNewCharacter.Add(method);
            }
            m_onLoad.Sort((a, b) => a.GetCustomAttribute<OnLoadAttribute>().Order.CompareTo(b.GetCustomAttribute<OnLoadAttribute>().Order));
        }

        /// <summary>The player's vars again (USERINFO), after money or level changed.</summary>
        public void SendPlayerVars(Session session)
        {
            VarDataPair key = new VarDataPair { Var = (long)PlayerInfoVar.USERINFO_PAR4, Value = session.Account.Aid };
            session.Connection.SendCategorized(session.Account.Aid, key, key, m_accounts.PlayerVarsOf(session.Account));
        }

        /// <summary>The session of a character connected now, or null.</summary>
        public Session Online(long aid)
        {
            Session session;
            return m_online.TryGetValue(aid, out session) ? session : null;
        }

        public IEnumerable<Session> AllOnline()
        {
            return m_online.Values;
        }

        public void Serve(PacketConnection connection)
        {
            Account account = null;
            Session session = null;
            try
            {
                Serve(connection, ref account, ref session);
            }
            finally
            {
                if (session != null)
                    m_online.TryRemove(new KeyValuePair<long, Session>(session.Account.Aid, session));
            }
        }

        private void Serve(PacketConnection connection, ref Account account, ref Session session)
        {
            byte[] packet;
            while ((packet = connection.Receive()) != null)
            {
                PacketCommandID? command = PacketConnection.SerialCommand(packet);
                CInputBuffer request = PacketConnection.SerialData(packet);
                if (command == PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN)
                {
                    account = Login(connection, request, ref session);
                    if (account == null)
                        return;
                }
                else if (account == null)
                {
                    Console.WriteLine("game: request " + command + " before login");
                    return;
                }
                else if (command == PacketCommandID.PCCOMMAND_CG_REQ_OPEN_COMMANDER_BIN_VAR1 && account.Aid == 0)
                {
                    bool useRandom = request.ReadVarint64() != 0;
                    m_accounts.MakeCharacter(account, request.ReadUnicodeString(), useRandom);
                    object[] made = { account };
                    foreach (MethodInfo start in m_onNewCharacter)
                        m_accounts.Update(() => start.Invoke(this, made));
                    Console.WriteLine("game: " + account.Id + " made " + account.CharacterName);
                    session = new Session(account, connection);
                    Load(session);
                }
                else if (command == PacketCommandID.PCCOMMAND_CG_REQ_CHC_LOGIN)
                {
                    // The client waits for no answer; a wrong pair is only logged.
                    long aid = request.ReadVarint64();
                    bool known = aid == account.Aid && request.ReadVarint64() == account.AuthCode;
                    Console.WriteLine("game: chat login of " + aid + (known ? "" : " refused"));
                }
                else if (command != null && session != null && m_handlers.TryGetValue(command.Value, out MethodInfo handler))
                {
                    try
                    {
                        handler.Invoke(this, new object[] { session, request });
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine("game: " + command + " failed: " + e.InnerException);
                    }
                }
                else
                {
                    Console.WriteLine("game: no answer to packet kind " + packet[0] + " command " + command);
                }
            }
        }

        private Account Login(PacketConnection connection, CInputBuffer request, ref Session session)
        {
            long pubId = request.ReadVarint64();
            long authCode = request.ReadVarint64();
            long serverId = request.ReadVarint64();

            Account account = m_accounts.FindByTicket(pubId, authCode);
            if (account == null || serverId != m_serverId)
            {
                Console.WriteLine("game: refused ticket of " + pubId);
                connection.SendSerial(PacketCommandID.PCOMMANDID_LC_REQUEST_LOGIN_DENY, null);
                return null;
            }
            account.LastServerId = m_serverId;

            if (account.Aid == 0)
                connection.SendCommand(PacketCommandID.PCCOMMANDID_GC_INSERT_NEWCHARRACTER_NAME, VarOwnerType.VAROWNER_USER, 0);
            else
            {
                session = new Session(account, connection);
                Load(session);
            }
            return account;
        }

        /// <summary>
        /// The player's AID first (GetMyAID, and OnCatagorieData tells own data by it), then the
        /// player's vars in the USERINFO category and the player's nation, then GC_LOAD, on which the client goes to the
        /// lobby.
        /// </summary>
        private void Load(Session session)
        {
            Account account = session.Account;
            PacketConnection connection = session.Connection;
            m_online[account.Aid] = session;
            List<VarDataPair> myVars = new List<VarDataPair>();
            myVars.Add(new VarDataPair { Var = (long)GlobalVar.MyVarName.ID, Value = account.Aid });
            myVars.Add(new VarDataPair { Var = (long)GlobalVar.MyVarName.GM_MODE, Value = account.Gm ? 1 : 0 });
            connection.SendData(myVars, VarOwnerType.VAROWNER_USER, account.Aid);

            // The client reads only the first key of this category.
            SendPlayerVars(session);

            // The player's nation (PlayerInfoManager.GetMyNation is nation 1), which the lobby
            // reads its quests and buildings from; none are held yet. The client drops a category
            // without data, so it carries the nation's imperial commander type (none).
            VarDataPair nation = new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = 1 };
            VarDataPair nationOnly = new VarDataPair { Var = (long)NationVar.IMPERIAL_COMMANDER_TYPE, Value = 0 };
            connection.SendCategorized(account.Aid, nation, nationOnly, new SortedDictionary<long, long> { { (long)NationVar.IMPERIAL_COMMANDER_TYPE, 0 } });

            List<KeyValuePair<long, KeyValuePair<long, SortedDictionary<long, long>>>> objects = m_accounts.Read(() =>
                account.NationObjects.SelectMany(kind => kind.Value.Select(o => new KeyValuePair<long, KeyValuePair<long, SortedDictionary<long, long>>>(kind.Key,
                    new KeyValuePair<long, SortedDictionary<long, long>>(o.Key, new SortedDictionary<long, long>(o.Value))))).ToList());
            foreach (var o in objects)
                session.SendNationObject(o.Key, o.Value.Key, o.Value.Value);

            foreach (MethodInfo load in m_onLoad)
                load.Invoke(this, new object[] { session });

            connection.SendCommand(PacketCommandID.PCCOMMANDID_GC_LOAD, VarOwnerType.VAROWNER_USER, account.Aid);
        }
    }
}
