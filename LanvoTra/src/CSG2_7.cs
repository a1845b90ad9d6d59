/*
 * Mailbox screen. The list grid is rebuilt from CSMailManager's mail inventory, with each row
 * keyed by its mail ID, and the handlers look that mail up again to fill its sender, text, date
 * and attachment labels. Tapping a row marks an unread mail as read, tells the server and
 * refreshes alarms, then opens g2_9 with the mail ID. The write buttons open g2_8 with a send
 * type, and the support button opens g37_1. UpdateGrid refreshes every child, so the list and its
 * labels are redrawn together.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

/// <summary>
/// The mailbox: the mails newest first (a row per mail: sender, text, date, attachment), a row
/// opening the mail in g2_9; writing to a player or to the guild master (g2_8), support (g37_1).
/// Refreshed when its rows change on the server.
/// </summary>
public class CSG2_7 : UIManager2
{
    protected override void InitUIManager()
    {
        // The four fixed labels share one handler, which picks the text by control name.
        SpecialControlHandler.Add("g2_7_0_1_Title", Onxxx_Label);
        SpecialControlHandler.Add("g2_7_2_0_Label", Onxxx_Label);
        SpecialControlHandler.Add("g2_7_3_0_Label", Onxxx_Label);
        SpecialControlHandler.Add("g2_7_4_0_Label", Onxxx_Label);
        SpecialControlHandler.Add("g2_7_1_0_0_Sender", Onxxx_g2_7_1_0_0_Sender);
        SpecialControlHandler.Add("g2_7_1_0_1_Text", Onxxx_g2_7_1_0_1_Text);
        SpecialControlHandler.Add("g2_7_1_0_2_Day", Onxxx_g2_7_1_0_2_Day);
        SpecialControlHandler.Add("g2_7_1_0_3_Attached", Onxxx_g2_7_1_0_3_Attached);

        EventButtonAdder_ParamGameObject("g2_7_1_0_Mail", "OnClick_Mail");
        // The int argument is passed on to OnClick_Write, so one method serves both write buttons
        // with different send types.
        EventButtonAdder("g2_7_2_WriteBtn", "OnClick_Write", (int)CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER);
        EventButtonAdder("g2_7_3_GuildMasterBtn", "OnClick_Write", (int)CSEnum.MAIL.SEND_TYPE.GUILD_MASTER);
        EventButtonAdder("g2_7_4_SupportBtn", "OnClick_Support");
        EventButtonAdder("g2_7_0_2_BackBtn", "OnBackButton");
    }

    public void UpdateGrid()
    {
        RefreshChildren(gameObject);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO.name != "g2_7_1_List")
        {
            return;
        }
        a_GridBuilder.ClearAndDestroy(this);
        List<long> mails = CSMailManager.Instance.GetMailInven();
        // The row index is the data key, which keeps the order GetMailInven returns; the mail ID
        // is carried as KeyValue.
        for (int i = 0; i < mails.Count; i++)
        {
            a_GridBuilder.AddData(i, new SortingData2 { KeyValue = mails[i] });
        }
        a_GridBuilder.ReMakeTable(this);
    }

    private void OnClick_Mail(GameObject a_GO)
    {
        // The row's key value is the mail ID that UpdateGridControls stored.
        long mailID = a_GO.GetComponent<UIContents>().GetKeyValue();
        CSMailManager.MailBasic_INFO mail = CSMailManager.Instance.GetMailBasicInfo(mailID);
        // If the mail is no longer held, nothing opens.
        if (mail == null)
        {
            return;
        }
        // The read flag is set on the client before the request is sent, so a second tap sends no
        // second request and the alarm refresh already counts the mail as read.
        if (mail.GMB_IsRead == 0)
        {
            mail.GMB_IsRead = 1;
            CSGameConnector.Instance.RequestReadMail(mailID);
            TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        }
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_9", 0, mailID);
    }

    private void OnClick_Write(int a_SendType)
    {
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, a_SendType);
    }

    private void OnClick_Support()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g37_1");
    }

    #region Special Control
    private string Onxxx_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        switch (cgo.name)
        {
            case "g2_7_0_1_Title": return CSUtils.GetLocalString("CSG2_7__1");
            case "g2_7_2_0_Label": return CSUtils.GetLocalString("CSG2_7__2");
            case "g2_7_3_0_Label": return CSUtils.GetLocalString("CSG2_7__3");
            // The default branch covers g2_7_4_0_Label and any other control registered with this
            // handler.
            default: return CSUtils.GetLocalString("CSG2_7__4");
        }
    }

    // As g2_9 names the sender: "GM" for a GM mail, else the sender's name (the system for AID 0).
    private string Onxxx_g2_7_1_0_0_Sender(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        CSMailManager.MailBasic_INFO mail = CSMailManager.Instance.GetMailBasicInfo(keyValue);
        if (mail == null)
        {
            return string.Empty;
        }
        // A GMB_Type of 1 shows "GM"; any other type looks up the name of GMB_SrcAID.
        return mail.GMB_Type == 1 ? "GM" : CSUsersInfo.Instance.GetPlayerName(mail.GMB_SrcAID);
    }

    private string Onxxx_g2_7_1_0_1_Text(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        CSMailManager.MailBasic_INFO mail = CSMailManager.Instance.GetMailBasicInfo(keyValue);
        return mail == null ? string.Empty : mail.GMB_Contents;
    }

    private string Onxxx_g2_7_1_0_2_Day(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        CSMailManager.MailBasic_INFO mail = CSMailManager.Instance.GetMailBasicInfo(keyValue);
        // A mail that is not found shows an empty date.
        return mail == null ? string.Empty : string.Format("{0:yyyy-MM-dd, HH:mm}", mail.GMB_GetTime);
    }

    private string Onxxx_g2_7_1_0_3_Attached(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        CSMailManager.MailBasic_INFO mail = CSMailManager.Instance.GetMailBasicInfo(keyValue);
        // The attachment text appears only when the mail exists and has an attachment.
        return mail != null && mail.IsHavingAttatched() ? CSUtils.GetLocalString("CSG2_7__5") : string.Empty;
    }
    #endregion
}
