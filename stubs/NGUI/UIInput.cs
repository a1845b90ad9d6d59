// Stands in for NGUI's UIInput: a text input field with its text, selection and cursor; one input at a time is selected.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The input being typed into.</summary>
    public static UIInput selection;

    private string m_Value = "";
    private int m_SelectionStart, m_SelectionEnd;

    public string value
    {
        get { return m_Value; }
        set
        {
            m_Value = value ?? "";
            m_SelectionStart = m_SelectionEnd = m_Value.Length;
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) selection = this;
            else if (selection == this) selection = null;
        }
    }

    public int selectionStart
    {
        get { return m_SelectionStart; }
        set { m_SelectionStart = Mathf.Clamp(value, 0, m_Value.Length); }
    }

    public int selectionEnd
    {
        get { return m_SelectionEnd; }
        set { m_SelectionEnd = Mathf.Clamp(value, 0, m_Value.Length); }
    }

    /// <summary>Placing the cursor selects nothing: both ends of the selection go there.</summary>
    public int cursorPosition
    {
        get { return m_SelectionEnd; }
        set { selectionStart = value; selectionEnd = value; }
    }
}
