namespace LanvoTra.PlayerData
{
    /// <summary>Player var ids (see PlayerVarIds.cs) under the names the windows read them by.</summary>
    public enum CommonKey
    {
        PCK_PLAYER_LV = 10030
    }

    public enum EPlayerData
    {
        // The private dungeon's entries left today (the same value as PRIVATEDUNGEON_CHANCE).
        TODAY_ENTER_DUNGEON_CNT = 10049
    }

    /// <summary>A building's vars (the building range 601-610: 602 its id, 603 its UID, 604 an upgrade's result).</summary>
    public enum USERBUILDING_KEY
    {
        // When the silver building was last harvested (server seconds).
        CBN_LAST_HARVEST_SEC = 605
    }
}
