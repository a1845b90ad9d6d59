/// <summary>
/// Commander info sub-panel (awakening) for the commander the info window shows (key value).
/// </summary>
public class CSG3_32 : CSSlideWindow
{
}
