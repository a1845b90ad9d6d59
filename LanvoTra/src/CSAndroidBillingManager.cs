// Stands in for the Android store (T store) in-app billing wrapper: there is no store here, so every
// purchase answers unpaid and nothing is charged; the server's answers are logged.
using UnityEngine;

public class CSAndroidBillingManager : TSingleton<CSAndroidBillingManager>
{
    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSAndroidBillingManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// The server opened order a_OrderNo for a_ProductId; the store would now be asked to charge it.
    /// No store is here, so the order stays unpaid.
    /// </summary>
    public void OnReciveIABStart(string a_ProductId, string a_OrderNo)
    {
        Debug.Log("CSAndroidBillingManager: OnReciveIABStart " + a_OrderNo + " " + a_ProductId + " - no store, unpaid");
    }

    /// <summary>
    /// The server's answer to a recharge; a_ErrStr carries its error text.
    /// </summary>
    public void OnReciveIABIABRecharge(string a_ErrStr)
    {
        Debug.Log("CSAndroidBillingManager: OnReciveIABIABRecharge " + a_ErrStr);
    }
}
