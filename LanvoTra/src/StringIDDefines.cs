/// <summary>
/// Ids in the string table.
/// </summary>
public enum StringIDDefines
{
    HERO_3900717 = 3900717,
    HERO_3900721 = 3900721,
    HERO_3900724 = 3900724,
    PORT_LB_TROOPS_CHAMPION_PLUS_BATTLE = 3900800,
    PORT_LB_TROOPS_ABILITY_NAME_PLUS_SPAC = 3900801
}
