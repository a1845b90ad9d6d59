/*
 * Runs the client side of the login server connection. ConnectLogin opens the socket one attempt
 * at a time. The Request methods write credential or token fields into a byte buffer and send it
 * through the shared Instance. Incoming packets are handed on to GlobalVar and CSPlayer. Two flags
 * carry state between calls: IsAlreadyLoginConnecting guards ConnectLogin, and IsLogining guards
 * the id-and-password logins; within this class they are cleared by Disconnect, a failed connect
 * or an early return. The login type saved in PlayerPrefsInfo decides which path RequestGameLogin
 * resumes, and ReceiveGuestID completes the registration that RequestGuestID starts.
 */
using UnityEngine;
using LanvoTra;
using DralaTec;


public class CSLoginConnector : CSConnector2
{
	/// <summary>
	/// Set while a RequestLogin, RequestGuestLogin or RequestAccountLogin is outstanding, so a
	/// second call sends nothing; RequestTokenLogin neither reads nor sets it.
	/// </summary>
	public bool			IsLogining;
	/// <summary>
	/// While true, OnDisconnected posts no network error message; Disconnect sets it, and Init and
	/// ConnectLogin clear it.
	/// </summary>
	bool		m_disableAlert = false;

	/// <summary>
	/// Created on first read of Instance; the Request methods send through this shared object even
	/// when called on another one.
	/// </summary>
	private static CSLoginConnector instance = null;
	
	public CSLoginConnector()
	{
		
	}

