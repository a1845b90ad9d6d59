/// <summary>
/// World battle window opened on one of its tabs.
/// </summary>
public class CSG23_1 : UIManager2
{
    public void OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, (long)a_Type, gameObject.name);
    }
}
