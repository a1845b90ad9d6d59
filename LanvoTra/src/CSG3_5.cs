/// <summary>
/// Commander window opened on one of its information types.
/// </summary>
public class CSG3_5 : UIManager2
{
    public void OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, (long)a_Type, gameObject.name);
    }
}
