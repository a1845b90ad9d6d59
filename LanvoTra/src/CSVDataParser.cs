/*
 * Loads tab-separated text tables into named in-memory tables, then offers lookups over them and
 * feeds derived data to other managers. OnInitialize lists the .txt files in the data folder on
 * disk, gets each as a TextAsset, stores it in m_DicTextAsset and calls Init. SetTextAssetBundle
 * can add or replace assets by name, but only before OnLoadDataParser runs. Init runs only once:
 * OnLoadDataParser turns every stored asset into a CSVStream keyed by asset name, and each later
 * step reads those tables through GetCSVTable. The accessors give some table names ("User",
 * "GuildName", "Commander", "CommanderTID") their own routing. Failed lookups return null, 0,
 * string.Empty or a GlobalVar sentinel, depending on the method.
 */
using System.Collections.Generic;
using System;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;


public class CSVDataParser
{
	/// <summary>
	/// Backing field for the lazily created singleton. The Instance getter fills it on first
	/// access.
	/// </summary>
	private static CSVDataParser instance;
	/// <summary>
	/// Set only after the last step of Init, so Init does nothing on every later call.
	/// </summary>
	private bool IsInit = false;

	/// <summary>
	/// Maps a table name (asset name without extension) to its parsed rows. When a table is parsed
	/// again under the same name, its old entry is replaced.
	/// </summary>
	private Dictionary<string, CSVStream>	_dicCSVDataTable;
	/// <summary>
	/// Reverse index of the MsgSystem table: each row's MSGS_NUM maps back to that row's key. It is
	/// rebuilt by MakeMsgSystemByInt.
	/// </summary>
	private Dictionary<long, string>		_msgSystemByInt;
	/// <summary>
	/// Reverse index of the EnumList table: each row's ENUM_CID maps back to that row's key.
	/// </summary>
	private Dictionary<long, string>		_EnumListByInt;

	// 데이터 사이즈가 작아서 일반, 스페셜 데이터 구분 안둠
	public List<TextAsset> SpecialDataList;
	public List<TextAsset> NormalDataList;

	/// <summary>
	/// Raw assets waiting to be parsed, keyed by name. OnInitialize and SetTextAssetBundle both
	/// write here, and a later write under the same name overwrites the earlier one.
	/// </summary>
	private Dictionary<string, TextAsset> m_DicTextAsset;
	/// <summary>
	/// Path relative to Resources. GetTextAssetNames puts Application.dataPath + "/Resources/" in
	/// front of it to scan the disk, and GetTextAssetPath appends a table name to it to load a
	/// resource.
	/// </summary>
	private readonly string m_TextAssetPath;

	// 대전보상받기TA 아이디 가져오기 위한 변수.
	private long[] _enum_Compe_TaIDArray;
	private long[] _enum_Compe_STTaIDArray;
	private long[] _enum_Fin_Pos_CmdArray;

	/// <summary>
	/// Lower-cased UI name mapped to the lower-cased PATH column of the UI table, so lookups ignore
	/// case.
	/// </summary>
	private Dictionary<string, string> _uIInformation;
	private Dictionary<string, string> m_DicAtlasName;

	/// <summary>
	/// Battle buff field mapped to a fixed numeric ID. Init_DicEnumAEBuffField fills it and
	/// GetEnumAEFiled reads it.
	/// </summary>
	private Dictionary<BTLBuff.AE_Field, long> _dicEnumAEBuffField;


									
    /// <summary>
    /// The constructor allocates every container, so a lookup made before Init finds nothing
    /// instead of throwing. For example, GetEnum_Compe_TaID(0) returns 0 until Init_EnumArray has
    /// run, because a new long array starts zeroed.
    /// </summary>
    public CSVDataParser()							
    {
		_dicEnumAEBuffField = new Dictionary<BTLBuff.AE_Field, long>();

		_dicCSVDataTable = new Dictionary<string, CSVStream>();
		_msgSystemByInt = new Dictionary<long, string>();
		_EnumListByInt = new Dictionary<long, string>();
		SpecialDataList = new List<TextAsset>();
		NormalDataList = new List<TextAsset>();
		m_DicTextAsset = new Dictionary<string, TextAsset>();
		m_TextAssetPath = "External/Etc/TxtData/";

		_enum_Compe_TaIDArray = new long[5];
		_enum_Compe_STTaIDArray = new long[5];
		_enum_Fin_Pos_CmdArray = new long[12];

		_uIInformation = new Dictionary<string, string>();
		m_DicAtlasName = new Dictionary<string, string>();
    }

	/// <summary>
	/// Creates the instance on first access but loads nothing. OnInitialize, or SetTextAssetBundle
	/// followed by Init, must run before any table lookup can succeed.
	/// </summary>
	public static CSVDataParser Instance {
		get {
			if (instance == null) {
				instance = new CSVDataParser();
			}
			return instance;
		}
	}

	// 초기화 돌리면서 모든 csv 파일들 로드.원래 파싱하던건데...로드만 한다.
	public void OnInitialize()
	{
		// Names come from a file listing on disk, and OnInitialize then ends by calling Init.
		// Assets must therefore be gathered here, or through SetTextAssetBundle beforehand,
		// because Init parses only what is stored at that moment.
		List<string> list = GetTextAssetNames (m_TextAssetPath);
		for (int Loop = 0; Loop < list.Count; Loop++) {
			// GetTextAsset prefers an asset already stored under that name, such as one from a
			// bundle, and only otherwise loads it from Resources.
			TextAsset txt = GetTextAsset (list [Loop]);
			if (txt != null) {
				SetTextAsset (list [Loop], txt);
			}
		}
		// 로드는 했으니 아래 로직 처리해줌.
		Init();

	}


