/// <summary>
/// World battle window opened on one of its tabs.
/// </summary>
public class CSG23_1 : UIManager2
{
    public void OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE a_Type)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, 0, (long)a_Type, gameObject.name);
        // The shared ranking tab is the shared free-war ranking board.
        if (a_Type == CSEnum.WORLD_BATTLE.WINDOW_TYPE.SHARERANKING)
        {
            CSG23_6 g23_6 = TSingleton<UIPrefabManager>.Instance.UIOpen("g23_6") as CSG23_6;
            if (g23_6 != null)
                g23_6.UpdateScrollList();
        }
    }
}
