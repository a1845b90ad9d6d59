/// <summary>
/// Action point land window for one land type (adventure, growth, PK).
/// </summary>
public class CSG44_2 : UIManager2
{
    public void InitUI(LanvoTra.ActionPointType a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, (long)a_Type, gameObject.name);
    }
}
