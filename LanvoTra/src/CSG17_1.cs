/// <summary>
/// Trade window: the items on sale (TotalPage pages) and the player's registrations (RegistCount,
/// RegistTotalPage pages), redrawn when a list arrives.
/// </summary>
public class CSG17_1 : UIManager2
{
    public long TotalPage { get; set; }
    public long RegistCount { get; set; }
    public long RegistTotalPage { get; set; }

    /// <summary>Redraws the page labels and counts for the list that arrived.</summary>
    public void ReceiveList()
    {
        RefreshControl(GetGameObject(GOConstants.g17_1_2_4_0_2_5_PageLabel));
        RefreshControl(GetGameObject(GOConstants.g17_1_2_4_1_2_4_PageLabel));
        RefreshControl(GetGameObject(GOConstants.g17_1_2_2_1_1_Value));
    }

    public void UpdateList()
    {
        RefreshChildren(gameObject);
    }
}
