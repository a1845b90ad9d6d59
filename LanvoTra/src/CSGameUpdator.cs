/*
 * Persistent singleton that runs two endless coroutines once OnInitialize is called. The first is
 * a one-second tick that, outside the title scene, advances the cached server time and counts play
 * seconds. The second is a 0.08 s polling loop that pumps the login connection (title scene only),
 * the game connection and the player's command queue. Awake keeps only the first instance alive
 * across scene loads. Pausing and resuming the app send sleep-mode start and end packets, and
 * quitting resets the quick-login server ID.
 */
using System.Collections;

using UnityEngine;

using LanvoTra;

public class CSGameUpdator : TSingleton<CSGameUpdator>
{
	long			_playingSecCount = 0;
	bool 			_isTitleScene = true;
    readonly float  diffUpdatetime = 1f;

    public long m_reqPingRef = 0;
	// Use this for initialization
	protected override void Awake()
	{
		// FindObjectsOfType also counts the instance that is waking up, so a count above one means
		// a copy already exists and this newer object removes itself.
		if (FindObjectsOfType<CSGameUpdator>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

    public long PlayingSecCount
	{
		set
		{
			_playingSecCount = value;
		}

		get
		{
			return _playingSecCount;
		}
	}

    public bool IsTitleScene
    {
        get
        {
            return _isTitleScene;
        }
        set
        {
            _isTitleScene = value;
        }
    }
    
	// Use this for initialization
    public void OnInitialize()
    {
        // Each call starts another pair of loops next to any already running; CSGameBeginning
        // calls it once at startup.
        StartCoroutine(PassOneSecond());
        StartCoroutine(ProcessNetWork());
    }
	// Pass 1 Second
	IEnumerator PassOneSecond() 
	{
		while(true)
		{
			// On the title scene the tick still waits each second but does nothing, so server time
			// and play seconds stay frozen until IsTitleScene is cleared.
			if( false == IsTitleScene )
			{
                OneSecondComplete();
			}

			yield return new WaitForSeconds(diffUpdatetime);
		}
	}

	IEnumerator ProcessNetWork() 
	{
		while(true)
		{
            UpdatePlayerSub();

			yield return new WaitForSeconds(0.08f);
		}
	}

	void UpdatePlayerSub()
	{
		if(TSingleton<CSGameUpdator>.Instance.IsTitleScene == true)
		{
			CSLoginConnector.Instance.ProcessNetwork();
		}

		CSGameConnector.Instance.ProcessNetwork();
		
		CSPlayer.Instance.m_CMDQueue.CheckCommand();
	}
    
    void OnApplicationPause(bool flag)
    {
        if (flag)
        {
            bool is3DChat = false;
            bool isUi = true;
            if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART)
                CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.NORMAL, "Start Sleep Mode ",(AccountUserGrade)0, is3DChat, isUi);
            CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.SLEEP_MODE_START, 0, null);
        }
        else
        {
            bool is3DChat = false;
            bool isUi = true;
            if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART)
                CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.NORMAL, "End Sleep Mode ", (AccountUserGrade)0, is3DChat, isUi);
            CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.SLEEP_MODE_END, 0, null);
        }
    }
    /// <summary>
    /// 게임이 끝날 때 호출됨.
    /// 해당 게임에 대한 구별된 값을 초기화 시킬 필요가 있는 것을 여기서 조치를 취한다.
    /// </summary>
    void OnApplicationQuit()
    {
        GlobalConfig.Instance.QuickLoginServerID = 0;
    }

	void OneSecondComplete() {

        // The server time advances by the same 1 s used as the tick delay, which keeps it moving
        // between server time packets.
        TSingleton<CSTimeManager>.Instance.AddSecondsToServerTime(diffUpdatetime);

		PlayingSecCount++;

		// The count starts at 0 and rises by one per in-game tick, so the mail request fires on
		// the second tick and the forced UI refresh on the third, unless the count is reset
		// through its setter.
		if(PlayingSecCount == 2)
		{
			CSGameConnector.Instance.RequestLoadMailOnLogin();
		}
		else if(PlayingSecCount == 3)
		{
			TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh();
		}
	}
}
