/*
 * Opens the guild silver UI for the castle and resource type already selected in
 * CSGuildBattleCastleManager, refreshes its tab and updates alarms on entry.
 */
using UnityEngine;

public class CSGuildSilverScene : BaseScene
{
	public CSGuildSilverScene()
	{
 
	}

	protected override void Register()
	{
	
	}

	public override void Enter()
	{
		base.Enter();
		long CastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		long ResourceType = TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType;

		// The resource type is passed before the castle ID, and UpdateTab runs only when a UI
		// comes back.
		CSG38_2 ui = (CSG38_2)TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_2", ResourceType, CastleTID);      

		if (ui != null)
			ui.UpdateTab();

		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();


	}

	public override void Exit()
	{
		base.Exit();
	}
}
