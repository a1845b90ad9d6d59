// Stands in for the Facebook sign-in SDK wrapper: there is no SDK here, so sign-in never succeeds.
using UnityEngine;

public class SGFaceBookManager : TSingleton<SGFaceBookManager>
{
    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGFaceBookManager>().Length > 1)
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
        Debug.Log("SGFaceBookManager: Connection - not signed in");
    }

    public void LogOut()
    {
        Debug.Log("SGFaceBookManager: LogOut");
    }
}
