/*
 * Quest progress flags, from collecting through complete, plus a chance flag.
 */
namespace LanvoTra
{
    public enum QuestFlagType
    {
        QUEST_COLLECT = 0,
        QUEST_IN_PROGRESS = 1,
        QUEST_ION_COMPLETE = 2,
        QUEST_COMPLETE = 3,
        FLAG_CHANCE = 4
    }
}
