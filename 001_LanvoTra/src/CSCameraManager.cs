using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cameras of the current scene: the main camera (2D map / battle view), the input camera
/// that turns touches into moves, the 3D battle map camera, and every camera whose view follows
/// the screen resolution. Also the holder of the 3D image effects drawn in front of the main camera.
/// </summary>
public class CSCameraManager : TSingleton<CSCameraManager>
{
    public Camera _MainCamera;
    private CSInputCamera m_InputCamera;
    private Camera m_Camera3D;
    private List<Camera> m_ResolutionCameras = new List<Camera>();
    private GameObject m_3DImageRoot;

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetMainCamera(Camera camera)
    {
        _MainCamera = camera;
        m_ResolutionCameras.Clear();
    }

    public void SetInputCamera(CSInputCamera inputCamera)
    {
        m_InputCamera = inputCamera;
    }

    public void SetCamera3D(Camera camera)
    {
        m_Camera3D = camera;
    }

    public void SetResolutionCamera(Camera camera)
    {
        if (camera != null && !m_ResolutionCameras.Contains(camera))
            m_ResolutionCameras.Add(camera);
    }

    /// <summary>Shows or hides the input camera's touch-point effect.</summary>
    public void SetEffect_InpuCamera(bool flag)
    {
        if (m_InputCamera != null)
            m_InputCamera.SetEffect(flag);
    }

    /// <summary>Makes the holder of 3D image effects, a child of the main camera.</summary>
    public void Set_3DImage()
    {
        if (m_3DImageRoot == null)
            m_3DImageRoot = new GameObject("3DImage");
        if (_MainCamera != null)
            m_3DImageRoot.transform.parent = _MainCamera.transform;
    }

    /// <summary>A new 3D image object under the holder; null before Set_3DImage.</summary>
    public GameObject Load_CS3dImageObject()
    {
        if (m_3DImageRoot == null)
            return null;
        GameObject go = new GameObject("CS3DImage");
        go.AddComponent<CS3DImage>();
        go.transform.parent = m_3DImageRoot.transform;
        return go;
    }
}
