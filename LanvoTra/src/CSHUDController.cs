/// <summary>
/// Base of the full-screen windows that show the top HUD bar (they open it through
/// CSOpenUIManager.OnOpenUI_TopHUD); everything else is the plain window's.
/// </summary>
public class CSHUDController : UIManager2
{
    /// <summary>The HUD's message button: asks for the mail list; its answer opens the mailbox g2_7.</summary>
    protected void OnClickMail()
    {
        CSGameConnector.Instance.RequestLoadMail();
    }
}
