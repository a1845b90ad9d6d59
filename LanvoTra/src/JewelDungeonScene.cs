using UnityEngine;

/// <summary>
/// Jewel dungeon of the nation DungeonManager.JewelNationTID: JewelDungeonMapManager builds its
/// portals, signs and altar; leaving takes them down.
/// </summary>
public class JewelDungeonScene : BaseScene
{
	private GameObject m_DungeonMap;

	public override void Enter()
	{
		base.Enter();

		m_DungeonMap = new GameObject("JewelDungeonMap");
		m_DungeonMap.AddComponent<JewelDungeonMapManager>();
	}

	public override void Exit()
	{
		if (m_DungeonMap != null)
			Destroy(m_DungeonMap);

		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_11");

		base.Exit();
	}
}
