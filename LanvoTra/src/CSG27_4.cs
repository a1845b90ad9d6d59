/// <summary>
/// Revival offer for the troop: shows the revival price.
/// </summary>
public class CSG27_4 : UIManager2
{
    public void InitUI(long a_Price)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, a_Price, gameObject.name);
    }
}
