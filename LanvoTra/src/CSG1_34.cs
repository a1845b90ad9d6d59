/// <summary>
/// Lobby window opened on the server's reply and filled with what it sent.
/// </summary>
public class CSG1_34 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }
}
