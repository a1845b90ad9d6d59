namespace LanvoTra
{
    /// <summary>One drop: its type (1 commander, 2 item, 3 money), TID and amount.</summary>
    public class DropItemData
    {
        public long type;
        public long tid;
        public long amount;
    }
}
