/*
 * A guild building's data store; its Update passes straight to InventoryBase.
 */
namespace LanvoTra.PlayerData
{

    public class GuildBuilding : InventoryBase
    {
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }
    }
}
