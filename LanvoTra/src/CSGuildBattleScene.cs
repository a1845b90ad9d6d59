/*
 * Sets up the guild battle scene each time it is entered: it loads the battle map, opens the
 * battle UI, builds the player and enemy team objects for the current dungeon, and starts a
 * polling coroutine that refreshes both teams once a second. The coroutine runs until the dungeon
 * lookup fails or until Exit stops it by name. Exit also runs Reset and clears the camera
 * manager's main and input cameras.
 */
using UnityEngine;
using System.Collections;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSGuildBattleScene : BaseScene
{
	

	public CSGuildBattleScene()
	{
 
	}

	protected override void Register()
	{
	
	}

	public override void Enter()
	{
		base.Enter();

		// The instantiated map is not kept in a field, so neither Exit nor Reset in this class
		// destroys it.
		GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/GuildAgit/GuildBattleMap01");
		
		if (go == null && CSUtils.IsDebug())
			Debug.Log("BackgroundBG is null");

		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_3", true);

		long curCastleTID = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue((long)LobbyInfoTypes.CUR_BATTLE_CASTLE_ID);

		Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
		if (dungeon != null)
		{
			DUNGEON_TYPE type = dungeon.GetMode();
			DunTeam dunTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_PLAYER);
			// Each team's objects are built here only once; the coroutine below only updates them.
			dunTeam.MakeDungeonTeamObject(type);
			DunTeam enemyTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_ENEMY);
			enemyTeam.MakeDungeonTeamObject(type);
		}

		// Started by its string name so that Exit can stop it with StopCoroutine using the same
		// name.
		StartCoroutine("OnUpdateObjectCoroutine");

		// The reward popup opens once per raised flag: the flag is cleared right after InitUI, so
		// entering the scene again does not reopen it unless something sets the flag again.
		if (DungeonManager.Instance.IsRewardAct == true)
		{
			CSS5_1 ui = (CSS5_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s5_1", true);
			ui.InitUI();
			DungeonManager.Instance.IsRewardAct = false;
		}
	}

	public override void Reset() 
	{
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
		CSCharacterObjectInfoManager.Instance.SelectObectID = 0;

		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");
	}

	protected override void InitCamera()
	{
		base.InitCamera();

		GameObject MainCameraGO = GameObject.FindWithTag("MainCamera");
		if (MainCameraGO != null)
		{
			CSInputCamera inputCamera =  MainCameraGO.GetComponent<CSInputCamera>();
		
			// Whatever GetComponent returns is passed on, including null when the main camera has
			// no CSInputCamera.
			TSingleton<CSCameraManager>.Instance.SetInputCamera(inputCamera);
			TSingleton<CSCameraManager>.Instance.Set_3DImage();
		}
	}

	public override void Exit()
	{
		base.Exit();
		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_12");

		StopCoroutine("OnUpdateObjectCoroutine");

		Reset();

		// When the scene manager drives the switch, it has already set eCurrentScene to the
		// destination before calling Exit, so this branch runs only when the player is leaving for
		// GUILDWORLD.
		if (CSSceneManager.Instance.eCurrentScene == eGameScene.GUILDWORLD)
		{
			GuildManager.Instance.CurCastleAgitID = 0;

			DungeonManager.Instance.Reset();
		}

        TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
        TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}

	IEnumerator OnUpdateObjectCoroutine()
	{
		while (true)
		{
			// The wait comes before the update, so the teams built in Enter are first refreshed
			// one second later.
			yield return new WaitForSeconds(1.0f);
			Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
			// Once the dungeon for CurDunID can no longer be found, the loop breaks and the
			// coroutine ends; only another Enter starts it again.
			if (dungeon != null)
			{
				DUNGEON_TYPE dunType = dungeon.GetMode();
				DunTeam leftTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_PLAYER);
				if (leftTeam != null)
					leftTeam.Update_TeamOjbect(dunType);

				DunTeam rightTeam = dungeon.GetDunTeam(DungeonTeamType.TEAM_ENEMY);
				if (rightTeam != null)
					rightTeam.Update_TeamOjbect(dunType);
			}
			else
				break;
		}
	}
}
