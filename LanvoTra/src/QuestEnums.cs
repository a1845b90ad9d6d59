public enum ContentsLogType
{
    CHAOS_GUILD = 0,
    CHAOS_USER = 1
}

public enum MissionRepeatType
{
    Type_NONE = 0,
    Type_Day = 1,
    Type_Week = 2,
    Type_Month = 3,
    Type_Event = 4,
    Type_Free = 5
}

/// <summary>
/// Quest event ids; they share the 15xx space of the QuestDialogManager events.
/// </summary>
public enum QuestEvents
{
    QuestCompleted = 1509,
    BuildingFirstUpgrade = 1510
}

/// <summary>
/// Quest event id sent when a battle starts (15xx space).
/// </summary>
public enum eQuestEvent
{
    QUEST_EVENT_BATTLE = 1501
}
