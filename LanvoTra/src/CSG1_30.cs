/// <summary>
/// Guild window: rebuilt after every building update; a used guild skill's timer is refreshed on
/// its own.
/// </summary>
public class CSG1_30 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }

    /// <summary>Refreshes the timer controls with the skill as their key.</summary>
    public void UpdateSkillTimer(long a_SkillID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_SkillID, "g1_30_SkillTimer");
    }
}
