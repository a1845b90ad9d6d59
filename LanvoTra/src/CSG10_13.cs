/// <summary>
/// Repeat-battle window shown while repeat battles run (closed on OnBattleEnd).
/// </summary>
public class CSG10_13 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }
}
