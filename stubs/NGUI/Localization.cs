// Stands in for NGUI's Localization: the known languages (the header of the "Localization" text
// asset, as NGUI reads it) and the selected one (kept in PlayerPrefs as NGUI does); selecting one
// sends OnLocalize to every active object, as NGUI's UIRoot.Broadcast does; Get and Exists read a
// key's row in the selected language.
using System.Linq;
using UnityEngine;

public static class Localization
{
    private static string[] s_Known;

    /// <summary>The languages of the loaded localization data: the header's cells after "KEY".</summary>
    public static string[] knownLanguages
    {
        get
        {
            if (s_Known == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                string header = asset == null ? "" : asset.text.Split('\n')[0].Trim();
                s_Known = header.Split(',').Skip(1).ToArray();
            }
            return s_Known;
        }
        set { s_Known = value; }
    }

    /// <summary>The key's text in the selected language (the key itself when it has none).</summary>
    public static string Get(string key)
    {
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        int column = System.Array.IndexOf(knownLanguages, language) + 1;
        foreach (string line in asset == null ? new string[0] : asset.text.Split('\n'))
        {
            string[] cells = line.Trim().Split(',');
            if (cells[0] == key && column > 0 && column < cells.Length) return cells[column];
        }
        return key;
    }

    public static bool Exists(string key)
    {
        return Get(key) != key;
    }

    /// <summary>The selected language; the first known one until one is selected.</summary>
    public static string language
    {
        get { return PlayerPrefs.GetString("Language", knownLanguages.Length > 0 ? knownLanguages[0] : "English"); }
        set
        {
            PlayerPrefs.SetString("Language", value);
            foreach (GameObject go in EngineLoop.s_Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) go.SendMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
