/*
 * Battle kinds numbered from NONE at 0 to BDT_PVP at 20 with no gaps or repeats, so each integer
 * from 0 to 20 names exactly one kind.
 */
namespace LanvoTra
{
    public enum BattleDetailType
    {
        NONE = 0,
        JOIN_LEAGUE = 1,
        LEAGUE = 2,
        PVE_FREE_WAR_FIXED = 3,
        UNION_WAR = 4,
        PVP_BOSS_NORMAL = 5,
        RESIST_WAR = 6,
        ARENA_MODE_LEVEL = 7,
        STAGE_FIXED_BOSS = 8,
        PVP_BOSS_HARD = 9,
        BIGBOSS = 10,
        eFortress = 11,
        eACITY = 12,
        eFreeWarSingle = 13,
        eFreeWarMulti = 14,
        eInferior = 15,
        eGuildBoss = 16,
        BDT_BFW_Dungeon = 17,
        BDT_Nation_Battle = 18,
        BDT_Global_War = 19,
        BDT_PVP = 20
    }
}
