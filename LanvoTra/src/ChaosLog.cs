/*
 * Plain data holder for one log entry, with no behavior.
 */
using LanvoTra;

// Chaos Log type
public class ChaosLog
{
    public int LogType;
    public long AtkAID;
    public long DefAID;
    public long TargetID;
    public int GainPoint;
    public int StealPoint;
    public long ActionTime;
}
