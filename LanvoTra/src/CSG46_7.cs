/// <summary>
/// Jewel raid list of the guild, filled once the raid information has arrived.
/// </summary>
public class CSG46_7 : UIManager2
{
    public void UpdateList()
    {
        RefreshChildren(gameObject);
    }
}
