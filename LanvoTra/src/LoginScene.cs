using UnityEngine;

/// <summary>
/// Title scene: connects to the login server and resumes the saved login. CSPlayer moves on to the
/// lobby once the account is loaded; leaving drops the login connection.
/// </summary>
public class LoginScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		// CSGameUpdator polls the login connection only on the title scene.
		TSingleton<CSGameUpdator>.Instance.IsTitleScene = true;

		if (CSLoginConnector.Instance.ConnectLogin())
		{
			CSLoginConnector.Instance.RequestGameLogin();
		}
	}

	public override void Exit()
	{
		CSLoginConnector.Instance.Disconnect();

		base.Exit();
	}
}
