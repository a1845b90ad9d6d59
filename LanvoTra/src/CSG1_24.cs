/// <summary>
/// Lobby alarm icons, refreshed by CSAlarmManager.
/// </summary>
public class CSG1_24 : UIManager2
{
    public void OnUpdateAlarms()
    {
        RefreshChildren(gameObject);
    }
}