	/// <summary>
	/// Clears the alert flag after the base setup, so a disconnect after Init posts
	/// SYS_LOGOUT_NETWORK_ERROR again.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_disableAlert = false;
	}

	public bool DisableAlert
	{
		get 
		{
			return m_disableAlert;
		}
		set 
		{	
			m_disableAlert = value;
		}
	}	
	public static CSLoginConnector Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSLoginConnector(); 
			}			
			
			return instance;
		}
	}
	
	/// <summary>
	/// Blocks a second ConnectLogin while one attempt is pending or connected; a blocked call
	/// returns false and does not touch the socket.
	/// </summary>
	public bool IsAlreadyLoginConnecting = false;
	
	public bool ConnectLogin ()
	{
		if (CSUtils.IsDebug()) {
			Debug.Log("try connect LoginServer: ");
		}
		
		if (IsAlreadyLoginConnecting == false) {
			IsAlreadyLoginConnecting = true;
		}
		else {
			if (CSUtils.IsDebug()) {
				Debug.Log("Already Req Connect: ");
			}
			return false;
		}
		
		LoginServerInfo info = GlobalConfig.Instance.GetLoginServerInfo();
        if (CSUtils.IsDebug()) {
            Debug.Log(" try connect LoginServer: " + info.m_ip + "\n");
        }

		// When the running executable is newer than the app version known to the bundle manager, a
		// non-empty TestIP replaces info.m_ip before connecting. For example, ExeVer 105 against
		// AppVersion 104 uses TestIP, while equal versions keep the configured address.
		if (GlobalConfig.Instance.ExeVer > TSingleton<CSBundleManager>.Instance._AppVersionInfo.AppVersion)
		{
			string TestIP = TSingleton<CSBundleManager>.Instance._AppVersionInfo.TestIP;
			if ( !string.IsNullOrEmpty( TestIP ) )
			{
				info.m_ip = TestIP;
			}
		}


        System.Exception exception;
		// Connect reports failure through both its result and exception. Only a failure that
		// carries an exception posts SYS_CONNECTFAIL_SERVER_NORESPOND and reopens the guard; a
		// false result with no exception leaves IsAlreadyLoginConnecting set.
		bool isConnect = Connect (info.m_ip, info.m_port, out exception);
        if (CSUtils.IsDebug()) {
            Debug.Log("connect result: " + isConnect + "\n");
        }
		
		if (!isConnect && exception != null) {
            if (CSUtils.IsDebug()) {
                Debug.Log("cann't connect LoginServer " + exception.ToString());
            }
            MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_NORESPOND");
            IsAlreadyLoginConnecting = false;
		}
		
		// Cleared for any outcome, so a later drop of this connection posts
		// SYS_LOGOUT_NETWORK_ERROR unless Disconnect runs first.
		DisableAlert = false;
		
		return isConnect;
	}
	
	protected override string GetName ()
	{
		return "CSLoginConnector";
	}

	public override void Disconnect ()
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log ("loginserver Disconnect ");
		}

		// Set before base.Disconnect so that, if the base call leads to OnDisconnected, a
		// requested disconnect posts no error message. Clearing both guards lets ConnectLogin and
		// the login requests run again.
		m_disableAlert = true;
		IsLogining = false;
		IsAlreadyLoginConnecting = false;
		base.Disconnect ();
	}

	public override void OnDisconnected ()
	{
		if (m_disableAlert == true)
			return;
			
		MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NETWORK_ERROR");
	}
	//----------------------------------------------------------
	protected override void OnData (long Var, long Value)
	{
		// Each handler in this block passes its data on without processing: single variables go to
		// GlobalVar, and the command, string, binary and serialized packets go straight to
		// CSPlayer.
		GlobalVar.Instance.UpdateMyVarOne (Var, Value);
	}
	
	protected override void OnCommand (PacketCommandID CommandID, VarOwnerType type, long OwnerID)
	{
		CSPlayer.Instance.OnCommand(CommandID, type, OwnerID);
	}

	protected override void OnVariableString (int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
		//service msg
		CSPlayer.Instance.OnVariableString(varType, length, type, OwnerID, buf);
	}

	protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		//serer message
		CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket, strLength, strContents);
	}

	protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		//code message(in server it can be translated. )
		CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket, strLength, strContents);
	}
	
	protected override void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{
		CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}
	
	/// <summary>
	/// Returns the client to the login scene from scratch. It drops the game connection and the
	/// Google session, clears the game server list, reruns application setup, releases the current
	/// scene before switching to LOGIN, and then checks the app state through the bundle manager.
	/// The login connection itself stays open.
	/// </summary>
	public void OnUpdateConnection()
	{
        ProcessDisconnect();
        CSGlobalGameServerInfo.Instance.ResetGameServerList();
        TSingleton<CSConfigManager>.Instance.InitApplication();
        TSingleton<CSSceneManager>.Instance.ReleaseScene();
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
        TSingleton<CSBundleManager>.Instance.CheckAppState();

	}

    /// <summary>
    /// Unlike ProcessDisconnect, this forgets the saved login type. With NONE stored, the next
    /// RequestGameLogin registers a new guest id instead of resuming a social login. It also logs
    /// out of Google, Facebook and Twitter.
    /// </summary>
    public void ProcessLogout()
    {
        CSGameConnector.Instance.Disconnect();
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);

        TSingleton<SGGoogleManager>.Instance.LogOut();
        TSingleton<SGFaceBookManager>.Instance.LogOut();
        TSingleton<SGTwitterManager>.Instance.LogOut();
    }

    public void ProcessDisconnect()
    {
        // Only the game connection and the Google session are dropped; the saved login type and
        // credentials stay, so RequestGameLogin can resume the same path.
        CSGameConnector.Instance.Disconnect();
        TSingleton<SGGoogleManager>.Instance.Disconnect();
    }

    public void ResetGuestUserInfo()
    {
        // With both guest fields empty, RequestGuestLogin returns without sending anything.
        PlayerPrefsInfo.Instance.SetGuestId(string.Empty);
        PlayerPrefsInfo.Instance.SetGuestPw(string.Empty);
    }

    public void ResetRecentUserInfo()
    {
        PlayerPrefsInfo.Instance.SetRecentAccountId(string.Empty);
        PlayerPrefsInfo.Instance.SetRecentAcountPw(string.Empty);
    }

    public void RequestGuestID()
    {
		// Input stays blocked until ReceiveGuestID handles the answer.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput (true);

        string smartPhoneInfo = CSUtils.Instance.GetSmartPhoneInfo();
        if (string.IsNullOrEmpty(smartPhoneInfo))
        {
            smartPhoneInfo = "0";
        }

        string uuid = SystemInfo.deviceUniqueIdentifier;

        // The device info (sent as "0" when empty) and Unity's deviceUniqueIdentifier go into a
        // 4096-byte scratch buffer, and only outPut.Length() bytes of it are sent.
        byte[] writeBuffer = new byte[4096];
        COutputBuffer outPut = new COutputBuffer(writeBuffer);
        outPut.WriteASCIIString(smartPhoneInfo);
        outPut.WriteASCIIString(uuid);
        Instance.SendSerialPacket(PacketCommandID.CL_REQUEST_REGISTER_ACCOUNT, outPut.Length(), writeBuffer);

        TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
    }

    public void ReceiveGuestID(long result, string id, string password)
    {
        // A nonzero result means credentials were issued: they are saved, and a guest login
        // follows at once, still subject to the IsLogining guard. Input is unblocked for either
        // result, so a result of 0 returns the user to the screen with nothing stored.
        if (result != 0)
        {
            PlayerPrefsInfo.Instance.SetGuestId(id);
            PlayerPrefsInfo.Instance.SetGuestPw(password);

            RequestGuestLogin();
        }

		TSingleton<CSUIManagerUtils>.Instance.PreventInput (false);

    }

	/// <summary>
	/// IsLogining blocks repeated requests and is cleared by Disconnect; an empty myID sends
	/// nothing and clears it.
	/// </summary>
	public void RequestLogin()
	{
		if (!IsLogining)
		{
			IsLogining = true;
			ServerType serverType = GlobalConfig.Instance.GetServerType();
			if (CSPlayer.Instance.myID.Length < 1) {
				if (CSUtils.IsDebug()) {
					Debug.LogError("Connect Fail : SYS_CONNECTFAIL_RELOGIN");
				}
				IsLogining = false;
				return;
			}
			// reg is built only for the debug log.
			string reg = "ID: " + CSPlayer.Instance.myID;
			if (CSUtils.IsDebug()) {
				Debug.Log(" 2 RequestLogin   " + reg); 
			}
			byte[] writeBuffer = new byte[4096];
			COutputBuffer outPut = new COutputBuffer(writeBuffer);
			// The body holds the id, the password, Application.platform as its integer value, and
			// ExeVer. RequestGuestLogin and RequestAccountLogin write the same four fields under
			// the same command id.
			outPut.WriteASCIIString (CSPlayer.Instance.myID);
			outPut.WriteASCIIString (CSPlayer.Instance.myPasswd);
			outPut.WriteVariant64 ((long)(int)UnityEngine.Application.platform);
			outPut.WriteVariant64 ((long)GlobalConfig.Instance.ExeVer);
			Instance.SendSerialPacket (PacketCommandID.CL_REQUEST_LOGIN, outPut.Length (), writeBuffer);
		}
	}
	
	public void RequestTokenLogin(TokenPlatform tokenPlatform, string token, string registerID)
	{
        // Each listed platform saves its login type for the next RequestGameLogin and fires a
        // retention event; GOOGLE and GOOGLE_SIGNIN share login_google. Any other TokenPlatform
        // value skips both steps but still sends the packet.
        if (tokenPlatform == TokenPlatform.GOOGLE)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE);
            TSingleton<SGIgawManager>.Instance.Retention("login_google");
        }
        else if (tokenPlatform == TokenPlatform.FACEBOOK)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.FACEBOOK);
            TSingleton<SGIgawManager>.Instance.Retention("login_facebook");
        }
        else if (tokenPlatform == TokenPlatform.GOOGLE_SIGNIN)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE_SIGNIN);
            TSingleton<SGIgawManager>.Instance.Retention("login_google");
        }
        else if (tokenPlatform == TokenPlatform.GAMECENTER)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GAMECENTER);
            TSingleton<SGIgawManager>.Instance.Retention("login_gamecenter");
        }
        else if (tokenPlatform == TokenPlatform.TWITTER)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.TWITTER);
            TSingleton<SGIgawManager>.Instance.Retention("login_twitter");
        }

        //ios 에서는 googlemanager를 타지 않으므로, 사용할 수 없다.
        if (string.IsNullOrEmpty(registerID))
        {
            registerID = "0";
        }

        //단말기고유번호
        string smartPhoneInfo = CSUtils.Instance.GetSmartPhoneInfo();
        if (string.IsNullOrEmpty(smartPhoneInfo))
        {
            smartPhoneInfo = "0";
        }

        // The device info gets a suffix from the READ_PHONE_STATE check. Without the permission,
        // "ABC" becomes "ABC_PermissionDenied". With it, an empty number or "testtest" gives
        // "ABC_Error", and a number N gives "ABC__N", because resultMsg already starts with an
        // underscore.
        string resultMsg = "PermissionDenied";
        bool isGranted = PermissionsManager.IsPermissionGranted( AN_Permission.READ_PHONE_STATE );
        if (isGranted)
        {
            resultMsg = TSingleton<SGAndroidManager>.Instance.GetPhoneNumber();
            if (string.IsNullOrEmpty(resultMsg) || resultMsg == "testtest")
            {
                resultMsg = "Error";
            }
            else
            {
                resultMsg = "_" + TSingleton<SGAndroidManager>.Instance.GetPhoneNumber();
            }
        }
        smartPhoneInfo += "_" + resultMsg;

        
        //광고아이디
        string adId = TSingleton<SGGoogleManager>.Instance.AdId;
        if (string.IsNullOrEmpty(adId))
        {
            adId = "0";
        }

        long exeVersion = GlobalConfig.Instance.ExeVer;
        // StoreType is cast through int, so the enum's integer value is sent.
        long storeType = (int)GlobalConfig.Instance.StoreType;

        //게스트ID
        string guestId = PlayerPrefsInfo.Instance.GetGuestId();
        string guestPw = PlayerPrefsInfo.Instance.GetGuestPw();

        // This buffer is sized by VarParser.MAX_PACKETSIZE rather than 4096. The nine writes below
        // fix the field order of the token login body, which ends with the stored guest id and
        // password; these are sent even when empty.
        byte[] writeBuffer = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer outPut = new COutputBuffer(writeBuffer);
        outPut.WriteVariant64((long)tokenPlatform);
        outPut.WriteASCIIString(token);
        outPut.WriteASCIIString(registerID);
        outPut.WriteASCIIString(smartPhoneInfo);
        outPut.WriteASCIIString(adId);
        outPut.WriteVariant64(exeVersion);
        outPut.WriteVariant64(storeType);
        outPut.WriteASCIIString(guestId);
        outPut.WriteASCIIString(guestPw);
        Instance.SendSerialPacket(PacketCommandID.CL_REQUEST_TOKEN_LOGIN, outPut.Length(), writeBuffer);

        TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();

        if (CSUtils.IsDebug())
        {
            Debug.Log(tokenPlatform.ToString() + "PCOMMANDID_CL_REQUEST_TOKEN_LOGIN_VAR9");
        }
	}

    public void RequestGuestLogin()
    {
		if ( IsLogining == false )
		{
			IsLogining = true;
	        string guestId = PlayerPrefsInfo.Instance.GetGuestId();
	        string guestPw = PlayerPrefsInfo.Instance.GetGuestPw();

            // The request stops only when both stored values are empty; if just one is empty, the
            // packet is still sent.
            if (string.IsNullOrEmpty(guestId) && string.IsNullOrEmpty(guestPw))
            {
                IsLogining = false;
                return;
            }

	        // Saved before sending, so the next RequestGameLogin resumes through the guest path.
	        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);

	        byte[] writeBuffer = new byte[4096];
	        COutputBuffer outPut = new COutputBuffer(writeBuffer);
            outPut.WriteASCIIString(guestId);
            outPut.WriteASCIIString(guestPw);
            outPut.WriteVariant64((long)Application.platform);
            outPut.WriteVariant64((long)GlobalConfig.Instance.ExeVer);
	        Instance.SendSerialPacket(PacketCommandID.CL_REQUEST_LOGIN, outPut.Length(), writeBuffer);

            TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
		}
    }

    public void RequestAccountLogin()
    {
		// Sends the same packet as RequestGuestLogin, built from the last account saved in
		// PlayerPrefsInfo, but leaves the saved login type unchanged.
		if ( IsLogining == false )
		{
			IsLogining = true;
	        LastLoginAccountInfo info = PlayerPrefsInfo.Instance.GetRecentLoginAccountInfo();
	        string account = info.m_loginId;
	        string password = info.m_loginPw;

            if (string.IsNullOrEmpty(account) && string.IsNullOrEmpty(password))
            {
                IsLogining = false;
                return;
            }

	        byte[] writeBuffer = new byte[4096];
	        COutputBuffer outPut = new COutputBuffer(writeBuffer);
	        outPut.WriteASCIIString(account);
	        outPut.WriteASCIIString(password);
            outPut.WriteVariant64((long)Application.platform);
            outPut.WriteVariant64((long)GlobalConfig.Instance.ExeVer);
	        Instance.SendSerialPacket(PacketCommandID.CL_REQUEST_LOGIN, outPut.Length(), writeBuffer);

            TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
		}
    }

    /// <summary>
    /// Resumes login from the saved type; NONE (a first run) registers a guest id, GOOGLE_SIGNIN
    /// starts nothing here, yet the loading effect always starts.
    /// </summary>
    public void RequestGameLogin()
    {
        // Twitter resumes with LogIn, while the other social platforms call Connection. GUEST and
        // NONE are handled in this class; with no stored guest credentials, the GUEST path sends
        // nothing.
        UserLoginType accountLinkType = PlayerPrefsInfo.Instance.GetUserLoginType();
        if (accountLinkType == UserLoginType.GOOGLE)
        {
            TSingleton<SGGoogleManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.GOOGLE_SIGNIN)
        {
        }
        else if (accountLinkType == UserLoginType.FACEBOOK)
        {
            TSingleton<SGFaceBookManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.GAMECENTER)
        {
            TSingleton<SGAppleManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.TWITTER)
        {
            TSingleton<SGTwitterManager>.Instance.LogIn();
        }
        else if (accountLinkType == UserLoginType.GUEST)
        {
            RequestGuestLogin();
        }
        else if (accountLinkType == UserLoginType.NONE)
        {
            RequestGuestID();
        }

        TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
    }

    public void RequestAccountLink()
    {
        // The link type comes from GlobalConfig, not from the saved login type. Only the social
        // branches start anything; GOOGLE_SIGNIN, GUEST and NONE do nothing, and no loading effect
        // is shown.
        UserLoginType accountLinkType = GlobalConfig.Instance.AccountLinkType;
        if (accountLinkType == UserLoginType.GOOGLE)
        {
            TSingleton<SGGoogleManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.GOOGLE_SIGNIN)
        {
        }
        else if (accountLinkType == UserLoginType.FACEBOOK)
        {
            TSingleton<SGFaceBookManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.GAMECENTER)
        {
            TSingleton<SGAppleManager>.Instance.Connection();
        }
        else if (accountLinkType == UserLoginType.TWITTER)
        {
            TSingleton<SGTwitterManager>.Instance.LogIn();
        }
    }
}
