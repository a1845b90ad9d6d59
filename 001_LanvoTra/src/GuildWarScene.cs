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

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
