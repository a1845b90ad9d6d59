namespace LanvoTra
{
    /// <summary>One drop: its type (1 commander, 2 item, 3 money), TID, amount, and the UID of the commander or item gained.</summary>
    public class DropItemData
    {
        public long uid;
        public long type;
        public long tid;
        public long amount;
    }
}
