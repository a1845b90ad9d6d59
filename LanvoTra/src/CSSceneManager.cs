/*
 * Keeps a single persistent scene manager that maps each eGameScene value to a BaseScene component
 * on its own object and drives every switch between them. ChangeScene picks a Unity scene name
 * and, when there is one, shows a loading view, loads that scene asynchronously and registers its
 * cameras. SceneProcessingCoroutine then records the previous and current scene, calls Reset and
 * Exit on the old scene, waits a frame, then calls Caching, waits for m_IsCachingDone and calls
 * Enter on the new one. A scene whose name is empty is switched in logic only. A GM-only debug
 * panel controls game speed and sends test commands.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSSceneManager : TSingleton<CSSceneManager>
{
	private eGameScene _eCurrScene;			// 현재 씬
	private eGameScene _ePrevScene;			// 이전 씬

	/// <summary>
	/// Written by the two-argument ChangeScene before the switch starts, so it already holds the
	/// new value when the target scene's Enter runs.
	/// </summary>
	private GameSceneSub m_SubSceneType;

	/// <summary>
	/// Holds one BaseScene per key; Add refuses duplicates, so each scene instance lives as long as
	/// the manager and is reused on every visit.
	/// </summary>
	private Dictionary<eGameScene, BaseScene> sceneList = new Dictionary<eGameScene, BaseScene>();

	public bool guiActive = true;

	/// <summary>
	/// Toggles only the block of speed and test buttons, while guiActive hides the whole panel.
	/// </summary>
	private bool isShowSystemMenuForDebug = true;

	protected override void Awake()
	{
		// If another CSSceneManager already exists, this one destroys itself without registering
		// scenes, so only the surviving object persists across loads and owns the scene
		// components.
		if (FindObjectsOfType<CSSceneManager>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			RegisterScene();
		}		
	}

	#region Property

	public eGameScene eCurrentScene { get { return _eCurrScene; } }
	public eGameScene ePrevScene { get { return _ePrevScene; } }

	public GameSceneSub _SubSceneType
	{
		get { return m_SubSceneType; }
		set { m_SubSceneType = value; }
	}
	#endregion

	#region Method Public

	/// <summary>
	/// Adds all sixteen scenes once, during Awake, as components on this object.
	/// </summary>
	public void RegisterScene()
	{
		Add<IntroScene>(eGameScene.INTRO);
		Add<DownloadScene>(eGameScene.DOWNLOAD);
		Add<LoginScene>(eGameScene.LOGIN);
		Add<LobbyScene>(eGameScene.LOBBY);
		Add<WorldMapScene>(eGameScene.WORLDMAP);
		Add<BattleScene>(eGameScene.BATTLE);
		Add<GuildAreaScene>(eGameScene.GUILDAREA);
		Add<CSGuildBattleScene>(eGameScene.GUILDBATTLE);
		Add<CSGuildSilverScene>(eGameScene.GUILDSILVER);
		Add<CSGuildWorldScene>(eGameScene.GUILDWORLD);
		Add<GuildWarScene>(eGameScene.GUILDWAR);
		Add<GuildChaosScene>(eGameScene.GUILDCHAOS);
		Add<DungeonScene>(eGameScene.DUNGEON);
		Add<JewelNationScene>(eGameScene.JEWELNATION);
		Add<JewelDungeonScene>(eGameScene.JEWELDUNGEON);
		Add<TempScene>(eGameScene.TEMP);
	}

	public void GameBeginning()
	{
		// _eCurrScene still holds its default value here, so the first switch runs from that value
		// to INTRO without loading a Unity scene; if the default already equals INTRO, the
		// same-scene branch runs instead.
		StartCoroutine(SceneProcessingCoroutine(_eCurrScene, eGameScene.INTRO));
	}

	/// <summary>
	/// T is constrained only to Component, but the result is cast with as BaseScene and used at
	/// once, so T is expected to be a BaseScene subclass.
	/// </summary>
	public void Add<T> (eGameScene a_Scene) where T : Component
	{
		if (sceneList.ContainsKey(a_Scene))
		{
			if (CSUtils.IsDebug())
				Debug.LogError("Already Exist Scene");

			return;
		}

		BaseScene newScene = UtilHelper.AddScript<T>(transform) as BaseScene;
		newScene.Init();

		sceneList.Add(a_Scene, newScene);
	}

	/// <summary>
	/// Returns null for a scene type that was never registered.
	/// </summary>
	public BaseScene GetScene(eGameScene a_Scene)
	{
		BaseScene _scene = null;
		if (sceneList.ContainsKey(a_Scene))
		{
			_scene = sceneList[a_Scene];
		}

		return _scene;
	}

	/// <summary>
	/// A scene type that is not registered is ignored silently, and no load starts.
	/// </summary>
	public void ChangeScene(eGameScene a_Scene)
	{
		if (sceneList.ContainsKey(a_Scene))
			ChangeSceneState(a_Scene);
    }

	public void UpdateScene(eGameScene a_Scene)
	{
		StartCoroutine(UpdateSceneCoroutine(a_Scene));
	}

	/// <summary>
	/// The scene's UpdateScene call runs synchronously inside StartCoroutine, before the first
	/// yield; the coroutine then ends one frame later.
	/// </summary>
	IEnumerator UpdateSceneCoroutine(eGameScene a_Scene)
	{
		if (sceneList.ContainsKey(a_Scene))
		{
			sceneList[a_Scene].UpdateScene();
		}
		yield return null;
	}
				
	public void ChangeScene(eGameScene a_SceneType, GameSceneSub a_SceneSubType)
	{
		m_SubSceneType = a_SceneSubType;

		ChangeScene(a_SceneType);
    }
    /// <summary>
    /// An empty name means that no Unity scene is loaded and only the logical scene changes. INTRO,
    /// DOWNLOAD, WORLDMAP and TEMP map to empty, and so does any value missing from the switch.
    /// </summary>
    private void ChangeSceneState(eGameScene scene)
	{
		string sceneName = string.Empty;

		switch (scene)
		{
			case eGameScene.INTRO:
				sceneName = string.Empty;
				break;

			case eGameScene.DOWNLOAD:
				sceneName = string.Empty;
				break;

			case eGameScene.LOGIN:
				sceneName = "SCN_Login";
				break;

			case eGameScene.LOBBY:
				sceneName = "SCN_Lobby";
				break;

			case eGameScene.BATTLE:
				sceneName = GetBattleSceneName();

				break;


			case eGameScene.GUILDAREA:
				sceneName = "SCN_GuildAREA";
				break;

			case eGameScene.GUILDWAR:
				sceneName = "SCN_GuildWar";
				break;

			case eGameScene.GUILDBATTLE:
				sceneName = "SCN_GuildBattle";
				break;

			case eGameScene.GUILDSILVER:
				sceneName = "SCN_GuildSilver";
				break;


			case eGameScene.GUILDWORLD:
				sceneName = "SCN_GuildWorld";
				break;

			case eGameScene.GUILDCHAOS:
				sceneName = "SCN_GuildChaos";
				break;


			case eGameScene.WORLDMAP:
				sceneName = string.Empty;
				break;

			case eGameScene.DUNGEON:
				sceneName = "SCN_Dungeon";
				break;

			case eGameScene.JEWELNATION:
				sceneName = "SCN_JewelNation";
				break;

			case eGameScene.JEWELDUNGEON:
				sceneName = "SCN_JewelDungeon";
				break;

			case eGameScene.TEMP:
				sceneName = string.Empty;
				break;
		}

		StartCoroutine(ChageSceneCoroutine(scene, sceneName));
	}

    public string GetBattleSceneName()
    {
        return "SCN_Battle";
    }

    IEnumerator ChageSceneCoroutine(eGameScene a_Scene, string a_SceneName)
	{
		#region Load Level
		//먼저 로딩이펙트를 로딩하고
		bool isLoadingEffect = false;

		// _eCurrScene still holds the old scene here, so the loading view is skipped only for TEMP
		// and for the INTRO to LOGIN step. Every other switch blocks input and shows the loading
		// view.
		if (a_Scene == eGameScene.TEMP)
			isLoadingEffect = false;

		else if (_eCurrScene == eGameScene.INTRO && a_Scene == eGameScene.LOGIN)
			isLoadingEffect = false;

		else
			isLoadingEffect = true;

		if (isLoadingEffect)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			CSLoadingEffect.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

			// WaitForSeconds uses scaled time, so while the debug Pause button holds timeScale at
			// 0 this wait does not end.
			yield return new WaitForSeconds(0.1f);
		}

		string SceneName = a_SceneName;

		if (!string.IsNullOrEmpty(SceneName))
		{
			AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(a_SceneName);
			// With activation held back, Unity's progress stops at 0.9. Dividing by 0.9 rescales
			// it to 0..1: 0.45 shows as 50% and 0.9 as 100%, and at 100% activation is allowed so
			// that isDone can become true.
			async.allowSceneActivation = false;

			while (!async.isDone)
			{
				float progress = Mathf.Clamp01(async.progress / 0.9f);

				float loadingProgress = progress * 100f;

				if (CSUtils.IsDebug())
					Debug.Log("Scene Loading Progress : " + loadingProgress + "%");

				if (loadingProgress >= 100)
				{
					async.allowSceneActivation = true;
				}
				yield return null;
			}
		}
		//다이나믹하게 로딩된 Camera들을 저장시켜준다.
		GameObject cameraGO = GameObject.FindWithTag("MainCamera");
		// This runs after the load, so FindWithTag finds the new scene's main camera; when the
		// name was empty it finds whatever camera is already present.
		if (cameraGO != null)
		{
			Camera camera = cameraGO.GetComponent<Camera>();
			TSingleton<CSCameraManager>.Instance.SetMainCamera(camera);
		}

		//2DUI에서 사용되는 Camera도 세팅을 해야하므로 모든 Camera들이 잡히게함.
		Camera[] cameras = FindObjectsOfType<Camera>();
		foreach (Camera cam in cameras)
		{
			TSingleton<CSCameraManager>.Instance.SetResolutionCamera(cam);
		}

        // Waits for the whole Exit, Caching and Enter sequence before the loading view can be
        // hidden.
        yield return StartCoroutine(SceneProcessingCoroutine(_eCurrScene, a_Scene));
        #endregion

		//Clear
		if (a_Scene == eGameScene.BATTLE)
		{
		}
		//Other
		else if (isLoadingEffect)
		{
			//여기서 잠시 시간을 벌어준다.
			yield return new WaitForSeconds(0.3f);
			// This end step, after a 0.3 s pause, applies to every loaded scene except BATTLE,
			// which leaves the loading view up and input blocked when this coroutine finishes.
			CSLoadingEffect.Instance.LoadingViewEnd();
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		}
	}

	/// <summary>
	/// Both branches do the same work except for the debug error, so a request for the current
	/// scene still resets, exits, caches and re-enters that scene. For example, GameBeginning while
	/// already in INTRO logs the error and then restarts INTRO.
	/// </summary>
	IEnumerator SceneProcessingCoroutine(eGameScene a_PrevScene, eGameScene a_CurrScene)
	{
		if (a_PrevScene != a_CurrScene)
		{
			// The fields are updated before the old scene's Exit runs, which is why the GUILDWORLD
			// check in CSGuildBattleScene.Exit and the LOBBY check in DungeonScene.Reset see the
			// destination.
			_ePrevScene = a_PrevScene;
			_eCurrScene = a_CurrScene;

			if (sceneList.ContainsKey(_ePrevScene))
			{
				// Reset always comes before Exit; CSGuildBattleScene.Exit also calls Reset itself,
				// so that scene is reset twice.
				sceneList[_ePrevScene].Reset();
				sceneList[_ePrevScene].Exit();
			}

			// Leaves one frame between the old scene's Exit and the new scene's Caching.
			yield return null;

			if (sceneList.ContainsKey(_eCurrScene))
			{
				sceneList[_eCurrScene].Caching();

				// Enter waits for m_IsCachingDone; if a scene never sets it, Enter is never
				// called, and ChageSceneCoroutine, which waits on this coroutine, never hides the
				// loading view.
				while (sceneList[_eCurrScene].m_IsCachingDone == false)
	        	{
	        		yield return null;
	        	}
				
				sceneList[_eCurrScene].Enter();
}
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.LogError("Request Load Same Scene " + a_CurrScene.ToString());

			_ePrevScene = a_PrevScene;
			_eCurrScene = a_CurrScene;

			if (sceneList.ContainsKey(_ePrevScene))
			{
				sceneList[_ePrevScene].Reset();
				sceneList[_ePrevScene].Exit();
			}

		yield return null;

		if (sceneList.ContainsKey(_eCurrScene))
		{			
			sceneList[_eCurrScene].Caching();
			while (sceneList[_eCurrScene].m_IsCachingDone == false)
			{
				yield return null;
			}

			sceneList[_eCurrScene].Enter();
			}
		}
	}

	/// <summary>
	/// Leaves both tracked scenes without changing the stored scene types; when previous and
	/// current are the same, that scene is reset and exited twice.
	/// </summary>
	public void ReleaseScene()
	{
		if (sceneList.ContainsKey(_ePrevScene))
		{
			sceneList[_ePrevScene].Reset();
			sceneList[_ePrevScene].Exit();
		}

		if (sceneList.ContainsKey(_eCurrScene))
		{
			sceneList[_eCurrScene].Reset();
			sceneList[_eCurrScene].Exit();
		}
	}

	#endregion

	public void Update()
	{
		// ScrollLock or F1 flips guiActive, which matters only to GM players in OnGUI.
		if (Input.GetKeyDown(KeyCode.ScrollLock) || Input.GetKeyDown(KeyCode.F1))
		{
			guiActive = !guiActive;
		}
	}

	// 인게임 좌측에 Button, Label 만들어서 Debugging 할수 있게 제작
	void OnGUI()
	{

        bool isGM = CSPlayer.Instance.IsGM();
        if (isGM && guiActive)
        {
			Vector2 screenDesignResolution = TSingleton<CSUtilManager>.Instance.GetUIScreen();
			// Scales design coordinates to the screen: with a design width of 1280 on a 2560-pixel
			// screen the ratio is 2, so the button at x 40 is drawn at x 80.
			Vector2 sizeRatio = new Vector2((float)(Screen.width / screenDesignResolution.x), (float)(Screen.height / screenDesignResolution.y));

            if (GUI.Button(new Rect(40 * sizeRatio.x, 10 * sizeRatio.y, 50 * sizeRatio.x, 20 * sizeRatio.y), "OnOff"))
			{
				isShowSystemMenuForDebug = !isShowSystemMenuForDebug;
			}

			if (isShowSystemMenuForDebug)
			{
				// Because of the else-if chain, at most one button acts per OnGUI pass, and the
				// buttons after a clicked one are not drawn in that pass.
				if (GUI.Button(new Rect(110 * sizeRatio.x, 10 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), "<<"))
				{
					float speed = TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed();
					// Only the current speed is checked, not the result, so a speed of 1.95
					// stepped up becomes 2.05.
					if (speed > 0.1f)
					{
						TSingleton<CSUtilManager>.Instance.SetGameSpeed(speed - 0.1f);
					}
				}
				else if (GUI.Button(new Rect(160 * sizeRatio.x, 10 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), ">>"))
				{
					float speed = TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed();
					if (speed < 2.0f)
					{
						TSingleton<CSUtilManager>.Instance.SetGameSpeed(speed + 0.1f);
					}
				}
				else if (GUI.Button(new Rect(210 * sizeRatio.x, 10 * sizeRatio.y, 60 * sizeRatio.x, 20 * sizeRatio.y), "Default"))
				{
					Time.timeScale = 1.0f;
				}
				else if (GUI.Button(new Rect(110 * sizeRatio.x, 40 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), "Min"))
				{
					TSingleton<CSUtilManager>.Instance.SetGameSpeed(0.1f);
				}
				else if (GUI.Button(new Rect(160 * sizeRatio.x, 40 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), "Max"))
				{
					TSingleton<CSUtilManager>.Instance.SetGameSpeed(2.0f);
				}
				else if (GUI.Button(new Rect(110 * sizeRatio.x, 70 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), "Win"))
				{
					// Win and Lose send fixed command strings through the chat request.
					string chatText = "/lua win";

					CSChatManager.Instance.Request_Chat(chatText);
				}
				else if (GUI.Button(new Rect(110 * sizeRatio.x, 100 * sizeRatio.y, 40 * sizeRatio.x, 20 * sizeRatio.y), "Lose"))
				{
					string chatText = "/lua lose";

					CSChatManager.Instance.Request_Chat(chatText);
				}
				else if (GUI.Button(new Rect(160 * sizeRatio.x, 70 * sizeRatio.y, 100 * sizeRatio.x, 20 * sizeRatio.y), "Win UI"))
				{
					CSG6_1 ui = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("g6_1", 10, 2);
					if (ui != null)
					{
						ui.TweenTest();
					}
				}
				else if (GUI.Button(new Rect(160 * sizeRatio.x, 100 * sizeRatio.y, 100 * sizeRatio.x, 20 * sizeRatio.y), "MoveServer"))
				{
					CSPlayer.Instance.ReqChangeGameServer();
				}
				else if (GUI.Button(new Rect(160 * sizeRatio.x, 130 * sizeRatio.y, 100 * sizeRatio.x, 20 * sizeRatio.y), "Pause/Resume"))
				{
					// Any scale of 1 or more pauses; any scale below 1, such as a slowed 0.5,
					// jumps back to 1 instead of pausing.
					if (Time.timeScale >= 1.0f)
					{
						Time.timeScale = 0f;
					}
					else
					{
						Time.timeScale = 1f;
					}
				}
			}


			if (GlobalConfig.Instance.IsAutoLoginTest)
			{
				// Unlike the buttons, this label uses raw pixel coordinates that are not scaled by
				// sizeRatio.
				GUI.Label(new Rect(150, 140, 80, 40), GlobalConfig.Instance.GetCurTestID());
			}
		}
	}
}
