/// <summary>
/// Fabrication window, reset after a fabrication result.
/// </summary>
public class CSG39_1 : UIManager2
{
    public void OnResetUI()
    {
        RefreshChildren(gameObject);
    }
}
