/// <summary>
/// Commander info sub-panel (abilities) for the commander the info window shows (key value).
/// </summary>
public class CSG3_9 : CSSlideWindow
{
}
