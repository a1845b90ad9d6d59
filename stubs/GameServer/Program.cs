// Stand-in for the game's login and game server
//
// What it answers: the start path (login as a guest, first run registering, later runs logging
// in with the stored id, then the lobby), traced through CSLoginConnector, CSGameConnector and
// CSPlayer*.cs. Every request is a serial packet; "->" is the answer.
// Login port (LoginServerPort):
//   CL_REQUEST_REGISTER_ACCOUNT: ascii phone info, ascii device id
//     -> PCCOMMAND_GC_ACK_REQGUESTID_BIN_VAR3 serial: varint usn (non-zero), ascii id, ascii password
//   CL_REQUEST_LOGIN: ascii id, ascii password, varint platform, varint exe version
//     wrong id or password -> PCOMMANDID_LC_REQUEST_LOGIN_DENY serial
//     else -> data packet USER_PUB_ID_VAR, USER_OPT_N_AUTH_CODE_VAR (a new code each login)
//          -> binary packet PCCOMMAND_GC_SERVERLIST_BIN: the game server (GameServerIP, the bound
//             game port)
//          -> PCOMMANDID_LC_REQUEST_LOGIN_OK serial: ascii device id, ascii id, ascii password,
//             varint link result (none)
// Game port (GameServerPort), after the client connects to the listed server:
//   PCCOMMAND_CG_REQUEST_LOGIN: varint pub id, varint auth code, varint server id, varint
//   platform, varint exe version, unicode phone info
//     unknown ticket -> PCOMMANDID_LC_REQUEST_LOGIN_DENY serial, connection closed
//     no character yet -> command PCCOMMANDID_GC_INSERT_NEWCHARRACTER_NAME
//       PCCOMMAND_CG_REQ_OPEN_COMMANDER_BIN_VAR1: varint use random, unicode name
//         -> the character is made, then the load below
//     else -> data packet GlobalVar.MyVarName ID (the AID) and GM_MODE
//          -> categorised packet (kind 6) USERINFO_PAR4: level, gold, silver, cash
//          -> categorised packet NATION_PAR1 1 / IMPERIAL_COMMANDER_TYPE: the player's nation
//          -> command PCCOMMANDID_GC_LOAD (the client goes to the lobby)
//   PCCOMMAND_CG_REQ_CHC_LOGIN (sent on GC_LOAD): varint AID, varint auth code -> checked, no answer
//   The lobby's other requests (loading complete, login mail) are logged; the client waits for
//   no answer to them.
// The jobs' requests: each GameService.*.cs file lists at its top the requests it answers.
// Accounts and the characters made live in memory for the run, or in the --accounts file.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// GameServer [settings file] [--port N] [--game-port N] [--accounts FILE]: the settings file is the client's
        /// (else LANVOTRA_SETTINGS); a port option overrides the settings, 0 takes a free port.
        /// </summary>
        public static int Main(string[] args)
        {
            string path = Environment.GetEnvironmentVariable("LANVOTRA_SETTINGS");
            int? loginPort = null;
            int? gamePort = null;
            string accounts = null;
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    loginPort = int.Parse(args[++i]);
                else if (args[i] == "--game-port" && i + 1 < args.Length)
                    gamePort = int.Parse(args[++i]);
                else if (args[i] == "--accounts" && i + 1 < args.Length)
                    accounts = args[++i];
                else
                    path = args[i];
            }
            if (string.IsNullOrEmpty(path))
            {
                Console.Error.WriteLine("usage: GameServer <settings file> [--port N] [--game-port N] [--accounts FILE] (or LANVOTRA_SETTINGS)");
                return 2;
            }

            ServerSettings settings = ServerSettings.Load(path);
            using (LocalServer server = new LocalServer(settings, accounts == null ? new AccountStore() : new AccountStore(accounts)))
            {
                server.Start(loginPort ?? settings.LoginServerPort, gamePort ?? settings.GameServerPort);
                Console.WriteLine("login port " + server.LoginPort);
                Console.WriteLine("game port " + server.GamePort);

                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
