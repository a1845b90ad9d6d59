/*
 * Checks ComparerClass, which orders comma-separated rows by one column as text, and
 * LongComparerClass, which orders boxed longs. Neither needs the engine.
 */
using System;
using System.Collections;
using LanvoTra;
using Xunit;

public class ComparerTests
{
    [Fact]
    public void RowsSortByTheChosenColumnAsTextAndReverse()
    {
        var rows = new ArrayList { "a,9", "b,10", "c,2" };
        var cmp = new ComparerClass { SortColumn = 1 };
        rows.Sort(cmp);
        // Column 1 compares as text, so "10" < "2" < "9" and the order is b, c, a.
        Assert.Equal(new object[] { "b,10", "c,2", "a,9" }, rows.ToArray());

        cmp.IsReverse = true;
        rows.Sort(cmp);
        Assert.Equal(new object[] { "a,9", "c,2", "b,10" }, rows.ToArray());
    }

    [Fact]
    public void ShortRowsCountAsEqual()
    {
        IComparer cmp = new ComparerClass { SortColumn = 3 };
        // Neither row has a fourth column, so the pair compares as equal.
        Assert.Equal(0, cmp.Compare("z,1", "a,2"));
    }

    [Fact]
    public void BoxedLongsSortBothWaysAndOtherTypesCountAsEqual()
    {
        var values = new ArrayList { 5L, 1L, 3L };
        // IsUPDir true sorts from largest to smallest.
        var cmp = new LongComparerClass { IsUPDir = true };
        values.Sort(cmp);
        Assert.Equal(new object[] { 5L, 3L, 1L }, values.ToArray());
        cmp.IsUPDir = false;
        values.Sort(cmp);
        Assert.Equal(new object[] { 1L, 3L, 5L }, values.ToArray());
        // Boxed ints are not longs, so they compare as equal.
        Assert.Equal(0, ((IComparer)cmp).Compare(1, 2));
    }
}
