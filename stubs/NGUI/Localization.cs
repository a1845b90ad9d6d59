// Stands in for NGUI's Localization: the known languages and the selected one (kept in PlayerPrefs as NGUI does).
using UnityEngine;

public static class Localization
{
    /// <summary>The languages of the loaded localization data.</summary>
    public static string[] knownLanguages { get; set; }

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); }
    }
}
