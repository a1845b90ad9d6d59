// Stands in for the Google Play sign-in, achievements and advertising-id SDK wrapper: there is no SDK
// here, so sign-in never succeeds, there is no ad id, and achievement events are logged.
using UnityEngine;

public class SGGoogleManager : TSingleton<SGGoogleManager>
{
    /// <summary>
    /// Sent by the server in PCCOMMAND_GC_SERVER_PLAY_VER_VAR1: whether it uses push messaging (GCM).
    /// </summary>
    public int IsGCM;

    /// <summary>
    /// The device's advertising id; none here, so the token login sends "0".
    /// </summary>
    public string AdId
    {
        get { return null; }
    }

    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGGoogleManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Signs in and, on success, would hand the token to CSLoginConnector.RequestTokenLogin; here the
    /// user stays not signed in, so no token login starts.
    /// </summary>
    public void Connection()
    {
        Debug.Log("SGGoogleManager: Connection - not signed in");
    }

    public void Disconnect()
    {
        Debug.Log("SGGoogleManager: Disconnect");
    }

    /// <summary>
    /// Reports progress a_Value (a count, or the player level) toward the achievements of a_Event.
    /// </summary>
    public void AchivementEventOccur(AchievementEventName a_Event, long a_Value)
    {
        Debug.Log("SGGoogleManager: AchivementEventOccur " + a_Event + " " + a_Value);
    }

    public void LogOut()
    {
        Debug.Log("SGGoogleManager: LogOut");
    }
}
