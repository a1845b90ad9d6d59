public partial class CSBattle_UIManager
{
    /// <summary>
    /// State of the auto-battle button: the player controls, auto is on, or auto is unavailable.
    /// </summary>
    public enum AUTO_BATTLE_STATE
    {
        CONTROL = 0,
        AUTO_ACTIVE = 1,
        AUTO_DISABLE = 2
    }
}
