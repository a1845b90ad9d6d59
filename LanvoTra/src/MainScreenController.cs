using UnityEngine;

/// <summary>
/// Scales lengths laid out for the design screen to the current screen.
/// </summary>
public partial class MainScreenController : MonoBehaviour
{
    private static MainScreenController s_Instance;

    /// <summary>The screen's controller, made on first use when no scene carries one.</summary>
    public static MainScreenController Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("MainScreenController");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<MainScreenController>();
            }
            return s_Instance;
        }
        private set { s_Instance = value; }
    }

    /// <summary>Current screen width and height over the design screen's.</summary>
    public static float CurScaleFactorX = 1f;
    public static float CurScaleFactorY = 1f;

    /// <summary>The current screen's width in pixels.</summary>
    public static float CurScreen_Width
    {
        get { return Screen.width; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The length scaled by the smaller of the two factors, so it fits both ways (e.g. font sizes).
    /// </summary>
    public float GetMinLengthBetweenXAndY(float a_Length)
    {
        return a_Length * Mathf.Min(CurScaleFactorX, CurScaleFactorY);
    }
}