	/// <summary>
	/// Returns bare file names without the extension; for example, ".../TxtData/Item.txt" yields
	/// "Item". An empty path gives an empty list. Directory.GetFiles throws if the folder does not
	/// exist.
	/// </summary>
	private List<string> GetTextAssetNames(string a_Path){
		List<string> list = new List<string> ();
		if (!string.IsNullOrEmpty (a_Path)) {
			string [] strs = Directory.GetFiles (Application.dataPath + "/Resources/" +a_Path, "*.txt");
			if(strs.Length > 0){
				for(int Loop = 0; Loop < strs.Length; Loop++){
					string fileName = Path.GetFileNameWithoutExtension(strs[Loop]);
					list.Add(fileName);
				}
			}
		}
		return list;
	}

	private string GetTextAssetPath(string a_Name)
	{
		// For example, "Item" becomes "External/Etc/TxtData/Item", the form that resource loading
		// expects (no extension).
		return m_TextAssetPath + a_Name;
	}
	/// <summary>
	/// Stores each text asset in the bundle under its asset name and replaces any stored asset with
	/// that name. This has an effect only if OnLoadDataParser runs afterwards, through the first
	/// Init or a direct call.
	/// </summary>
	public void SetTextAssetBundle(AssetBundle a_Asset){
		if (a_Asset != null) {
			TextAsset[] assets = a_Asset.LoadAllAssets<TextAsset> ();
			if(assets != null){
				for(int Loop =0 , Max = assets.Length; Loop < Max; Loop++){
					SetTextAsset(assets[Loop].name, assets[Loop]);
				}
			}
		}
	}

	/// <summary>
	/// Looks in the store first and falls back to CSResourceManager. The result is null if neither
	/// has the asset.
	/// </summary>
	private TextAsset GetTextAsset(string a_Name)
	{
		TextAsset result = null;
		if(m_DicTextAsset.ContainsKey(a_Name)){
			result = m_DicTextAsset[a_Name];
		}else{
			string path = GetTextAssetPath(a_Name);
			if(!string.IsNullOrEmpty(path)){
				result = CSResourceManager.Instance.OnLoad<TextAsset>(path);
			}
		}
		return result;
	}

	/// <summary>
	/// A null asset is ignored, so an entry already stored under that name is kept.
	/// </summary>
	private void SetTextAsset(string a_Name, TextAsset a_Asset)
	{
		if (a_Asset != null) {
			if (m_DicTextAsset.ContainsKey (a_Name)) {
				m_DicTextAsset [a_Name] = a_Asset;
			} else {
				m_DicTextAsset.Add (a_Name, a_Asset);
			}
		}
	}

    /// <summary>
    /// Order matters: OnLoadDataParser must come first because every later step reads parsed
    /// tables. Init_AtlasName and Init_UIInfomation only add keys they have not seen, which is why
    /// they sit in this one-time path rather than in ResetCSVData.
    /// </summary>
    public void Init()
    {
		if (!IsInit)
		{
			OnLoadDataParser();
			MultiLangManager.Instance.Init();
			MakeMsgSystemByInt();
			MakeEnumListByInt();
			Init_SubCSVData();
			Init_EasyNationList();
			Init_MessageSystemNameSettings();
			Init_FabricationItemSettings();
			Init_ConstellationSettings();
			InitSoundSettings();
			InitSpecialMissionSettings();
			InitTooltipSettings();
			InitQuestMessageSettings();
			InitReplaySettings();
			CSDicDataManager.Instance.Init_NationGroupSettings();
			CSDicDataManager.Instance.Init_CMDSkillList();
			CSDicDataManager.Instance.Init_TroopsAdviceSettings();
			CSDicDataManager.Instance.Init_ScenarioMissionDic();
			CSDicDataManager.Instance.Init_DailyDungeonDic();
			QuestDialogManager.Instance.OnReset();
			TSingleton<CSMoneyUpdateObserver>.Instance.Init();
			Init_AtlasName();
			Init_UIInfomation();
			IsInit = true;
		}
    }

	/// <summary>
	/// Returns the MsgSystem row key whose MSGS_NUM equals msgs_id, or null when no row has that
	/// number.
	/// </summary>
	public string GetMSGS_ID(long msgs_id)
	{
		if (_msgSystemByInt.ContainsKey(msgs_id))
		{
			return _msgSystemByInt[msgs_id];
		}

		return null;
	}

	public bool IsHavingEnumByInt(long enumid)
	{
		if (_EnumListByInt.ContainsKey(enumid))
		{
			return true;
		}

		return false;
	}
			

	// 별 의미 없음.
	public void CelarTxtData(){
		SpecialDataList.Clear ();
		NormalDataList.Clear ();
	}


	/// <summary>
	/// Rebuilds the reverse indexes and sub data from tables that are already parsed, without
	/// parsing the assets again and without touching IsInit. Every rebuilt container is cleared or
	/// overwritten first, so calling this repeatedly does not hit duplicate-key errors.
	/// </summary>
	public void ResetCSVData()
	{
		MakeMsgSystemByInt();
		MakeEnumListByInt();
		Init_SubCSVData();

		CSStipendInfo.Instance.Init();
		
		CelarTxtData ();
	}

	/// <summary>
	/// Runs Init_EnumArray and Init_DicEnumAEBuffField before CSVDataSearch.Instance.Init.
	/// </summary>
	private void Init_SubCSVData()
	{
		Init_EnumArray();
		Init_DicEnumAEBuffField();
		CSVDataSearch.Instance.Init();
	}

