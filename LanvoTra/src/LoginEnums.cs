public enum AchievementEventName
{
    commanderReinforce = 0,
    commanderEvolution = 1,
    itemDecomposition = 2,
    itemEnhance = 3,
    playerLevel = 4,
    playerWin = 5,
    playerDefeat = 6
}

public enum GuestIDLinkResult
{
    LinkSuccess = 0,
    LinkSuccessExistAccount = 1,
    LinkFailed = 2
}

/// <summary>
/// 0 game server, 1 shared server.
/// </summary>
public enum ServerRoleType
{
    GameServerType = 0,
    ShareGameServerType = 1
}

public enum ServerType
{
    SGH2_PELMEMEX = 0,
    SGH2_REVOLTEST = 1,
    SGH2_SMART = 2,
    SGH2_HUNGRYTEST = 3
}

public enum TokenPlatform
{
    GOOGLE = 1,
    FACEBOOK = 2,
    GOOGLE_SIGNIN = 3,
    GAMECENTER = 4,
    TWITTER = 5
}

/// <summary>
/// How the account logs in; stored in the player prefs as a number (0 none).
/// </summary>
public enum UserLoginType
{
    NONE = 0,
    GUEST = 1,
    GOOGLE = 2,
    FACEBOOK = 3,
    GOOGLE_SIGNIN = 4,
    GAMECENTER = 5,
    TWITTER = 6
}

/// <summary>
/// Command ids of the connection itself; their values share the PacketCommandID
/// space.
/// </summary>
public enum CSIPCommand
{
    REQ_FORCEDISCONNECT = 901
}
