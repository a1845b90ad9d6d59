// Stand-in for the game's login and game server: the GM mark.
//
// At load (no request): an account with "Gm": true in the accounts file is sent GM_MODE 1 with
// its AID (GameService.Load), and its player var VARNAME_GM_MODE (10010) 1 in the USERINFO
// category, which CSPlayer.IsGM reads once the load is done; the lobby then draws the GM menu
// (CSSceneManager.OnGUI).
namespace GameServer
{
    public partial class GameService
    {
        [OnLoad]
        void SendGmMode(Session session)
        {
            Account account = session.Account;
            m_accounts.Update(() => account.PlayerVars[LanvoTra.VAR_NAME.VARNAME_GM_MODE] = account.Gm ? 1 : 0);
            SendPlayerVars(session);
        }
    }
}