	/// <summary>
	/// Writes constant IDs into fixed slots, overwriting the old values, so a repeated call leaves
	/// the same contents.
	/// </summary>
	private void Init_EnumArray()
	{
		_enum_Compe_TaIDArray[0] = 10057;
		_enum_Compe_TaIDArray[1] = 10058;
		_enum_Compe_TaIDArray[2] = 10059;
		_enum_Compe_TaIDArray[3] = 10060;
		_enum_Compe_TaIDArray[4] = 10061;

		_enum_Compe_STTaIDArray[0] = 10062;
		_enum_Compe_STTaIDArray[1] = 10063;
		_enum_Compe_STTaIDArray[2] = 10064;
		_enum_Compe_STTaIDArray[3] = 10065;
		_enum_Compe_STTaIDArray[4] = 10066;

		_enum_Fin_Pos_CmdArray[0] = 505;
		_enum_Fin_Pos_CmdArray[1] = 506;
		_enum_Fin_Pos_CmdArray[2] = 507;
		_enum_Fin_Pos_CmdArray[3] = 508;
		_enum_Fin_Pos_CmdArray[4] = 509;
		_enum_Fin_Pos_CmdArray[5] = 510;
		_enum_Fin_Pos_CmdArray[6] = 511;
		_enum_Fin_Pos_CmdArray[7] = 512;
		_enum_Fin_Pos_CmdArray[8] = 513;
		_enum_Fin_Pos_CmdArray[9] = 514;
		_enum_Fin_Pos_CmdArray[10] = 515;
		_enum_Fin_Pos_CmdArray[11] = 516;
	}

	/// <summary>
	/// Valid indexes are 0 to 4. For example, index 0 gives 10057, while index 5 or -1 gives
	/// GlobalVar.ErrorValue.
	/// </summary>
	public long GetEnum_Compe_TaID(int index)
	{
		if (index >= 0 && index < _enum_Compe_TaIDArray.Length)
		{
			return _enum_Compe_TaIDArray[index];
		}

		return GlobalVar.ErrorValue;
	}

	public long GetEnum_Compe_STTaID(int index)
	{
		if (index >= 0 && index < _enum_Compe_STTaIDArray.Length)
		{
			return _enum_Compe_STTaIDArray[index];
		}
		
		return GlobalVar.ErrorValue;

	}

	/// <summary>
	/// Valid indexes are 0 to 11, which map to 505 through 516 in order. Any other index gives
	/// GlobalVar.ErrorValue.
	/// </summary>
	public long GetEnum_Fin_Pos_Cmd(int index)
	{
		if (index >= 0 && index < _enum_Fin_Pos_CmdArray.Length)
		{
			return _enum_Fin_Pos_CmdArray[index];
		}

		return GlobalVar.ErrorValue;
	}

	/// <summary>
	/// Maps each AtlasInfo row key to its ATLAS_NAME. The dictionary is never cleared, so a key
	/// that is already present keeps its first value.
	/// </summary>
	private void Init_AtlasName()
	{
		CSVStream csvStream = Instance.GetCSVTable("AtlasInfo");
		if (csvStream != null) {
			string key = string.Empty;
			string Name = string.Empty;
			List<string> list = csvStream.GetKeyList ();
			for (int Loop = 0; Loop < list.Count; Loop++) {
				key = list [Loop];
				if (!m_DicAtlasName.ContainsKey (key)) {
					Name = csvStream.GetStringData (key, "ATLAS_NAME");
					m_DicAtlasName.Add (key, Name);
				}
			}
		}
	}

	/// <summary>
	/// Returns string.Empty, not null, for an empty or unknown name.
	/// </summary>
	public string GetAtlasName(string a_Name)
	{
		string result = string.Empty;
		if (!string.IsNullOrEmpty(a_Name) && m_DicAtlasName.ContainsKey(a_Name)) {
			result = m_DicAtlasName[a_Name];
		}
		return result;
	}

	/// <summary>
	/// Both the key and the path are lower-cased before storing; for example, row "MainMenu" is
	/// stored as "mainmenu". Of two keys that differ only in case, the first one wins.
	/// </summary>
	private void Init_UIInfomation()
	{
		CSVStream csvStream = Instance.GetCSVTable("UI");
		if (csvStream != null) {
			List<string> list = csvStream.GetKeyList ();
			for (int i = 0, Max = list.Count; i < Max; i++) {
				string key = list[i];

				if (!_uIInformation.ContainsKey (key.ToLower ())) {
					string path = csvStream.GetStringData(key, "PATH");
					_uIInformation.Add (key.ToLower (), path.ToLower ());
				}
			}
			list = null;

			csvStream = null;
		}
	}

	/// <summary>
	/// Lower-cases the argument to match the stored keys, so "MAINMENU" and "mainmenu" find the
	/// same path. An empty or unknown name gives string.Empty.
	/// </summary>
	public string GetUINamePath(string a_UIName)
	{
		if (string.IsNullOrEmpty (a_UIName)) {
			return string.Empty;
		}
		string data = a_UIName.ToLower ();
		if (_uIInformation.ContainsKey (data)) {
			return _uIInformation [data];
		}
		return string.Empty;
	}

