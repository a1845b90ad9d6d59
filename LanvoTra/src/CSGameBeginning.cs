/*
 * On Start, loads the config and text bundle, begins the first scene, starts the periodic updater
 * loops, then initializes the SDK manager and sends a first-time event.
 */
using UnityEngine;

public class CSGameBeginning : MonoBehaviour
{
	void Start()
	{
        GlobalConfig.Instance.InitConfig();
        TSingleton<CSBundleManager>.Instance.InitTextBundle();

        TSingleton<CSSceneManager>.Instance.GameBeginning();
        TSingleton<CSGameUpdator>.Instance.OnInitialize();		// 게임 업데이트 시작

        // IgaworksSDK
        TSingleton<SGIgawManager>.Instance.Initialize();

        TSingleton<SGIgawManager>.Instance.FirstTime("new_user");
	}
}
