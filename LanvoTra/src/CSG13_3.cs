/// <summary>
/// Skill learning board: its masks follow what is learnt; an upgraded skill shows as learnt.
/// </summary>
public class CSG13_3 : UIManager2
{
    public void UpdateMask()
    {
        RefreshChildren(gameObject);
    }

    public void SetSkillLearnState(long a_SkillID, bool a_IsLearnt)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, a_IsLearnt ? 1 : 0, a_SkillID, "g13_3_Skill");
    }
}
