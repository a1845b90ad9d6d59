/// <summary>
/// Mission window; its reward part is refreshed when a mission reward arrives.
/// </summary>
public class CSG10_1 : UIManager2
{
    public void UpdateMissionRewardUI()
    {
        RefreshChildren(gameObject);
    }
}
