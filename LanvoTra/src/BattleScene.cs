/*
 * Runs the battle scene's lifecycle on top of BaseScene. Enter first lets the base register the
 * main camera, then applies battle speed, builds the map, starts music, sets the 3D and
 * start-position cameras and the battle log, and only then notifies the object manager and
 * controller. Exit clears AI and controller state before the base's UI and asset cleanup. Reset
 * tears down battle objects, sprites, particles and battle UI. UpdateScene chains Reset and Enter
 * to rebuild a battle in place.
 */
using UnityEngine;

public class BattleScene : BaseScene
{
	public override void Caching()
	{
		base.Caching();
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();

		// Runs after base.Enter, so the main and input cameras are already registered before the
		// map camera is set up inside it.
		InitBattleSettings();
		CSChatManager.Instance.Set_Active_ChatUI(false);
		CSBattleObjectMgr.Instance.OnPrepareBattle();
		CSBattleController.Instance.OnBattleSceneLoaded();

		// The loading-complete message goes to the server only when the previous scene was the
		// login scene, not on lobby-to-battle transitions.
		if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.LOGIN)
		{
			CSGameConnector.Instance.SendClientLoadingComplete();
		}

	}

	protected override void InitCamera()
	{
		// The base registers the Camera component; this override also registers the CSInputCamera
		// found on the same tagged object. If nothing is tagged MainCamera, both registrations are
		// skipped.
		base.InitCamera();
		// Temporary Camera Setting
		GameObject mainCameraGO = GameObject.FindWithTag("MainCamera");
		if (mainCameraGO != null)
		{
			CSInputCamera cameraComponent = mainCameraGO.GetComponent<CSInputCamera>();
			TSingleton<CSCameraManager>.Instance.SetInputCamera(cameraComponent);
			TSingleton<CSCameraManager>.Instance.Set_3DImage();
		}


	}

	private void InitBattleSettings()
	{
		// 배틀 정보 초기화
		TSingleton<SpritePositionInfoMgr>.Instance.Init();

		// Speed 초기화
		if (TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			// Writing state 1 back to prefs means a later non-tutorial battle also starts at that
			// state unless the player changes it.
			PlayerPrefsInfo.Instance.SetBattleSpeedState(1);
			CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X1);
		}
		else
		{
			int speedState = PlayerPrefsInfo.Instance.GetBattleSpeedState();
			// The saved int is cast straight to the enum, so it has to match a BATTLE_SPEED value.
			CSBattleObjectMgr.Instance.SetBattleSpeed((CSBattleObjectMgr.BATTLE_SPEED)speedState);
		}


		// Init BG
		InitBG();

		// Init BGM
		InitBGM();

		// Setting Camera
		Camera mapCamera = TSingleton<CSBattleBGManager>.Instance.GetBattleMapCamera();
		// Looked up after InitBG has run; if no map camera is returned, the 3D camera is left as
		// it was.
		if (mapCamera != null)
		{
			TSingleton<CSCameraManager>.Instance.SetCamera3D(mapCamera);

			if (CSUtils.IsDebug())
			{
				Debug.Log("<color=" + Colors.silver + ">Camera Setting Complete : " + mapCamera.gameObject + "</color>");
			}
		}

		// Battle Camera Position
		BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();

		// Battle Log Manager
		TSingleton<CSBattleLogManager>.Instance.Init();
	}

	void InitBG()
	{
		TSingleton<CSBattleBGManager>.Instance.OnCreateBattleMap();
	}

	void InitBGM()
	{
		// Picks the BGM path from the detail type: fortress plays M03, city and both free-war
		// types play M12, inferior and guild boss play M05, and every other type falls through to
		// M02.
		LanvoTra.BattleDetailType detailType = CSBattleObjectMgr.Instance.GetBattleDetailType();

		if (detailType == LanvoTra.BattleDetailType.eFortress)				//요새 점령 Battle M03_battle_fortress
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M03");
		}
		else if (detailType == LanvoTra.BattleDetailType.eACITY ||
			detailType == LanvoTra.BattleDetailType.eFreeWarSingle || detailType == LanvoTra.BattleDetailType.eFreeWarMulti)			//공성전						M12_battle_A_city
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M12");
		}
		else if (detailType == LanvoTra.BattleDetailType.eInferior || detailType == LanvoTra.BattleDetailType.eGuildBoss)		//열세									M05_battle_inferior
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M05");
		}
		else																//일반									M02_battle_normal
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M02");
		}
	}

	public override void Exit()
	{
		// Other-AI Reset
		CSPlayer.Instance.ResetOtherAINationInfoInMyNation();

		// The controller is reset before base.Exit, which cleans up all UI, unloads unused assets
		// and forces a GC.
		CSBattleController.Instance.OnReset();

		base.Exit();
	}

	public override void Reset()
	{
		// The loading view is started before any teardown, so it covers the scene while objects
		// are removed.
		TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

		CSBattleController.Instance.OnBattleEnd();

		CSBattleObjectMgr.Instance.Reset();

		TSingleton<CSParticleManager>.Instance.RemoveAllParticle();
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();

		TSingleton<UIPrefabManager>.Instance.UIDelete(CSBattleUIUpdator.BattlePrefabName);
		TSingleton<UIPrefabManager>.Instance.UIDelete("g5_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g27_3"); //배틀 프리뷰
        TSingleton<UIPrefabManager>.Instance.UIDelete("g6_1");  //success
        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_14"); //마을이동

		// Agit ID and dungeon data are cleared only when the current scene is already the lobby.
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
		{
			 LanvoTra.PlayerData.GuildManager.Instance.CurAgitID = 0;
			 LanvoTra.PlayerData.DungeonManager.Instance.Reset();
		}

		

		TSingleton<CSBattleLogManager>.Instance.Reset();
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("s6_1");		//탐험퀘스트로 인해 보유
	}

	public override void UpdateScene()
	{
		// Exit is not called here, so the base's UI cleanup and asset unloading are skipped when a
		// battle is rebuilt in place.
		Reset();
		Enter();
	}
}
