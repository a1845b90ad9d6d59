using UnityEngine;

/// <summary>
/// Name sign of a jewel dungeon portal, kept over the portal's place on the map.
/// </summary>
public class CSG46_11 : MonoBehaviour
{
    private UIRoot m_Root;
    private Camera m_Camera;

    public void Init()
    {
        m_Root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        m_Camera = TSingleton<CSCameraManager>.Instance._MainCamera;
    }

    public void Set_Name(string a_Name)
    {
        GetComponentInChildren<UILabel>().text = a_Name;
    }

    public void SetPosition(Vector3 a_Pos)
    {
        if (m_Root != null && m_Camera != null)
        {
            transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(m_Root, m_Camera, a_Pos);
        }
    }
}
