/// <summary>
/// List window rebuilt when the server sends new rows.
/// </summary>
public class CSG20_1 : UIManager2
{
    public void RefreshGrid()
    {
        RefreshChildren(gameObject);
    }
}
