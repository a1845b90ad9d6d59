using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Text with inline {F font}{FS size}{C colour} tags, laid out in lines inside a BitLabel's area and
/// scrolled; the view can be kept at the last line.
/// </summary>
public class FormattedLabel
{
    private const int DEFAULT_FONT_SIZE = 12;
    private static readonly Regex m_TagRegex = new Regex(@"\{(F|FS|C) [^}]*\}");
    private static readonly Regex m_SizeRegex = new Regex(@"\{FS (\d+)\}");

    private BitLabel m_Label;
    private string m_Text;
    private BitLabel.TextEffect m_Effect;
    private string[] m_Lines;
    private float m_LineHeight;
    private bool m_ScrollToBottom;

    public FormattedLabel(BitLabel a_Label, string a_Text, BitLabel.TextEffect a_Effect, Vector2 a_ScrollPosition)
    {
        m_Label = a_Label;
        m_Text = a_Text ?? string.Empty;
        m_Effect = a_Effect;
        ScrollPosition = a_ScrollPosition;
    }

    public Vector2 ScrollPosition { get; private set; }

    /// <summary>Whether the last draw left the view at the last line.</summary>
    public bool IsScrollBottom { get; set; }

    /// <summary>Asks the next draw to scroll to the last line, or not.</summary>
    public bool SetScrollBottom
    {
        set { m_ScrollToBottom = value; }
    }

    /// <summary>
    /// Lays the text out again when a_Relayout, scrolls to the last line when asked, and draws the
    /// lines in view (the outline effects as one offset copy under the text).
    /// </summary>
    public void draw(bool a_Relayout, bool a_ScrollBottom, Vector2 a_ScrollPosition)
    {
        if (a_Relayout || m_Lines == null)
        {
            Match size = m_SizeRegex.Match(m_Text);
            m_LineHeight = size.Success ? int.Parse(size.Groups[1].Value) : DEFAULT_FONT_SIZE;
            m_Lines = m_TagRegex.Replace(m_Text, string.Empty).Split('\n');
        }

        Rect view = m_Label.Position;
        float maxScroll = Mathf.Max(0f, m_Lines.Length * m_LineHeight - view.height);
        Vector2 scroll = a_ScrollPosition;
        if (a_ScrollBottom || m_ScrollToBottom)
        {
            scroll.y = maxScroll;
        }
        scroll.y = Mathf.Clamp(scroll.y, 0f, maxScroll);
        m_ScrollToBottom = false;
        ScrollPosition = scroll;
        IsScrollBottom = scroll.y >= maxScroll;

        for (int i = 0; i < m_Lines.Length; i++)
        {
            Rect line = new Rect(view.x, view.y + i * m_LineHeight - scroll.y, view.width, m_LineHeight);
            if (line.yMax <= view.y || line.y >= view.yMax)
            {
                continue;
            }
            if (m_Effect == BitLabel.TextEffect.Border || m_Effect == BitLabel.TextEffect.Shadow)
            {
                GUI.Label(new Rect(line.x + 1f, line.y + 1f, line.width, line.height), m_Lines[i], m_Label.Style);
            }
            GUI.Label(line, m_Lines[i], m_Label.Style);
        }
    }
}
