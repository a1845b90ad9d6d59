using UnityEngine;

/// <summary>
/// Calls the client's global functions by name. No function is registered under any name in this
/// client, so a call is logged and dropped.
/// </summary>
public class GlobalFnHandler
{
    private static GlobalFnHandler m_Instance;

    public static GlobalFnHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GlobalFnHandler();
            }
            return m_Instance;
        }
    }

    public void Call(string a_FnName, object a_Param)
    {
        Debug.Log("GlobalFnHandler: no function named " + a_FnName);
    }
}
