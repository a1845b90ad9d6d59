using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LanvoTra;

/// <summary>
/// What this client runs as (server group, language, executable version, store), where the login
/// server is, the test switches, and the state of the current server connection. InitConfig reads
/// them from Resources/Config/settings.txt beside the program (key=value lines, # comments); the
/// LANVOTRA_SETTINGS environment variable names another file.
/// </summary>
public class GlobalConfig
{
	private static GlobalConfig instance = null;

	public static GlobalConfig Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GlobalConfig();
			}

			return instance;
		}
	}

	#region Platform
	// This build runs as a desktop player: not the editor, a phone or a web player.
	public static bool IsEditor()
	{
		return false;
	}

	public static bool IsSmartPhone()
	{
		return false;
	}

	public static bool IsWebPlayer()
	{
		return false;
	}

	public bool IsMobile()
	{
		return IsSmartPhone();
	}

	public static int GetFontSize(GUIStyle a_Style)
	{
		return a_Style.fontSize;
	}

	public static void SetFontSize(GUIStyle a_Style, int a_Size)
	{
		a_Style.fontSize = a_Size;
	}
	#endregion

	#region Settings
	private Dictionary<string, string> m_Settings = null;

	private ServerType m_ServerType;
	private string m_LoginServerIP;
	private int m_LoginServerPort;

	private LanguageArea m_LanguageArea;

	/// <summary>
	/// The settings' area, unless a language was chosen in the game (LanguageSelection sets NGUI's
	/// Localization.language to a MultiLangManager language name).
	/// </summary>
	public LanguageArea MyLanguageArea
	{
		get
		{
			if (PlayerPrefs.HasKey("Language"))
			{
				foreach (LanguageArea area in Enum.GetValues(typeof(LanguageArea)))
				{
					if (MultiLangManager.Instance.GetLanguageStr(area) == Localization.language)
						return area;
				}
			}
			return m_LanguageArea;
		}
		private set { m_LanguageArea = value; }
	}

	/// <summary>
	/// This executable's version: sent at login and compared with AppVersion in AppVersion.json.
	/// </summary>
	public int ExeVer { get; private set; }

	/// <summary>
	/// The store the app was installed from, sent with the token login.
	/// </summary>
	public int StoreType { get; private set; }

	public void InitConfig()
	{
		string path = Environment.GetEnvironmentVariable("LANVOTRA_SETTINGS");
		if (string.IsNullOrEmpty(path))
		{
			path = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "settings.txt");
		}

		m_Settings = new Dictionary<string, string>();
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				int equal = line.IndexOf('=');
				if (line.TrimStart().StartsWith("#") || equal < 0)
				{
					continue;
				}
				m_Settings[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
			}
		}
		else
		{
			Debug.LogError("GlobalConfig: no settings file " + path);
		}

		Enum.TryParse(GetSetting("ServerType"), out m_ServerType);
		LanguageArea languageArea;
		Enum.TryParse(GetSetting("LanguageArea"), out languageArea);
		MyLanguageArea = languageArea;
		m_LoginServerIP = GetSetting("LoginServerIP");
		m_LoginServerPort = GetIntSetting("LoginServerPort");
		ExeVer = GetIntSetting("ExeVer");
		StoreType = GetIntSetting("StoreType");

		IsAutoLoginTest = GetIntSetting("AutoLoginTest") != 0;
		m_TestIDs = GetSetting("AutoLoginTestIDs").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		m_CurTestIndex = 0;
		guildCreatePer = GetIntSetting("GuildCreatePer");
		IsSkipLoginWindow = GetIntSetting("SkipLoginWindow") != 0;
		IsTestSmartUI = GetIntSetting("TestSmartUI") != 0;
		QuickLoginServerID = GetIntSetting("QuickLoginServerID");
	}

	/// <summary>
	/// The server group this client is built for; the test groups turn on debug logging.
	/// </summary>
	public ServerType GetServerType()
	{
		return m_ServerType;
	}

	/// <summary>
	/// A new LoginServerInfo each time, since the caller may replace its address with a test IP.
	/// </summary>
	public LoginServerInfo GetLoginServerInfo()
	{
		LoginServerInfo info = new LoginServerInfo();
		info.SetIP(m_LoginServerIP);
		if (m_LoginServerPort > 0)
		{
			info.m_port = m_LoginServerPort;
		}
		return info;
	}

	/// <summary>
	/// The setting a_Key, or "" when the file has none; the file is read on first use if InitConfig
	/// has not run yet.
	/// </summary>
	internal string GetSetting(string a_Key)
	{
		if (m_Settings == null)
		{
			InitConfig();
		}

		string value;
		return m_Settings.TryGetValue(a_Key, out value) ? value : string.Empty;
	}

	private int GetIntSetting(string a_Key)
	{
		int value;
		int.TryParse(GetSetting(a_Key), out value);
		return value;
	}
	#endregion

	#region Test
	/// <summary>
	/// Test accounts log in one after another and act through chat commands instead of the lobby.
	/// </summary>
	public bool IsAutoLoginTest { get; private set; }

	/// <summary>
	/// Percentage of auto-login test accounts without a guild that create one; the rest join one.
	/// </summary>
	public int guildCreatePer { get; private set; }

	/// <summary>
	/// The app's own login screen hands the id over (CSPlayer.OnRequestLogin) instead of the login
	/// window.
	/// </summary>
	public bool IsSkipLoginWindow { get; private set; }

	/// <summary>
	/// Shows the smartphone layout on other platforms.
	/// </summary>
	public bool IsTestSmartUI { get; private set; }

	private string[] m_TestIDs = new string[0];
	private int m_CurTestIndex = 0;

	public string GetCurTestID()
	{
		return m_CurTestIndex < m_TestIDs.Length ? m_TestIDs[m_CurTestIndex] : string.Empty;
	}

	/// <summary>
	/// The current test account is done; the next login takes the next id.
	/// </summary>
	public void OnAutoLogined()
	{
		m_CurTestIndex++;
	}
	#endregion

	#region Connection
	public long CurGameServerID;
	/// <summary>
	/// The last game server joined that is not the shared one; login always sends this id.
	/// </summary>
	public long OriginGameServerID;
	public string CurGameServerName;
	/// <summary>
	/// Server to join straight after login; 0 for none.
	/// </summary>
	public long QuickLoginServerID;
	/// <summary>
	/// Set while a server change is asked for, so the next disconnect reconnects to the target server.
	/// </summary>
	public bool ReqChangeServerState;
	public bool IsPKServer;
	/// <summary>
	/// While a guest account is being linked, the login type it is being linked to.
	/// </summary>
	public bool IsAccountLinking;
	public UserLoginType AccountLinkType;
	/// <summary>
	/// This client's address and billing ticket, as the login server sent them.
	/// </summary>
	public string Cha_MyClientIP;
	public string Cha_BillTicket;

	/// <summary>
	/// Shown with SYS_CONNECTFAIL_ERROR_TEMPORARY when AppVersion.json can't be downloaded.
	/// </summary>
	public readonly int ErrorCodeAppVersionCantdownload = 1000;
	#endregion
}
