/// <summary>
/// Guild silver (resource) window for the castle and resource type it was opened with
/// (CSGuildSilverScene).
/// </summary>
public class CSG38_2 : UIManager2
{
    public void UpdateTab()
    {
        RefreshChildren(gameObject);
    }
}
