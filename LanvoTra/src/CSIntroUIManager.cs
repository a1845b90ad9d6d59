/*
 * Picks a random login background when the object wakes. It finds the highest-numbered texture
 * under a fixed Resources prefix and assigns a random one to the UITexture on the child
 * "0001_0_BG".
 */
using UnityEngine;

public class CSIntroUIManager : MonoBehaviour
{
    #region Variables
    private GameObject _textureObj = null;
    private bool _isInit = false;
    private string _bgNamePrefix = string.Empty;
    #endregion // Variables

    #region MonoBehaviour

    void Awake()
    {
        _bgNamePrefix = "Internal/UI/Image/LoginBG/LoginBG_";
        _textureObj = UtilHelper.Find<Transform>(this.transform, "0001_0_BG").gameObject;

        InitBG();
    }

    void OnDestroy()
    {
    }
    #endregion // MonoBehaviour



    #region Method
    /// <summary>
    /// Probes indices 99, 98 and so on down to the first texture that loads. If 05 is the highest,
    /// Random.Range(1, 6) returns 1 to 5, because the int overload excludes its max. If nothing
    /// loads, the loop stops at 1.
    /// </summary>
    int GetRandomIndex()
    {
        int maxIndex = 99;
        string nextResourcePath = string.Format("{0:D2}", maxIndex);
        Texture tex = Resources.Load<Texture>(_bgNamePrefix + nextResourcePath);
        while (null == tex && maxIndex > 1)
        {
            maxIndex--;
            nextResourcePath = string.Format("{0:D2}", maxIndex);
            tex = Resources.Load<Texture>(_bgNamePrefix + nextResourcePath);
        }

        int nRandomIndex = Random.Range(1, maxIndex + 1);
        return nRandomIndex;
    }

    void InitBG()
    {
        if (null == _textureObj)
        {
            return;
        }

        int nRandomIndex = GetRandomIndex();
        
        string nextResourcePath = string.Format("{0:D2}", nRandomIndex);

        // Only the maximum was probed, so a gap in the numbering gives null here and leaves the
        // background as it was.
        Texture tex = Resources.Load<Texture>(_bgNamePrefix + nextResourcePath);
        if (null != tex)
        {
            UITexture renderTexture = _textureObj.GetComponent<UITexture>();
            if(null != renderTexture) renderTexture.mainTexture = tex;
        }

        Debug.Log("RandomIndex : " + nRandomIndex);
    }
    #endregion // Method
}
