// Stands in for NGUI's TypewriterEffect: reveals the text of the object's label a number of characters a second.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private UILabel m_Label;
    private string m_FullText;
    private float m_Shown;
    private bool m_Active;

    /// <summary>Starts revealing the label's current text again from its first character.</summary>
    public void ResetToBeginning()
    {
        m_Label = GetComponent<UILabel>();
        if (m_Label == null) return;
        m_FullText = m_Label.text;
        m_Shown = 0f;
        m_Active = true;
        m_Label.text = "";
    }

    /// <summary>Shows the whole text at once.</summary>
    public void Finish()
    {
        if (!m_Active) return;
        m_Active = false;
        m_Label.text = m_FullText;
    }

    private void Update()
    {
        if (!m_Active) return;
        m_Shown += charsPerSecond * Time.deltaTime;
        if (m_Shown >= m_FullText.Length) Finish();
        else m_Label.text = m_FullText.Substring(0, (int)m_Shown);
    }
}
