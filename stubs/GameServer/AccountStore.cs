// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using LanvoTra;

namespace GameServer
{
    /// <summary>An account and its character; each job's GameService file adds the state it keeps in Account.*.cs.</summary>
    public partial class Account
    {
        public long Usn;
        public string Id;
        public string Password;
        public string DeviceId;
        // Handed out by the login server; the game login must bring both back.
        public long PubId;
        public long AuthCode;
        // 0 until the character is made on the game server.
        public long Aid;
        public string CharacterName;
        public long LastServerId;
        // The player's own vars (PlayerDR ids), sent in the USERINFO category.
        public SortedDictionary<long, long> PlayerVars = new SortedDictionary<long, long>();
        // The objects of the player's nation (NATION_PAR1 1), by their key var (22004 commander,
        // 22012 item, 22016 quest...) and object id, each with its vars; all are sent at load.
        public SortedDictionary<long, SortedDictionary<long, SortedDictionary<long, long>>> NationObjects = new SortedDictionary<long, SortedDictionary<long, SortedDictionary<long, long>>>();
        public long LastObjectId;

        /// <summary>The objects of one key var, made empty the first time.</summary>
        public SortedDictionary<long, SortedDictionary<long, long>> Objects(long keyVar)
        {
            SortedDictionary<long, SortedDictionary<long, long>> objects;
            if (!NationObjects.TryGetValue(keyVar, out objects))
                NationObjects[keyVar] = objects = new SortedDictionary<long, SortedDictionary<long, long>>();
            return objects;
        }

        /// <summary>Adds an object with a new id of this account's; returns the id.</summary>
        public long AddObject(long keyVar, SortedDictionary<long, long> vars)
        {
            long id = Aid * 100000 + ++LastObjectId;
            Objects(keyVar)[id] = vars;
            return id;
        }
    }

    /// <summary>
    /// Accounts of this run, in memory, shared by the login and the game port.
    /// </summary>
    public partial class AccountStore
    {
        // The var CSUsersInfo.GetPlayerLevel reads.
        public const long PLAYER_LEVEL_VAR = 10030;

        private readonly object m_lock = new object();
        private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        private long m_lastUsn = 0;
        private long m_lastAid = 0;
        private readonly string m_path;

        public AccountStore() { }

        /// <summary>Accounts kept in a file between runs (read now, written on each change).</summary>
        public AccountStore(string path)
        {
            m_path = path;
            if (File.Exists(path))
                foreach (Account account in JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(path), s_json))
                {
                    m_accounts[account.Id] = account;
                    m_lastUsn = Math.Max(m_lastUsn, account.Usn);
                    m_lastAid = Math.Max(m_lastAid, account.Aid);
                }
        }

        private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

        private void Save()
        {
            if (m_path != null)
                File.WriteAllText(m_path, JsonSerializer.Serialize(new List<Account>(m_accounts.Values), s_json));
        }

        /// <summary>A guest account for a device: a new id and a random password.</summary>
        public Account Register(string deviceId)
        {
            lock (m_lock)
            {
                Account account = new Account();
                account.Usn = ++m_lastUsn;
                account.Id = "guest" + account.Usn;
                account.Password = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
                account.DeviceId = deviceId;
                account.PubId = account.Usn;
                m_accounts.Add(account.Id, account);
                Save();
                return account;
            }
        }

        /// <summary>The account, with a fresh auth code for the game login; null on a wrong id or password.</summary>
        public Account Login(string id, string password)
        {
            lock (m_lock)
            {
                Account account;
                if (!m_accounts.TryGetValue(id, out account) || account.Password != password)
                    return null;
                account.AuthCode = RandomNumberGenerator.GetInt32(1, int.MaxValue);
                return account;
            }
        }

        public Account FindByTicket(long pubId, long authCode)
        {
            lock (m_lock)
            {
                foreach (Account account in m_accounts.Values)
                {
                    if (account.PubId == pubId && account.AuthCode != 0 && account.AuthCode == authCode)
                        return account;
                }
                return null;
            }
        }

        /// <summary>A random name is asked for with the client's placeholder name, so the server picks one.</summary>
        public void MakeCharacter(Account account, string name, bool useRandom)
        {
            lock (m_lock)
            {
                account.Aid = ++m_lastAid;
                account.CharacterName = useRandom ? "Lord" + account.Aid : name;
                account.PlayerVars[PLAYER_LEVEL_VAR] = 1;
                account.PlayerVars[VAR_NAME.VARNAME_gold] = 0;
                account.PlayerVars[VAR_NAME.VARNAME_silver] = 0;
                account.PlayerVars[VAR_NAME.VARNAME_cash] = 0;
                Save();
            }
        }

        /// <summary>Runs a change of accounts' state under the store's lock, then writes the file.</summary>
        public void Update(Action change)
        {
            lock (m_lock)
            {
                change();
                Save();
            }
        }

        /// <summary>Reads accounts' state under the store's lock.</summary>
        public T Read<T>(Func<T> read)
        {
            lock (m_lock)
            {
                return read();
            }
        }

        /// <summary>The account whose character has this AID or name, or null.</summary>
        public Account FindCharacter(long aid, string name = null)
        {
            lock (m_lock)
            {
                foreach (Account account in m_accounts.Values)
                {
                    if (account.Aid != 0 && (account.Aid == aid || (name != null && account.CharacterName == name)))
                        return account;
                }
                return null;
            }
        }

        public List<Account> Characters()
        {
            lock (m_lock)
            {
                return m_accounts.Values.Where(account => account.Aid != 0).ToList();
            }
        }

        /// <summary>A copy of the player's vars, safe to read while another port changes them.</summary>
        public SortedDictionary<long, long> PlayerVarsOf(Account account)
        {
            lock (m_lock)
            {
                return new SortedDictionary<long, long>(account.PlayerVars);
            }
        }

        public int CharacterCount()
        {
            lock (m_lock)
            {
                int count = 0;
                foreach (Account account in m_accounts.Values)
                {
                    if (account.Aid != 0)
                        count++;
                }
                return count;
            }
        }
    }
}
