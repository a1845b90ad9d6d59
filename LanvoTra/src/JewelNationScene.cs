using UnityEngine;

/// <summary>
/// Jewel nation map (the server's scene type 4): the input camera, the shared interface and the dungeon bar.
/// </summary>
public class JewelNationScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		// The dungeon bar: its exit leaves (LEAVE_DUNGEONCHANNEL), the server answers CHANGE_SCENE 1.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_12", true);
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

	public override void Exit()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g1_12");
		base.Exit();

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
