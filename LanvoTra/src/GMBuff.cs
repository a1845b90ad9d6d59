/// <summary>One GM buff (hot time) event the server announced, as vars (CSGMBuffReserve keeps them by buff ID).</summary>
public class GMBuff : LanvoTra.PlayerData.InventoryBase
{
}
