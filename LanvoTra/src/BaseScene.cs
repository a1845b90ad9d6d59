using UnityEngine;

public class BaseScene : MonoBehaviour
{
	[HideInInspector]
	public bool m_IsCachingDone = false;

	/// <summary>
	/// Subclasses that override Init must call base or their Register is skipped.
	/// </summary>
	public virtual void Init()
	{
		Register();
	}

	// 각 Scene 에서 사용하기 위한 Observer 등록
	protected virtual void Register()
	{

	}

	public virtual void Caching()
	{
		m_IsCachingDone = true;
	}

	// 씬에 진입하면 호출
	public virtual void Enter()
	{
		InitCamera();
	}

	// 씬에서 나가면 호출
	public virtual void Exit()
	{
		TSingleton<UIPrefabManager>.Instance.AllUICleanup();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();


		TSingleton<CSNoticeWrapper>.Instance.ResetData();
		TSingleton<CSUIDepthManager>.Instance.Reset();
	}

	// 처음 게임 시작할때 초기화 하기 위해Dlg 구현
	public virtual void Reset()
	{

	}

	protected virtual void InitCamera()
	{
		GameObject go = GameObject.FindWithTag("MainCamera");
		if (go != null)
		{
			Camera cameraComponent = go.GetComponent<Camera>();
			TSingleton<CSCameraManager>.Instance.SetMainCamera(cameraComponent);
		}
	}

	public virtual void UpdateScene() { }

}
