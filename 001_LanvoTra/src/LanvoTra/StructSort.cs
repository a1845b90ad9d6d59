using System.Collections.Generic;

namespace LanvoTra
{
    /// <summary>One row of a StructSort: the value carried (KeyValue) and up to three sort keys.</summary>
    public struct LongSortingData
    {
        public long KeyValue;
        public long Key1;
        public long Key2;
        public long Key3;
        /// <summary>The key the last sort ordered on first (Key1).</summary>
        public long KeySValue;
    }

    /// <summary>
    /// Orders values by up to three keys, each ascending (true) or descending (false); later keys
    /// break ties of earlier ones, and rows equal on every key keep their insertion order.
    /// </summary>
    public class StructSort
    {
        private List<LongSortingData> m_List = new List<LongSortingData>();

        public void AddData(long keyValue, long key1, long key2 = 0, long key3 = 0)
        {
            LongSortingData data = new LongSortingData();
            data.KeyValue = keyValue;
            data.Key1 = key1;
            data.Key2 = key2;
            data.Key3 = key3;
            data.KeySValue = key1;
            m_List.Add(data);
        }

        /// <summary>Every key ascending.</summary>
        public void Sort()
        {
            Sort(true, true, true);
        }

        public void Sort(bool ascending1, bool ascending2, bool ascending3 = true)
        {
            SortRange(0, m_List.Count, ascending1, ascending2, ascending3);
        }

        /// <summary>Re-sorts the last count rows with every key descending.</summary>
        public void SortDecendLPartFromLastResult(int count)
        {
            int start = System.Math.Max(0, m_List.Count - count);
            SortRange(start, m_List.Count - start, false, false, false);
        }

        private void SortRange(int start, int count, bool asc1, bool asc2, bool asc3)
        {
            // Pairing each row with its position keeps the sort stable.
            List<KeyValuePair<int, LongSortingData>> rows = new List<KeyValuePair<int, LongSortingData>>();
            for (int i = start; i < start + count; i++)
                rows.Add(new KeyValuePair<int, LongSortingData>(i, m_List[i]));
            rows.Sort((a, b) =>
            {
                int c = Compare(a.Value.Key1, b.Value.Key1, asc1);
                if (c == 0) c = Compare(a.Value.Key2, b.Value.Key2, asc2);
                if (c == 0) c = Compare(a.Value.Key3, b.Value.Key3, asc3);
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < rows.Count; i++)
                m_List[start + i] = rows[i].Value;
        }

        private static int Compare(long a, long b, bool ascending)
        {
            return ascending ? a.CompareTo(b) : b.CompareTo(a);
        }

        public int GetSize()
        {
            return m_List.Count;
        }

        public LongSortingData GetData(int index)
        {
            return m_List[index];
        }

        public void GetData(int index, ref LongSortingData data)
        {
            data = m_List[index];
        }

        public void Reset()
        {
            m_List.Clear();
        }
    }
}
