/// <summary>
/// Commander awakening panel for the target commander (key value); it slides in beside the commander list.
/// </summary>
public class CSG3_19 : CSSlideWindow
{
}
