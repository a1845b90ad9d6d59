/// <summary>
/// Equipped item beside the one compared (key value: the equipped item's UID).
/// </summary>
public class CSG3_34 : UIManager2
{
    private long m_ItemUID = CSReadOnly.DEF_INIT_VALUE;

    public long ItemUID
    {
        get { return m_ItemUID; }
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if (a_MessageID == UIMessage.UI_UPDATE)
        {
            m_ItemUID = a_KeyValue;
        }
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
}
