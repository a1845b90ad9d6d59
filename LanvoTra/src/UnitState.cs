/// <summary>A dungeon object's state (its DUN_OBJ_STATE var); dead as in DunTObjBattleState.</summary>
public enum unit_state2
{
    STATE_DIED = 2
}
