using UnityEngine;

/// <summary>
/// Jewel nation map (the server's scene type 4): the input camera and the shared interface.
/// </summary>
public class JewelNationScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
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
		base.Exit();

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
