// Stands in for the renderer drawing NGUI's widgets: tells what the screen shows, in text.
using System.Linq;
using System.Text;
using UnityEngine;

public static class ScreenView
{
    /// <summary>Each open window (the topmost active object with a component of its own, beside
    /// the UI roots, that holds active widgets), then the text of each active, enabled label (none
    /// if it draws nothing), the sprite name of each such sprite (with the text a localized art
    /// sprite draws), the value of each bar and the state of each toggle that no widget of its own
    /// draws; then the GUI buttons drawn in the last frame's OnGUI pass.</summary>
    public static string Describe()
    {
        var text = new StringBuilder();
        foreach (GameObject root in EngineLoop.s_Objects.ToArray())
            if (!root.m_Destroyed && root.transform.parent == null && root.activeInHierarchy)
                Describe(root, text);
        DescribeWorld(text);
        if (GUI.DrawnButtons.Count > 0)
        {
            text.AppendLine("[OnGUI]");
            foreach (var button in GUI.DrawnButtons) text.AppendLine("  button " + button.Key);
        }
        return text.ToString();
    }

    private static void Describe(GameObject go, StringBuilder text)
    {
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return;
        if (go.m_Components.Skip(1).All(c => c is UIRoot))
        {
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy) Describe(child.gameObject, text);
            return;
        }
        text.AppendLine("[" + go.name + "]");
        foreach (UIWidget w in widgets.Where(w => w.enabled))
        {
            if (w is UILabel label) text.AppendLine("  label " + w.gameObject.name + ": " + (Drawn(label.text).Length == 0 ? "" : label.text));
            // A localized art sprite (LOCALIZE_, from the language's atlas) draws the text of its localization row.
            else if (w is UISprite sprite) text.AppendLine("  sprite " + w.gameObject.name + ": " + sprite.spriteName
                + (sprite.spriteName != null && sprite.spriteName.StartsWith("LOCALIZE_") && Localization.Exists(sprite.spriteName) ? " (" + Localization.Get(sprite.spriteName) + ")" : ""));
        }
        // Bars are drawn filled to their value, toggles checked or not.
        foreach (UIProgressBar bar in go.GetComponentsInChildren<UIProgressBar>())
            text.AppendLine("  bar " + bar.gameObject.name + ": " + bar.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        foreach (UIToggle toggle in go.GetComponentsInChildren<UIToggle>())
            if (toggle.GetComponent<UIWidget>() == null) text.AppendLine("  toggle " + toggle.gameObject.name + ": " + (toggle.value ? "on" : "off"));
    }

    /// <summary>What NGUI draws of a label's text: its colour and style tags draw nothing.</summary>
    private static string Drawn(string text)
    {
        return System.Text.RegularExpressions.Regex.Replace(text ?? "", @"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bisu]|/?sub|/?sup)\]", "").Trim();
    }

    /// <summary>The world beside the windows: the objects a touch can hit (active, with a box
    /// collider), and the music playing (each playing looped audio source's clip).</summary>
    private static void DescribeWorld(StringBuilder text)
    {
        string[] touchable = Object.FindObjectsOfType(typeof(BoxCollider)).Select(c => ((Component)c).gameObject)
            .Where(go => go.GetComponentInParent<UIRoot>() == null).Select(go => go.name).ToArray();
        if (touchable.Length > 0) text.AppendLine("world: " + string.Join(", ", touchable));
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>())
            if (source.isPlaying && source.loop) text.AppendLine("music: " + source.playingName);
    }
}
