/// <summary>
/// Commander info sub-panel (skill and ability summary) for the commander the info window shows (key value).
/// </summary>
public class CSG3_30 : CSSlideWindow
{
}
