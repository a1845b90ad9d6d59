/// <summary>
/// Replay window opened on an episode, a chapter and a replay (0 for none).
/// </summary>
public class CSG33_1 : UIManager2
{
    public void OnOpenUI(long a_EpisodeType, long a_ChapterType, long a_ReplayTID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, a_EpisodeType, a_ReplayTID, gameObject.name);
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, a_ChapterType, a_ReplayTID, "g33_1_Chapter");
    }
}
