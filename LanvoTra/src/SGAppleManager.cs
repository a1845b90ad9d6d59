// Stands in for the Game Center sign-in SDK wrapper: there is no SDK here, so sign-in never succeeds.
using UnityEngine;

public class SGAppleManager : TSingleton<SGAppleManager>
{
    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGAppleManager>().Length > 1)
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
        Debug.Log("SGAppleManager: Connection - not signed in");
    }
}
