using System.Collections.Generic;

/// <summary>
/// Jewel decomposition: the jewels ticked in its grid; the confirm dialog (g4_12) sends them.
/// </summary>
public class CSG4_19 : UIManager2
{
    public void OnSendPacketConfirm()
    {
        List<long> list = new List<long>();
        foreach (UIToggle toggle in GetComponentsInChildren<UIToggle>())
        {
            UIContents row = toggle.GetComponent<UIContents>();
            if (toggle.value && row != null)
            {
                list.Add(row.GetKeyValue());
            }
        }
        if (list.Count > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(list);
        }
    }
}
