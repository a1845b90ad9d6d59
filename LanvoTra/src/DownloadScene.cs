/*
 * Shows the bundle download screen. On Enter it plays background music and starts a coroutine that
 * opens the download UI clone and asks CSBundleManager to start downloading. The coroutine
 * refreshes the progress bar and size text every frame until both the bundle and the voice
 * downloads report complete, then closes the UI and changes to LOGIN. Exit closes the UI as well
 * and stops the coroutine by name.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class DownloadScene : BaseScene
{
	/// <summary>
	/// The clone and the widgets below are all filled by OpenDownload and stay null if the clone
	/// fails to open.
	/// </summary>
	private GameObject _DownloadGO;
	
	private UITexture _Background;
	private UITexture _Background2;
	private UISlider _Slider;
	private UILabel _Thumb;
	private UILabel _SizeLabel;
	private UILabel _Version;
	private UILabel _Caching;
    private UISprite _Logo;	
	
	private bool _IsOnTip = false;
	private int _MaxBGCount = 9;

	public DownloadScene()
	{

	}

	protected override void Register()
	{
		
	}

	public override void Enter()
	{
		base.Enter();

		CSSoundManager.Instance.OnPlaySoundBGDirectly("Internal/Sound/BGMHime/M20");
			Debug.Log("=================================== DownloadScene ===================================");


			StartCoroutine("DownloadStartCoroutine");



	}

	public override void Exit()
	{
		base.Exit();

		CloseDownload();

		StopCoroutine("DownloadStartCoroutine");

	}
	
	#region Coroutine
	IEnumerator DownloadStartCoroutine()
	{
		OpenDownload();
		
		TSingleton<CSBundleManager>.Instance.StartDownloadBundle();
		
		while (true)
		{
			OnUpdateDownloadUI();
			
			// Both flags must be true; until then the loop polls every frame with no timeout.
			if (TSingleton<CSBundleManager>.Instance.IsDownloadComplete == true && TSingleton<CSBundleManager>.Instance.IsVoiceDownloadComplete == true)
				break;
			
			yield return null;
		}
		
		// Closed here before the scene change; Exit calls CloseDownload again when the manager
		// leaves this scene, and by then the destroyed background compares as null and is skipped.
		CloseDownload();
		
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
	}
	
	#endregion

	private void OpenDownload()
	{
		_DownloadGO = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/UI/2D/0002_download");
		
		if (_DownloadGO != null)
		{
			// Setting transform.parent keeps the world scale, so the local scale is reset to one
			// afterwards.
			_DownloadGO.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
			_DownloadGO.transform.localScale = Vector3.one;
			
			_Background = UtilHelper.Find<UITexture>(_DownloadGO.transform, "0002_0_BG");
			_Background2 = UtilHelper.Find<UITexture>(_DownloadGO.transform, "0002_6_BG");
			_Slider = UtilHelper.Find<UISlider>(_DownloadGO.transform, "0002_1_DownloadBar");
			_Thumb = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_1_DownloadBar/0002_1_1_Thumb");
			_SizeLabel = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_5_SizeLabel");
			_Version = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_4_Version");
            _Caching = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_8_Caching");

            _Logo = UtilHelper.Find<UISprite>(_DownloadGO.transform, "0002_9_Logo");


            if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_PELMEMEX)
            {
                // The version label shows fixed text for one server type only and is blank for
                // every other.
                _Version.text = "  Android_Test";
            }
            else
            {
                _Version.text = string.Empty;
            }


            if(_Logo != null)
            {
                string spriteName = _Logo.spriteName;

                // The logo atlas name loses its last underscore suffix and gains the language area
                // in lower case: an atlas named "Logo_en" with area KO loads
                // "Internal/UI/Atlas/Logo_ko". A name without an underscore gives LastIndexOf -1,
                // and Remove then throws.
                if(!string.IsNullOrEmpty(spriteName) && spriteName.Contains("LOCALIZE_"))
                {
                    string atlasName = _Logo.atlas.name;

                    int count = atlasName.LastIndexOf("_");
                    atlasName = atlasName.Remove(count);


                    atlasName = atlasName + "_" + GlobalConfig.Instance.MyLanguageArea.ToString().ToLower();

                    string path = "Internal/UI/Atlas/" + atlasName;

                    _Logo.atlas = TSingleton<ResourceMgr>.Instance.GetAtlasByName(path);
                }
            }

            _Slider.value = 0.0f;

			TweenAlpha loading = UtilHelper.Find<TweenAlpha>(_DownloadGO.transform, "0002_10_LoadingLabel/0002_10_0_Deco");
			UILabel label = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_10_LoadingLabel");
			_Slider.value = 0.0f;


			label.text = CSUtils.GetLocalString("DownloadScene__1");
			// Places the loading label at a fixed local y of -190.
			label.transform.localPosition = new Vector3(0, -190, 0);

			// Restarts the alpha tween on the decoration from its first frame.
			loading.ResetToBeginning();
			
		}
	}
	
	private void OnUpdateDownloadUI()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(((int)(_Slider.value * 100)).ToString());
		sb.Append("% ");
		sb.Append("(");
		sb.Append(TSingleton<CSBundleManager>.Instance.GetBundleCurrentSize());
		sb.Append("MB / ");
		sb.Append(TSingleton<CSBundleManager>.Instance.GetBundleTotalSize());
		sb.Append("MB)");
		
		// The numerator is cast to float, so the division is floating point; a total size of zero
		// gives Infinity or NaN instead of an exception.
		_Slider.value = (float)TSingleton<CSBundleManager>.Instance.CurrentDownloadedSize / TSingleton<CSBundleManager>.Instance._totalSize;
		
		_Thumb.text = sb.ToString();
	}
	
	private void CloseDownload()
	{

		if(_IsOnTip)
		{
			_MaxBGCount = 8;
		}
		else
		{
			_MaxBGCount = 9;
		}
		
		if(_Background != null)
		{
			// Removes only the UITexture component; the clone itself is destroyed by DestroyClone
			// below.
			DestroyImmediate(_Background);
		}
		
		TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/UI/2D/0002_download", "Internal/UI/2D/0002_download");
	}
}
