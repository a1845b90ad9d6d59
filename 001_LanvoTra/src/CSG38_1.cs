/// <summary>
/// Guild world map (castles); its selection is cleared from the castle window.
/// </summary>
public class CSG38_1 : UIManager2
{
    public void OnResetSelectUI()
    {
        RefreshChildren(gameObject);
    }
}
