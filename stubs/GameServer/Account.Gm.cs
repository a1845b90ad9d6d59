// Stand-in for the game's login and game server: the GM mark of an account.
namespace GameServer
{
    public partial class Account
    {
        // Set by hand in the accounts file; a GM account's client is sent GM_MODE 1 (and
        // shows the GM menu, CSSceneManager.OnGUI).
        public bool Gm;
        // Kicked off by a GM's /kickoffuser: refused at login until /unkickoffuser. (A GM's
        // /banchat is the player var PlayerDataControlRevision.BANCHAT, which the client reads.)
        public bool Kicked;
    }
}
