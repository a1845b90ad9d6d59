/*
 * Turns chat packets into BBCode-style markup. The output is a user link followed by one of three
 * things: a system format, a commander or item link set inside that format, or plain text tinted
 * by channel. Parsing_Chat and its private Add_ helpers all append to one shared static
 * StringBuilder, which Parsing_Chat empties after copying out the result. Links carry a
 * [url=AID|type|TID|UID] payload joined by the splitter, and Parsing_GetValue reads those four
 * fields back.
 */
using System.Text;

public static class ChatParser
{
	public static readonly string UNITY_SPLITTER = "|";
	/// <summary>
	/// Used with Split both to cut format strings into before and after parts and to cut link
	/// payloads into fields.
	/// </summary>
	public static readonly string[] delimiters = new[] { UNITY_SPLITTER };

	private static readonly string m_color_01 = "[ffffff]";
	private static readonly string m_color_02 = "[4472dc]";
	private static readonly string m_color_03 = "[5b9bd5]";
	private static readonly string m_color_04 = "[70ad47]";
	private static readonly string m_Color_Normal = "[b3b3b3]";
	private static readonly string m_Color_Quality = "[5ea84f]";
	private static readonly string m_Color_High = "[80b3ff]";
	private static readonly string m_Color_Rare = "[ffff00]";
	private static readonly string m_Color_Legend = "[ff0000]";
	private static readonly string m_Color_Myth = "[ff00ff]";

	private static readonly string m_color_end = "[-]";

	private static readonly long _maxGrade = 6;

	/// <summary>
	/// Shared by all parsing calls and cleared only at the end of Parsing_Chat.
	/// </summary>
	private static StringBuilder m_strB = new StringBuilder();

	//############################################################################################
	//아이템 & 커맨더 등급 출력 Color
	public static string GetBBcode_Color_ItemRarity(long a_Rarity)
	{
		// Only the listed rarity codes map to colors. Any other value, such as 60, falls back to
		// the normal color, and no code returns the quality color.
		switch (a_Rarity)
		{
			case 20:
				return m_Color_Normal;
			case 30:
				return m_Color_High;
			case 40:
				return m_Color_Rare;
			case 50:
				return m_Color_Legend;
			case 70:
				return m_Color_Myth;
			default:
				return m_Color_Normal;
		}
	}

	public static string GetBBcode_Color_Cmdgrade(long a_UID, long a_TID, out bool awaken)
	{
		awaken = false;

		// The commander grade is looked up from the CommanderTID table by template id.
		long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_TID);

		switch (grade)
		{
			// Grades 6 and 7 are legend-colored by default. If CSPlayer returns a commander for
			// a_UID and its variable 115 equals _maxGrade (6), awaken is set and the myth color is
			// returned instead. A commander that is not found stays legend.
			case 6:
			case 7:
				LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_UID);
				if (commander != null)
				{
					long awakeningGrade = commander.GetVarValue(115);
					if (awakeningGrade == _maxGrade)
					{
						awaken = true;
						return m_Color_Myth;
					}
				}
				return m_Color_Legend;

