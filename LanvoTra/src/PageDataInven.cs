using System.Collections.Generic;

/// <summary>
/// Rows of a paged list (e.g. the dungeon channel rooms): each row has its index, a sub index, a
/// name, a value and a type; the owner sets the page size and page count.
/// </summary>
public class PageDataInven
{
    private struct Row
    {
        public int Index;
        public int SubIndex;
        public string Name;
        public long Value;
        public LanvoTra.SortingDataType Type;
    }

    private List<Row> m_Rows = new List<Row>();

    public int OnePageItemCount { get; set; }
    public int CurPageNumber { get; set; }
    public int MaxPageCount { get; set; }

    public void ClearData()
    {
        m_Rows.Clear();
    }

    public void AddData(int index, int subIndex, string name, long value, LanvoTra.SortingDataType type)
    {
        Row row = new Row();
        row.Index = index;
        row.SubIndex = subIndex;
        row.Name = name;
        row.Value = value;
        row.Type = type;
        m_Rows.Add(row);
    }

    public int GetRowSize()
    {
        return m_Rows.Count;
    }
}
