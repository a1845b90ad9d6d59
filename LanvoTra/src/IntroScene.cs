using UnityEngine;
using System.Collections;

/// <summary>
/// First scene: shows the intro view (CSIntroUIManager picks its background) while the text bundle
/// and the app version are read, then moves on to the download once the server is open and the
/// client is current.
/// </summary>
public class IntroScene : BaseScene
{
	private const string INTRO_UI = "Internal/UI/2D/0001_intro";

	public override void Enter()
	{
		base.Enter();

		TSingleton<CS2DAssetManager>.Instance.OpenClone(INTRO_UI);

		StartCoroutine("IntroCoroutine");
	}

	public override void Exit()
	{
		StopCoroutine("IntroCoroutine");

		TSingleton<CS2DAssetManager>.Instance.DestroyClones(INTRO_UI);

		base.Exit();
	}

	IEnumerator IntroCoroutine()
	{
		while (TSingleton<CSBundleManager>.Instance.IsTextDownloadComplete == false)
			yield return null;

		// Under maintenance the popup stays until the hidden gesture calls ForcedProcess; an old
		// client stays on its update message.
		if (TSingleton<CSBundleManager>.Instance.CheckServerState() == false)
			yield break;

		if (TSingleton<CSBundleManager>.Instance.CheckDownLoadClientVersion() == false)
			yield break;

		ForcedProcess();
	}

	/// <summary>Goes on to the download whatever the server state said.</summary>
	public void ForcedProcess()
	{
		StopCoroutine("IntroCoroutine");

		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DOWNLOAD);
	}
}
