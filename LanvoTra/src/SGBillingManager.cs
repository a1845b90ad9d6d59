// Stands in for the store billing SDK wrapper: there is no store here, so every purchase answers unpaid
// and nothing is charged; the server's answers are logged.
using System;
using UnityEngine;

public class SGBillingManager : TSingleton<SGBillingManager>
{
    /// <summary>
    /// Only the first copy survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGBillingManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Starts buying the billing item a_BillID (e.g. 104, 105 for the paid special missions). With no
    /// store to ask, the purchase ends here unpaid, and the player is told so.
    /// </summary>
    public void PurchaseStart(long a_BillID)
    {
        Debug.Log("SGBillingManager: PurchaseStart " + a_BillID + " - no store, unpaid");
        MsgSystem2.Instance.OnMessage("SYS_BILLING_UNPAID");
    }

    /// <summary>
    /// The server opened order a_ColaOrderID for a_ProductCode in a_StoreCode; the store would now be
    /// asked to charge it. No store is here, so the order stays unpaid.
    /// </summary>
    public void OnReceivePurchaseStart(Int64 a_ColaOrderID, string a_ProductCode, string a_StoreCode)
    {
        Debug.Log("SGBillingManager: OnReceivePurchaseStart " + a_ColaOrderID + " " + a_ProductCode + " " + a_StoreCode + " - no store, unpaid");
    }

    /// <summary>
    /// The server's answer to consuming a store receipt. Nothing was paid here, so nothing is consumed.
    /// </summary>
    public void OnReceiveConsumeStart(Int64 a_Result, string a_ColaOrderID, string a_TradeID)
    {
        Debug.Log("SGBillingManager: OnReceiveConsumeStart " + a_Result + " " + a_ColaOrderID + " " + a_TradeID);
    }

    public void OnReceiveRechargeComplete(string a_ColaOrderID, string a_PhoneNumber, Int64 a_DailyChargeMoney)
    {
        Debug.Log("SGBillingManager: OnReceiveRechargeComplete " + a_ColaOrderID + " " + a_DailyChargeMoney);
    }
}
