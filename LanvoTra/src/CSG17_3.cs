/// <summary>
/// Trade registration window; its left part (what can be registered) is rebuilt when a
/// registration succeeds.
/// </summary>
public class CSG17_3 : UIManager2
{
    public void InitLeftUI()
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g17_3_1");
    }
}
