using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using UnityEngine;

/// <summary>
/// Opening the messages: each is a row of the MessageSystem table, named by its key; its window
/// opens keyed by the row's number, and its text takes the caller's parameters.
/// </summary>
public partial class MsgSystem2
{
    private const string MESSAGE_TABLE = "MessageSystem";

    /// <summary>
    /// Opens the message's window (MESGS_PREFAB_NAME) keyed by its number (MESGS_NUMBER) and a_KeyValue;
    /// a window with a text shows MESGS_DESC_CONTENTS filled with a_ContentList. a_KeyVar names what
    /// a_KeyValue is; a_TitleList and a_ControlList are the title's and buttons' parameters.
    /// </summary>
    public void OnMessage(string a_ID, long a_KeyVar = 0, long a_KeyValue = 0, List<long> a_TitleList = null, List<long> a_ContentList = null, List<long> a_ControlList = null)
    {
        string prefab = CSVDataParser.Instance.GetCSVData(MESSAGE_TABLE, "MESGS_PREFAB_NAME", a_ID);
        if (string.IsNullOrEmpty(prefab))
        {
            Debug.LogError("MsgSystem2: no message " + a_ID);
            return;
        }
        long number = CSVDataParser.Instance.GetCSVIntData(MESSAGE_TABLE, "MESGS_NUMBER", a_ID);
        UIManager2 window = TSingleton<UIPrefabManager>.Instance.UIValOpen(POPUP_PATH + prefab, number, a_KeyValue, false);
        // Each message window's text label is named after it: 9999_N_1_2_1_Label.
        Transform text = window == null ? null : window.GetUIGameObject(prefab.Replace("_popup", "_1_2_1_Label"));
        if (text != null && text.GetComponent<UILabel>() != null)
        {
            text.GetComponent<UILabel>().text = MakeMessage(a_ID, a_ContentList, a_KeyVar, a_KeyValue);
        }
    }

    /// <summary>A message the server sends: its number, then the text's parameters, to the packet's end.</summary>
    public void OnMessageFromServer(int a_Length, byte[] a_Data)
    {
        CInputBuffer buf = new CInputBuffer(a_Data, 0);
        long number = buf.ReadVarint64();
        List<long> par = new List<long>();
        while (buf.Length() < a_Length)
        {
            par.Add(buf.ReadVarint64());
        }
        string id = CSVDataParser.Instance.GetMSGS_ID(number);
        if (id == null)
        {
            Debug.LogError("MsgSystem2: no message number " + number);
            return;
        }
        OnMessage(id, 0, 0, null, par, null);
    }

    /// <summary>The message's text (a constant one, as a title).</summary>
    public string GetConstStr(string a_ID)
    {
        return CSVDataParser.Instance.GetKoreanName(MESSAGE_TABLE, "MESGS_DESC_CONTENTS", a_ID);
    }

    /// <summary>The message's text filled with a_Par, or null if there is no such message.</summary>
    public string GetConvertedMsgString(string a_ID, List<long> a_Par)
    {
        return MakeMessage(a_ID, a_Par, 0, 0);
    }

    private string MakeMessage(string a_ID, List<long> a_Par, long a_KeyVar, long a_KeyValue)
    {
        string text = GetConstStr(a_ID);
        if (text == null)
        {
            return null;
        }
        ScriptNameType resultType;
        return StringManager.Instance.MakeString(text, a_Par, a_KeyVar, a_KeyValue, out resultType);
    }

    /// <summary>Shows what the player gained (a commander, item or money by its table id, and how
    /// many) as a passing text.</summary>
    public void ShowGainTextBoxMsg(long a_Type, long a_ID, long a_Amount)
    {
        string name;
        switch (a_Type)
        {
            case (long)RewardType.CMD:
                name = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_ID);
                break;
            case (long)RewardType.ITEM:
                name = CSItemBasicInfo.Instance.GetItemName_TID(a_ID);
                break;
            case (long)RewardType.MONEY:
                name = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)a_ID);
                break;
            default:
                return;
        }
        TSingleton<CSTextQueue>.Instance.AddQueue(name + " +" + a_Amount, Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0);
        TSingleton<CSTextQueue>.Instance.PlayQueue();
    }
}
