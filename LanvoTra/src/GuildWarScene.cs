using UnityEngine;

/// <summary>
/// Guild war map, entered on the server's word (PCCOMMAND_GC_ENTER_GUILDWAR): the input camera, the
/// shared interface and the alarms.
/// </summary>
public class GuildWarScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

		// The war's HUD (its troops, reservists, supplies) and the matchup, which follows the
		// war's state queue and closes itself.
		CSG48_2 g48_2 = TSingleton<UIPrefabManager>.Instance.UIOpen("g48_2") as CSG48_2;
		if (g48_2 != null)
			g48_2.InitUI();
		CSG48_3 g48_3 = TSingleton<UIPrefabManager>.Instance.UIOpen("g48_3") as CSG48_3;
		if (g48_3 != null)
			g48_3.InitUI();
	}

	protected override void InitCamera()
	{
		base.InitCamera();

		GameObject mainCameraGO = GameObject.FindWithTag("MainCamera");
		if (mainCameraGO != null)
		{
			TSingleton<CSCameraManager>.Instance.SetInputCamera(mainCameraGO.GetComponent<CSInputCamera>());
			TSingleton<CSCameraManager>.Instance.Set_3DImage();
		}
	}

	public override void Exit()
	{
		base.Exit();

		TSingleton<UIPrefabManager>.Instance.UIDelete("g48_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g48_3");

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
