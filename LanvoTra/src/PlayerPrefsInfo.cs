/*
 * Wraps Unity PlayerPrefs with typed getters and setters for terms consent, login credentials,
 * sound, battle and UI options, and stored purchase data. All state lives in PlayerPrefs, so the
 * lazily created Instance is only a shared access point and any instance reads the same values.
 * Booleans are stored as the strings that bool.ToString gives. Most getters write a default when
 * their key is missing. Keys that end in CSPlayer.Instance.GetMyAID() keep a separate value for
 * each id that call returns.
 */
using System;
using UnityEngine;


public partial class PlayerPrefsInfo
{
	private static PlayerPrefsInfo _instance = null;

	public PlayerPrefsInfo()
	{

	}
	public static PlayerPrefsInfo Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PlayerPrefsInfo();
			}
			return _instance;
		}
	}
	
	public void SetTermsState(bool state)
	{
		PlayerPrefs.SetString("GAME_TERMS_AGREEMENT", state.ToString());		
	}

	/// <summary>
	/// Any stored string other than exactly "False" reads as true. A missing key is written as
	/// False before the getter returns false.
	/// </summary>
	public bool GetTermsState()
	{
		bool bReturnValue = false;

		if (PlayerPrefs.HasKey("GAME_TERMS_AGREEMENT") == false)
		{
			SetTermsState(false);
			return false;
		}

		bReturnValue = (PlayerPrefs.GetString("GAME_TERMS_AGREEMENT", "False") == "False") ? false : true;


		return bReturnValue;
	}

	//SG_GUESTPASS
	public void SetGuestPw(string strPw)
	{
		PlayerPrefs.SetString("SG_GUESTPASS", strPw);
	}


	public void SetGuestId(string strID)
	{
		PlayerPrefs.SetString("SG_GUESTID", strID);
	}


	public string GetGuestPw()
	{
		return PlayerPrefs.GetString("SG_GUESTPASS", string.Empty);
	}

	public string GetGuestId()
	{
		return PlayerPrefs.GetString("SG_GUESTID", string.Empty);
	}

	//SG_RECENTACCOUNT_PASS
	public void SetRecentAcountPw(string strPw)
	{
		PlayerPrefs.SetString("SG_RECENTACCOUNT_PASS", strPw);
	}


	public void SetRecentAccountId(string strID)
	{
		PlayerPrefs.SetString("SG_RECENTACCOUNT_ID", strID);
	}


	public string GetRecentAcountPw()
	{
		return PlayerPrefs.GetString("SG_RECENTACCOUNT_PASS", string.Empty);
	}

	public string GetRecentAccountId()
	{
		return PlayerPrefs.GetString("SG_RECENTACCOUNT_ID", string.Empty);
	}


	public void SetPassword(string strPw)
	{
		PlayerPrefs.SetString("SG_Pw", strPw);
	}


	public void SetIdentification(string strID)
	{
		PlayerPrefs.SetString("SG_ID", strID);
	}


	public string GetPassword()
	{
		return PlayerPrefs.GetString("SG_Pw");
	}


	public string GetIdentification()
	{
		return PlayerPrefs.GetString("SG_ID");
	}

	/// <summary>
	/// Returns 0 when nothing has been stored.
	/// </summary>
	public int GetDownloadedBundleVersion()
	{
		return PlayerPrefs.GetInt("BundleDownloadVersion");
	}

	public void SetDownloadedBundleVersion(int ver)
	{
		PlayerPrefs.SetInt("BundleDownloadVersion", ver);
	}

	/// <summary>
	/// The bundle number, ID and password are read before PlayerPrefs.DeleteAll, then written back
	/// and saved. Only those three survive; guest and recent-account entries, sound settings and
	/// stored purchase keys are all cleared. Reading them after DeleteAll would restore only the
	/// defaults.
	/// </summary>
	public void DeleteAllTstorePurchases()
	{
		int ver = GetDownloadedBundleVersion();
		string ID = GetIdentification();
		string pass = GetPassword();
		PlayerPrefs.DeleteAll();
		SetDownloadedBundleVersion(ver);
		SetIdentification(ID);
		SetPassword(pass);
		PlayerPrefs.Save();
	}

	//SG_ConfigSave
	public void SetChangedFlag()
	{
		PlayerPrefs.SetInt("SG_ConfigSave", 1);
	}


	/// <summary>
	/// Tests only whether the key exists, never its value. Once SetChangedFlag has run this stays
	/// true until the key is deleted, for example by the delete-all method above.
	/// </summary>
	public bool IsChanged()
	{
		bool Value;
		Value = PlayerPrefs.HasKey("SG_ConfigSave");

		return Value;
	}

