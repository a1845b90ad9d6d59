/// <summary>Enum look-ups by member name, as the tables write them.</summary>
public static class EnumHelper
{
    /// <summary>The member named by the string, or the enum's default value when none is.</summary>
    public static T GetStringToEnum<T>(string name) where T : struct
    {
        T value;
        return System.Enum.TryParse(name, out value) ? value : default(T);
    }
}
