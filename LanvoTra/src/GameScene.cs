/*
 * A bare BaseScene whose Enter and Exit only call the base versions, with an empty SetAccount and
 * an OpenErrorPopup that logs the error ID only in debug builds.
 */
using UnityEngine;

public class GameScene : BaseScene
{
	// =================================================================

	#region Constructor

	public GameScene()
	{

	}

	#endregion

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
	}

	public override void Exit()
	{
		base.Exit();
	}

	public void SetAccount(ulong playerIndex, ulong accountIndex)
	{

	}

	private void OpenErrorPopup(short errorId)
	{
		if (CSUtils.IsDebug())
			Debug.LogError(errorId.ToString());
	}
}
