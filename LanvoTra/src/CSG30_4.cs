/// <summary>
/// Window filled for the type the server sent.
/// </summary>
public class CSG30_4 : UIManager2
{
    public void InitUI(long a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, a_Type, gameObject.name);
    }
}
