/// <summary>
/// Activity (land) events and their reward steps. Each land's rows in the activity reward tables
/// start at 10000 x its event type; step 5 of a land is the full-bar cap.
/// </summary>
public class CSActivityManager
{
    public enum ActivityEventType
    {
        REWARD_ADVLAND = 0,
        REWARD_PKLAND = 1,
        REWARD_GROWTHLAND = 2,
    }

    public enum RewardStep
    {
        PHASE5 = 5,
        PKPHASE5 = 10005,
        GROWTHPHASE5 = 20005,
    }
}
