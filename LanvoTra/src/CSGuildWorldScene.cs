/*
 * Clears the castle and resource selection in CSGuildBattleCastleManager on entry, opens the guild
 * world UI and plays a cloud effect under one of its controls. Exit destroys that effect and
 * deletes the UI before it calls the base Exit.
 */
using UnityEngine;

public class CSGuildWorldScene : BaseScene 
{
	public CSGuildWorldScene()
	{
 
	}

	protected override void Register()
	{
	
	}

	GameObject mapEffect;

	public override void Enter()
	{
		base.Enter();
		// Because both are reset to 0 here, the silver scene reads 0 unless a castle is picked
		// after this point.
		TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID = 0;
		TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = 0;

		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_1", true);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_1", "g38_1_3_1_1_Grid", 0);



		GameObject obj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g38_1", "g38_1_4_Effect");



	if(obj)
	{	
		// Parented to the UI control and given a local scale of one; mapEffect stays unset when
		// the control is missing, and Exit then skips the Destroy.
		mapEffect = TSingleton<CSEffectManager>.Instance.OnPlay("External/Effect/Background/MapCloud/MapCloudMain", Vector3.zero, obj.transform);
		mapEffect.transform.localScale = Vector3.one;
	}

	
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	public override void Exit()
	{
		if(mapEffect)
			GameObject.Destroy(mapEffect);


		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_1");
		base.Exit();
	}
}
