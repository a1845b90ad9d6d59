/*
 * Resolves Korean text from the "String" and "StringUI" CSV tables and expands the template markup
 * inside it. GetStringFromUITable maps a control name to a string id through UST_STR, reads
 * STR_STRING_KR, and passes the text to MakeString. MakeString splits the text on '@' pairs, and
 * each enclosed segment is either the literal "xxx" or a command string for ParseCommand.
 * ParseCommand finds "ABC[...]" calls and hands each one to GetValue, which reads player data, CSV
 * fields or string-table text. Init must run before any lookup. The class also measures the pixel
 * size of such text for a label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


namespace LanvoTra
{
	public class StringManager
	{
		#region SKIP ALOC TEST  1

        /// <summary>
        /// These scratch builders are instance fields shared by MakeString, so each call resets
        /// them before use.
        /// </summary>
        StringBuilder _strdataB = new StringBuilder();
        StringBuilder _strdataResultB = new StringBuilder();
        StringBuilder _strdataVarB = new StringBuilder();
        StringBuilder _strdataResultParseB = new StringBuilder();

		/// <summary>
		/// With Length at 0 first, Capacity can then be set to 0, which empties each builder and
		/// shrinks its buffer.
		/// </summary>
		void Reset_StringB_StrData()
		{
			_strdataB.Length = 0;
			_strdataB.Capacity = 0;

			_strdataResultB.Length = 0;
			_strdataResultB.Capacity = 0;

			_strdataVarB.Length = 0;
			_strdataVarB.Capacity = 0;

			_strdataResultParseB.Length = 0;
			_strdataResultParseB.Capacity = 0;
		}


        /// <summary>
        /// Scratch builders for ParseCommand and GetValue; Reset_StringB_Parse clears them at the
        /// start of every ParseCommand call.
        /// </summary>
        StringBuilder _parseFnNameB = new StringBuilder();
        StringBuilder _parseVarStringB = new StringBuilder();
        StringBuilder _parseVarB = new StringBuilder();
        StringBuilder _parseResultB = new StringBuilder();

		void Reset_StringB_Parse()
		{
			_parseFnNameB.Length = 0;
			_parseFnNameB.Capacity = 0;

			_parseVarStringB.Length = 0;
			_parseVarStringB.Capacity = 0;

			_parseVarB.Length = 0;
			_parseVarB.Capacity = 0;

			_parseResultB.Length = 0;
			_parseResultB.Capacity = 0;
		}
				
		#endregion


		#region PUBLIC_FUNCS

		private CSVStream m_StringTable;
		private CSVStream m_UIStringTable;
	
		private static StringManager instance;
		public static StringManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new StringManager();
				}
				return instance;
			}
		}

		public void Init()
		{
			m_StringTable = CSVDataParser.Instance.GetCSVTable("String");
			m_UIStringTable = CSVDataParser.Instance.GetCSVTable("StringUI");

		}

		public string GetOriginStringFromUITable(string controlName)
		{
			string stringID;
			string str;

			// key값을 얻어와 해당 문장을 스트링 테이블에서 찾습니다.
			stringID = m_UIStringTable.GetStringData(controlName, "UST_STR");
			if(stringID == null)
			{
				return null;
			}
			// If the control has a string id, this returns the raw text without any template
			// expansion.
			str = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

			return str;
		}

		public string GetOriginStringFromStringTable( int stringID )
		{
            return GetOriginStringFromStringTable(stringID.ToString());
		}

		public string GetOriginStringFromStringTable( string stringID )
		{
			string str;

			if(m_StringTable == null || stringID == null)
			{
				return null;
			}
			
			str = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

            return str;
		}

		public string GetStringByID( string stringID )
		{
			string str;

			if(m_StringTable == null || stringID == null)
			{
				return null;
			}
			
			str = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

			return str;
		}

		/// <summary>
		/// The CSV field holds a string-table id rather than text; a null or empty id yields null
		/// through GetStringData.
		/// </summary>
		public string GetStringFromCSVTable( string tableName, string fieldName, long key )
		{
			string result;

			string strIndex = CSVDataParser.Instance.GetCSVData( tableName, fieldName, key );
			result = Instance.GetStringData( strIndex, "STR_STRING_KR");

			return result;
		}
            
        public string GetString_KR(int stringID)
        {
            return GetString_KR(stringID.ToString());
        }
        
		public string GetString_KR( string strID )
		{
			if(m_StringTable == null || strID == null)
			{
				return null;
			}

			return m_StringTable.GetStringData(strID, "STR_STRING_KR");
		}

		// 최종 값을 받아오는 함수입니다.
		public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType , BitWindow window, bool IsRecursive)
		{
			string stringID;
			string stringdata;

			stringID = m_UIStringTable.GetStringData(controlName, "UST_STR");
			if(stringID == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}

			stringdata = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

			string results = MakeString(stringdata, xxxpar, KeyVarName, KeyValue, out resultType);

			// Only one extra pass is made: text that still contains '@' after the first expansion
			// is expanded again with window.VarkeyValue as the key value.
			if(IsRecursive == true)
			{
				bool isMark = results != null && results.Contains("@");
				if(isMark == true)
				{
					KeyValue = window.VarkeyValue;
					results = MakeString(results, xxxpar, KeyVarName, KeyValue, out resultType);
				}
			}

			return results;
		}

		public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType , BitWindow window)
		{
			return	GetStringFromUITable(controlName, xxxpar, KeyVarName, KeyValue, out resultType , window, true);
		}

		/// <summary>
		/// Example: "A@xxx@B" with xxxpar [7] gives "A" first, then the segment "xxx" takes 7 from
		/// xxxpar, then "B" is appended, producing "A7B".
		/// </summary>
		public string MakeString(string stringData, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
		{
			if(stringData == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}

			Reset_StringB_StrData();

			_strdataB.Append(stringData);

			int prevIndex = 0, firstIndex = 0, secIndex = 0, dataLength = 0;
			int xxxCheck = 0;
			// Each pair of '@' marks one segment; firstIndex is the opening mark and secIndex the
			// closing one.
			firstIndex = _strdataB.ToString().IndexOf ('@', prevIndex);
			resultType = ScriptNameType.StringName;

			dataLength = _strdataB.Length;

			while (prevIndex < dataLength) {
				// 맨처음것이 -1(못찾았으면) 스트링 전부
				if (firstIndex == -1) {

					_strdataResultB.Append(_strdataB.ToString().Substring(prevIndex, dataLength - prevIndex));
					
					break;
				} else {

					// 다음것을 찾아본다. secIndex가 -1 이면 스트링 끝.
					secIndex = 0;
					secIndex = _strdataB.ToString ().IndexOf ('@', firstIndex + 1);
					// An unmatched final '@' is not a segment, so the rest of the text, including
					// that '@', is copied verbatim.
					if (secIndex == -1) {
						_strdataResultB.Append(_strdataB.ToString().Substring(prevIndex, _strdataB.ToString().Length - prevIndex));
						break;
					}

					// @SSTR0000@ 이면 변수 혹은 커멘드
					_strdataResultB.Append(_strdataB.ToString().Substring(prevIndex, firstIndex - prevIndex));

					// 현재 해석되는게 xxx 변수인지 확인한다.
					_strdataVarB.Length = 0;
					_strdataVarB.Append(_strdataB.ToString().Substring(firstIndex + 1, secIndex - firstIndex - 1));
					

					long value = KeyValue;

					//xxxpar는 멀티일수 있기때문에 당연히 리스트다.
					if (_strdataVarB.ToString().Contains ("xxx") && xxxpar != null && xxxpar.Count > xxxCheck) {
						value = xxxpar [xxxCheck];
						xxxCheck++;
					}

					if (_strdataVarB.ToString() == "xxx") {
						resultType = ScriptNameType.StringName;

						_strdataResultB.Append(value);
					} else {
						ScriptNameType type = ParseCommand(ref _strdataVarB, KeyVarName, value, ref _strdataResultParseB);

						// An image result ends the whole expansion: only that segment's image name
						// is returned, and text gathered so far is dropped.
						if(type == ScriptNameType.ImageName)
						{
							resultType = ScriptNameType.ImageName;
							return _strdataResultParseB.ToString();
						}

						resultType = ScriptNameType.StringName;

						_strdataResultB.Append(_strdataResultParseB);
					}

	

					// 현재 인덱스 다음부터 루프를 시작하여 다시 @가 올 때까지 찾아준다.
					prevIndex = secIndex + 1;
					firstIndex = _strdataB.ToString().IndexOf('@', prevIndex);
					// {@변수1@@변수2@}	
				}
			}

			return _strdataResultB.ToString();
		}

		/// <summary>
		/// The function name is the three characters before '[' plus the bracket itself. For
		/// "VAL[Item:F:5]", '[' is at index 3, so the name is "VAL[" and the command passed on is
		/// "VAL[Item:F:5]".
		/// </summary>
		ScriptNameType ParseCommand( ref StringBuilder stringdataB, long KeyVarName, long KeyValue, ref StringBuilder strresultB)
		{
			int prevIndex = 0, firstIndex = 0, secIndex = 0;


			strresultB.Length = 0;

			// function Name으로 [를 찾게 됩니다.
			int nFuncNameMinus = 3;

			firstIndex = stringdataB.ToString ().IndexOf ('[', prevIndex);

			Reset_StringB_Parse();

			// If fewer than three characters come before '[', no function name is captured and the
			// command string starts at the variable.
			if (firstIndex - nFuncNameMinus >= 0) {
				_parseFnNameB.Append(stringdataB.ToString().Substring(firstIndex - nFuncNameMinus, nFuncNameMinus + 1));
			}

			ScriptNameType resultType = ScriptNameType.StringName;
			while (prevIndex < stringdataB.Length) {
				if (firstIndex == -1) {
					strresultB.Append(stringdataB.ToString().Substring(prevIndex, stringdataB.Length - prevIndex));


					break;
				} else {
					secIndex = 0;
					secIndex = stringdataB.ToString ().IndexOf (']', firstIndex + 1);
					if (secIndex == -1) {
						strresultB.Append(stringdataB.ToString().Substring(prevIndex, stringdataB.Length - prevIndex));
						break;
					}

				
					// @@저는  모두입니다.@@ 라는 스트링에서
					// @@ 부분 처리
					if(firstIndex - prevIndex - nFuncNameMinus > 0)
					{
						strresultB.Append(stringdataB.ToString().Substring(prevIndex, firstIndex - prevIndex - nFuncNameMinus));
					}
	
					_parseVarB.Length = 0;
					_parseVarB.Append(stringdataB.ToString().Substring(firstIndex + 1, secIndex - firstIndex - 1));


					_parseVarStringB.Length = 0;
					_parseVarStringB.Append(_parseFnNameB);
					_parseVarStringB.Append(_parseVarB);
					// ']' => string 형태로 append
					_parseVarStringB.Append("]");

					// An image result returns immediately, with the image name appended after any
					// text gathered so far.
					if(GetValue(ref _parseVarStringB, KeyVarName, KeyValue, ref _parseResultB, ref _parseVarB) == ScriptNameType.ImageName)
					{
						resultType = ScriptNameType.ImageName;
						strresultB.Append(_parseResultB);
						return resultType;
					}

                    
					resultType = ScriptNameType.StringName;

                    if (_parseResultB.ToString() == null)
                    {
                        strresultB.Length = 0;
                        return resultType;
                    }
						

					strresultB.Append(_parseResultB);		

					
					prevIndex = secIndex + 1;
					firstIndex = stringdataB.ToString().IndexOf('[', prevIndex);


					// 함수이름은 한칸빼고 해준다. 
					if (firstIndex - nFuncNameMinus >= 0) {
						_parseFnNameB.Length = 0;
						_parseFnNameB.Append(stringdataB.ToString().Substring(firstIndex - nFuncNameMinus, nFuncNameMinus + 1));
					}
				}
			}

            {
                try
                {
                    long tempResult;
                    tempResult = System.Convert.ToInt64(strresultB.ToString());
                    return resultType;
                }
                catch
                {
                }
            }

            // convert final result  to parsing
            {
                long tempLong;
                try
                {
                    if (GetInt(strresultB.ToString(), out tempLong) == false)
                    {
                        strresultB.Replace(strresultB.ToString(), RPNParser.EvaluateExpression(strresultB.ToString()));
                    }
                }
                catch
                {
                }
            }

			return resultType;
		}

		/// <summary>
		/// GetValue dispatches on the three letters before '['. GLO reads player data, CMG returns
		/// the variable as an image name, and FUN calls a named helper. VAL, STR and PIC look up a
		/// CSV field given as Table:KeyField:Key.
		/// </summary>
		ScriptNameType GetValue(ref StringBuilder commandB, long KeyVarName, long KeyValue, ref StringBuilder strParseresultB, ref StringBuilder realvarB)
		{
			int SepIndex = 0;

			// desc = GLO,CSV,STR  형태로 나온다.
			string desc = GetBeforeString(commandB.ToString(), '[', out SepIndex);
            
			strParseresultB.Length = 0;

			// 없다면 에러
			if (SepIndex == -1) {
				return ScriptNameType.StringName;
			}



			long ResultKey;
			if (desc == "GLO") {
				ResultKey = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (KeyValue, GetEnum(realvarB.ToString()));
				if (ResultKey == GlobalVar.ErrorValue) {
					return ScriptNameType.StringName;
				} else if(ResultKey < 0)
                {
                    // A negative value -5 is written as "(0-5)", which still parses as an
                    // expression in ParseCommand's final evaluation step.
                    strParseresultB.Append("(0" + ResultKey + ")");
                }
                else
                {
                    strParseresultB.Append(ResultKey);
                }

                return ScriptNameType.StringName;
			} 
            else if (desc == "CMG") // command class
			{
				strParseresultB.Append (realvarB.ToString());
				return ScriptNameType.ImageName;
			}
			else if (desc == "FUN") {
                // Any other FUN name leaves ResultKey at 0, and it then goes through the same
                // checks as GLO.
                ResultKey = 0;
					if (realvarB.ToString () == "FUN_STR_MYNAME") {
						strParseresultB.Append(FUN_STR_MYNAME());

                        return ScriptNameType.StringName;
					}

				if (ResultKey == GlobalVar.ErrorValue) {
					return ScriptNameType.StringName;
				}else if(ResultKey < 0)
                {
                    strParseresultB.Append("(0" + ResultKey + ")");
                }
                else
                { 
                   strParseresultB.Append(ResultKey);
                }

                return ScriptNameType.StringName;
			} 

			// The text after '[' splits into the table name, the key field, and everything up to
			// ']' as the key expression.
			string tempString = commandB.ToString().Substring(SepIndex + 1, commandB.Length - SepIndex - 1);

			// TABLEName	
			string table = GetBeforeString(tempString, ':', out SepIndex);
			tempString = tempString.Substring(SepIndex + 1, tempString.Length - SepIndex - 1);

            		
			// keyField
			string keyField = GetBeforeString(tempString, ':', out SepIndex);
			tempString = tempString.Substring(SepIndex + 1, tempString.Length - SepIndex - 1);						

			// KeyValue 를 얻어옵니다.
			string strValue = GetBeforeString(tempString, ']', out SepIndex);
			
			// 키밸류가 %KeyValue% 인 것 경우
			long nKeyValue;


			//조회하고자 하는 UI의 테이블 정보를 가져옴. ex: {[VAL:SKL_NAME:3514]}
			if (strValue.Contains (":")) {
				string realKey = GetBeforeString(strValue, ':', out SepIndex);
				
				string temp = strValue.Substring(SepIndex + 1, strValue.Length - SepIndex - 1);

				string fieldKey = GetBeforeString(temp, ':', out SepIndex);

				string realValue = temp.Substring(SepIndex + 1, temp.Length - SepIndex - 1);

				long scriptKey;
				if (GetScriptKeyValue (realValue, KeyVarName, KeyValue, out scriptKey) == GlobalVar.ErrorValue) {
					return ScriptNameType.StringName;
				}

				// 문자열이 들어옵니다.
				string strKeyValue = CSVDataParser.Instance.GetCSVData( realKey, fieldKey, scriptKey );
                
			    if(strKeyValue == null || !GetInt(strKeyValue, out KeyValue))
					return ScriptNameType.StringName;

				nKeyValue = KeyValue;

			} else if (GetScriptKeyValue (strValue, KeyVarName, KeyValue, out nKeyValue) == GlobalVar.ErrorValue) {
				return ScriptNameType.StringName;		
			}

			// A missing field yields no output, and the command produces empty text.
			string query = CSVDataParser.Instance.GetCSVData(table, keyField, nKeyValue);
			if (query == null) {
				return ScriptNameType.StringName;
			}

			if (desc == "VAL") {

				long intResult;
				GetInt(query, out intResult);
				if(intResult < 0)
                {
                    strParseresultB.Append("(0" + intResult + ")");
                }
                else
                {
                    strParseresultB.Append(intResult);
                }

			} else if (desc == "STR") {
				// For these two tables the field holds display text itself, not a string-table id.
				if( table == "User" || table == "GuildName")
				{
					//닉네임 또는 길드 이름 출력
					strParseresultB.Append(query);
				}
				else
				{
					strParseresultB.Append(GetStringData(query, "STR_STRING_KR"));
				}
			} 
			else if (desc == "PIC" ) // image
			{
				strParseresultB.Append(query);
				return ScriptNameType.ImageName;
			}

			return ScriptNameType.StringName;

		}

		/// <summary>
		/// A numeric literal is its own key. "xxx" or anything containing PASSEDVAL uses KeyValue.
		/// A name whose enum matches KeyVarName also uses KeyValue, and any other name is read from
		/// player data. GlobalVar.ErrorValue is returned when that player lookup fails.
		/// </summary>
		long GetScriptKeyValue( string varName, long KeyVarName, long KeyValue, out long scriptKeyValue) 
		{
			if(GetInt(varName, out scriptKeyValue) == true)
			{
		
			}
			else
			{
				// %xxxPASSEDVALxxx% 가 들어올 경우
				if(varName == "xxx" || varName.Contains("PASSEDVAL"))
				{
					scriptKeyValue = KeyValue;
					return scriptKeyValue;
				}
				else if (KeyVarName != 0) {
					if(KeyVarName == CSVDataParser.Instance.GetEnum(varName))
					{
						scriptKeyValue = KeyValue;
						
					}else{
						scriptKeyValue = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (KeyValue, CSVDataParser.Instance.GetEnum(varName));
						
						if (scriptKeyValue == GlobalVar.ErrorValue) {
							return GlobalVar.ErrorValue;
						}		
					}
				
				} else {

					scriptKeyValue = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (KeyValue, GetEnum(varName));
					
					if (scriptKeyValue == GlobalVar.ErrorValue) {
						return GlobalVar.ErrorValue;
					}		
				}
			}

			return scriptKeyValue;
		}

		public string GetStringData(string key, string varName)
		{
			string result;

			if(string.IsNullOrEmpty(key) || string.IsNullOrEmpty(varName))
			{
				return null;
			}
            
			result = m_StringTable.GetStringData(key, varName);

			return result;
		}

		/// <summary>
		/// A string longer than one character that starts with '0' is rejected, so "05" returns
		/// false and "0" returns true. This also makes ParseCommand evaluate such text as an
		/// expression.
		/// </summary>
		bool GetInt(string str, out long value)
		{
			value = 0;

			// 0으로 시작하는 스트링은 일단 체크해준다.
			if (str.Length > 1 && str.StartsWith ("0"))
            {
					return false;
            }

			bool result;
			try
			{
				value = System.Convert.ToInt64(str);
				result = true;
			}catch{
				result = false;
			}
			
			return result;
		}

		/// <summary>
		/// Returns the text before the first separator along with its index, or null and -1 when
		/// the separator is absent.
		/// </summary>
		string GetBeforeString( string inputstring, char separator, out int firstOccur)
		{
			int startIndex= 0;

			firstOccur = inputstring.IndexOf (separator, startIndex);
			if (firstOccur == -1) {
				return null;
			}

			return inputstring.Substring (startIndex, firstOccur);
		}


		long GetEnum(string str)
		{
			return CSVDataParser.Instance.GetEnum(str);
		}

        #endregion


		#region GetLength


        /// <summary>
        /// Both delimiters are included, so "a{b}c" gives "{b}". The end character is searched from
        /// the start position, so an identical start and end character matches itself.
        /// </summary>
        public string GetSubString(char start, char end, string OriginStr)
        {
            int nFirst = OriginStr.IndexOf(start, 0);
            if (nFirst < 0)
                return null;

            int nEnd = OriginStr.IndexOf(end, nFirst);
            if (nEnd < 0)
                return null;

			string result= OriginStr.Substring(nFirst, nEnd - nFirst + 1);
            return result;
        }

		/// <summary>
		/// Removes delimited spans innermost first, at most 51 times. For example, "A{B{C}D}E"
		/// becomes "A{BD}E" and then "AE".
		/// </summary>
		public string GetDeleteString(char start, char end, string OriginStr)
		{
			if (OriginStr == null || OriginStr.Length == 0)
			{
				return string.Empty;
			}

			string tempStr = OriginStr;
			int loopCount = 0;
			while (GetDeleteString(start, end, OriginStr, out tempStr))
			{
				++loopCount;
				OriginStr = tempStr;
				if (loopCount > 50)
					break;
			}

			return tempStr;
		}

		/// <summary>
		/// The first end character is paired with the nearest start character before it, which is
		/// why nested spans are removed from the inside out.
		/// </summary>
		bool GetDeleteString(char start, char end, string OriginStr, out string resultStr)
		{
			int nOriginLength = OriginStr.Length;
			int nEnd = OriginStr.IndexOf(end, 0);
			if (nEnd < 0)
			{
				resultStr = OriginStr;
				return false;
			}

			int nFirst = OriginStr.LastIndexOf(start, nEnd);
			if (nFirst < 0)
			{
				resultStr = OriginStr;
				return false;
			}

			resultStr = OriginStr.Remove(nFirst, nEnd - nFirst + 1);
			return true;
		}

		/// <summary>
		/// Lines are split on "{N}" tags, so the height is the label height times the line count.
		/// The width is the widest line after its {...} tags are removed, measured as the sum of
		/// glyph advances. Margins are added to both.
		/// </summary>
		public void GetParsingStrLength(string TarDesc, BitLabel lbl, out float width, out float height)
		{
			height = lbl.Position.height;
			width = 0f;

			if (string.IsNullOrEmpty(TarDesc))
			{
				Debug.LogError("TarDesc is null");
				return;
			}
			if (lbl.Skin == null)
				Debug.LogError("skin is null");

			string[] values = TarDesc.Split(new string[] { "{N}" }, System.StringSplitOptions.RemoveEmptyEntries);
			if (values != null)
			{
				height *= values.Length;
				int i;
				float x = 0;
				string de;
				for (i = 0; i < values.Length; i++)
				{
					x = 0f;
					de = GetDeleteString('{', '}', values[i]);
					if (de != null)
					{
						foreach (char t in de)
						{
							CharacterInfo cf;

							if (lbl.Style.font.GetCharacterInfo(t, out cf, lbl.Style.fontSize, lbl.Style.fontStyle))
							{
								x += cf.advance;
							}
							else
							{
								// If a glyph is not yet in the font texture, it is requested and
								// then measured again; a glyph that is still missing adds no
								// width.
								lbl.Style.font.RequestCharactersInTexture(t.ToString(), lbl.Style.fontSize, lbl.Style.fontStyle);
								if (lbl.Style.font.GetCharacterInfo(t, out cf, lbl.Style.fontSize, lbl.Style.fontStyle))
								{
									x += cf.advance;
								}
                            }
						}

						// 가장 긴 스트링길이로 계산
						width = Mathf.Max(width, x);
					}
				}

				width += lbl.Style.margin.left + lbl.Style.margin.right;
				height += lbl.Style.margin.top + lbl.Style.margin.bottom;
			}
		}

		//참조하는 Table의 key값을 만들지 않고 처리합니다.
		public string GetStringFromUITable2(string controlName, List <long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
		{
			if(m_UIStringTable == null || m_StringTable == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}
			
			string stringID = m_UIStringTable.GetStringData(controlName, "UST_STR");
			if(stringID == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}
			
			string stringdata = m_StringTable.GetStringData(stringID, "STR_STRING_KR");
			string results = MakeString(stringdata, xxxpar, KeyVarName, KeyValue, out resultType);
			

			return results;
		}

		public string MakeStrikeString(string origin)
		{
			// Wraps the text in [s] and [/s] tags.
			string result = "[s]{0}[/s]";
			result = string.Format(result, origin);

			return result;
		}
		#endregion

		#region  CHILD_FUNCS
		string FUN_STR_MYNAME()
		{
			long cid = CSPlayer.Instance.GetMyAID();
			return CSUsersInfo.Instance.GetPlayerName(cid);
		}

		#endregion
	}

}
