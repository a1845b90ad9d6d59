/// <summary>
/// Tutorial touch guide (c7_2) over the control the player is to touch.
/// </summary>
public class CSC7_2 : CSTutorialTouchWindow
{
}
