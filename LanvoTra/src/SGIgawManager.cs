// Stands in for the ad-tracking analytics SDK wrapper: there is no SDK here, so events are accepted and logged.
using UnityEngine;

public class SGIgawManager : TSingleton<SGIgawManager>
{
    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGIgawManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void Initialize()
    {
        Debug.Log("SGIgawManager: Initialize");
    }

    /// <summary>
    /// A once-per-user milestone, e.g. "new_user", "tutorial_firststep_clear", "level_" + stage.
    /// </summary>
    public void FirstTime(string a_Activity)
    {
        Debug.Log("SGIgawManager: FirstTime " + a_Activity);
    }

    /// <summary>
    /// A repeatable activity counted for retention, e.g. "login_google", "act_market_goldbuy".
    /// </summary>
    public void Retention(string a_Activity)
    {
        Debug.Log("SGIgawManager: Retention " + a_Activity);
    }
}
