/// <summary>
/// Guild area alarm icons, refreshed by CSAlarmManager.
/// </summary>
public class CSG1_37 : UIManager2
{
    public void OnUpdateAlarms()
    {
        RefreshChildren(gameObject);
    }
}
