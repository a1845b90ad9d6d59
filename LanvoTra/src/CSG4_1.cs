/// <summary>
/// Inventory: lists the items for one use of the inventory (reinforce, equip, enchant, material,
/// sell, ...) with the selected item; the dialogs read the use back to know what to send.
/// </summary>
public class CSG4_1 : UIManager2
{
    private CSEnum.INVENTORY.WINDOW_TYPE m_InventoryType = CSEnum.INVENTORY.WINDOW_TYPE.EQUIP;
    private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    private bool m_IsEquipItem;

    public CSEnum.INVENTORY.WINDOW_TYPE InventoryType
    {
        get { return m_InventoryType; }
    }

    /// <summary>Opens on a use with nothing selected; a_IsEquipItem: the list holds equipped items.</summary>
    public void OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE a_Type, bool a_IsEquipItem)
    {
        OnSelectItemUI(a_Type, CSReadOnly.DEF_INIT_VALUE, a_IsEquipItem);
    }

    public void OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE a_Type, long a_ItemUID, bool a_IsEquipItem)
    {
        m_InventoryType = a_Type;
        m_SelectUID = a_ItemUID;
        m_IsEquipItem = a_IsEquipItem;
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, (long)m_InventoryType, m_SelectUID, gameObject.name);
        // Jewel decomposition picks its jewels in g4_19.
        if (a_Type == CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g4_19", true, false);
        }
    }

    /// <summary>Puts the sort controls back for the current use and selection.</summary>
    public void OnResetSortUI()
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_IsEquipItem ? 1 : 0, m_SelectUID, "g4_1_Sort");
    }
}
