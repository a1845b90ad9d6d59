namespace LanvoTra.PlayerData
{
    /// <summary>The tactic's vars, which come from the server as data pairs.</summary>
    public partial class CSTactObject : InventoryBase
    {
    }
}