	/// <summary>
	/// The index is cleared first so that ResetCSVData can rebuild it. Dictionary.Add throws if two
	/// rows share an ENUM_CID.
	/// </summary>
	private void MakeEnumListByInt()
	{
		_EnumListByInt.Clear();

		CSVStream csvStream = GetCSVTable("EnumList");
		if (csvStream != null)
		{
			long value = 0;
			List<string> list = csvStream.GetKeyList();
			for (int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];

				value = csvStream.GetIntData(key, "ENUM_CID");
				_EnumListByInt.Add(value, key);

				// For a key such as "ITEM_OLD", the last four characters are removed to get
				// "ITEM". The key passes the check when ITEM's ENUM_CID plus
				// InventoryBase._OLD_VAR_DIFF equals this row's value. A mismatch is only logged,
				// and only in debug builds.
				if (key.Contains("_OLD"))
				{
					string origin = key.Substring(0, key.Length - "_OLD".Length);
					
					long original_Num = csvStream.GetIntData(origin, "ENUM_CID");

					if (original_Num + LanvoTra.PlayerData.InventoryBase._OLD_VAR_DIFF != value)
					{
						if (CSUtils.IsDebug ()) {
							Debug.Log("CriticalError _OLD 변수와 10000 차이가 안남. " + key);
						}
					}
				}
			}

			list = null;
			csvStream = null;
		}
	}


	/// <summary>
	/// Same pattern as MakeEnumListByInt, applied to the MsgSystem table and its MSGS_NUM column. A
	/// duplicated number makes Add throw.
	/// </summary>
	private void MakeMsgSystemByInt()
	{
		_msgSystemByInt.Clear();

		CSVStream csvStream = GetCSVTable("MsgSystem");
		if (csvStream != null)
		{
			long value = 0;
			List<string> list = csvStream.GetKeyList();
			for (int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];

				value = csvStream.GetIntData(key, "MSGS_NUM");
				_msgSystemByInt.Add(value, key);
			}

			list = null;
		}

		csvStream = null;
	}


	/// <summary>
	/// 클래스에 로드된 텍스트 애셋 파싱
	/// </summary>
    public void OnLoadDataParser()
    {
		// With no stored assets nothing is parsed, and StringManager.Instance.Init is not called
		// either.
		if (m_DicTextAsset.Count > 0)
		{
			TextAsset txtAsset = null;
			CSVStream csvStream = null;

			string FileName = null;
			string text = null;
			string[] strs = null;
			string[] separators = null;
			string item = null;
			
			// Every stored asset is parsed again on each call, and the new table replaces any
			// existing table of the same name.
			Dictionary<string, TextAsset>.Enumerator etor = m_DicTextAsset.GetEnumerator();
			while(etor.MoveNext())
			{
				KeyValuePair<string, TextAsset> ele = etor.Current;
				txtAsset = ele.Value;

				if(txtAsset != null)
				{
					FileName = etor.Current.Key;

					csvStream = new CSVStream();
					csvStream.Init(FileName);
					
					
					// Encoding.UTF8.GetString turns the preamble bytes into the single character
					// U+FEFF, so one character is removed from the start of the text.
					string BOMMarkUtf8 = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble()); // BOM이 있으면 스트링화 했을때 에러 난다. 그래서 제거해줌.
					text = Encoding.UTF8.GetString(txtAsset.bytes);
					if (text.Contains(BOMMarkUtf8))
					{
						text = text.Remove(0, BOMMarkUtf8.Length);
					}
					
					// Rows are split on '\n' only. A trailing '\r' from CRLF line endings is left
					// on the last cell and removed per cell below.
					strs = text.Split('\n');

					
					int count = 0;
					bool bFirstLine = true;

					csvStream.ColumnCount = 0;
					csvStream.RowCount = 0;

					for (int InMax = 0; InMax < strs.Length; InMax++)
					{
						// Regex.Unescape turns escape sequences written in the data, such as a
						// backslash followed by 'n', into the real characters. A line that is
						// empty after this is skipped, and the first non-empty line is treated as
						// the header.
						string tmpLine = Regex.Unescape(strs[InMax]);
						if (string.IsNullOrEmpty(tmpLine))
							continue;

						count++;

						List<string> LineList = new List<string>();

						separators = tmpLine.Split('\t');

						// The index counts only non-empty cells, so empty cells are dropped and
						// later cells shift left. For example, the line "7\t\tfoo" gives the cells
						// "7" and "foo" at indexes 0 and 1.
						int index = 0; 

						for (int NumMax = 0; NumMax < separators.Length; NumMax++)
						{
							if (separators[NumMax].Equals(string.Empty))
								continue;
							
							item = separators[NumMax];

							// A cell that contains '\r' loses its last character. For the final
							// cell of a CRLF line this is the '\r'; for example, "foo\r" becomes
							// "foo".
							if (separators[NumMax].Contains("\r"))
							{
								item = separators[NumMax].Substring(0, separators[NumMax].Length - 1);
							}
							
							if (bFirstLine)
							{
                                // Header cells become column names at their position. A duplicate
                                // name is reported only in debug builds.
                                if (!csvStream.AddColumnVar(item, index) && CSUtils.IsDebug()) Debug.Log("이미 있는 키값을 넣으려고 했음. CSVStream에다가. " + item + "파일 이름 :  " + FileName);
							}
							else
							{
								// Data cells are collected in order, including the first cell that
								// also serves as the row key.
								LineList.Add(item);
							}
							index++;
						}

						if (bFirstLine)
							bFirstLine = false;
						else
						{
							try {
								// The row key is the first raw tab-separated field, taken before
								// empty-cell skipping or '\r' trimming. Any exception from adding
								// the row is caught and ignored, and parsing continues with the
								// next line.
								csvStream.Add_DicStreamTable(separators[0], LineList);
							}
							catch {
							}
						// After the loop this holds the cell count of the last data row.
						csvStream.ColumnCount = LineList.Count;
						}
					}

					// RowCount comes from the stream's own row table, not from the number of lines
					// read.
					csvStream.RowCount = csvStream.Get_DicStreamTableCount();

					if (_dicCSVDataTable.ContainsKey(FileName))
					{
						_dicCSVDataTable[FileName] = csvStream;
					}
					else
					{
						_dicCSVDataTable.Add(FileName, csvStream);
					}
				}
			}

			// Runs only after every stored asset has been parsed into a table.
			StringManager.Instance.Init();
		}
    }
    

	/// <summary>
	/// Returns null for a null, empty or unknown table name.
	/// </summary>
	public CSVStream GetCSVTable(string a_TableName)
	{
		if (!string.IsNullOrEmpty(a_TableName) && _dicCSVDataTable.ContainsKey(a_TableName))
		{
			return _dicCSVDataTable[a_TableName];
		}
		return null;
	}
    

	//===========================================================

	public string GetCSVData(string a_TableName, string FieldName, long Key)
	{
		return GetCSVData(a_TableName, FieldName, Key.ToString());
	}
	
	/// <summary>
	/// "User" and "GuildName" do not use tables; the key goes through CSVStream.GetInt and the
	/// request is handed to another manager. "Commander" treats the key as a player commander ID
	/// and swaps it for the row key from CSPlayer.GetCMD_TID. "CommanderTID" reads the "Commander"
	/// table with the key unchanged. Names are compared case-sensitively.
	/// </summary>
	public string GetCSVData(string a_TableName, string FieldName, string Key)
	{
		if(a_TableName == null)
			return null;
		
		if(a_TableName == "User")
		{
			return CSUsersInfo.Instance.GetPlayerName(FieldName, CSVStream.GetInt(Key));
		}
		else if( a_TableName == "GuildName" )
		{
			return GuildManager.Instance.GetGuildName(FieldName, CSVStream.GetInt(Key));
		}
		else if(a_TableName.Equals("Commander"))
		{
			long lKey=0;
			// GetInt's return value is not checked, so a key such as "abc" or "012" leaves lKey at
			// 0 before the GetCMD_TID lookup.
			GetInt(Key, out lKey);
			
			//데이터 테이블 보완
			long date = CSPlayer.Instance.GetCMD_TID( lKey );
			Key = date.ToString();
		}
		else if(a_TableName.Equals("CommanderTID"))
		{
			a_TableName = "Commander";
		}
		
		CSVStream csvStream = GetCSVTable(a_TableName);
		if(csvStream != null)
		{
			return csvStream.GetStringData(Key, FieldName);
		}

		if( CSUtils.IsDebug() ) Debug.Log( "GetCSVData Failed " + a_TableName + " fieldname : " + FieldName + " key : " + Key );

		return null;
	}
	
	public long GetCSVIntData(string tableName, string FieldName, long Key)
	{
		return GetCSVIntData(tableName, FieldName, Key.ToString());
	}
	
	/// <summary>
	/// Uses the same Commander routing as GetCSVData but has no User or GuildName cases. A missing
	/// table gives GlobalVar.ErrorValue. A null tableName throws at Equals.
	/// </summary>
	public long GetCSVIntData(string tableName, string FieldName, string Key)
	{
		if(tableName.Equals("Commander"))
		{
			long lKey=0;
			GetInt(Key, out lKey);
			
			//데이터 테이블 보완
			long date = CSPlayer.Instance.GetCMD_TID( lKey );
			
			Key = date.ToString();
		}
		else if(tableName.Equals("CommanderTID"))
		{
			tableName = "Commander";
		}
		
		CSVStream csvStream = GetCSVTable(tableName);
		if(csvStream != null)
		{
			return csvStream.GetIntData(Key, FieldName);
		}
		
		return GlobalVar.ErrorValue;
	}
	
	//숫자인지 아닌지로 검증하는 함수
	private bool GetInt(string str, out long value)
	{
		// A string longer than one character that starts with '0' fails, so "012" gives false with
		// value 0, while "0" parses. A non-numeric or overflowing string also gives false. str
		// must not be null, because str.Length is read first.
		value=0;
		if(str.Length>1)
		{
			if(str.StartsWith("0"))
				return false;
		}
		
		try
		{
			value = Convert.ToInt64(str);
			return true;
		}
		catch
		{
			return false;
		}
	}
	
	/// <summary>
	/// Returns the ENUM_CID for the row named str. If the table is missing the result is 0. A
	/// result of 0 or -1 is logged as an error in debug builds but is still returned.
	/// </summary>
	public long GetEnum(string str)
	{
		//EnumList
		CSVStream csvStream = GetCSVTable("EnumList");
		if(csvStream == null && CSUtils.IsDebug())
			Debug.Log("Cannot open EnumList file");
		
		long key = csvStream != null ? csvStream.GetIntData(str, "ENUM_CID") : 0;
		if(key == 0 || key == -1)
		{
			if (CSUtils.IsDebug()) {
				Debug.LogError ("CriticalError That is not in EnumList " + str);
			}
		}

		return key;	
	}
	
	/// <summary>
	/// Reads a numeric string ID from the table and resolves it through StringManager. A missing
	/// table makes the lookup ID the text form of GlobalVar.ErrorValue.
	/// </summary>
	public string GetKoreanName(string tableName, string FieldName, long key)
	{
		long stringID = Instance.GetCSVIntData(tableName , FieldName, key);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	public string GetKoreanName(string tableName, string FieldName, string key)
	{
		long stringID = Instance.GetCSVIntData(tableName , FieldName, key);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	
	//---------------------------------------------------------
	//새로운 직관적인 이름으로 수급이 가능하도록 추가.
	public string GetStringData(string a_TableName, string a_sFieldName, long a_lKey)
	{
		string id = a_lKey.ToString();
		// The Commander mapping runs before validation, but the key <= 0 check below still tests
		// the original a_lKey, not the mapped ID.
		if(a_TableName.Equals("Commander"))
		{
			long lKey=0;
			GetInt(id, out lKey);
			
			//데이터 테이블 보완
			long CMD_TID = CSPlayer.Instance.GetCMD_TID( lKey );
			
			id = CMD_TID.ToString();
		}
		else if(a_TableName.Equals("CommanderTID"))
		{
			a_TableName = "Commander";
		}
		
		// Returns null for an empty table or field name, or for a key of 0 or less. A null name
		// throws at Equals.
		if(a_TableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
			return null;

		CSVStream csvStream = GetCSVTable(a_TableName);
		if(csvStream != null)
		{
			return csvStream.GetStringData(id, a_sFieldName);
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Unlike GetCSVIntData, this has no Commander routing and returns 0 (not ErrorValue) for bad
	/// arguments or a missing table.
	/// </summary>
	public long GetIntData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if(a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
			return 0;

		CSVStream csvStream = GetCSVTable(a_sTableName);
		if(csvStream != null)
		{
			return csvStream.GetIntData(a_lKey.ToString(), a_sFieldName);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Same checks and 0 result as GetIntData, but reads the cell as a float.
	/// </summary>
	public float GetfloatData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if(a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
			return 0;

		CSVStream csvStream = GetCSVTable(a_sTableName);
		if(csvStream != null)
		{
			return csvStream.GetfloatData(a_lKey.ToString(), a_sFieldName);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Same checks and 0 result as GetIntData, but reads the cell as a double.
	/// </summary>
	public double GetDoubleData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if(a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
			return 0;

		CSVStream csvStream = GetCSVTable(a_sTableName);
		if(csvStream != null)
		{
			return csvStream.GetDoubleData(a_lKey.ToString(), a_sFieldName);
		}
		return 0;
	}

	
	// Column 1번째 길이 가져오기.
	public List<long> GetColumnKeyList(string a_TableName)
	{
		// Non-numeric keys parse to 0 and are dropped, as are keys of 0 or less and repeated
		// values. Order follows the stream's key list. A missing table gives an empty list.
		List<long> list = new List<long>();

		CSVStream csvStream = GetCSVTable(a_TableName);
		if (csvStream != null)
		{
			long value = 0;
			List<string> keylist = csvStream.GetKeyList();
			for(int i = 0, Max = keylist.Count; i < Max; i++)
			{
				long.TryParse(keylist[i], out value);
				if(value > 0 && !list.Contains(value))
					list.Add(value);
			}
		}
		return list;
	}

	/// <summary>
	/// Spaces are removed from each cell but not from a_strData. For example, the cell "1 0"
	/// matches "10". A key that does not parse is added as 0. The result is never null.
	/// </summary>
	public List<long> GetColumnSameList(string a_TableName, string a_ColumnName, string a_strData)
	{
		CSVStream csvStream = GetCSVTable(a_TableName);
		
		List<long> list = new List<long>();

		if(csvStream != null)
		{
			long keyData = 0;
			List<string> keylist = csvStream.GetKeyList();
			for(int i = 0, Max = keylist.Count; i < Max; i++)
			{
				string key = keylist[i];
				string strData = csvStream.GetStringData(key, a_ColumnName);
				strData = strData.Replace(" ", string.Empty);
				if(strData == a_strData)
				{
					long.TryParse(key, out keyData);
					list.Add(keyData);
				}
			}
		}

		return list;
	}

	/// <summary>
	/// Returns the first positive numeric key, in key-list order, whose integer column equals
	/// a_Value, or 0 if none does.
	/// </summary>
	public long GetColumnSameKey(string a_TableName, string a_ColumnName, long a_Value)
	{
		long key = 0;
		CSVStream csvStream = GetCSVTable(a_TableName);
		if (csvStream != null) {
			long keyData = 0;
			string keyname = string.Empty;
			List<string> keylist = csvStream.GetKeyList();
			for(int i = 0, Max = keylist.Count; i < Max; i++)
			{
				keyname = keylist[i];
				long.TryParse(keyname, out keyData);
				if(keyData > 0) {
					long data = csvStream.GetIntData(keyname, a_ColumnName);
					if(data == a_Value){
						key = keyData;
						break;
					}
				}
			}
			keylist = null;

		}
		csvStream = null;
		return key;
	}

	/// <summary>
	/// Passes on Nation rows whose NAT_MODE_CLASS is 0 and whose numeric key is between 100 and
	/// 9999. For example, key "250" qualifies, while "50" and "10000" do not.
	/// </summary>
	private void Init_EasyNationList()
	{
		CSVStream csvStream = GetCSVTable("Nation");
		if(csvStream != null)
		{
			long tempValue = 0;
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];
				
				long value = csvStream.GetIntData(key, "NAT_MODE_CLASS");
				if(value == 0)
				{
					long.TryParse(key, out tempValue);
					if(tempValue >= 100 && tempValue < 10000)
					{
						CSDicDataManager.Instance.Init_EasyNation(tempValue);
					}
				}
			}
		}
	}

	/// <summary>
	/// Registers each MessageSystem row key with its MESGS_NUMBER, read as a long.
	/// </summary>
	private void Init_MessageSystemNameSettings()
	{
		CSVStream csvStream = GetCSVTable("MessageSystem");
        if(csvStream != null)
        {
            long tempValue = 0;
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];
                tempValue = csvStream.GetLongData(key, "MESGS_NUMBER");
				CSDicDataManager.Instance.Init_MessageSystemNameSettings(tempValue, key);
			}
        }
	}

	/// <summary>
	/// Passes on the key of every Item row whose ITEM_MNF_POSSIBLE is greater than 0. A non-numeric
	/// key is passed on as 0.
	/// </summary>
	private void Init_FabricationItemSettings()
	{
		CSVStream csvStream = GetCSVTable("Item");
        if(csvStream != null)
        {
            long value = 0;
			long key_Long = 0;
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];
                value = csvStream.GetIntData(key, "ITEM_MNF_POSSIBLE");
				if(value > 0)
				{
					long.TryParse(key, out key_Long);
					CSDicDataManager.Instance.Init_FabricationItemSettings(key_Long);
				}
			}
        }
	}


	/// <summary>
	/// Hands every UIOpenList row key, in key-list order, to CSDicDataManager.
	/// </summary>
	public void Init_UIOpenListSettings()
	{
		CSVStream csvStream = GetCSVTable("UIOpenList");
        if(csvStream != null)
        {
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				CSDicDataManager.Instance.Init_UIOpenListNameSettings(list[i]);
			}
			list = null;
        }
		csvStream = null;
	}

	/// <summary>
	/// Passes on the STAR_EFFECT_GID of each StarEffect row, once per row, so repeated GIDs are
	/// passed more than once.
	/// </summary>
	public void Init_ConstellationSettings()
	{
		CSVStream csvStream = GetCSVTable("StarEffect");
        if(csvStream != null)
        {
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				long tempLong = csvStream.GetLongData(list[i], "STAR_EFFECT_GID");
				CSDicDataManager.Instance.Init_ConstellationGIDSettings(tempLong);
			}
			list = null;
        }
		csvStream = null;
	}


	/// <summary>
	/// For sound type 4, the prefab name gets a suffix based on action type; for example, "Door"
	/// with action 1 becomes "Door_Open" and with action 2 becomes "Door_Close". Placeholder
	/// prefabs (see IsEmptyData) and non-numeric keys are skipped.
	/// </summary>
	public void InitSoundSettings()
	{
		CSVStream csvStream = GetCSVTable("Sound");
		if(csvStream != null)
		{
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];
				string prefab = csvStream.GetStringData(key, "RES_SOUND_PREFAB_CONTROL");
				long type = csvStream.GetIntData(key, "RES_SOUND_TYPE");
				long actionType = csvStream.GetIntData(key, "RES_SOUND_ACTIONTYPE");
				if(type == 4)
				{
					if(actionType == 1)
					{
						prefab += "_Open";
					}
					else if(actionType == 2)
					{
						prefab += "_Close";
					}
				}

				long tNum = 0;
				if(!instance.IsEmptyData(prefab) && long.TryParse(key, out tNum))
				{
					CSDicDataManager.Instance.SetSoundIndex(prefab, tNum);
				}
			}
		}
		csvStream = null;
	}



	/// <summary>
	/// For each SpecialMission key, collects the SpecialMissionReturn row IDs whose SR_MISSION_GID
	/// equals that key. GetColumnSameList never returns null, so every key is registered, possibly
	/// with an empty list. long.Parse throws on a non-numeric key.
	/// </summary>
	private void InitSpecialMissionSettings()
	{
		CSVStream csvStream = GetCSVTable("SpecialMission");
        if(csvStream != null)
        {
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string key = list[i];
				List<long> tempList = GetColumnSameList("SpecialMissionReturn", "SR_MISSION_GID", key);
				if(tempList != null)
				{
					CSDicDataManager.Instance.SetSpecialMission(long.Parse(key), tempList);
				}
			}
        }
		csvStream = null;
	}



	/// <summary>
	/// Groups Tooltip rows by prefab, skipping a prefab that CSDicDataManager already reports as
	/// registered. Each group maps a TTIP_CONTROL name to its row ID. Two rows with the same
	/// control name in one prefab make Add throw.
	/// </summary>
	private void InitTooltipSettings()
	{
		CSVStream csvStream = GetCSVTable("Tooltip");
        if(csvStream != null)
        {
			List<string> list = csvStream.GetKeyList();
			for(int i = 0, Max = list.Count; i < Max; i++)
			{
				string tPrefab = csvStream.GetStringData(list[i],"TTIP_PREFAB");
				if(!CSDicDataManager.Instance.IsTooltipSameKEY(tPrefab))
				{
					List<long> tLong = GetColumnSameList("Tooltip","TTIP_PREFAB",tPrefab);
					if(tLong != null && tLong.Count > 0)
					{
						Dictionary<string, long> tDic = new Dictionary<string, long>();

						for(int j=0; j<tLong.Count; j++)
						{
							string tControl = csvStream.GetStringData(tLong[j].ToString(),"TTIP_CONTROL");
							if(!IsEmptyData(tControl))
							{
								tDic.Add(tControl, tLong[j]);
							}
						}
						CSDicDataManager.Instance.SetTooltipControl(tPrefab, tDic);
					}
				}
			}
        }
	}


	/// <summary>
	/// Groups QuestMessage row IDs by QUEST_MSG_GID, keeping key-list order and dropping repeats. A
	/// key that is not numeric is skipped.
	/// </summary>
	private void InitQuestMessageSettings()
	{
		CSVStream csvStream = Instance.GetCSVTable("QuestMessage");
		if(csvStream != null)
		{
			Dictionary<long, List<long>> questMessageTidDic = new Dictionary<long, List<long>>();
			long questMsg = 0;
			long questTid = 0;
			List<string> tList = csvStream.GetKeyList();
			for(int i=0; i<tList.Count; i++)
			{
				questMsg = csvStream.GetIntData(tList[i], "QUEST_MSG_GID");
				if(questMessageTidDic.ContainsKey(questMsg))
				{
					if(long.TryParse(tList[i], out questTid) && !questMessageTidDic[questMsg].Contains(questTid))
					{
						questMessageTidDic[questMsg].Add(questTid);
					}
				}
				else
				{
					if(long.TryParse(tList[i], out questTid))
					{
						List<long> tmpList = new List<long>();
						tmpList.Add(questTid);
						questMessageTidDic.Add(questMsg, tmpList);
					}
				}
			}
			CSDicDataManager.Instance.SetInitQuestMessageGID(questMessageTidDic);
		}
	}

	/// <summary>
	/// Keeps only Scenario and HardScenario rows, sorts their IDs ascending, then nests them by
	/// episode and then chapter. Each chapter list is therefore in ascending ID order. Rows whose
	/// episode or chapter is 0 or less are left out.
	/// </summary>
	private void InitReplaySettings()
	{
		CSVStream csvStream = Instance.GetCSVTable("Replay");
		if(csvStream != null)
		{
			List<long> replayTidList = new List<long>();
			long replayTid;
			long replayType; //REPLAY_TYPE 가 30,31일 때만 대표챕터로서의 의미가 있음.
			
			List<string> tList = csvStream.GetKeyList();
			for(int i=0; i<tList.Count; i++)
			{
				replayType = csvStream.GetIntData(tList[i], "REPLAY_TYPE");
				if(replayType == (long)ReplayManager.Type.Scenario || replayType == (long)ReplayManager.Type.HardScenario)
				{
					if(long.TryParse(tList[i], out replayTid) && !replayTidList.Contains(replayTid))
					{
						replayTidList.Add (replayTid);
					}
				}
			}
			
			//REPLAY_EPISODE_TYPE 와 REPLAY_CHPATER_TYPE 순으로 묶어야 한다.
			Dictionary<long, Dictionary<long, List<long>>> replayTidDic = new Dictionary<long, Dictionary<long, List<long>>>(); //key1: REPLAY_EPISODE_TYPE  key2: REPLAY_CHPATER_TYPE  value : list<replayTid>
			
			long episodeType; //REPLAY_EPISODE_TYPE
			long chapterType; //REPLAY_CHAPTER_TYPE
			
			replayTidList.Sort();
			for(int i=0; i<replayTidList.Count; i++)
			{
				episodeType = csvStream.GetIntData(replayTidList[i].ToString(), "REPLAY_EPISODE_TYPE");
				chapterType = csvStream.GetIntData(replayTidList[i].ToString(), "REPLAY_CHAPTER_TYPE");
				
				if(episodeType > 0 && chapterType > 0)
				{
					//이미 넣어져 있는 DIC시 에러 처리.
					if(replayTidDic.ContainsKey(episodeType))
					{
						if(replayTidDic[episodeType].ContainsKey(chapterType))
						{
							if(!replayTidDic[episodeType][chapterType].Contains(replayTidList[i]))
							{ 
								replayTidDic[episodeType][chapterType].Add(replayTidList[i]);
							}
						}
						else
						{
							List<long> tmpList = new List<long>();
							tmpList.Add(replayTidList[i]);
							replayTidDic[episodeType].Add(chapterType, tmpList);
						}
					}
					else
					{
						List<long> tmpList1 = new List<long>();
						tmpList1.Add(replayTidList[i]);
						Dictionary<long, List<long>> tmpDic = new Dictionary<long, List<long>>();
						tmpDic.Add(chapterType, tmpList1);
					   
						replayTidDic.Add(episodeType, tmpDic);
					}
				}
			}

			CSDicDataManager.Instance.SetInitReplayTID(replayTidDic);
		}
	}
	
	/// <summary>
	/// Treats null, empty, a lone "-" or any text containing "]-[-]" as empty. Any other text, even
	/// a single space, counts as data.
	/// </summary>
	public bool IsEmptyData(string a_Data)
	{
		bool IsEmpty = false;
		if(string.IsNullOrEmpty(a_Data) || a_Data.Equals("-") || a_Data.Contains("]-[-]"))
		{
			IsEmpty = true;
		}		
		return IsEmpty;
	}

	/// <summary>
	/// Removes each middle dot together with a following space first, then any remaining dots. For
	/// example, "A· B·C" becomes "AB·C" and then "ABC".
	/// </summary>
	public string GetRemoveTableSpecialString(string a_OriginSTR)
	{
		string convertStr = a_OriginSTR.Replace("· ", string.Empty);
		return convertStr.Replace("·", string.Empty);
	}

	/// <summary>
	/// Cleared first because ResetCSVData calls this again, and Add would throw on the keys that
	/// are already present.
	/// </summary>
	private void Init_DicEnumAEBuffField()
	{
		_dicEnumAEBuffField.Clear();
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PATK, 100008);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PATK, 100009);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CRI, 100010);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDEF, 100011);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PDEF, 100012);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CATK, 100013);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDOD, 100014);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDOD, 100015);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TATK, 100016);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TATK, 100017);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDEF, 100018);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TDEF, 100019);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_SPD, 100020);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CURE, 100021);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_GRD, 100022);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDMG_COR, 100023);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDMG_COR, 100024);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_HIT, 100025);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_ASPE, 100026);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_REF_ASPE, 100027);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_LEN, 100028);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_ITEM_PRO, 100029);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_EXP_PRO, 100030);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PPASS, 100036);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TPASS, 100037);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCRI, 100038);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCATK, 100039);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_ACT, 100040);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_MAX_FORCE, 100041);
	}

	/// <summary>
	/// An unmapped field returns GlobalVar.NonSelectedValue, not the ErrorValue that the
	/// index-based getters return.
	/// </summary>
	public long GetEnumAEFiled(BTLBuff.AE_Field field){
		if (_dicEnumAEBuffField.ContainsKey (field)) {
			return _dicEnumAEBuffField [field];
		}
		return GlobalVar.NonSelectedValue;
	}
}
