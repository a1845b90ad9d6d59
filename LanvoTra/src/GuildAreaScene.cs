using UnityEngine;

/// <summary>
/// The guild's own area (or the one visited from chaos): members walk there with speech bubbles and
/// the touch camera pans as in the lobby.
/// </summary>
public class GuildAreaScene : BaseScene
{
	// The area's buildings by their GaBldgList id (1 board, 2 portal, 3 resolution, 4 sign): blank
	// placeholders for the scene's art, each with its touch script.
	private static readonly string[] BuildingPrefabs =
	{
		"External/3DMap_ForScenes/GuildAgit/GuildAgit_Board", "External/3DMap_ForScenes/GuildAgit/GuildAgit_Portal",
		"External/3DMap_ForScenes/GuildAgit/GuildAgit_Resolution", "External/3DMap_ForScenes/GuildAgit/GuildAgit_Sign",
	};

	private GameObject m_Buildings;

	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		// The dungeon bar: its second exit leaves the guild area.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_12", true);
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		OnCreateBuildings();
		// The members are the area's player team (the guild area's dungeon channel).
		LanvoTra.PlayerData.Dungeon dungeon = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
		if (dungeon != null && dungeon.GetDunTeam(DungeonTeamType.TEAM_PLAYER) != null)
			dungeon.GetDunTeam(DungeonTeamType.TEAM_PLAYER).MakeDungeonTeamObject(LanvoTra.DUNGEON_TYPE.Guild_Agit);
	}

	/// <summary>The guild's buildings (the visited guild's, else the player's own) at their GaBldgList base positions.</summary>
	void OnCreateBuildings()
	{
		LanvoTra.PlayerData.GuildManager guildManager = LanvoTra.PlayerData.GuildManager.Instance;
		LanvoTra.PlayerData.Guild guild = guildManager.Find_Guild(guildManager.CurAgitID > 0 ? guildManager.CurAgitID : guildManager.GetMyGuildID());
		if (guild == null)
			return;
		m_Buildings = new GameObject("GuildAgitBuildings");
		foreach (long id in guild.GetBuildingList())
		{
			GameObject building = id <= BuildingPrefabs.Length ? TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(BuildingPrefabs[id - 1]) : null;
			if (building == null)
				continue;
			building.name = System.IO.Path.GetFileName(BuildingPrefabs[id - 1]);
			building.transform.parent = m_Buildings.transform;
			building.transform.localPosition = new Vector3(CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_XPOS", id),
				CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_YPOS", id), 0f);
		}
	}

	protected override void InitCamera()
	{
		base.InitCamera();

		GameObject mainCameraGO = GameObject.FindWithTag("MainCamera");
		if (mainCameraGO != null)
		{
			TSingleton<CSCameraManager>.Instance.SetInputCamera(mainCameraGO.GetComponent<CSInputCamera>());
		}
	}

	public override void Reset()
	{
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
		CSCharacterObjectInfoManager.Instance.SelectObectID = 0;

		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");
	}

	public override void Exit()
	{
		base.Exit();

		if (m_Buildings != null)
			DestroyImmediate(m_Buildings);

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
