/*
 * Uses FSM as a keyed table: Add refuses a duplicate key and keeps the first value, the indexer
 * throws KeyNotFoundException once a key is removed, and GetValue writes through its ref argument
 * only when the key exists.
 */
using System.Collections.Generic;
using Xunit;

public class FsmTests
{
    [Fact]
    public void DuplicateKeyIsRefusedAndTheFirstValueKept()
    {
        var fsm = new FSM<string, int>();
        Assert.True(fsm.Add("a", 1));
        Assert.False(fsm.Add("a", 2));
        Assert.Equal(1, fsm["a"]);

        fsm.Remove("a");
        Assert.False(fsm.IsKey("a"));
        Assert.Throws<KeyNotFoundException>(() => fsm["a"]);
    }

    [Fact]
    public void GetValueLeavesTheCallersDefaultForAMissingKey()
    {
        var fsm = new FSM<string, int>();
        fsm.Add("a", 1);
        int value = 5;
        fsm.GetValue("b", ref value);
        Assert.Equal(5, value);
        fsm.GetValue("a", ref value);
        Assert.Equal(1, value);
    }
}
