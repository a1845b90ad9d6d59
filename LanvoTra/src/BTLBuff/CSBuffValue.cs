/// <summary>
/// A battle buff field's stacked value: how many buffs add to it (Key) and their sum (Value),
/// with the pair as it was when last marked, to tell whether it changed since.
/// </summary>
public class CSBuffValue
{
    public class Pair
    {
        public long Key;
        public long Value;
    }

    public Pair CurValue = new Pair();
    private Pair m_OriginValue = new Pair();

    public CSBuffValue(long count, long value)
    {
        CurValue.Key = count;
        CurValue.Value = value;
    }

    public void Set_OriginValue()
    {
        m_OriginValue.Key = CurValue.Key;
        m_OriginValue.Value = CurValue.Value;
    }

    public bool IsChange()
    {
        return m_OriginValue.Key != CurValue.Key || m_OriginValue.Value != CurValue.Value;
    }
}
