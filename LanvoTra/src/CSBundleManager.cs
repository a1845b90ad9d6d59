using UnityEngine;
using System.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Debug = UnityEngine.Debug;
using Stopwatch = System.Diagnostics.Stopwatch;
using LitJson;
using System.Xml;
using System.IO;

/// <summary>
/// <para>1. [외형 - 인트로 씬]</para>
/// <para>클라이언트 Target OS플랫폼에 대응되는 Bundle 파일 다운로드 및 처리</para>
/// <para>플랫폼에 따라 다른 다운로드 방식 지정</para>
/// <para>2. [기능 - 인게임 외 씬]</para>
/// <para>전 플랫폼동일 웹서버에서 최신 버전의 Bundle 파일을 다운 받아 교체하는 방식</para>
/// </summary>

public class CSBundleManager : TSingleton<CSBundleManager>
{
	#region VARIABLE
	private bool _IsDownloadComplete = false;
	private bool _IsTextDownloadComplete = false;

	private bool _IsVoiceDownloadComplete = false;
	private bool _IsVoiceDownloading = false;
	private Coroutine _LoadVoiceBundles = null;

	private bool _IsAssetCaching = false;

	private BundleInfo TextBundleInfo;

	private Dictionary<string, AssetBundle> _BundleDic = new Dictionary<string, AssetBundle>();
	private Dictionary<string, string> _AssetDic = new Dictionary<string, string>();
	private Dictionary<string, string> _BundlePathDic = new Dictionary<string, string>();
	private Dictionary<string, string> _AssetFullNameDic = new Dictionary<string, string>();

	private Dictionary<string, BundleInfo> m_DicBundleInfo = new Dictionary<string, BundleInfo>();
	private Dictionary<string, BundleInfo> m_DicVoiceBundleInfo = new Dictionary<string, BundleInfo>();

	private List<BundleInfo> NotCacheBundleList = new List<BundleInfo>();
	private List<BundleInfo> NotCacheVoiceBundleList = new List<BundleInfo>();

	private Dictionary<string, float> BundleSizeDic = new Dictionary<string, float>();

	public float _currentDownloadedAssetSize = 0f;
	public float _lastDownloadedSize = 0f;
	public float _totalSize = 0f;
	public static float _totalCount = 0f;
	public static float _curCount = 0f;
	#endregion

	#region INSPECTOR
	private GameObject _DownloadGO = null;
	private UISlider _Slider = null;

	public AppVersionInfo	_AppVersionInfo = new AppVersionInfo();

	protected override void Awake()
	{
		CSBundleManager[] objs = FindObjectsOfType<CSBundleManager>();
		if(objs.Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad (gameObject);
		}
	}

	public Dictionary<string, AssetBundle> BundleDic	{ get { return _BundleDic; } }
	public Dictionary<string, string> AssetDic			{ get { return _AssetDic; } }
	public Dictionary<string, string> BundlePathDic		{ get { return _BundlePathDic; } }
	public Dictionary<string, string> AssetFullNameDic  { get { return _AssetFullNameDic; } }

	public bool IsDownloadComplete						{ get { return _IsDownloadComplete; } set { _IsDownloadComplete = value; } }
	public bool IsTextDownloadComplete					{ get { return _IsTextDownloadComplete; } set { _IsTextDownloadComplete = value; } }
	public bool IsVoiceDownloadComplete					{ get { return _IsVoiceDownloadComplete; } set { _IsVoiceDownloadComplete = value; } }
	public bool IsVoiceDownloading					    { get { return _IsVoiceDownloading; } set { _IsVoiceDownloading = value; } }

	// AssetCaching 작업을 진행했는지
	public bool IsAssetCaching							{ get { return _IsAssetCaching; } set { _IsAssetCaching = value; } }			

	public long MaxCachingSize							{ get; set; }							// 캐싱 할 수 있는 MaxSize
	public long CurCachingSize							{ get; set; }							// 현재 캐싱 Size

	public int NotCacheVoiceBundleCount					{ get { return NotCacheVoiceBundleList.Count; } }

	public float CurrentDownloadedSize					{ get { return _currentDownloadedAssetSize + _lastDownloadedSize; } }

