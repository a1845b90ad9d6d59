/// <summary>
/// Scene codes: eGameScene numbers the scenes densely from INTRO at 0 to TEMP at 15, and
/// GameSceneSub picks where a scene opens, mostly after a battle ends or is lost; BGMapState has
/// one value.
/// </summary>
public enum BGMapState
{
    BGMapS_MYCity = 0
}

public enum eGameScene
{
    INTRO = 0,
    DOWNLOAD = 1,
    LOGIN = 2,
    LOBBY = 3,
    WORLDMAP = 4,
    BATTLE = 5,
    GUILDAREA = 6,
    GUILDBATTLE = 7,
    GUILDSILVER = 8,
    GUILDWORLD = 9,
    GUILDWAR = 10,
    GUILDCHAOS = 11,
    DUNGEON = 12,
    JEWELNATION = 13,
    JEWELDUNGEON = 14,
    TEMP = 15
}

/// <summary>
/// Where a scene opens; the default (0) is the lobby city.
/// </summary>
public enum GameSceneSub
{
    GSS_Lobby_City = 0,
    GSS_BATTLE_END_DAILYDUNGEON = 1,
    GSS_BATTLE_END_DUEL = 2,
    GSS_BATTLE_END_FREEWAR = 3,
    GSS_BATTLE_END_MANTOMAN = 4,
    GSS_BATTLE_END_PDUNGEON = 5,
    GSS_BATTLE_LOSE_COMBAT_COMMANDER = 6,
    GSS_BATTLE_LOSE_INVENTORY = 7,
    GSS_BATTLE_LOSE_NORMAL_COMMANDER = 8,
    GSS_BATTLE_LOSE_PROPERTY = 9,
    GSS_BATTLE_LOSE_SHOP = 10,
    GSS_BATTLE_LOSE_SPECIAL_COMMANDER = 11,
    /// <summary>
    /// Codes 12 to 15 pair Curr, Next or Prev with Win or Lose; only four of the possible pairs
    /// exist.
    /// </summary>
    GSS_Lobby_Squard_Curr_Lose = 12,
    GSS_Lobby_Squard_Curr_Win = 13,
    GSS_Lobby_Squard_Next_Win = 14,
    GSS_Lobby_Squard_Prev_Lose = 15,
    GSS_Lobby_WorldMap = 16
}
