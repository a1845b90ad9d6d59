namespace LanvoTra.PlayerData
{
    /// <summary>
    /// A tactic slotted for a battle side; CSBattleObjectMgr keeps one per slot.
    /// </summary>
    public partial class CSTactObject
    {
    }
}
