namespace LanvoTra.PROTOCOL
{
    public static class GUILD_GWAR_APPLY_REQ
    {
        /// <summary>
        /// What a guild war application request asks for.
        /// </summary>
        public enum eKIND
        {
            APPLY = 0,
            CANCEL = 1,
            APPROVAL_PARTICIPATION = 2,
            CANCEL_PARTICIPATION = 3
        }
    }
}
