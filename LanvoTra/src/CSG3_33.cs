/// <summary>
/// Jewel list beside the commander info; its selection is cleared from the jewel window.
/// </summary>
public class CSG3_33 : UIManager2
{
    public void OnResetSelectUI()
    {
        RefreshChildren(gameObject);
    }
}