			case 5:
				return m_Color_Rare;
			case 4:
				return m_Color_High;
			case 3:
				return m_Color_Quality;
			// Grades below 3, and unlisted ones, use the normal color.
			default:
				return m_Color_Normal;
		}
	}

	public static string GetBBcode_Color_ItemGrade(long grade, long cmdType, long maxGrade)
	{
		return null;
	}

	//############################################################################################

	private static void Add_Parsing_UserInfo(long a_AID, CSEnum.CHAT.OUTPUT_TYPE channel, string a_Name)
	{
		long parse_aID = 0;
		string parse_strAID = string.Empty;
		string parse_info = string.Empty;

		// Picks whose id and name the link shows. In a whisper, the local player's own messages
		// link to the whisper partner from CSChatManager. Channels other than NORMAL, WHISPER and
		// GUILD leave id 0 and an empty name.
		if (channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL)
		{
			parse_aID = a_AID;
			parse_strAID = a_Name;
		}
		else if (channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
		{
			if (a_AID == CSPlayer.Instance.GetMyAID())
			{
				parse_aID = CSChatManager.Instance.WhisperUserAID;
				parse_strAID = CSChatManager.Instance.WhisperUserName;
				parse_info = CSUtils.GetLocalString("ChatParser__1");
			}
			else
			{
				parse_aID = a_AID;
				parse_strAID = a_Name;
				parse_info = CSUtils.GetLocalString("ChatParser__2");
			}
		}

		if (channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
		{
			parse_aID = a_AID;
			parse_strAID = a_Name;
		}



		// Payload example: AID 1234 gives [url=1234|0|0|0], which Parsing_GetValue splits into
		// four fields with zero type, TID and UID.
		m_strB.Append(@"[url=");
		m_strB.Append(parse_aID);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(0);	//parType
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(0);	//valueTID
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(0);	//valueUID
		m_strB.Append(@"]「" + "\u000B"/* 줄 바꿈 처리*/);
		m_strB.Append(parse_strAID);
		m_strB.Append(@"」[/url]");

		// Guild gets only a color tag, while whisper also appends its localized note. Both are
		// closed by the quit tag right after.
		if (channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
		{
			m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_BLUE);
		}
		else if (channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
		{
			m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_PURPLE);
			m_strB.Append(parse_info);
		}

		m_strB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
	}

	private static void Add_Parsing_SystemMsg(string a_Name, long a_BeforePar1, long a_AfterPar1, string a_ChatText)
	{
		// The whole system message is wrapped in m_color_03 and closed with m_color_end, even when
		// no format is found.
		m_strB.Append(m_color_03);

		// a_ChatText is a key into the MessageSystem table. When a format is found, it is split on
		// the splitter and each of the first two parts is filled with its own parameter through
		// MakeString. Parts after the second are dropped, and without a format the raw text is
		// shown.
		string parserFormat = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);

		if (parserFormat != null)
		{
			string[] datas = parserFormat.Split(delimiters, System.StringSplitOptions.None);
			int count = datas.Length;

			ScriptNameType scriptNameType;

			if (count > 0)
				m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[0], null, 0, a_BeforePar1, out scriptNameType)/*파츠 앞부분*/);
			if (count > 1)
				m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[1], null, 0, a_AfterPar1, out scriptNameType));
		}
		else
		{
			m_strB.Append(a_ChatText);
		}

		m_strB.Append(m_color_end);
	}

	/// <summary>
	/// Example: a grade-5 commander that is not awakened yields the rare color, then
	/// [url=AID|type|TID|UID], its name, " [img](s01)[/img]x5", [/url] and a space, then the color
	/// end. The grade is looked up twice, once for the color and once for the number.
	/// </summary>
	private static void Add_Parsing_Cmd(long a_AID, long a_ParType,long a_ParValueTID,long a_ParValueUID)
	{
		bool awaken;
		m_strB.Append(GetBBcode_Color_Cmdgrade(a_ParValueUID,a_ParValueTID, out awaken));
		m_strB.Append(@"[url=");
		m_strB.Append(a_AID);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParType);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParValueTID);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParValueUID);
		m_strB.Append(@"]");

		m_strB.Append(CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_ParValueTID));
		if (awaken)
		{
			m_strB.Append(" [img](s02)[/img]x");
		}
		else
		{
			m_strB.Append(" [img](s01)[/img]x");
		}

		m_strB.Append(CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_ParValueTID));

		m_strB.Append(@"[/url] ");
		m_strB.Append(m_color_end);
	}

	private static void Add_Parsing_Item(long a_AID, long a_ParType, long a_ParValueTID, long a_ParValueUID)
	{
		long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_ParValueTID);
		long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_ParValueTID);
		string hexRarity = string.Empty;

		long _item_type = CSItemBasicInfo.Instance.GetItemType_TID(a_ParValueTID);
		bool _jewel_item = CSItemBasicInfo.Instance.IsJewelItem(_item_type);

		// Jewel items are colored by rarity and all others by grade. The grade suffix below is
		// added only when the grade is above zero.
		if (_jewel_item)
		{
			hexRarity = CSItemBasicInfo.Instance.GetItemRarityColorHEX(rarity);
		}
		else
		{
			hexRarity = CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade);
		}


		m_strB.Append(hexRarity);
		m_strB.Append(@"[url=");
		m_strB.Append(a_AID);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParType);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParValueTID);
		m_strB.Append(UNITY_SPLITTER);
		m_strB.Append(a_ParValueUID);
		m_strB.Append(@"]");
		m_strB.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", a_ParValueTID));
		if(grade > 0)
		{
			m_strB.Append(" [img](s01)[/img]x");
			m_strB.Append(CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_ParValueTID));
		}

		m_strB.Append(@"[/url] ");
		m_strB.Append(m_color_end);
	}


	//채팅을 파싱 하는 부분
	public static void Parsing_Chat(long a_AID, long a_ChannelID, long a_ParType, long a_ParValueTID, long a_ParValueUID, long a_BeforePar1, long a_AfterPar1, string a_ChatText, string a_Name, CSEnum.CHAT.OUTPUT_TYPE channel, out string chat)
	{
		// An AID of 0 marks a system message, which gets no user link.
		if (a_AID == 0)
		{
			Add_Parsing_SystemMsg(a_Name, a_BeforePar1, a_AfterPar1, a_ChatText);
		}
		else
		{
			Add_Parsing_UserInfo(a_AID, channel, a_Name);

			// For commander and item links, the format's first part, filled with a_BeforePar1,
			// goes before the link, and the second, filled with a_AfterPar1, goes after it. With
			// no format, only the link follows the user name.
			switch ((LanvoTra.Chatting_ParType)a_ParType)
			{
				case LanvoTra.Chatting_ParType.CMD:
					{
						string parserFormat = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);
						if (parserFormat != null)
						{
							string[] datas = parserFormat.Split(delimiters, System.StringSplitOptions.None);
							int count = datas.Length;

							ScriptNameType scriptNameType;

							if (count > 0)
								m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[0], null, 0, a_BeforePar1, out scriptNameType)/*파츠 앞부분*/);

							Add_Parsing_Cmd(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);

							if (count > 1)
								m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[1], null, 0, a_AfterPar1, out scriptNameType));
						}
						else
						{
							Add_Parsing_Cmd(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
						}
					}
					break;
				case LanvoTra.Chatting_ParType.ITEM:
					{
						string parserFormat = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);
						if (parserFormat != null)
						{
							string[] datas = parserFormat.Split(delimiters, System.StringSplitOptions.None);
							int count = datas.Length;

							ScriptNameType scriptNameType;

							if (count > 0)
								m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[0], null, 0, a_BeforePar1, out scriptNameType)/*파츠 앞부분*/);

							Add_Parsing_Item(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);

							if (count > 1)
								m_strB.Append(LanvoTra.StringManager.Instance.MakeString(datas[1], null, 0, a_AfterPar1, out scriptNameType));
						}
						else
						{
							Add_Parsing_Item(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
						}
					}
					break;
				default:
					// Plain text is tinted by channel. Other channels get no opening color but
					// still the closing tag.
					if (channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
					{
						m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_BLUE);
					}
					else if (channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
					{
						m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_PURPLE);
					}
					else if (channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL)
					{
						m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_WHITE);
					}

					m_strB.Append(a_ChatText);
					m_strB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					break;
			}
		}

		// Length and Capacity are reset so the shared builder starts empty and drops its buffer
		// before the next message.
		chat = m_strB.ToString();
		m_strB.Length = 0;
		m_strB.Capacity = 0;
	}

	/// <summary>
	/// Builds the same user link as Add_Parsing_UserInfo but into its own builder, leaving the
	/// shared one untouched. Guild names get m_color_04, the local player's own id gets m_color_02
	/// and everyone else gets m_color_03. The whisper note is placed after the color end.
	/// </summary>
	public static string Parsing_UserInfo(long a_AID, CSEnum.CHAT.OUTPUT_TYPE channel, string a_Name)
	{
		long parse_aID = 0;
		string parse_strAID = string.Empty;
		string parse_info = string.Empty;

		StringBuilder userInfo = new StringBuilder();

		if (channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL)
		{
			parse_aID = a_AID;
			parse_strAID = a_Name;
		}
		else if (channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
		{
			if (a_AID == CSPlayer.Instance.GetMyAID())
			{
				parse_aID = CSChatManager.Instance.WhisperUserAID;
				parse_strAID = CSChatManager.Instance.WhisperUserName;
				parse_info = CSUtils.GetLocalString("ChatParser__3");
			}
			else
			{
				parse_aID = a_AID;
				parse_strAID = a_Name;
				parse_info = CSUtils.GetLocalString("ChatParser__4");
			}
		}

		if (channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
		{
			parse_aID = a_AID;
			parse_strAID = a_Name;
			userInfo.Append(m_color_04);
		}
		else if (parse_aID == CSPlayer.Instance.GetMyAID())
		{
			userInfo.Append(m_color_02);
		}
		else
		{
			userInfo.Append(m_color_03);
		}

		userInfo.Append(@"[url=");
		userInfo.Append(parse_aID);
		userInfo.Append(UNITY_SPLITTER);
		userInfo.Append(0);
		userInfo.Append(UNITY_SPLITTER);
		userInfo.Append(0);
		userInfo.Append(UNITY_SPLITTER);
		userInfo.Append(0);
		userInfo.Append(@"]「" + "\u000B"/* 줄 바꿈 처리*/);
		userInfo.Append(parse_strAID);
		userInfo.Append(@"」[/url]");

		userInfo.Append(m_color_end);
		userInfo.Append(parse_info);

		return userInfo.ToString();
	}

	public static bool Parsing_GetValue(string keyString, out long a_AID, out long a_Type, out long a_ValueTID, out long a_ValueUID)
	{
		// Expects at least four fields, so "1234|2|5001|77" gives AID 1234, type 2, TID 5001 and
		// UID 77, and extra fields are ignored. With fewer fields, every output is 0 and false is
		// returned.
		string[] strSplit = keyString.Split(delimiters, System.StringSplitOptions.None);
		if (strSplit.Length > 3)
		{
			a_AID = LanvoTra.CSVStream.GetInt(strSplit[0]);
			a_Type = LanvoTra.CSVStream.GetInt(strSplit[1]);
			a_ValueTID = LanvoTra.CSVStream.GetInt(strSplit[2]);
			a_ValueUID = LanvoTra.CSVStream.GetInt(strSplit[3]);
			strSplit = null;
			return true;
		}

		a_AID = 0;
		a_Type = 0;
		a_ValueTID = 0;
		a_ValueUID = 0;

		strSplit = null;
		return false;
	}
}
