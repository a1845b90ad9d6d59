/// <summary>
/// Another player's information: the user (AID) and the tab shown.
/// </summary>
public class CSG25_1 : UIManager2
{
    private long m_AID;
    private long m_Tab;

    public void UpdateUserInfo(long a_AID, int a_Tab)
    {
        m_AID = a_AID;
        m_Tab = a_Tab;
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, m_AID, gameObject.name);
    }

    public void UpdateTab()
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_Tab, m_AID, "g25_1_Tab");
    }
}
