/// <summary>
/// Lobby chaos window opened on the server's reply and filled with what it sent.
/// </summary>
public class CSG1_39 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }
}
