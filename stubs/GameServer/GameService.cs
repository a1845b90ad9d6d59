// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    /// <summary>
    /// The game port: the login with the login server's ticket, the first character, the account
    /// and player data and GC_LOAD, and the chat login that follows, as CSGameConnector asks and
    /// CSPlayer.OnCommand / CSGameConnector.OnCatagorieData read the answers.
    /// </summary>
    public class GameService
    {
        private readonly AccountStore m_accounts;
        private readonly long m_serverId;

        public GameService(AccountStore accounts, long serverId)
        {
            m_accounts = accounts;
            m_serverId = serverId;
        }

        public void Serve(PacketConnection connection)
        {
            Account account = null;
            byte[] packet;
            while ((packet = connection.Receive()) != null)
            {
                PacketCommandID? command = PacketConnection.SerialCommand(packet);
                CInputBuffer request = PacketConnection.SerialData(packet);
                if (command == PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN)
                {
                    account = Login(connection, request);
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
                    Console.WriteLine("game: " + account.Id + " made " + account.CharacterName);
                    Load(connection, account);
                }
                else if (command == PacketCommandID.PCCOMMAND_CG_REQ_CHC_LOGIN)
                {
                    // The client waits for no answer; a wrong pair is only logged.
                    long aid = request.ReadVarint64();
                    bool known = aid == account.Aid && request.ReadVarint64() == account.AuthCode;
                    Console.WriteLine("game: chat login of " + aid + (known ? "" : " refused"));
                }
                else
                {
                    Console.WriteLine("game: no answer to packet kind " + packet[0] + " command " + command);
                }
            }
        }

        private Account Login(PacketConnection connection, CInputBuffer request)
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
                Load(connection, account);
            return account;
        }

        /// <summary>
        /// The player's AID first (GetMyAID, and OnCatagorieData tells own data by it), then the
        /// player's vars in the USERINFO category and the player's nation, then GC_LOAD, on which the client goes to the
        /// lobby.
        /// </summary>
        private void Load(PacketConnection connection, Account account)
        {
            List<VarDataPair> myVars = new List<VarDataPair>();
            myVars.Add(new VarDataPair { Var = (long)GlobalVar.MyVarName.ID, Value = account.Aid });
            myVars.Add(new VarDataPair { Var = (long)GlobalVar.MyVarName.GM_MODE, Value = 0 });
            connection.SendData(myVars, VarOwnerType.VAROWNER_USER, account.Aid);

            // The client reads only the first key of this category.
            VarDataPair key = new VarDataPair { Var = (long)PlayerInfoVar.USERINFO_PAR4, Value = account.Aid };
            connection.SendCategorized(account.Aid, key, key, m_accounts.PlayerVarsOf(account));

            // The player's nation (PlayerInfoManager.GetMyNation is nation 1), which the lobby
            // reads its quests and buildings from; none are held yet. The client drops a category
            // without data, so it carries the nation's imperial commander type (none).
            VarDataPair nation = new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = 1 };
            VarDataPair nationOnly = new VarDataPair { Var = (long)NationVar.IMPERIAL_COMMANDER_TYPE, Value = 0 };
            connection.SendCategorized(account.Aid, nation, nationOnly, new SortedDictionary<long, long> { { (long)NationVar.IMPERIAL_COMMANDER_TYPE, 0 } });

            connection.SendCommand(PacketCommandID.PCCOMMANDID_GC_LOAD, VarOwnerType.VAROWNER_USER, account.Aid);
        }
    }
}
