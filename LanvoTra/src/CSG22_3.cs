/// <summary>
/// Dungeon base camp information: the selected troop's details, hidden when nothing is
/// selected.
/// </summary>
public class CSG22_3 : UIManager2
{
    public void UpdateInfoUI(long a_ID)
    {
        GetUIGameObject("g22_3_1_Info").gameObject.SetActive(true);
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_ID, "g22_3_1_Info");
    }

    public void DisableInfoUI()
    {
        OnMsg2(gameObject.name, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "g22_3_1_Info");
    }
}
