/// <summary>
/// Tutorial touch guide (c7_3) over the control the player is to touch.
/// </summary>
public class CSC7_3 : CSTutorialTouchWindow
{
}
