/*
 * The kind of reward granted: a command, an item or money.
 */
namespace LanvoTra
{
    public enum RewardType
    {
        CMD = 1,
        ITEM = 2,
        MONEY = 3
    }
}
