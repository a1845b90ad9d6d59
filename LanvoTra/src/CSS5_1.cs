/// <summary>
/// Guild battle reward popup, opened once per flagged result (CSGuildBattleScene).
/// </summary>
public class CSS5_1 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }
}
