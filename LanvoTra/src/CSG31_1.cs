/// <summary>
/// Raid window, filled once the raid information has arrived.
/// </summary>
public class CSG31_1 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }
}
