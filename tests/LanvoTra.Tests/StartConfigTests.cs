using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartConfigTests : IDisposable
{
    public StartConfigTests() { EngineLoop.Reset(); }

    public void Dispose() { EngineLoop.Reset(); }

    [Fact]
    public void PurchaseTheGameStartsStaysUnpaid()
    {
        SGBillingManager billing = TSingleton<SGBillingManager>.Instance;

        billing.PurchaseStart(105);
        billing.OnReceivePurchaseStart(7001, "cash_105", "google");

        Assert.False(billing.IsPurchasePaid);
    }
}
