using LanvoTra.PlayerData;

/// <summary>
/// The local (city) map: the levels of the player's buildings and another player's info when
/// their city is looked at.
/// </summary>
public class CSLocalMapViewController
{
    private const long BuildingIDVar = 602;

    private static CSLocalMapViewController instance = null;
    public static CSLocalMapViewController Instance
    {
        get
        {
            if (instance == null)
                instance = new CSLocalMapViewController();
            return instance;
        }
    }

    /// <summary>
    /// The level of the player's building of a kind: building IDs are kind x 1000 + level. 0 when
    /// the player has none.
    /// </summary>
    public long GetBuildingLV(long buildingKind)
    {
        Nation nation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation();
        if (nation == null || nation.m_BuildingInfoDataHT == null)
            return 0;
        foreach (UserBuilding building in nation.m_BuildingInfoDataHT.Values)
        {
            long buildingID;
            if (building.GetData(BuildingIDVar, out buildingID) && buildingID / 1000 == buildingKind)
                return buildingID % 1000;
        }
        return 0;
    }

    /// <summary>Opens the other player's info window (s1_3).</summary>
    public void ShowLocalOtherUserInfo(long AID)
    {
        TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0, AID);
    }
}
