/// <summary>
/// Groups string constants naming UI prefabs so callers share one spelling; each value is its
/// constant name without the Prefab_ prefix.
/// </summary>
public static class PARAMETER
{
    /// <summary>
    /// UI prefab names.
    /// </summary>
    public static class UI_PREFAB
    {
        public const string Prefab_g27_3 = "g27_3";
        public const string Prefab_g22_6 = "g22_6";
        public const string Prefab_g10_13 = "g10_13";
        public const string Prefab_g5_9 = "g5_9";
        public const string Prefab_g5_3 = "g5_3";
        public const string Prefab_g5_1 = "g5_1";
    }
}
