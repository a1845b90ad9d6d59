/// <summary>One buff line of the battle log: on which commander, whom it targets, the buff and its first effect.</summary>
public class BuffLogData
{
    public long cmdID;
    public long target;
    public long buffID;
    public long type1;
    public long type1Value;
}
