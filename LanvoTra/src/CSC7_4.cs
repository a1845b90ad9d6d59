/// <summary>
/// Tutorial touch guide (c7_4) over the control the player is to touch.
/// </summary>
public class CSC7_4 : CSTutorialTouchWindow
{
}
