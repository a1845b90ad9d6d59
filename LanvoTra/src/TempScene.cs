/// <summary>
/// Empty scene passed through between two battles or before the server's next scene; no loading
/// view is shown for it.
/// </summary>
public class TempScene : BaseScene
{
}
