using UnityEngine;

/// <summary>
/// Speech bubble over a character in the guild area: follows the character and shows a chat line
/// for a few seconds.
/// </summary>
public class CSG1_36 : MonoBehaviour
{
    private const float SHOW_TIME = 3f;

    private UIRoot m_Root;
    private Camera m_Camera;

    public void OnOpenUI(Vector3 a_Pos)
    {
        m_Root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        m_Camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        OnUpdatePosition(a_Pos);
        Hide();
    }

    public void OnUpdatePosition(Vector3 a_Pos)
    {
        if (m_Root != null && m_Camera != null)
        {
            transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(m_Root, m_Camera, a_Pos);
        }
    }

    /// <summary>A newer line replaces the shown one and restarts its time.</summary>
    public void OnUpdateText(string a_Text, CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        Transform bubble = transform.Find("g1_36_1_Bubble");
        bubble.gameObject.SetActive(true);
        bubble.GetComponentInChildren<UILabel>().text = a_Text;
        CancelInvoke("Hide");
        Invoke("Hide", SHOW_TIME);
    }

    private void Hide()
    {
        transform.Find("g1_36_1_Bubble").gameObject.SetActive(false);
    }
}