#region Sound 

	public void SetSoundMuteAll(bool a_Mute)
	{
		PlayerPrefs.SetString("GAME_SOUND_MUTE_ALL", a_Mute.ToString());
	}
	public void SetSoundMuteBGM(bool a_Mute)
	{
		PlayerPrefs.SetString("GAME_SOUND_MUTE_BGM", a_Mute.ToString());
	}
	public void SetSoundMuteUI(bool a_Mute)
	{
		PlayerPrefs.SetString("GAME_SOUND_MUTE_UI", a_Mute.ToString());
	}
	public void SetSoundMuteEffect(bool a_Mute)
	{
		PlayerPrefs.SetString("GAME_SOUND_MUTE_EFF", a_Mute.ToString());
	}
	public void SetSoundVolumeAll(float a_Volume)
	{
		PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_ALL", a_Volume);
	}
	public void SetSoundVolumeBGM(float a_Volume)
	{
		PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_BGM", a_Volume);
	}
	public void SetSoundVolumeUI(float a_Volume)
	{
		PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_UI", a_Volume);
	}
	public void SetSoundVolumeEffect(float a_Volume)
	{
		PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_EFF", a_Volume);
	}
    public void SetUserLoginType(UserLoginType loginType)
    {
        PlayerPrefs.SetInt("UserLoginType", (int)loginType);
    }
    public void SetAccountConnectState(string account, UserLoginType loginType, bool connect)
    {
        PlayerPrefs.SetString("AccountConnectState"+account+loginType.ToString(), connect.ToString());
    }
    public void SetDirectLoginState(bool state)
    {
        PlayerPrefs.SetString("DirectLoginState", state.ToString());
    }


	//	-----------  Get 함수 정의 부분 -----------
	public bool GetSoundMuteAll()
	{
		// Follows the same pattern as GetTermsState: a missing key is stored as False, and any
		// other text except "False" reads as true. The next three mute getters work the same way.
		bool bReturnValue = false;

		if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_ALL") == false)
		{
			SetSoundMuteAll(false);		// Save 하기 전에 강제로 False로 초기화
			return false;
		}

		bReturnValue = (PlayerPrefs.GetString("GAME_SOUND_MUTE_ALL", "False") == "False") ? false : true;


		return bReturnValue;
	}
	public bool GetSoundMuteBGM()
	{
		bool bReturnValue = false;

		if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_BGM") == false)
		{
			SetSoundMuteBGM(false);		// Save 하기 전에 강제로 False로 초기화
			return false;
		}

		bReturnValue = (PlayerPrefs.GetString("GAME_SOUND_MUTE_BGM", "False") == "False") ? false : true;


		return bReturnValue;
	}
	public bool GetSoundMuteUI()
	{
		bool bReturnValue = false;

		if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_UI") == false)
		{
			SetSoundMuteUI(false);		// Save 하기 전에 강제로 False로 초기화
			return false;
		}

		bReturnValue = (PlayerPrefs.GetString("GAME_SOUND_MUTE_UI", "False") == "False") ? false : true;

		return bReturnValue;
	}
	public bool GetSoundMuteEffect()
	{
		bool bReturnValue = false;

		if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_EFF") == false)
		{
			SetSoundMuteEffect(false);		// Save 하기 전에 강제로 False로 초기화
			return false;
		}

		bReturnValue = (PlayerPrefs.GetString("GAME_SOUND_MUTE_EFF", "False") == "False") ? false : true;


		return bReturnValue;
	}
	/// <summary>
	/// A missing volume key is written with its default before that default is returned: 0.5 for
	/// BGM, and 1.0 for UI and effects.
	/// </summary>
	public float GetSoundVolumeBGM()
	{
		if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_BGM") == false)
		{
			SetSoundVolumeBGM(0.5f);		// Save 하기 전에 강제로 0.5f으로 초기화
			return 0.5f;
		}

		return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_BGM", 0.5f);
	}
	public float GetSoundVolumeUI()
	{
		if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_UI") == false)
		{
			SetSoundVolumeUI(1.0f);		// Save 하기 전에 강제로 1.0f으로 초기화
			return 1.0f;
		}

		return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_UI", 1.0f);
	}
	public float GetSoundVolumeEffect()
	{
		if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_EFF") == false)
		{
			SetSoundVolumeEffect(1.0f);		// Save 하기 전에 강제로 1.0f으로 초기화
			return 1.0f;
		}

		return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_EFF", 1.0f);
	}

    /// <summary>
    /// A missing key reads as 0 cast to UserLoginType.
    /// </summary>
    public UserLoginType GetUserLoginType()
    {
        return (UserLoginType)PlayerPrefs.GetInt("UserLoginType", 0);
    }
    /// <summary>
    /// The key joins the prefix, the account and the login type's enum member name with no
    /// separator, so each account and type pair keeps its own flag. Unlike the sound getters, a
    /// missing key is not written and reads as false.
    /// </summary>
    public bool GetAccountConnectState(string account, UserLoginType loginType)
    {
        string key = "AccountConnectState" + account + loginType.ToString();
        bool bReturnValue = false;
        bReturnValue = (PlayerPrefs.GetString(key, "False") == "False") ? false : true;
        return bReturnValue;
    }
    /// <summary>
    /// A missing key reads as false and is not written.
    /// </summary>
    public bool GetDirectLoginState()
    {
        bool bReturnValue = false;
        bReturnValue = (PlayerPrefs.GetString("DirectLoginState", "False") == "False") ? false : true;
        return bReturnValue;
    }
