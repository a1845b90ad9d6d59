using LanvoTra;
using UnityEngine;

/// <summary>
/// Shows the loading window (s2_1) over the screen while something is under way: the turning icon,
/// or the loading background.
/// </summary>
public class CSLoadingEffect : TSingleton<CSLoadingEffect>
{
    private const string LOADING_UI = "s2_1";

    public enum LoadingViewType
    {
        General,
        RandomImg,
    }

    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>General shows the turning icon, RandomImg the loading background; both fade in.</summary>
    public void LoadingViewStart(LoadingViewType a_Type)
    {
        CSS2_1 window = TSingleton<UIPrefabManager>.Instance.UIOpen(LOADING_UI, false) as CSS2_1;
        if (window != null)
        {
            CSEnum.LOADING.WINDOW_TYPE winType = a_Type == LoadingViewType.General ? CSEnum.LOADING.WINDOW_TYPE.LOADING : CSEnum.LOADING.WINDOW_TYPE.BG_RANDOM;
            window.OnOpenUI(winType, CSEnum.LOADING.ACTION_TYPE.FADE_IN);
        }
    }

    public void LoadingViewEnd()
    {
        CSS2_1 window = TSingleton<UIPrefabManager>.Instance.GetUIManager(LOADING_UI) as CSS2_1;
        if (window != null)
        {
            window.OnCloseUI();
        }
    }

    /// <summary>The turning icon while a reply from the server is awaited.</summary>
    public void PreLoaderStart()
    {
        LoadingViewStart(LoadingViewType.General);
    }

    public void PreLoaderEnd()
    {
        LoadingViewEnd();
    }
}
