// Stand-in for the game's login and game server
namespace GameServer
{
    public partial class Account
    {
        // The 1v1 ranking's points (GameService.Duel.cs); a character starts with ManToManStartPoint.
        public long ManToManPoint = -1;
    }
}
