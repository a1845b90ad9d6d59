/*
 * Keeps a rolling chat log in one StringBuilder, counting lines in m_line. Once the count passes
 * MaxLine, the oldest line is dropped up to its first newline, so at most 31 lines remain.
 */
using System;
using System.Text;

public class ChatTextInfo
{
	private int m_line;
	private StringBuilder m_StrB;

	public ChatTextInfo()
	{
		m_line = 0;
		m_StrB = new StringBuilder(1024);
	}

	private static int MaxLine = 30;

	public void Update_Text(string str01, string str02, string str03)
	{
		if (m_line > MaxLine)
		{
			m_StrB.Remove(0, m_StrB.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
			m_line--;
		}

		m_StrB.Append(str01);
		m_StrB.Append(str02);
		// This overload ends every entry with a newline.
		m_StrB.AppendLine(str03);
		m_line++;
	}

	public void Update_Text(string chat)
	{
		if (m_line > MaxLine)
		{
			m_StrB.Remove(0, m_StrB.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
			m_line--;
		}

		// Newlines go between entries, so the last line has none.
		if (m_line < 1)
		{
			m_StrB.Append(chat);
		}
		else
		{
			m_StrB.AppendLine();
			m_StrB.Append(chat);
		}

		m_line++;
	}

	public void Clear_Text()
	{
		m_StrB.Length = 0;
		m_StrB.Capacity = 0;
		m_line = 0;
	}

	public string GetString()
	{
		return m_StrB.ToString();
	}
}
