/*
 * Provides one persistent instance that applies UI changes. SetDelegate records a delegate once
 * and then invokes it immediately. The Set_ and SetActive_ helpers change a sprite, a label's
 * text, or a component's enabled flag, and each does nothing when the object or component is
 * missing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI 전역 
/// </summary>
public class CSUIProcessor : TSingleton<CSUIProcessor>
{
    /// <summary>
    /// Contains uses delegate equality, so the same method on the same target is stored only once.
    /// </summary>
    private List<DelegateUI> m_DelegateListUI = new List<DelegateUI>();
    private List<DelegateActive> m_DelegateListActive = new List<DelegateActive>();

    /// <summary>
    /// Any instance whose Awake sees more than one instance destroys its own GameObject; one that
    /// sees only itself is kept across scene loads.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSUIProcessor>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    #region Element Handler
    public void SetDelegate(GameObject a_GO, string a_Name, DelegateUI a_Delegate)
    {
        if (m_DelegateListUI.Contains(a_Delegate) == false)
        {
            m_DelegateListUI.Add(a_Delegate);
        }

        // The delegate runs on every call, even when it was already registered.
        a_Delegate.Invoke(a_GO, a_Name);
    }

    public void SetDelegate(GameObject a_GO, bool a_IsActive, DelegateActive a_Delegate)
    {
        if (m_DelegateListActive.Contains(a_Delegate) == false)
        {
            m_DelegateListActive.Add(a_Delegate);
        }

        a_Delegate.Invoke(a_GO, a_IsActive);
    }


    // 이미지 Sprite 로 변경
    public void Set_Image(GameObject a_GO, string a_Name)
    {
        if (a_GO != null)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, a_Name);
        }

    }

    // 텍스트 변경
    public void Set_Text(GameObject a_GO, string a_Text)
    {
        if (a_GO != null)
        {
            UILabel _object = a_GO.GetComponent<UILabel>();
            if (_object != null)
            {
                _object.text = a_Text;
            }
        }
    }

    //컴퍼넌트 활성~
    public void SetActive_UI<T>(GameObject a_GO, bool a_IsActive) where T : Behaviour
    {
        if (a_GO != null)
        {
            // GetComponent<T> returns the first T on the object, and only that component's enabled
            // flag changes.
            Behaviour _object = a_GO.GetComponent<T>();
            if (_object != null)
            {
                _object.enabled = a_IsActive;
            }
        }
    }

    //컴퍼넌트 활성~
    public void SetActive_Collider<T>(GameObject a_GO, bool a_IsActive) where T : Collider
    {
        if (a_GO != null)
        {
            Collider _object = a_GO.GetComponent<T>();
            if (_object != null)
            {
                _object.enabled = a_IsActive;
            }
        }
    }
    #endregion
}
