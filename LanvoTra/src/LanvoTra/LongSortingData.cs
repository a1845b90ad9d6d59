namespace LanvoTra
{
    /// <summary>One entry of a StructSort: the value sorted (KeyValue, an ID) and its three sort keys.</summary>
    public struct LongSortingData
    {
        public long KeyValue;
        public long Key1;
        public long Key2;
        public long Key3;

        /// <summary>The first sort key.</summary>
        public long KeySValue { get { return Key1; } }
    }
}
