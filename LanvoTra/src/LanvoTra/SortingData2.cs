namespace LanvoTra
{
    /// <summary>
    /// One row of a grid: its key (VarName, KeyValue, given to the row's controls as their key name
    /// and key value) and a value the window reads back by row.
    /// </summary>
    public struct SortingData2
    {
        public long VarName;
        public long KeyValue;
        public long par1;
    }
}