#endregion


    public void SetBattleAutoState(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_BTTLE_AUTO_STATE", a_Mute.ToString());
    }
    public bool GetBattleAutoState()
    {
        bool bReturnValue = false;

        if (PlayerPrefs.HasKey("GAME_BTTLE_AUTO_STATE") == false)
        {
            SetBattleAutoState(false);		// Save 하기 전에 강제로 False로 초기화
            return true;
        }

        bReturnValue = (PlayerPrefs.GetString("GAME_BTTLE_AUTO_STATE", "False") == "False") ? false : true;


        return bReturnValue;
    }

    public void SetBattleSpeedState(Int32 a_Speed)
    {
        PlayerPrefs.SetInt("GAME_BTTLE_SPEED_STATE", a_Speed);
    }
    /// <summary>
    /// A missing key is stored and returned as 1; otherwise the stored int is returned unchanged.
    /// </summary>
    public int GetBattleSpeedState()
    {
        int iReturnValue = 0;

        if (PlayerPrefs.HasKey("GAME_BTTLE_SPEED_STATE") == false)
        {
            SetBattleSpeedState(1);
            return 1;
        }

        iReturnValue = PlayerPrefs.GetInt("GAME_BTTLE_SPEED_STATE");


        return iReturnValue;
    }
    public void SetLeftBuffState(bool visible)
    {
        SetBattleBuffState(true, visible);
    }

    public void SetRightBuffState(bool visible)
    {
        SetBattleBuffState(false, visible);
    }

    /// <summary>
    /// isLeft chooses one of two keys, and the Left and Right wrappers only fix that flag.
    /// </summary>
    public void SetBattleBuffState(bool isLeft, bool visible)
    {
        string name = string.Empty;
        if (isLeft)
            name = "GAME_BTTLE_BUFF_LEFT_STATE";
        else
            name = "GAME_BTTLE_BUFF_RIGHT_STATE";
        PlayerPrefs.SetString(name, visible.ToString());
    }

    public bool GetLeftBuffState()
    {
        return GetBattleBuffState(true);
    }

    public bool GetRightBuffState()
    {
        return GetBattleBuffState(false);
    }

    /// <summary>
    /// Buffs default to visible: a missing key is stored as True and true is returned.
    /// </summary>
    public bool GetBattleBuffState(bool isLeft)
    {
        string name = string.Empty;
        if (isLeft)
            name = "GAME_BTTLE_BUFF_LEFT_STATE";
        else
            name = "GAME_BTTLE_BUFF_RIGHT_STATE";

        if (PlayerPrefs.HasKey(name) == false)
        {
            SetBattleBuffState(isLeft, true);
            return true;
        }

        bool bReturnValue = (PlayerPrefs.GetString(name, "False") == "False") ? false : true;
        return bReturnValue;
    }

    public void SetBattleEndNotify(bool notify)
    {
        PlayerPrefs.SetString("SG_EndNotify", notify.ToString());
    }


    /// <summary>
    /// Reads three ways. The sentinel "None" means no key, which is then stored as False. Exactly
    /// "True" gives true, and any other text gives false without being rewritten. This is stricter
    /// than the sound getters, which treat any text but "False" as true.
    /// </summary>
    public bool GetBattleEndNotify()
    {
        string strCheck = PlayerPrefs.GetString("SG_EndNotify", "None");

        bool bValue = false;
        if (strCheck == "None")
        {
            SetBattleEndNotify(false);
            bValue = false;
        }
        else if (strCheck == "True")
        {
            bValue = true;
        }

        return bValue;
    }

    public void SetPushNotify(bool notify)
    {
        PlayerPrefs.SetString("SG_PushNotify", notify.ToString());
    }


    /// <summary>
    /// Uses the same three-way read as GetBattleEndNotify, but a missing key defaults to true and
    /// is stored as True.
    /// </summary>
    public bool GetPushNotify()
    {
        string strCheck = PlayerPrefs.GetString("SG_PushNotify", "None");
        bool bValue = false;
        if (strCheck == "None")
        {
            SetPushNotify(true);
            bValue = true;
        }
        else if (strCheck == "True")
        {
            bValue = true;
        }
        return bValue;
    }

    /// <summary>
    /// The key ends with the id GetMyAID returns, so each id keeps its own setting; the getter
    /// below defaults an unset one to visible and stores it.
    /// </summary>
    public void SetBattleLogVisible(bool visible)
    {
        PlayerPrefs.SetString("SG_BattleLogVisible" + CSPlayer.Instance.GetMyAID(), visible.ToString());
    }


	public bool GetBattleLogVisible()
	{
		string strCheck = PlayerPrefs.GetString("SG_BattleLogVisible" + CSPlayer.Instance.GetMyAID(), "None");
        bool bValue = false;
		if (strCheck == "None")
		{
            SetBattleLogVisible(true);
            bValue = true;
		}
		else if(strCheck == "True")
        {
            bValue = true;
        }
        return bValue;
	}



