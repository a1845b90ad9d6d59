/// <summary>
/// Colour names for rich-text log lines.
/// </summary>
public static class Colors
{
    public const string silver = "silver";
}
