/// <summary>
/// Small enumerations shared by battle code: object state, messages, end and win conditions, teams,
/// movement and projectile motion, target selection, skill use, troop kinds, dialog end states,
/// castles and action-list counters; SpriteObjectType has no members at all.
/// </summary>
public enum SpriteObjectType
{
}

public enum BActionObjectState
{
    BAO_IDLE_DESTROY = 0
}

public enum BAMsg
{
    BAMsg_ProjectileHitted = 0
}

public enum BattleEndConditionType
{
    COMPLETE = 0
}

public enum BattleWinType
{
    NONE = 0
}

/// <summary>
/// Team of a dungeon: the player's side is team 1 (left), the enemy team 2 (right).
/// </summary>
public enum DungeonTeamType
{
    /// <summary>
    /// Each value carries several names, so one switch cannot have case labels for both TEAM_PLAYER
    /// and LEFT, because they are the same constant 1; ToString of 1 or 2 may give any one of its
    /// names.
    /// </summary>
    TEAM_PLAYER = 1,
    LEFT = 1,
    LEFT_TEAM = 1,
    TEAM_ENEMY = 2,
    RIGHT = 2,
    RIGHT_TEAM = 2,
    DT_TEAM_2 = 2
}

public enum DunTObjBattleState
{
    None = 0,
    Battle = 1,
    Dead = 2,
    Retreat = 3
}

public enum eRES_TYPE
{
    RT_POINT_DUNGEON = 0
}

public enum HUDType
{
    Default = 0,
    ManToMan = 1
}

public enum MoveType
{
    DIRECT = 0,
    PARABOLA = 1,
    PARABOLA2 = 2,
    RANDOM = 3
}

public enum Projectile_Motion
{
    LINEAR = 0
}

public enum SelectType
{
    HIMSELF = 0,
    MYTEAM = 1,
    ANOTHER = 2
}

public enum SGDirection
{
    LEFT = 0,
    RIGHT = 1
}

public enum SGDirection_Battle
{
    SGB_Left = 0,
    SBG_Right = 1
}

public enum SGTarget
{
    HIMSELF = 0,
    ANOTHER = 1
}

public enum SkillTargetType
{
    /// <summary>
    /// CAST and ME start at 1, so the default value 0 of these types has no name.
    /// </summary>
    ME = 1
}

public enum SkillUseType
{
    CAST = 1
}

public enum TROOPSOBJECT_TYPE
{
    TYPE_USER = 1,
    TYPE_DUNMONSTER = 2,
    TYPE_GOLEM = 3
}

public enum WaitingDialogEndState
{
    None = 0,
    StartBattle = 1,
    EndWin = 2,
    EndLose = 3
}

public enum eCastleTID
{
    CC_CRAVARY_CORRIDOR = 1,
    CC_DEVIL_BUNKER = 2,
    CC_LORDS_STRONGHOLD_2ND = 3,
    CC_LORDS_STRONGHOLD_4TH = 4
}

public enum eDUN_NPC_DIVIDE
{
    GENERAL = 0
}

public enum eBTActionList
{
    /// <summary>
    /// These members are 0 to 2, in the order AP, USED_AP, BLUECOUNT.
    /// </summary>
    AP = 0,
    USED_AP = 1,
    BLUECOUNT = 2
}
