using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fonts of each language (Resources/Font/&lt;language&gt;/&lt;font&gt;), loaded once and kept;
/// "Default" is a language's standard font.
/// </summary>
public class CSFontManager : TSingleton<CSFontManager>
{
    private const string DefaultFontName = "Default";
    private Dictionary<string, Font> m_FontH = new Dictionary<string, Font>();

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        m_FontH.Clear();
    }

    public Font GetDefaultFont(string language)
    {
        return GetFont(language, DefaultFontName);
    }

    /// <summary>Null when the language has no such font.</summary>
    public Font GetFont(string language, string fontName)
    {
        string path = "Font/" + language + "/" + fontName;
        Font font;
        if (!m_FontH.TryGetValue(path, out font))
        {
            font = TSingleton<CSResourceManager>.Instance.OnLoad<Font>(path);
            if (font != null)
                m_FontH[path] = font;
        }
        return font;
    }
}
