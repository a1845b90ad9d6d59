/// <summary>Replays of cleared scenario chapters; Type is the Replay table's REPLAY_TYPE of a chapter's first replay.</summary>
public class ReplayManager
{
    public enum Type
    {
        Scenario = 30,
        HardScenario = 31,
    }
}
