/// <summary>
/// Jewel information for the selected jewel, shown as a plain, enchanted, reinforced or
/// transformed jewel.
/// </summary>
public class CSG4_13 : UIManager2
{
    public void UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE a_Type, long a_ItemUID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, (long)a_Type, a_ItemUID, gameObject.name);
    }
}
