/// <summary>
/// Name change window; a warning (its type as the key value) shows when the name is refused.
/// </summary>
public class CSG11_4 : UIManager2
{
    public void InitUI(int a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, a_Type, gameObject.name);
    }

    public void SetWarningLabel(long a_WarningType)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, a_WarningType, "g11_4_1_Warning");
    }
}
