/// <summary>
/// List window refreshed when its rows change on the server.
/// </summary>
public class CSG2_7 : UIManager2
{
    public void UpdateGrid()
    {
        RefreshChildren(gameObject);
    }
}
