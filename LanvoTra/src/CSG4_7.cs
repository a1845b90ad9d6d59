/// <summary>
/// Item sale: the items ticked in its grid; the confirm dialog (g4_12) sends them.
/// </summary>
public class CSG4_7 : UIManager2
{
    /// <summary>The confirm dialog's yes: the request is the inventory's; this list closes.</summary>
    public void OnSendPacketConfirm()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
}
