using System;
using System.Collections.Generic;

/// <summary>One row to sort: its key (the first entry handed in) and its sort values in priority order.</summary>
public class CSSortingData
{
    public long Key;
    public List<long> Values = new List<long>();
}

/// <summary>
/// Sorts rows given as [key, value1, value2, ...] by their values, the first value first, and
/// hands back the keys in that order. The row list passed in may be reused by the caller.
/// </summary>
public class CSSortingController
{
    private List<CSSortingData> m_Rows = new List<CSSortingData>();

    public void AddSortingData<T>(List<object> row) where T : CSSortingData, new()
    {
        if (row == null || row.Count == 0)
            return;
        T data = new T();
        data.Key = Convert.ToInt64(row[0]);
        for (int i = 1; i < row.Count; i++)
            data.Values.Add(Convert.ToInt64(row[i]));
        m_Rows.Add(data);
    }

    /// <summary>Ascending or descending on every value (ties keep their order); isReverse then flips the result.</summary>
    public void OnSortingData(bool isAscending, bool isReverse = false)
    {
        List<KeyValuePair<int, CSSortingData>> rows = new List<KeyValuePair<int, CSSortingData>>();
        for (int i = 0; i < m_Rows.Count; i++)
            rows.Add(new KeyValuePair<int, CSSortingData>(i, m_Rows[i]));
        rows.Sort((a, b) =>
        {
            List<long> x = a.Value.Values, y = b.Value.Values;
            for (int i = 0; i < Math.Min(x.Count, y.Count); i++)
            {
                int c = isAscending ? x[i].CompareTo(y[i]) : y[i].CompareTo(x[i]);
                if (c != 0)
                    return c;
            }
            return a.Key.CompareTo(b.Key);
        });
        m_Rows = rows.ConvertAll(r => r.Value);
        if (isReverse)
            m_Rows.Reverse();
    }

    public List<long> GetKeyList()
    {
        return m_Rows.ConvertAll(r => r.Key);
    }
}
