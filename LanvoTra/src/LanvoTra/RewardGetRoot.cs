/*
 * Where a granted reward came from, from quest through daily.
 */
namespace LanvoTra
{
    public enum RewardGetRoot
    {
        QUEST = 0,
        NIKESHOP = 1,
        LUCKYTEMPLE = 2,
        DMT = 3,
        COMPETE = 4,
        MAIL = 5,
        MISSIONRETURN = 6,
        BILLRETURN = 7,
        ITEMUPGRADE = 8,
        DUNGEON = 9,
        DAILY = 10
    }
}
