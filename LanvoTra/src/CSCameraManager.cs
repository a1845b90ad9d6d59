using UnityEngine;

/// <summary>
/// Keeps the scene's cameras: the main camera (the map's, tagged MainCamera), its input camera
/// (scrolling and touches), the battle map's 3D camera. The battle's image texts (CS3DImage) are
/// made under the main camera.
/// </summary>
public class CSCameraManager : TSingleton<CSCameraManager>
{
    public Camera _MainCamera;

    private CSInputCamera m_InputCamera;
    private Camera m_Camera3D;
    private GameObject m_3DImageRoot;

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

    #region Cameras
    /// <summary>Null on leaving a scene, whose camera goes with it.</summary>
    public void SetMainCamera(Camera a_Camera)
    {
        _MainCamera = a_Camera;
    }

    public void SetInputCamera(CSInputCamera a_InputCamera)
    {
        m_InputCamera = a_InputCamera;
    }

    /// <summary>The battle map's camera.</summary>
    public void SetCamera3D(Camera a_Camera)
    {
        m_Camera3D = a_Camera;
    }

    /// <summary>
    /// Fits a scene camera to the screen: a map's orthographic camera shows the UI's design height
    /// (720 units, orthographicSize 360) on any screen. The NGUI cameras are left to their UIRoot.
    /// </summary>
    public void SetResolutionCamera(Camera a_Camera)
    {
        if (a_Camera == null || !a_Camera.orthographic || a_Camera.GetComponent<UICamera>() != null)
        {
            return;
        }
        a_Camera.orthographicSize = TSingleton<CSUtilManager>.Instance.GetUIScreen().y * 0.5f;
    }

    /// <summary>Shows or hides the input camera's touch effect.</summary>
    public void SetEffect_InpuCamera(bool a_IsShow)
    {
        if (m_InputCamera != null)
        {
            m_InputCamera.SetEffect(a_IsShow);
        }
    }
    #endregion

    #region 3D images
    /// <summary>Makes the holder of the image texts under the main camera (a scene's start).</summary>
    public void Set_3DImage()
    {
        if (_MainCamera == null)
        {
            return;
        }
        if (m_3DImageRoot == null || m_3DImageRoot.transform.parent != _MainCamera.transform)
        {
            m_3DImageRoot = new GameObject("CS3DImage");
            m_3DImageRoot.transform.SetParent(_MainCamera.transform, false);
        }
    }

    /// <summary>A new image text object (CS3DImage) under the holder; null before Set_3DImage.</summary>
    public GameObject Load_CS3dImageObject()
    {
        if (m_3DImageRoot == null)
        {
            return null;
        }
        GameObject go = new GameObject("3DImage");
        go.transform.SetParent(m_3DImageRoot.transform, false);
        go.AddComponent<CS3DImage>();
        return go;
    }
    #endregion
}
