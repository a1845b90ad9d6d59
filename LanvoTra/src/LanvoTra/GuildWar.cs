namespace LanvoTra
{
    /// <summary>
    /// Guild war application state of a member: 0 none, 1 applied, 2 joined; MAX marks
    /// an unknown stored value.
    /// </summary>
    public enum GWAR_APPLY_STATE
    {
        GWAR_STATE_NOAPPLY = 0,
        GWAR_STATE_APPLY = 1,
        GWAR_STATE_JOIN = 2,
        GWAR_STATE_MAX = 3,
        NO_APPLY = 0,
        GWAR_APPLY = 1,
        GWAR_PARTICIPATION = 2
    }

    public enum GWAR_ROLE
    {
        GWAR_ROLE_RANDOM = 0,
        GWAR_ROLE_ATTACK = 1,
        GWAR_ROLE_DEFENCE = 2
    }

    public enum GWAR_STATE
    {
        VS_DISPLAY_1 = 0,
        VS_DISPLAY_1_2 = 1,
        VS_DISPLAY_2 = 2,
        VS_DISPLAY_2_2 = 3,
        ONGOING = 4,
        FINISHED = 5
    }
}
