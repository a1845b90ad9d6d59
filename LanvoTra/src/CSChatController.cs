/*
 * Keeps the chat font and UI font in static fields so static lookups (`MatchSymbol`,
 * `GetCharacterInfo`) can reach them from anywhere without an instance. `Awake` publishes the
 * serialized fonts, remembers the starting font, swaps in a language-specific font through
 * `RefrestFont`, and finds the text and emoticon labels. After that, `Update_Text` writes the same
 * string to both labels, and `OnClick` turns a clicked link into a call to the chat manager.
 */
using UnityEngine;

public class CSChatController : MonoBehaviour
{
	[SerializeField] private Font m_sgfont;
	[SerializeField] private UIFont m_sguifont;

    public static Font SGFont;
    public static UIFont SGUIFont;

    private UILabel m_textLabel;
	private UILabel m_emoticonLabel;
    private static Font m_startFont;
     
    public static BMSymbol MatchSymbol(string text, int offset, int textLength) {
		// Returns null while no UI font has been assigned, e.g. before any instance has run
		// `Awake`.
		return (SGUIFont != null) ? SGUIFont.MatchSymbol(text, offset, textLength) : null;
    }

    public static bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
    {
        if (SGFont != null)
        {
            // If the glyph is not yet in the dynamic font texture, the first lookup fails. The
            // character is then requested at this size and style and looked up again, so the
            // second result reflects the font after rasterizing.
            var result = SGFont.GetCharacterInfo(ch, out info, size, style);
            if (result == false)
            {
                SGFont.RequestCharactersInTexture(ch.ToString(), size, style);
                result = SGFont.GetCharacterInfo(ch, out info, size, style);
            }
            return result;
        }
        // Without a font, `info` is still assigned because it is an out parameter, and false is
        // returned.
        info = new CharacterInfo();
        return false;
    }

    private void Awake()
    {
		SGUIFont = m_sguifont;
		SGFont = m_sgfont;
		// Saves the inspector font so `RefrestFont` can look up a replacement by this font's name.
		// `RefrestFont` does nothing while this is unset.
		m_startFont = m_sgfont;

		RefrestFont();
		Set_Label();

    }

    private void OnClick()    
    {
        GameObject goo = UICamera.currentTouch.current;
        UILabel lab = goo.GetComponent<UILabel>();
        if(lab != null)
        {
            string url = m_textLabel.GetUrlAtPosition(UICamera.lastHit.point);
            if(string.IsNullOrEmpty(url) == false)
            {
                CSChatManager.Instance.OnClicked_ChatLInk(url);
            }
        }
    }

    private void Set_Label()
    {
        m_textLabel = gameObject.GetComponent<UILabel>();        
        // The emoticon label is found on a sibling under the parent, by exact name.
        m_emoticonLabel = transform.parent.Find("s1_1_1_1_0_1_Emoticon").GetComponent<UILabel>();
    }

    public void Update_Text(string text)
    {
        if(m_textLabel)
        {
            m_textLabel.text = text;
        }

		if (m_emoticonLabel)
		{
			m_emoticonLabel.text = text;
		}
    }

    public static void RefrestFont()
    {
        if (Application.isPlaying && m_startFont)
        {
            var area = GlobalConfig.Instance.MyLanguageArea;
            // Replaces `SGFont` with the font for the current language area that matches the
            // starting font's name. `SGUIFont` is left unchanged.
            SGFont = LanvoTra.MultiLangManager.Instance.GetFont(area, m_startFont.name);
        }
    }
}
