using System.Collections.Generic;
using System.Linq;

namespace LanvoTra
{
    /// <summary>
    /// Sorts IDs by up to three keys: AddData each ID with its keys, Sort, then read the IDs in order
    /// with GetData. Each Sort flag sets its key's direction (true smallest first, false largest
    /// first); entries equal on every key keep the order they were added in.
    /// </summary>
    public class StructSort
    {
        private List<LongSortingData> m_List = new List<LongSortingData>();

        public void AddData(long a_KeyValue, long a_Key1, long a_Key2 = 0, long a_Key3 = 0)
        {
            m_List.Add(new LongSortingData { KeyValue = a_KeyValue, Key1 = a_Key1, Key2 = a_Key2, Key3 = a_Key3 });
        }

        /// <summary>With no flags every key goes smallest first.</summary>
        public void Sort()
        {
            Sort(true, true, true);
        }

        public void Sort(bool a_IsAscend1, bool a_IsAscend2, bool a_IsAscend3 = true)
        {
            m_List = m_List.OrderBy(d => a_IsAscend1 ? d.Key1 : -d.Key1)
                .ThenBy(d => a_IsAscend2 ? d.Key2 : -d.Key2)
                .ThenBy(d => a_IsAscend3 ? d.Key3 : -d.Key3)
                .ToList();
        }

        /// <summary>Sorts the first a_Count entries of the last result again by their later keys (Key2,
        /// then Key3), largest first; the rest stay as they are.</summary>
        public void SortDecendLPartFromLastResult(int a_Count)
        {
            int count = System.Math.Min(a_Count, m_List.Count);
            List<LongSortingData> part = m_List.Take(count).OrderByDescending(d => d.Key2).ThenByDescending(d => d.Key3).ToList();
            m_List = part.Concat(m_List.Skip(count)).ToList();
        }

        public int GetSize()
        {
            return m_List.Count;
        }

        public void GetData(int a_Index, ref LongSortingData a_Data)
        {
            a_Data = m_List[a_Index];
        }

        public LongSortingData GetData(int a_Index)
        {
            return m_List[a_Index];
        }

        public void Reset()
        {
            m_List.Clear();
        }
    }
}
