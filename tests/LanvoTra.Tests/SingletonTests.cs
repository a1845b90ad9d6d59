/*
 * Pins down TSingleton's lifecycle. The first Instance creates a GameObject named after the type,
 * and later calls return it. A destroyed object is replaced on the next call, and an extra
 * component of the same type removes itself. The last three tests use singletons that need no
 * scene: a formula, the Android bridge and a plain Instance.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SingletonTests
{
    public SingletonTests() { EngineLoop.Reset(); }

    [Fact]
    public void InstanceIsMadeOnFirstUseKeptAndRemadeOnceItsObjectIsDestroyed()
    {
        CSClientCaching first = TSingleton<CSClientCaching>.Instance;
        Assert.Equal("CSClientCaching", first.gameObject.name);
        Assert.Same(first, TSingleton<CSClientCaching>.Instance);

        Object.DestroyImmediate(first.gameObject);
        CSClientCaching second = TSingleton<CSClientCaching>.Instance;
        Assert.NotSame(first, second);
        // Unity's overloaded == treats a destroyed object as null, so this checks that the
        // replacement is live.
        Assert.True(second != null);
    }

    [Fact]
    public void ALaterCopyDestroysItselfAndTheFirstKeepsItsValue()
    {
        TSingleton<CSClientCaching>.Instance.m_NationTID = 7;
        CSClientCaching copy = new GameObject("copy").AddComponent<CSClientCaching>();
        EngineLoop.Step(0.1f);

        // The copy destroyed itself during the step, leaving the first instance and its value of
        // 7.
        Assert.True(copy == null);
        Assert.Single(Object.FindObjectsOfType<CSClientCaching>());
        Assert.Equal(7, TSingleton<CSClientCaching>.Instance.m_NationTID);
    }

    [Fact]
    public void CompeteReturnPaysSixTimesIndexSquaredHundredsUpToTen()
    {
        CSServerFormula formula = TSingleton<CSServerFormula>.Instance;
        // Worked: 6 × 3² × 100 = 5400. The sum over indices 1 to 3 is 6 × (1 + 4 + 9) × 100 =
        // 8400, and index 11 is past 10, so its sum is 0.
        Assert.Equal(5400, formula.GetCompeteReturn(1f, 3));
        Assert.Equal(8400, formula.GetCompeteReturnSum(1f, 3));
        Assert.Equal(0, formula.GetCompeteReturnSum(1f, 11));
    }

    [Fact]
    public void PhoneNumberIsNullWhenTheJavaCallFails()
    {
        // No Java runtime is reached here, so the failed call yields null.
        Assert.Null(TSingleton<SGAndroidManager>.Instance.GetPhoneNumber());
    }

    [Fact]
    public void PlainSingletonReturnsTheSameInstance()
    {
        Assert.Same(CSBattleObjectPosInfoManager.Instance, CSBattleObjectPosInfoManager.Instance);
    }
}
