using System.Collections.Generic;
using DralaTec;
using LanvoTra;

/// <summary>
/// The loot of a sweep (repeated battles won with an item): per run (keys 1 to maxCount) the
/// items, commanders and money dropped.
/// </summary>
public class SweepResult
{
    public long maxCount;
    public Dictionary<long, List<DropItemData>> resultDic = new Dictionary<long, List<DropItemData>>();

    public void Reset()
    {
        maxCount = 0;
        resultDic.Clear();
    }

    /// <summary>The run count, then per run its drop count and each drop's type, TID, amount and UID, all varints.</summary>
    public void SetData(byte[] buffer, int length)
    {
        Reset();
        CInputBuffer buf = new CInputBuffer(buffer, 0);
        if (length <= 0)
            return;
        maxCount = buf.ReadVarint64();
        for (long run = 1; run <= maxCount && buf.Length() < length; run++)
        {
            List<DropItemData> drops = new List<DropItemData>();
            long count = buf.ReadVarint64();
            for (long i = 0; i < count; i++)
            {
                DropItemData drop = new DropItemData();
                drop.type = buf.ReadVarint64();
                drop.tid = buf.ReadVarint64();
                drop.amount = buf.ReadVarint64();
                drop.uid = buf.ReadVarint64();
                drops.Add(drop);
            }
            resultDic[run] = drops;
        }
    }
}
