/// <summary>
/// Battle emotions: the emotion a player (AID) just sent.
/// </summary>
public class CSG5_6 : UIManager2
{
    public void UpdateEmotion(long a_AID, long a_EmotionID)
    {
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE, a_AID, a_EmotionID, gameObject.name);
    }
}
