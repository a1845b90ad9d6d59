/*
 * Names the kinds of dungeon; DungeonManager compares these values with the Dungeon table's
 * DG_MODE and with a dungeon's mode.
 */
namespace LanvoTra
{
    public enum DUNGEON_TYPE
    {
        PERSONAL = 0,
        BIGBOSS = 1,
        Guild_Agit = 2,
        Dungeon = 3,
        SPECIAL = 4,
        OUTBREAK_RAID = 5,
        CHALLENGE = 6,
        AUTONOMY = 7,
        RAID = 8,
        RAID2 = 9,
        DT_PRIVATE = 10,
        NPC_DUNGEON = 11,
        PVP = 12,
        TOWER = 13
    }
}
