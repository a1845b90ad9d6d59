// Stands in for NGUI's UILabel: the text a label shows and its look; its size is laid out with glyphs half as wide as the font size.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    private static readonly Regex s_Url = new Regex(@"\[url=([^\]]*)\](.*?)\[/url\]");
    private static readonly Regex s_Tag = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/url|url=[^\]]*)\]");

    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
    public int spacingY { get; }
    public Effect effectStyle { get; set; }
    public bool applyGradient { get; set; }
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);

    /// <summary>The size the text takes: its longest line by its lines, colour and url tags left out.</summary>
    public Vector2 printedSize
    {
        get
        {
            string[] lines = s_Tag.Replace(text ?? "", "").Split('\n');
            int longest = 0;
            foreach (string line in lines) if (line.Length > longest) longest = line.Length;
            return new Vector2(longest * GlyphWidth, lines.Length * fontSize + (lines.Length - 1) * spacingY);
        }
    }

    private float GlyphWidth { get { return fontSize * 0.5f; } }

    /// <summary>The world point in the middle of the first printed character of the text (tags left out), as GetUrlAtPosition reads it back.</summary>
    internal bool FindPrinted(string printed, out Vector3 worldPos)
    {
        string[] lines = (text ?? "").Split('\n');
        for (int line = 0; line < lines.Length; line++)
        {
            int column = s_Tag.Replace(lines[line], "").IndexOf(printed, System.StringComparison.Ordinal);
            if (column < 0) continue;
            worldPos = transform.TransformPoint(new Vector3((column + 0.5f) * GlyphWidth, -(line + 0.5f) * (fontSize + spacingY), 0f));
            return true;
        }
        worldPos = Vector3.zero;
        return false;
    }

    /// <summary>The url of the [url=...] link printed under the world point, or null; lines run down from the top-left corner.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3 local = transform.InverseTransformPoint(worldPos);
        int line = (int)(-local.y / (fontSize + spacingY)), column = (int)(local.x / GlyphWidth);
        if (local.y > 0f || local.x < 0f) return null;
        string[] lines = (text ?? "").Split('\n');
        if (line >= lines.Length) return null;
        string raw = lines[line];
        int printed = 0, pos = 0;
        while (pos < raw.Length)
        {
            Match tag = s_Tag.Match(raw, pos);
            if (tag.Success && tag.Index == pos) { pos += tag.Length; continue; }
            if (printed == column) break;
            printed++;
            pos++;
        }
        if (pos >= raw.Length) return null;
        foreach (Match m in s_Url.Matches(raw))
            if (pos >= m.Groups[2].Index && pos < m.Groups[2].Index + m.Groups[2].Length) return m.Groups[1].Value;
        return null;
    }
}
