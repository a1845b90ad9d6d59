using UnityEngine;

/// <summary>
/// The guild's own area (or the one visited from chaos): members walk there with speech bubbles and
/// the touch camera pans as in the lobby.
/// </summary>
public class GuildAreaScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		// The dungeon bar: its second exit leaves the guild area.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_12", true);
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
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

		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}
}
