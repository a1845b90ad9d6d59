/*
 * Runs the lobby scene on top of BaseScene. Enter first runs the base setup, then
 * OnStartGameContents opens the base UI plus one panel chosen by the current sub-scene type. It
 * also creates a LobbyObjectManager object, requests guild info, starts time quests and chat, and
 * does extra work that depends on which scene came before. Exit undoes the lobby state in order:
 * it removes alarms, closes or deletes lobby UI, destroys the season, then runs the base teardown.
 * Reset clears the guild info fetched on entry.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



//로비 에서 할수 있는게임.



public class LobbyScene : BaseScene	{



	public LobbyScene() : base()

	{

	}

    /// <summary>
    /// Nothing is loaded here, so the inherited m_IsCachingDone flag is set to true at once.
    /// </summary>
    public override void Caching()
    {
        m_IsCachingDone = true;
    }

	protected override void Register()

	{

	}
	

	public override void Enter()

	{

		base.Enter();

		

        OnStartGameContents();

	}



	/// <summary>
	/// WaitWhile checks OnOpenSeason every frame and resumes only once it returns false. A
	/// one-second wait then follows before the coroutine ends.
	/// </summary>
	private IEnumerator OnLoadLobby()

	{

        yield return new WaitWhile(TSingleton<CSSeasonManager>.Instance.OnOpenSeason);



		//다른 스무딩을 위해서 잠시 렌더링을 기다려준다 . 

		yield return new WaitForSeconds(1f);

	}





	void TurnOffSeasonEffect()

	{

		//시즌 연출 이펙트는 연출을 없애준다 . 

		CSBattleObjectMgr.Instance.ShowSeasonEffectOnCity(0);

	}



	protected override void InitCamera()

	{

		base.InitCamera();

	}





	//씬을 나갈떄는 UI를 닫아줘야해

	public override void Exit()

	{

		// The base teardown runs last, after all lobby-only cleanup (alarms, UI, season) is done.
		TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms ();



		OnCloseUI ();



		TSingleton<CSSeasonManager>.Instance.OnDestroySeason();



		base.Exit();

	}



	/// <summary>
	/// The UI opens before the LobbyObjectManager object is created and before the server requests
	/// are sent.
	/// </summary>
	void OnStartGameContents()

	{

		OnOpenUI();

		// The city's buildings and leader (the lobby scene's own object; the scene files are not
		// part of the sources).
		new GameObject("LobbyObjectManager").AddComponent<LobbyObjectManager>();



        if (CSUtils.IsDebug ())

			UnityEngine.Debug.Log ("LobbyEnter: " + CSPlayer.Instance.GetMyAID ());



        LanvoTra.PlayerData.GuildManager.Instance.OnRequestGuildInfo ();



		TSingleton<CSTimeManager>.Instance.Init_Time_Quest();

        CSChatManager.Instance.Set_ChatController();



        // The lobby is not the title scene, so this flag is cleared on every entry.
        TSingleton<CSGameUpdator>.Instance.IsTitleScene = false;



        // Only when arriving from login does the client report loading complete and re-check quest
        // dialogs for a reconnect. Arriving from a dungeon instead refreshes the private dungeon
        // list. Any other previous scene skips both branches.
        if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.LOGIN)

        {

			CSGameConnector.Instance.SendClientLoadingComplete();



            TSingleton<QuestDialogManager>.Instance.CheckQuestDialogOnReConnecting();

        }



        if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.DUNGEON )

        {

            LanvoTra.PlayerData.DungeonManager.Instance.RequestPrivateDunAllInfoList();

        }

    }





    /// <summary>
    /// OnOpenUI_Base always runs first, then at most one extra panel for _SubSceneType. A sub-scene
    /// value with no case opens only the base UI and logs an error in debug builds.
    /// </summary>
    void OnOpenUI()

	{

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();



		GameSceneSub subScene = TSingleton<CSSceneManager>.Instance._SubSceneType;



		switch (subScene)

		{

		case GameSceneSub.GSS_Lobby_City:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Lobby();

					break;

				}

			case GameSceneSub.GSS_Lobby_WorldMap:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_WorldMap();

					break;

				}

			case GameSceneSub.GSS_Lobby_Squard_Curr_Win:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Curr_Win ();

					break;

				}

			case GameSceneSub.GSS_Lobby_Squard_Next_Win:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Next_Win ();

					break;

				}

			case GameSceneSub.GSS_Lobby_Squard_Curr_Lose:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Curr_Lose ();

					break;

				}

			case GameSceneSub.GSS_Lobby_Squard_Prev_Lose:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Prev_Lose ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_SHOP:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_SHOP ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_INVENTORY:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_INVENTORY ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_NORMAL_COMMANDER:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_NORMAL_COMMANDER ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_COMBAT_COMMANDER:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_COMBAT_COMMANDER ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_SPECIAL_COMMANDER:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_SPECIAL_COMMANDER ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_LOSE_PROPERTY:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_PROPERTY ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_END_DUEL:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_DUEL ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_END_DAILYDUNGEON:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_DAILYDUNGEON ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_END_FREEWAR:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_FREEWAR ();

					break;

				}

			case GameSceneSub.GSS_BATTLE_END_PDUNGEON:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_PDUNGEON ();

					break;

				}

		case GameSceneSub.GSS_BATTLE_END_MANTOMAN:

				{

					TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_MANTOMAN ();

					break;

				}

			default:

				{

					if (CSUtils.IsDebug())

						Debug.LogError("Can Not Found GameSceneSub : " + subScene);

					break;

				}

		}

    }



	/// <summary>
	/// The fixed UI ids are handled in three ways: some are deleted, some are closed, and g10_5 and
	/// g4_1 are reset only if active. The g23 group is deleted only while IsFreeWarJoin returns
	/// true.
	/// </summary>
	void OnCloseUI()

	{

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_1");

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_2");

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_3");

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_4");

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_5");



		TSingleton<UIPrefabManager>.Instance.UIClose("g10_1");

		TSingleton<UIPrefabManager>.Instance.UIClose("g10_4");



		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))

		{

			// The active check alone does not guarantee a manager, so a null result skips the
			// reset.
			UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");

			if(manager != null)

				manager.Reset();

		}



		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1")){

			TSingleton<UIPrefabManager>.Instance.UIReset("g4_1");

		}



		if(CSPlayer.Instance.IsFreeWarJoin())

		{

			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");

			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");

			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");

			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_5");

		}

	}



    /// <summary>
    /// Clears the guild info that OnStartGameContents requests on entry.
    /// </summary>
    public override void Reset()

    {

        LanvoTra.PlayerData.GuildManager.Instance.OnResetGuildInfo();

    }
}
