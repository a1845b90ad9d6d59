/// <summary>
/// Tutorial touch guide (c7_6) over the control the player is to touch.
/// </summary>
public class CSC7_6 : CSTutorialTouchWindow
{
}
