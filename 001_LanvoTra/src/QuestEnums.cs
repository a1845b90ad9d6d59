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

public enum QuestEvents
{
    QuestCompleted = 1,
    BuildingFirstUpgrade = 2
}

public enum eQuestEvent
{
    QUEST_EVENT_BATTLE = 1
}
