public enum GuildAgitExitOption
{
    ToLobby = 0
}

/// <summary>
/// Guild duty of a member; lower is more senior.
/// </summary>
public enum GuildDuty
{
    GUILD_DUTY_MEMBER = 3,
    GUILD_DUTY_PENDING = 4
}

public enum GWarDun_BattleState
{
    DunState_Ing = 0,
    DunState_After = 1
}

public enum GWarDun_Order
{
    GWarDun_Order_One = 0,
    GWarDun_Order_Two = 1
}

/// <summary>
/// Guild war troop ids: attackers first, then supply troops, in one contiguous
/// range.
/// </summary>
public enum GWTSATFORM
{
    GWT_ATTACK_CHIEF_BERSERKER = 9001,
    GWT_ATTACK_CHIEF_HIGH = 9002,
    GWT_ATTACK_LUMBER_JACK = 9003,
    GWT_ATTACK_LIFE_GATHERER = 9004
}
