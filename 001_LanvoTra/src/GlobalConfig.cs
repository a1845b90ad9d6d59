using UnityEngine;

/// <summary>
/// Client-wide settings and platform checks.
/// </summary>
public class GlobalConfig
{
    private static GlobalConfig m_Instance;

    public static GlobalConfig Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GlobalConfig();
            }
            return m_Instance;
        }
    }

    /// <summary>Lays the UI out as on a smartphone on any platform, to try that layout.</summary>
    public bool IsTestSmartUI;

    public static bool IsSmartPhone()
    {
#if UNITY_ANDROID || UNITY_IPHONE
        return true;
#else
        return false;
#endif
    }

    public static int GetFontSize(GUIStyle a_Style)
    {
        return a_Style.fontSize;
    }

    public static void SetFontSize(GUIStyle a_Style, int a_Size)
    {
        a_Style.fontSize = a_Size;
    }
}
