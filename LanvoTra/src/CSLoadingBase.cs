using UnityEngine;

/// <summary>
/// Base of the loading screens: shown from OnStart to OnEnded, with a background image name and
/// fade-in / fade-out steps the screens add their own effects to.
/// </summary>
public class CSLoadingBase : MonoBehaviour
{
    protected string m_BackgroundName;

    protected virtual void OnReset()
    {
        m_BackgroundName = null;
    }

    public virtual void OnStart()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnEnded()
    {
        gameObject.SetActive(false);
    }

    public virtual void SetBackground(string a_Name)
    {
        m_BackgroundName = a_Name;
    }

    public virtual void OnFadeStart()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnFadeEnded()
    {
    }
}
