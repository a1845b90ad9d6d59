using UnityEngine;

/// <summary>
/// Where the content server serves AppVersion.json, VersionNum.xml and the bundles, taken from the
/// settings file (GlobalConfig). Survives scene loads.
/// </summary>
public class CSConfigManager : TSingleton<CSConfigManager>
{
	public string StrAppVersionURL { get; private set; }
	public string StrAppSmartVersionURL { get; private set; }
	/// <summary>
	/// Folder URL the bundle file names from VersionNum.xml are appended to.
	/// </summary>
	public string StrAppSmartBundleDataURL { get; private set; }

	/// <summary>
	/// Only the first copy survives scene loads; later copies destroy their whole GameObject.
	/// </summary>
	protected override void Awake()
	{
		if (FindObjectsOfType<CSConfigManager>().Length > 1)
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);

		InitApplication();
	}

	/// <summary>
	/// Called on start and before returning to login or changing server: the content URLs are read
	/// again and what the last session left in memory is released.
	/// </summary>
	public void InitApplication()
	{
		StrAppVersionURL = GlobalConfig.Instance.GetSetting("AppVersionURL");
		StrAppSmartVersionURL = GlobalConfig.Instance.GetSetting("AppSmartVersionURL");
		StrAppSmartBundleDataURL = GlobalConfig.Instance.GetSetting("AppSmartBundleDataURL");

		System.GC.Collect();
	}
}
