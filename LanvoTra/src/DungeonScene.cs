/*
 * Runs the private dungeon scene. Enter instantiates the dungeon map, opens the dungeon UI for the
 * current dungeon, builds the enemy team's objects and opens the dungeon bar. One second later it
 * ends the loading view and, when arriving from the lobby, plays an entry sound. A coroutine waits
 * for a positive clear time in GuildManager before it opens the result UI. Reset releases sprites
 * and character objects and clears the cameras, and Exit deletes the UIs and the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class DungeonScene : BaseScene
{
	private GameObject m_DungoenMap;
	private static System.Action ws;

	/// <summary>
	/// The interval in seconds between the enemy team updates in OnCreateCharactersCoroutine.
	/// </summary>
	float m_UpdateTime = 1.0f;

	public DungeonScene()
	{

	}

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

		if (CSUtils.IsDebug() == true)
			Debug.Log("Enter DungeonScene");

		OnCreateDungoenMap();
		OnCreateCharacters();
		// The dungeon bar (exits, select, attack); Exit takes it down.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_12", true);

		// ePrevScene is read when the callback fires, one second after Enter, not at the moment
		// Enter runs.
		LeanTween.delayedCall(1.0f,
			() =>
			{
				CSLoadingEffect.Instance.LoadingViewEnd();

				if (CSSceneManager.Instance.ePrevScene == eGameScene.LOBBY)
				{
					CSSoundManager.Instance.OnPlaySoundUIDirection("External/Sound/UI2/UI_CitySelect_Fortress_01");
				}
		});
	}

	protected override void InitCamera()
	{
		base.InitCamera();
	 }

	public override void Exit()
	{ 
		TSingleton<UIPrefabManager>.Instance.UIDelete("g1_12");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g22_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g22_4");

		if (m_DungoenMap != null)
			DestroyImmediate(m_DungoenMap);

		base.Exit();
	}
	
	public override void Reset()
	{
		StopCoroutine("OnCreateCharactersCoroutine");

		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
		CSCharacterObjectInfoManager.Instance.SelectObectID = 0;

		CSCharacterObjectInfoManager.Instance.Reset();

		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");

		// The scene manager has already set eCurrentScene to the destination when it calls Reset,
		// so the agit ID and the dungeon data are cleared only when leaving for LOBBY.
		if (CSSceneManager.Instance.eCurrentScene == eGameScene.LOBBY)
		{
			GuildManager.Instance.CurAgitID = 0;
			
			DungeonManager.Instance.Reset();
		}

        TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
        TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}

	void OnCreateDungoenMap()
	{
		// Any earlier map is destroyed first so that repeated entries do not stack maps.
		if (m_DungoenMap != null)
			DestroyImmediate(m_DungoenMap);

		m_DungoenMap = null;

		m_DungoenMap = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/PrivateDungeon/PrivateDungoenMap01");

		
	}

	void OnCreateCharacters()
	{
		Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
		if (dungeon != null)
		{
			DUNGEON_TYPE type = dungeon.GetMode();

			// Only DT_PRIVATE swaps in its UI; any other type logs in debug builds but still
			// starts the result wait and builds the enemy team.
			if (type == DUNGEON_TYPE.DT_PRIVATE)
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g22_1");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g22_2");

				TSingleton<UIPrefabManager>.Instance.UIOpen("g22_3", true);
			}
			else if (CSUtils.IsDebug() == true)
				Debug.LogError("Can Not Found DUNGEON_TYPE : " + type.ToString());

			// Started by reference, so Reset's StopCoroutine by name does not stop it; it keeps
			// polling until the clear time turns positive.
			StartCoroutine(OpenDungeonResult());


			DunTeam dunTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_ENEMY);
			dunTeam.MakeDungeonTeamObject(type);
		}
	}

	IEnumerator OpenDungeonResult()
	{
		// A clear time of zero or less means the dungeon is not cleared yet, and the check repeats
		// every half second.
		while(GuildManager.Instance.PDunClearTime <= 0)
		{
			yield return new WaitForSeconds(0.5f);
		}

		TSingleton<UIPrefabManager>.Instance.UIOpen("g22_4", true);
		// Refreshes the result list's grid right after the UI opens.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_4", "g22_4_1_2_List", 0);
	}
	 
	IEnumerator OnCreateCharactersCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(m_UpdateTime);
		
			Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
			if (dungeon != null)
			{
				DUNGEON_TYPE dunType = dungeon.GetMode();
				
				DunTeam rightTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_ENEMY);

                rightTeam.Update_TeamOjbect(dunType);
			}
		}
	}
}
