/// <summary>
/// Quest dialog (c7_1): one quest message, opened with its DialogInfo; a cheat cancels it.
/// </summary>
public class CSC7_1 : UIManager2
{
    private QuestDialogManager.DialogInfo m_DialogInfo;

    public override void InitParameter(object a_Param)
    {
        m_DialogInfo = a_Param as QuestDialogManager.DialogInfo;
    }

    public long GetQuestID()
    {
        return m_DialogInfo == null ? CSReadOnly.DEF_INIT_VALUE : m_DialogInfo.m_questID;
    }

    public void OnCancelQuest()
    {
        m_DialogInfo = null;
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
}
