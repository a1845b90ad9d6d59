/// <summary>
/// Tutorial touch guide (c7_8) over the control the player is to touch.
/// </summary>
public class CSC7_8 : CSTutorialTouchWindow
{
}
