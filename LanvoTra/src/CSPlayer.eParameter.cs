public partial class CSPlayer
{
    /// <summary>
    /// Commander var ids read through GetPlayerData with the commander UID as key (123
    /// is the current force).
    /// </summary>
    public static class eParameter
    {
        public const long CUR_FORCE = 123;
        public const long BT_SPEED = 166;
    }
}
