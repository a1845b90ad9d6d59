/*
 * Battle enum codes; each type here holds a single value.
 */
namespace LanvoTra
{
    public enum PLAYER_CLASS
    {
        MAX = 10
    }

    public enum BTL_BUFF_TYPE
    {
        WARS_BUFF = 1
    }

    public enum BTL_BUFF_DIVD
    {
        DIVD_EFFECT = 1
    }
}
