/// <summary>
/// Easing curves for moving objects.
/// </summary>
public static class CSEasyingFns
{
    public enum EasingType
    {
        linear,
    }
}
