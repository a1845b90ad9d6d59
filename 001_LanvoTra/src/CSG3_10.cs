/// <summary>
/// Commander equipment sub-panel of the info window: the item slots, one of them selected.
/// </summary>
public class CSG3_10 : CSSlideWindow
{
    private LanvoTra.ItemSlotPosition m_SelectSlot;

    public void SelectItemSlot(LanvoTra.ItemSlotPosition a_Slot)
    {
        m_SelectSlot = a_Slot;
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, (long)m_SelectSlot, GetUIContents(gameObject.name).GetKeyValue(), "g3_10_0_Window");
    }
}
