/// <summary>
/// Commander info sub-panel (jewels) for the commander the info window shows (key value).
/// </summary>
public class CSG3_31 : CSSlideWindow
{
}
