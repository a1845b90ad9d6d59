using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quest dialog (c7_1): one quest message (its QuestMessage row's text), opened with its
/// DialogInfo; the next button ends it, so the dialog queue goes on; a cheat cancels it.
/// </summary>
public class CSC7_1 : UIManager2
{
    private QuestDialogManager.DialogInfo m_DialogInfo;
    private long m_QuestMsgID;

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("c7_1_1_Desc", Onxxx_c7_1_1_Desc);
        EventButtonAdder("c7_1_2_NextBtn", "OnClick_c7_1_2_NextBtn");
    }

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

    /// <summary>The message (keyValue, a QuestMessage id): its QUEST_MSG_DESC String text, as g33_2 makes it.</summary>
    private string Onxxx_c7_1_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        m_QuestMsgID = keyValue;
        long descID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DESC", keyValue);
        ScriptNameType resultTypeSub;
        return LanvoTra.StringManager.Instance.MakeString(CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", descID), null, 0, 0, out resultTypeSub);
    }

    private void OnClick_c7_1_2_NextBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
        // The last dialog's end moves on a battle that waits for it, as g14_2's confirm does.
        if (!TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(m_QuestMsgID))
        {
            CSBattleObjectMgr.Instance.OnMsg_DialogEnded();
        }
    }
}