	public JsonData UploadedAppVersionJson				{ get; set; }						// 앱에 적용되어 있는 AppVersion.json 데이터 
	public int UpdateTextDataBundleVersion				{ get; set; }						// .xml에 Rivision값을 비교해서 텍스트를 업데이트하기 위한 버전

	public struct BundleInfo
	{
		public string BundleFileName;
		public string BundleFullPath;
		public int VersionNumber;
		public float BundleSize;
	}
	#endregion

	#region FUNCTION
	#region READ VERSION.XML
	/// <summary> 클라이언트 시작 후, CSGameBeginning.Start 에서 초기화 => 웹서버에 Version.xml 존재 시 해당 파일을 다운받아 bundle 을 체크한다 </summary>
	public void InitTextBundle()
	{
		StartCoroutine("LoadTextBundle");
	}

	#endregion

	/// <summary>
	/// 앱버전 체크하는 함수 => 로그인 씬에서 사용
	/// </summary>
	public void CheckAppState()
	{
		StartCoroutine("CheckApp");
	}

	public void InitAssetBundle()
	{
		// 1. 다운로드를 통해 클라이언트가 AssetBundle 을 로드
		StartCoroutine("LoadAssetBundle");
	}

	#region ASSET_BUNDLE

    /// <summary>
    /// 웹 서버에서 AssetBundle 다운로드
    /// </summary>
	IEnumerator LoadAssetBundle()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- : Unity Log : ############ Load Setting ############");
		}

		IsDownloadComplete = false;

		yield return StartCoroutine("LoadAssetBundleCoroutine");

		yield return null;
	} // end function LoadAssetBundle

    /// <summary>
    /// 서버 상태 체크 => false 리턴 시 서버 점검중 메세지 출력 // 로그인 씬에서 사용
    /// </summary>
    /// <returns>정상 / 서버점검중</returns>
	public bool CheckServerState()
	{
		if (_AppVersionInfo.ServerState == 0)
		{
			// 팝업 오픈
			TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0004_popup", true, false);

			// 서버 체크중
			TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0007_Hidden", true, false);

			return false;
		}
		else
		{
			return true;
		}
	}

    /// <summary>
    /// 클라이언트 버전 체크 => false 리턴 시 클라이언트 버전 업데이트 메세지 출력 // 로그인 씬에서 사용
    /// </summary>
    /// <returns>정상 / 버전 업</returns>
	public bool CheckDownLoadClientVersion()
	{
		if (GlobalConfig.Instance.ExeVer < _AppVersionInfo.AppVersion)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("CheckDownLoadClientVersion true");
			}
			
			MsgSystem2.Instance.OnMessage("SYS_VERSION_UPDATE");

			return false;
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("CheckDownLoadClientVersion false");
			}
			return true;
		}
	}

    /// <summary>
    /// 앱 버전 체크
    /// </summary>
    /// <returns></returns>
	IEnumerator CheckApp()
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		// 1. 앱 버전 다운로드
		yield return StartCoroutine(DownLoadAPPVersion());

        // 2. 앱 버전 체크
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

		if (CheckServerState() == false )
		{
			yield break;
		}

		if (CheckDownLoadClientVersion() == false)
		{
			yield break;
		}

	} // end function CheckApp

    /// <summary>
    /// 텍스트 번들 로드
    /// </summary>
	IEnumerator LoadTextBundle()
	{
		// 0. 앱 버전 다운로드
		yield return StartCoroutine(DownLoadSmartAPPVersion());

        // 1. 한글 텍스트 정보를 읽기 => CSVDataParser.Init() 를 호출하여 .CSV 파일을 읽는다.
		yield return StartCoroutine(LoadNormalTxtBundles());

		// 2. 한글 다운로드 이후에 AppVersion 정보 다운로드
		yield return StartCoroutine(DownLoadAPPVersion());

		// 3. 보이스 번들 정보 읽기
		InitVoiceBundleInfo();

        // 4. 다운로드 완료
		IsTextDownloadComplete = true;
	} // end function LoadTextBundle

    /// <summary>
    /// 에셋 번들 로드
    /// </summary>
	IEnumerator LoadAssetBundleCoroutine()
	{
		// 3. 업데이트 사이즈 확인
		yield return StartCoroutine(CheckDownloadSize());

		yield return null;
	} // end function LoadAssetBundleCoroutine

    /// <summary>
    /// 버전 정보 다운로드
    /// </summary>
	IEnumerator DownLoadAPPVersion()
	{
		Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL.ToString() + " ] START ########################");

		string url = TSingleton<CSConfigManager>.Instance.StrAppVersionURL;

		WWW download = new WWW(url);
		
		yield return download;

		if(string.IsNullOrEmpty(download.error) == false)
		{
			Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL.ToString() + " ] ERROR ########################");
			MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_ERROR_TEMPORARY", GlobalConfig.Instance.ErrorCodeAppVersionCantdownload);
		}
		else
		{
			Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL.ToString() + " ] ENDED ########################");
			
			string bomMarkUtf8 = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            
			string appText = Encoding.UTF8.GetString(download.bytes);
			if(appText.Contains(bomMarkUtf8))
			{
				appText = appText.Remove (0, bomMarkUtf8.Length);
			}
			UploadedAppVersionJson = JsonMapper.ToObject(appText);

			if (_AppVersionInfo != null)
			{
				_AppVersionInfo.AppVersion				= (int)UploadedAppVersionJson["AppVersion"];
				_AppVersionInfo.ClientVersion			= (string)UploadedAppVersionJson["ClientVersion"];
				_AppVersionInfo.ServerState				= (int)UploadedAppVersionJson["ServerState"];
				_AppVersionInfo.TestIP					= (string)UploadedAppVersionJson["TestIP"];
				_AppVersionInfo.TextDataBundleVersion	= (int)UploadedAppVersionJson["TextDataBundleVersion"];
				_AppVersionInfo.ShowMsg					= (bool)UploadedAppVersionJson["ShowMsg"];
				_AppVersionInfo.NoticeTime				= (string)UploadedAppVersionJson["NoticeTime"];
				_AppVersionInfo.NoticeMsg				= (string)UploadedAppVersionJson["NoticeMsg"];
				_AppVersionInfo.AppUrl					= (string)UploadedAppVersionJson["AppUrl"];
				_AppVersionInfo.GoogleAppUrl			= (string)UploadedAppVersionJson["GoogleAppUrl"];

				Debug.Log("=============================  _AppVersionInfo " + _AppVersionInfo.AppVersion.ToString());
			} // end if

			Debug.Log("-<dev>- ######################## DownLoadAPPVersion ClearTxtData ########################");
				
			CSVDataParser.Instance.CelarTxtData(); // 기존 텍스트 데이터 삭제
		} // end if
		
		download.Dispose();
		download = null;	

	} // end function DownLoadAPPVersion

    /// <summary>
    /// 스마트폰 정보 다운로드
    /// </summary>
	IEnumerator DownLoadSmartAPPVersion()
	{
		Debug.Log("----------------------------------------------- In DownLoadSmartAPPVersion ---------------------------------------------");

		string url = TSingleton<CSConfigManager>.Instance.StrAppSmartVersionURL;

		WWW download = new WWW(url);

		yield return download;

		if (string.IsNullOrEmpty(download.error) == false)
		{
			Debug.Log(download.error);

			yield return new WaitForSeconds(1.5f);

			yield return StartCoroutine(DownLoadSmartAPPVersion());
		}
		else
		{
			Debug.Log("----------------------------------------------- In Version Num OK ---------------------------------------------");

			MemoryStream stream = new MemoryStream(download.bytes);
			XmlReader reader = XmlReader.Create(stream);
			XmlDocument xmlDocument = new XmlDocument();

			try
			{
				xmlDocument.Load(reader);
			}
			catch(Exception ex)
			{
				Debug.Log("Error VersionNum.xml Loading " + url + ":\n" + ex);
			}
			finally
			{
				VersionOK();
			}

			XmlElement xmlRoot = xmlDocument.DocumentElement;

			bool isSuccessLoadingXMLBundle = true;

			if(isSuccessLoadingXMLBundle == true)
			{
				string smartbundleUrl = TSingleton<CSConfigManager>.Instance.StrAppSmartBundleDataURL;

				for(int i = 0; i < xmlRoot.ChildNodes.Count; ++i)
				{
					if(xmlRoot.ChildNodes[i] is XmlElement)
					{						
						string strFileName	= (xmlRoot.ChildNodes[i] as XmlElement).GetAttribute("FileName");						
						string strVersion	= (xmlRoot.ChildNodes[i] as XmlElement).GetAttribute("Num");
						string strSize		= (xmlRoot.ChildNodes[i] as XmlElement).GetAttribute("Size");

						int iVerNum				= int.Parse(strVersion);
						float fSize				= float.Parse(strSize, CultureInfo.InvariantCulture);
						string fullBundlePath	= smartbundleUrl + strFileName;

						if (CSUtils.IsDebug())
						{
							Debug.Log (fullBundlePath + " " + iVerNum + " " + strFileName);
						}

						if (strFileName.Contains("txtdata"))
						{
							TextBundleInfo = new BundleInfo();

							TextBundleInfo.BundleFullPath		= fullBundlePath;
							TextBundleInfo.BundleFileName		= strFileName;
							TextBundleInfo.VersionNumber		= iVerNum;
							TextBundleInfo.BundleSize			= fSize;
						}
						else
						{
							BundleInfo BundelInfo = new BundleInfo();
							BundelInfo.BundleFullPath			= fullBundlePath;
							BundelInfo.BundleFileName			= strFileName;
							BundelInfo.VersionNumber			= iVerNum;
							BundelInfo.BundleSize				= fSize;

							if (m_DicBundleInfo.ContainsKey(strFileName))
							{
								m_DicBundleInfo[strFileName]	= BundelInfo;
							}
							else
							{
								m_DicBundleInfo.Add(strFileName, BundelInfo);
							}
						}

					} // end if
				}// end for
			}

			xmlRoot		= null;
			xmlDocument = null;
		}

		yield break;
	} // end function DownLoadSmartAPPVersion

	private void VersionOK()
	{
		Debug.Log("VersionNum.xml loading OK!!");
	}

    /// <summary>
    /// {인겜 제외 씬} 번들 버전 갱신 => 업로드 한 Asset 강제적용, 인게임에서 사용하지 않는것으로 예상
    /// </summary>
    /// <param name="bundleName"></param>
	public void ReloadBundleFromFile(string bundleName)
	{
		AssetBundle bundle = null;

		if (BundleDic.ContainsKey(bundleName) == true)
		{
			bundle = BundleDic[bundleName];
		}

		if (bundle == null)
		{
			string bundlePath = string.Empty;
			if (BundlePathDic.ContainsKey(bundleName))
			{
				bundlePath = BundlePathDic[bundleName];
			}

			AssetBundle reloadedBundle = AssetBundle.LoadFromFile(bundlePath);
			BundleDic[bundleName] = reloadedBundle;
		}

		return;
	} // end function ReloadBundleFromFile

    /// <summary>
    /// {인겜 제외 씬} BundleName에 해당되는 에셋 번들을 csv 테이블 파일에서 검색 하여 반환
    /// </summary>
    /// <param name="bundleName"> 찾을 에셋 번들 </param>
    /// <returns> Human -> bundles.human.unity3d 로 검색 시 해당 에셋번들 반환 </returns>
	public AssetBundle GetBundle(string bundleName)
	{
#if UNITY_EDITOR
        if (TSingleton<CSResourceManager>.Instance.GetStreamAssetExist(bundleName))
        {
            string newBundlePath = TSingleton<CSResourceManager>.Instance.GetStreamingAssetPath(bundleName);
            AssetBundle newBundle = AssetBundle.LoadFromFile(newBundlePath);
            return newBundle;
        }
#endif
        ReloadBundleFromFile(bundleName);
		AssetBundle bundle = BundleDic[bundleName];

		return bundle;
	} // end function GetBundle
	#endregion

	#region Download_BUNDLES
    /// <summary>
    /// 캐시 또는 다운로드 => StartDownloadBundle 에서 호출
    /// </summary>
	IEnumerator LoadFromCacheOrDownloadBundles()
	{
		yield return StartCoroutine(LoadSmartBundles());

		// DOWNLOAD 완료 후 호출
		TSingleton<SGIgawManager>.Instance.FirstTime("data_download");

		IsDownloadComplete = true;

		// DOWNLOAD 완료한 후, 보이스 다운로드 가 덜됐다면요,
		if (NotCacheVoiceBundleList.Count > 0)
		{
			MsgSystem2.Instance.OnMessage("SYS_VOICE_CONTI_DOWNLOAD");
		}
		else
		{
			IsVoiceDownloadComplete = true;

			// SETTING END
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
		}
	} // end function LoadFromCacheOrDownloadBundles

    /// <summary>
    /// 텍스트 데이터 번들 로드
    /// </summary>
	IEnumerator LoadNormalTxtBundles()
	{
		Debug.Log("-<dev>- ######################## TextData Download START ########################");

		while (!Caching.ready)
		{
			yield return null;
		}

		string url		= System.Uri.EscapeUriString(TextBundleInfo.BundleFullPath);
		WWW asset		= WWW.LoadFromCacheOrDownload(url, TextBundleInfo.VersionNumber);

		yield return asset;

		while(asset.progress <= 1.0f && !asset.isDone)
		{
			yield return null;
		}

		if (!string.IsNullOrEmpty(asset.error))
		{
			throw (new Exception("WWW NormalData DownLoad Error : " + asset.error));
		}

		yield return StartCoroutine(AddBundleDic(TextBundleInfo.BundleFileName, asset.assetBundle));

		// 이곳에서 호출
		CSVDataParser.Instance.Init();

		asset.Dispose();
		asset = null;

		Debug.Log("-<dev>- ######################## TextData Download ENDED ########################");

		yield break;
	}

	/// <summary>
	/// 고정된 번들 파일을 불러와서 다운로드 => 불러온 파일이 캐시 되어 있으면 다운 패스
	/// </summary>
	IEnumerator CheckDownloadSize()
	{
		Debug.Log("----------------------------------------------- In CheckDownloadSize ---------------------------------------------");

		while (!Caching.ready)
		{
			yield return null;
		}

		int bundleCount = 0;
		if (null != m_DicBundleInfo)
		{
			bundleCount = m_DicBundleInfo.Count;
		}

		OpenDownload();
		int count = 0;
		float temp = 0f;

		foreach (KeyValuePair<string, BundleInfo> itr in m_DicBundleInfo)
		{
			BundleInfo bundleInfo	= itr.Value;
			string bundleName		= bundleInfo.BundleFileName;
			string bundleFullPath	= bundleInfo.BundleFullPath;
			int versionNumber		= bundleInfo.VersionNumber;

			string bundleUrl		= System.Uri.EscapeUriString(bundleFullPath);
			bool cached				= Caching.IsVersionCached(bundleUrl, versionNumber);

			if (cached)
			{
				WWW www = WWW.LoadFromCacheOrDownload (bundleUrl, versionNumber);
				while (www.progress <= 1f && !www.isDone)
				{
					temp = www.progress;

					if (_DownloadGO)
					{
						_Slider.value = (count + temp) / bundleCount;
					}
					yield return null;
				}

				yield return StartCoroutine(AddBundleDic(bundleName, www.assetBundle));

				www.Dispose();
				www = null;
			}
			else
			{
				float size = bundleInfo.BundleSize;

				Debug.Log("not cached bundle " + bundleUrl + " size:" + size);

				if (m_DicVoiceBundleInfo.ContainsKey(bundleName))
				{
					NotCacheVoiceBundleList.Add(bundleInfo);
				}
				else
				{
					// 캐시 되지 않은 번들
					NotCacheBundleList.Add(bundleInfo);
				}	
			}

			count++;

			if (_DownloadGO)
			{
				_Slider.value = (float)count / (float)bundleCount;
			}

			yield return null;
		}

		CloseDownload();

		// 캐쉬가 안된 파일이 없다면 
		if (NotCacheBundleList.Count <= 0)
		{
			IsDownloadComplete = true;

			// 모든 다운로드가 완료됨

			// 음성 다운로드가 덜됐다면요,
			if (NotCacheVoiceBundleList.Count > 0)
			{
				MsgSystem2.Instance.OnMessage("SYS_VOICE_CONTI_DOWNLOAD");
				// 음성 다운로드가 완료가 아니면 다운로드UI에서 로그인씬으로 가지 않는다
			}
			else
			{
				IsVoiceDownloadComplete = true;

				// SETTING END
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
			}
		}
		else
		{
			// 덜 다운로드 햇으면 젤 먼저 용량을 계산
			for(int i = 0; i < NotCacheBundleList.Count; ++i)
			{
				_totalSize += NotCacheBundleList[i].BundleSize;
			}

			long nTotalMBSizeCeil = (long)Mathf.CeilToInt(_totalSize);

			MsgSystem2.Instance.OnMessage("SYS_DATA_DOWNLOAD", 0, nTotalMBSizeCeil);
		}

		Debug.Log("----------------------------------------------- Out CheckDownloadSize ---------------------------------------------");
	} // end function 

    /// <summary>
    /// 캐시되지 않은 번들 다운로드
    /// </summary>
    /// <returns></returns>
	IEnumerator LoadSmartBundles()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- ######################## SmartBundle Download START ########################");
		}

		List<BundleInfo> tempList = new List<BundleInfo>(NotCacheBundleList);

		for (int i = 0; i < tempList.Count; ++i)
		{
			string bundleName		= tempList[i].BundleFileName;
			string bundleFullPath	= tempList[i].BundleFullPath;
			int versionNumber		= tempList[i].VersionNumber;

			string bundleUrl		= System.Uri.EscapeUriString(bundleFullPath);

			yield return StartCoroutine(LoadFromCacheOrDownloadMobile(bundleUrl, versionNumber, bundleName));

			_curCount++;

			NotCacheBundleList.Remove(tempList[i]);
		}

		if (CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- ######################## SmartBundle Download ENDED ########################");
		}
	} // end function LoadSmartBundles

    /// <summary>
    /// 음성 번들 불러오기
    /// </summary>
    /// <returns></returns>
	IEnumerator LoadVoiceBundles()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- ######################## VoiceBundle Download START ########################");
		}

		List<BundleInfo> tempList = new List<BundleInfo>(NotCacheVoiceBundleList);

		for (int i = 0; i < tempList.Count; ++i)
		{
			string bundleName		= tempList[i].BundleFileName;
			string bundleFullPath	= tempList[i].BundleFullPath;
			int versionNumber		= tempList[i].VersionNumber;

			string bundleUrl		= System.Uri.EscapeUriString(bundleFullPath);

			yield return StartCoroutine(LoadFromCacheOrDownloadMobile(bundleUrl, versionNumber, bundleName));

			_curCount++;

			NotCacheVoiceBundleList.Remove(tempList[i]);
		}

		IsVoiceDownloadComplete = true;
		IsVoiceDownloading = false;

		if (CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- ######################## SmartBundle Download ENDED ########################");
		}
	} // end function LoadVoiceBundles

    /// <summary>
    /// 에셋 다운로드
    /// </summary>
	IEnumerator LoadFromCacheOrDownloadMobile(string bundleName, int versionNumber, string FileName)
	{
		while (!Caching.ready)
		{
			yield return null;
		}

		// 에셋 다운로드
		var asset = WWW.LoadFromCacheOrDownload(bundleName, versionNumber);

		if (CSUtils.IsDebug())
		{
			Debug.Log ("LoadFromCacheOrDownload" + bundleName + " " + versionNumber + " " + FileName);
		}

		if ( CSUtils.IsDebug() )
		{
			Debug.Log (asset);
		}

		// 번들의 사이즈
		float bundleSize = 0f;

		if (m_DicBundleInfo.ContainsKey(FileName))
		{
			bundleSize = m_DicBundleInfo[FileName].BundleSize;
		}

		while(asset.progress <= 1 && !asset.isDone)
		{
			// 한 에셋별 완료된 데이터 사이즈 = 로드 완료된 데이터 비율 (progress) * 번들의 사이즈
			_currentDownloadedAssetSize = bundleSize * asset.progress;
			yield return null;
		}

		_currentDownloadedAssetSize = 0;
		_lastDownloadedSize += bundleSize;

		if ( !string.IsNullOrEmpty(asset.error) )
		{
			throw (new Exception("www is null : " + asset.error));
		}

		yield return StartCoroutine(AddBundleDic (FileName, asset.assetBundle));

		asset.Dispose();
		asset = null;
	} // end function LoadFromCacheOrDownloadMobile

    /// <summary>
    /// 에셋 적용
    /// </summary>
	IEnumerator AddBundleDic(string fileName, AssetBundle bundle)
	{
		string BundleName = fileName.Replace(".unity3d", string.Empty);

		string fullpath = BundleName.Replace(".", "/");

		if (!string.IsNullOrEmpty(fileName))
		{
			if (!BundlePathDic.ContainsKey(fullpath))
			{
				BundlePathDic.Add(fullpath, fileName);
			}
		}

		if (!_BundleDic.ContainsKey(fullpath))
		{
			_BundleDic.Add(fullpath, bundle);
		}

		string[] assetNames = bundle.GetAllAssetNames();
		foreach(string asset in assetNames)
		{
			if(!_AssetDic.ContainsKey(asset))
			{
				_AssetDic.Add(asset, fullpath);
			}
			
			string assetName = asset;

			assetName = assetName.Substring(0, asset.LastIndexOf('.'));
			assetName = assetName.Replace("assets/resources/", string.Empty);

			if (!_AssetFullNameDic.ContainsKey(assetName))
			{
				_AssetFullNameDic.Add(assetName, asset);
			}
		}

		// TEXT ASSET 정보 등록
		if (fullpath.Contains("txtdata"))
		{
			if (null != bundle)
			{
				CSVDataParser.Instance.SetTextAssetBundle(bundle);
			}
			else
			{
				Debug.Log("-<dev>- ######################## LOAD ERROR : arrTextAsset Is Null [ TextAsset BundleName : " + fullpath + " ] ########################");
			}
		}

		yield return null;
	} // end function AddBundleDic

	private void InitVoiceBundleInfo()
	{
		List<long> keyList = CSVDataParser.Instance.GetColumnKeyList("CommanderVoice");
		for(int i=0;i<keyList.Count;++i)
		{
			string FileName = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_PATH", keyList[i]);
			FileName = FileName.ToLower();
			FileName = FileName.Replace('/', '.');

			FileName = FileName + "unity3d";

			if (m_DicBundleInfo.ContainsKey(FileName))
			{
				BundleInfo BundelInfo		= m_DicBundleInfo[FileName];
				BundleInfo VoiceBundelInfo;

				VoiceBundelInfo				= new BundleInfo();
				VoiceBundelInfo.BundleFullPath		= BundelInfo.BundleFullPath;
				VoiceBundelInfo.BundleFileName		= BundelInfo.BundleFileName;
				VoiceBundelInfo.VersionNumber		= BundelInfo.VersionNumber;
				VoiceBundelInfo.BundleSize			= BundelInfo.BundleSize;

				if (m_DicVoiceBundleInfo.ContainsKey(FileName))
				{
					m_DicVoiceBundleInfo[FileName] = VoiceBundelInfo;
				}
				else
				{
					m_DicVoiceBundleInfo.Add(FileName, VoiceBundelInfo);
				}
			}
		}
	}
	#endregion
	#region ASSET_CACHING
	private bool IsCachingAsset(string a_Name)
	{
		bool bResult = false;

		if (!string.IsNullOrEmpty(a_Name))
		{
			if (a_Name.Contains("etc/txtdata") || a_Name.Contains("external/ui"))
			{
				bResult = true;
			}
		}

		return bResult;
	}

	public void OnUpdateCachingAsset()
	{
		StartCoroutine(OnUpdateCachingAssetBundleCoroutine ());
	}

	IEnumerator OnUpdateCachingAssetBundleCoroutine()
	{
		if (!IsAssetCaching)
		{
			if (null != BundleDic)
			{
				AssetBundle bundle		= null;
				string[] assetNames		= {string.Empty};
				string assetName		= string.Empty;

				Dictionary<string, AssetBundle>.Enumerator bundleEnumerator = BundleDic.GetEnumerator();
				while (bundleEnumerator.MoveNext())
				{
					if (IsCachingAsset(bundleEnumerator.Current.Key))
					{
						bundle = bundleEnumerator.Current.Value;

						if (null != bundle)
						{
							// 2. 번들내 파일들의 list
							assetNames = bundle.GetAllAssetNames();

							for (int i = 0; i < assetNames.Length; ++i)
							{
								assetName = assetNames[i];

								assetName	= assetName.Substring(0, assetNames[i].LastIndexOf('.'));
								assetName	= assetName.Replace("assets/resources/", string.Empty);

								if (!AssetFullNameDic.ContainsKey(assetName))
								{
									AssetFullNameDic.Add(assetName, assetNames[i]);
								}

								AssetBundleRequest request = bundle.LoadAssetWithSubAssetsAsync(assetNames[i], typeof(UnityEngine.Object));
								yield return request;

								TSingleton<ResourceMgr>.Instance.SetCachingAsset(assetName, request.asset);

								yield return null;
							}

						} // end if
					} // end if
					
					yield return null;
				
				} // end while

			} // end if

			IsAssetCaching = true;
		} // end if
	} // end function
	#endregion

	#region STRESS_METHOD
	public void StartDownloadBundle()
	{
		_currentDownloadedAssetSize = 0f;
		_lastDownloadedSize = 0f;
		_totalSize = 0f;
		_totalCount = 0f;
		_curCount = 0f;

		// 게임 시작할 때 캐쉬에 없는 파일(캐쉬에 없다는거는 로비에 나온 후 다운하기 시작한다는 걸로 보임
		if (!IsDownloadComplete)
		{
			for(int i = 0; i < NotCacheBundleList.Count; ++i)
			{
				_totalSize += NotCacheBundleList[i].BundleSize;
			}

			_totalCount = NotCacheBundleList.Count;

			// 번들을 다시 다운로드 한다
			StartCoroutine(LoadFromCacheOrDownloadBundles());
		}
		else
		{
			if(!IsVoiceDownloadComplete)
			{
				StartVoiceDownloadBundle();
			}
		}
	} // end function StartDownloadBundle

    /// <summary>
    /// 음성 다운로드 
    /// </summary>
	public void StartVoiceDownloadBundle()
	{
		IsVoiceDownloading = true;

		_currentDownloadedAssetSize = 0f;
		_lastDownloadedSize = 0f;
		_totalSize = 0f;
		_totalCount = NotCacheVoiceBundleList.Count;
		_curCount = 0f;

		for(int i = 0; i < NotCacheVoiceBundleList.Count; ++i)
		{
			_totalSize += NotCacheVoiceBundleList[i].BundleSize;
		}

		_LoadVoiceBundles = StartCoroutine(LoadVoiceBundles());
	}

    /// <summary>
    /// 음성 다운로드 정지 => 로그인 씬에서 시작 버튼 클릭 시 사용
    /// </summary>
	public void StopVoiceDownloadBundle()
	{
		IsVoiceDownloading = false;
		
		_currentDownloadedAssetSize = 0f;
		_lastDownloadedSize = 0f;
		_totalSize = 0f;
		_totalCount = 0f;

		_curCount = 0f;

		StopCoroutine(_LoadVoiceBundles);
	}

    /// <summary>
    /// 총 사이즈
    /// </summary>
	public string GetBundleTotalSize()
	{
		return string.Format("{0:0.00}", _totalSize);
	}

    /// <summary>
    /// 현재 사이즈
    /// </summary>
	public string GetBundleCurrentSize()
	{
		return string.Format("{0:0.00}", CurrentDownloadedSize);
	}

    /// <summary>
    /// 다운로드 진행 UI
    /// </summary>
	private void OpenDownload()
	{
		_DownloadGO		= TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/UI/2D/0002_download");

		if ( _DownloadGO != null )
		{
			_DownloadGO.transform.parent		= TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
			_DownloadGO.transform.localScale	= Vector3.one;

			_Slider							= UtilHelper.Find<UISlider>(_DownloadGO.transform, "0002_1_DownloadBar");
			_Slider.value					= 0;

			UILabel deco					= UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_10_LoadingLabel");
			TweenAlpha bGDeco				= UtilHelper.Find<TweenAlpha>(_DownloadGO.transform, "0002_10_LoadingLabel/0002_10_0_Deco");
			deco.text						= CSUtils.GetLocalString("CSBundleManager__2");
			deco.transform.localPosition	= new Vector3 (0, -220, 0);
			bGDeco.ResetToBeginning();
		}
	}
	private void CloseDownload()
	{
		TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/UI/2D/0002_download","Internal/UI/2D/0002_download");
	}


	#endregion

	#endregion
}