#region GetLast

    public void SetDuelDenyState(bool state)
    {
        PlayerPrefs.SetString("SG_DuelDeny", state.ToString());
    }

    /// <summary>
    /// Follows the same pattern as GetBattleEndNotify: defaults to false and stores it when unset.
    /// </summary>
    public bool GetDuelDenyState()
    {
        string strCheck = PlayerPrefs.GetString("SG_DuelDeny", "None");

        bool bValue = false;
        if (strCheck == "None")
        {
            SetDuelDenyState(false);
            bValue = false;
        }
        else if (strCheck == "True")
        {
            bValue = true;
        }

        return bValue;
    }

#endregion 


    /// <summary>
    /// Calls PlayerPrefs.Save so the value reaches disk at once rather than waiting for Unity's
    /// save on quit. Logging runs only when CSUtils.IsDebug() returns true.
    /// </summary>
    public void SetOnestoreRecentTID(string TID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("SetOnestoreTID = " + TID);

        PlayerPrefs.SetString("OnestoreTID", TID);
        PlayerPrefs.Save();
    }

    public string GetOnestoreRecentTID()
    {
        if (CSUtils.IsDebug())
            Debug.Log("GetOnestoreTID = ");

        return PlayerPrefs.GetString("OnestoreTID");
    }

	    /// <summary>
	    /// Stores the response string as given and saves at once.
	    /// </summary>
	    public void SetOnestorePurchase(string response)
        {
            if (CSUtils.IsDebug())
                Debug.Log("SetOnestorePurchase = ");

            PlayerPrefs.SetString("OnestoreInfo", response);
            PlayerPrefs.Save();
        }

        public string GetOnestorePurchase()
        {
            if (CSUtils.IsDebug())
                Debug.Log("GetOnestorePurchase = ");

            return PlayerPrefs.GetString("OnestoreInfo");
       }

	/// <summary>
	/// Removes the key made of the product ID followed by "Info", then saves.
	/// </summary>
	public void DeleteTstorePurchase(string productID)
	{
		if (CSUtils.IsDebug())
			Debug.Log("devuser DeleteTstorePurchase = " + productID);
		
        PlayerPrefs.DeleteKey(productID + "Info");
   		PlayerPrefs.Save();
	}
	
    /// <summary>
    /// Deletes both stored purchase keys, saving after each delete.
    /// </summary>
    public void DeleteOnestorePurchaseInfo()
    {
        if (CSUtils.IsDebug())
            Debug.Log("DeleteOnestorePurchaseInfo = ");

        PlayerPrefs.DeleteKey("OnestoreInfo");
        PlayerPrefs.Save();
        PlayerPrefs.DeleteKey("OnestoreTID");
        PlayerPrefs.Save();
    }
	/// <summary>
	/// PlayerPrefs has no 64-bit setter, so the tick count of the synced time is stored as a
	/// decimal string.
	/// </summary>
	public void SetGuildBattleLog()
	{
        System.DateTime curTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
        long val = curTime.Ticks;
        PlayerPrefs.SetString("GuildBattleLog", val.ToString());
        PlayerPrefs.Save();	
	}
	
	/// <summary>
	/// A missing or unparsable value gives 0, because TryParse sets ret to 0 when it fails.
	/// </summary>
	public long GetGuildBattleLog()
	{
		string val = PlayerPrefs.GetString("GuildBattleLog");
		long ret = 0;
		long.TryParse(val, out ret);
		return ret;
	}

	/// <summary>
	/// Day 3 gives a key of "SG_DDun3Mode" followed by the id. mode is stored as an int, so only
	/// values that fit in an int read back unchanged. GetDDunLastMode returns 0 when unset.
	/// </summary>
	public void SetDDunLastMode(long day, long mode)
	{
		PlayerPrefs.SetInt("SG_DDun" + day + "Mode" + CSPlayer.Instance.GetMyAID(), (int)mode);
	}

	public long GetDDunLastMode(long day)
	{
		long ret = 0;
		ret = PlayerPrefs.GetInt("SG_DDun" + day + "Mode" + CSPlayer.Instance.GetMyAID(), 0);
		return ret;
	}

	/// <summary>
	/// Unlike the mode, the nation is stored as a string so the full long range survives; a parse
	/// failure gives 0.
	/// </summary>
	public void SetDDunLastNation(long day, long nation)
	{
		PlayerPrefs.SetString("SG_DDun" + day + "Nation" + CSPlayer.Instance.GetMyAID(), nation.ToString());
	}

	public long GetDDunLastNation(long day)
	{
		long ret = 0;
		string val = PlayerPrefs.GetString("SG_DDun" + day + "Nation" + CSPlayer.Instance.GetMyAID(), "0");
		if(long.TryParse(val, out ret))
		{
		}
		return ret;
	}

	/// <summary>
	/// Stored per id as a string to keep the full long range. GetLastOpenPackage returns 0 when the
	/// value is unset or unparsable, and the special-shop pair below works the same way.
	/// </summary>
	public void SetLastOpenPackage(long time)
	{
		PlayerPrefs.SetString("SG_MonthPackage" + CSPlayer.Instance.GetMyAID(), time.ToString());
	}

	public long GetLastOpenPackage()
	{
		long ret = 0;
		string val = PlayerPrefs.GetString("SG_MonthPackage" + CSPlayer.Instance.GetMyAID(), "0");
		if(long.TryParse(val, out ret))
		{
		}
		return ret;
	}

	public void SetLastOpenSpecialShop(long time)
	{
		PlayerPrefs.SetString("SG_SpecialShopOpenTime" + CSPlayer.Instance.GetMyAID(), time.ToString());
	}

	public long GetLastOpenSpecialShop()
	{
		long ret = 0;
		string val = PlayerPrefs.GetString("SG_SpecialShopOpenTime" + CSPlayer.Instance.GetMyAID(), "0");
		if(long.TryParse(val, out ret))
		{
		}
		return ret;
	}

	public void SetGuideUIState(bool state)
	{
		PlayerPrefs.SetString("SG_GuideUIState" + CSPlayer.Instance.GetMyAID(), state.ToString());
	}

	/// <summary>
	/// bool.TryParse accepts True or False in any letter case. On failure ret is false, so bad text
	/// reads false, just as the "False" default does for a missing key.
	/// </summary>
	public bool GetGuideUIState()
	{
		bool ret = false;
		string val = PlayerPrefs.GetString("SG_GuideUIState"+ CSPlayer.Instance.GetMyAID(), "False");
		if(bool.TryParse(val, out ret))
		{
		}
		return ret;
	}

	/// <summary>
	/// tag sits between the prefix and the id, so each tag gets its own per-id flag;
	/// GetGuideUIState's key is the same without a tag.
	/// </summary>
	public void SetDragGuideUIOpenedState(string tag, bool state)
	{
		PlayerPrefs.SetString("SG_GuideUIState"+ tag + CSPlayer.Instance.GetMyAID(), state.ToString());
	}

	public bool GetDragGuideUIOpenedState(string tag)
	{
		bool ret = false;
		string val = PlayerPrefs.GetString("SG_GuideUIState"+tag+ CSPlayer.Instance.GetMyAID(), "False");
		if(bool.TryParse(val, out ret))
		{
		}
		return ret;
	}

	/// <summary>
	/// Uses the same per-id flag pattern as the guide state: read with bool.TryParse and false when
	/// unset.
	/// </summary>
	public void SetLobbyHubUIOpenedState(bool state)
	{
		PlayerPrefs.SetString("SG_LobbyHubUIState" + CSPlayer.Instance.GetMyAID(), state.ToString());
	}

	public bool GetLobbyHubUIOpenedState()
	{
		bool ret = false;
		string val = PlayerPrefs.GetString("SG_LobbyHubUIState"+ CSPlayer.Instance.GetMyAID(), "False");
		if(bool.TryParse(val, out ret))
		{
		}
		return ret;
	}

	public void SetLanguage(LanvoTra.LanguageArea language){
		PlayerPrefs.SetInt("SG_Language", (int)language);
	}

	/// <summary>
	/// With no stored key, the value 1 is cast to LanguageArea, and the initial JAPAN assignment is
	/// always overwritten.
	/// </summary>
	public LanvoTra.LanguageArea GetLanguage(){
		LanvoTra.LanguageArea ret = LanvoTra.LanguageArea.JAPAN;
		int val = PlayerPrefs.GetInt("SG_Language", 1);
		ret = (LanvoTra.LanguageArea)val;
		return ret;
	}
}
