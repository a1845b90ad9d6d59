/// <summary>
/// Commander info sub-panel (skills) for the commander the info window shows (key value).
/// </summary>
public class CSG3_8 : CSSlideWindow
{
}
