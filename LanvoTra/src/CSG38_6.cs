/*
 * Drives a guild-battle castle info popup for whichever castle
 * CSGuildBattleCastleManager.SelectCastleTID names. InitUIManager maps named controls to handler
 * methods that return label text or adjust the control, and wires three buttons. Each handler
 * reads SelectCastleTID itself, so all of them describe the same castle. UpdateGridControls builds
 * the guild list and caches each guild's stamp count in a dictionary that the per-row count
 * handler reads afterwards, so the grid must be built before its rows are drawn. The re-entry
 * timer label starts a coroutine that keeps rewriting that label every half second until the wait
 * is over.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;


public class CSG38_6 : UIManager2
{
    private List<long> mSortedGuildList = new List<long>();
    /// <summary>
    /// Maps guild UID to the count from GetGuildGainStampCount for the selected castle.
    /// UpdateGridControls fills it and the row count handler reads it; entries are overwritten per
    /// guild and never cleared between rebuilds.
    /// </summary>
    private Dictionary<long, long> mGuildStampCountDic = new Dictionary<long, long>();

    protected override void OnDestroy()
    {
        // g38_10 팝업은 하나 더 생성 하기 때문에
        // 각각의 팝업에서도 Destroy가 일어나서
        // 최초에 생성한 곳에서도 Destroy가 호출되기 때문에
        // g38_10_1로 변경 한것이 g38_10 으로 돌아옴.
        // 그래서 g38_6 가 꺼지면 g38_10 도 삭제 함.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g38_10");
        Release();
    }

    public override void OnBackButton()
    {
        // 공성전 목록에서 선택 초기화 
        UIManager2 a_Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_1");
        // g38_1 may not be open, in which case only the base back handling runs; the cast assumes
        // whatever is registered as g38_1 is a CSG38_1.
        if (a_Manager != null)
        {
            CSG38_1 g38_1_UI = (CSG38_1)a_Manager;
            g38_1_UI.OnResetSelectUI();
        }
        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // Each key is a control name. When that control is refreshed, its handler returns a string
        // and a ScriptNameType. The handlers here set StringName when they return label text, and
        // None when they only change the GameObject and return an empty string.
        SpecialControlHandler.Add("g38_6_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g38_6_1_1_1_Title));
        SpecialControlHandler.Add("g38_6_2_Center", new ProcessSpecialControlFn(Onxxx_g38_6_2_Center));
        SpecialControlHandler.Add("g38_6_2_1_1_Count", new ProcessSpecialControlFn(Onxxx_g38_6_2_1_1_Count));
        SpecialControlHandler.Add("g38_6_2_1_2_Desc", new ProcessSpecialControlFn(Onxxx_g38_6_2_1_2_Desc));
        SpecialControlHandler.Add("g38_6_2_1_4_Label", new ProcessSpecialControlFn(Onxxx_g38_6_2_1_4_Label));
        SpecialControlHandler.Add("g38_6_2_1_5_Resource", new ProcessSpecialControlFn(Onxxx_g38_6_2_1_5_Resource));
        SpecialControlHandler.Add("g38_6_2_2_1_Timer", new ProcessSpecialControlFn(Onxxx_g38_6_2_2_1_Timer));
        SpecialControlHandler.Add("g38_6_2_2_1_Desc", new ProcessSpecialControlFn(Onxxx_g38_6_2_2_1_Desc));
        SpecialControlHandler.Add("g38_6_2_3_2_Title", new ProcessSpecialControlFn(Onxxx_g38_6_2_3_2_Title));
        SpecialControlHandler.Add("g38_6_2_3_3_0_0_0_GuildName", new ProcessSpecialControlFn(Onxxx_g38_6_2_3_3_0_0_0_GuildName));
        SpecialControlHandler.Add("g38_6_2_3_3_0_0_2_Count", new ProcessSpecialControlFn(Onxxx_g38_6_2_3_3_0_0_2_Count));
        SpecialControlHandler.Add("g38_6_2_4_Btn", new ProcessSpecialControlFn(Onxxx_g38_6_2_4_Btn));
        SpecialControlHandler.Add("g38_6_2_4_1_Label", new ProcessSpecialControlFn(Onxxx_g38_6_2_4_1_Label));
        

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g38_6_1_1_3_CloseBtn", "OnClick_g38_6_1_1_3_CloseBtn");
        // The enter button is registered with the GameObject-parameter variant, which matches the
        // OnClick_g38_6_2_4_Btn(GameObject) signature; the other two take no argument.
        EventButtonAdder_ParamGameObject("g38_6_2_4_Btn", "OnClick_g38_6_2_4_Btn");
        EventButtonAdder("g38_6_2_5_DropInfoBtn", "OnClick_g38_6_2_5_DropInfoBtn");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the guild list grid is rebuilt here; any other grid goes through the base handler
        // alone.
        if (a_GO.name.Equals("g38_6_2_3_3_0_List") == true && a_GridBuilder != null)
        {
            long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;

            // 획득할 점령권을 길드의 target 점령권 갯수로 오름차순 정렬
            List<long> aGuildIDList = TSingleton<CSGuildBattleCastleManager>.Instance.GetGainStampGuildUIDList(CurrCastleTID);
            StructSort SortMgr = new StructSort();
            List<long> aSortedGuildList = new List<long>();
            for (int i = 0; i < aGuildIDList.Count; i++)
            {
                long aGuildID = aGuildIDList[i];
                // A UID of 0 is skipped, so no row is created with key 0; the row handlers also
                // treat a key of 0 or less as empty.
                if (aGuildID == 0)
                {
                    continue;
                }

                long curgainCount = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildGainStampCount(CurrCastleTID, aGuildID);
                SortMgr.AddData(aGuildID, curgainCount);
                // Cached now because the row count handler looks the count up by guild UID when
                // the rows are drawn.
                mGuildStampCountDic[aGuildID] = curgainCount;
            }
            // Each entry is keyed by guild UID and ranked by its stamp count; the order comes from
            // StructSort with these three flags, and only the UIDs are copied out below.
            SortMgr.Sort(false, false, false);
            for (int i = 0; i < SortMgr.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                SortMgr.GetData(i, ref data);

                long aGuildUID = data.KeyValue;
                aSortedGuildList.Add(aGuildUID);
            }
            // The sorter is reset once its results have been copied into aSortedGuildList.
            SortMgr.Reset();

            // Rows are added by index n; each row's KeyValue is a guild UID, which reaches the
            // GuildName and Count handlers as a_KeyValue.
            a_GridBuilder.InitDataWithoutDelete(this);
            for (int n = 0; n < aSortedGuildList.Count; ++n)
            {
                var Data = new SortingData2();
                Data.KeyValue = aSortedGuildList[n];
                a_GridBuilder.AddData(n, Data);
            }

            a_GridBuilder.AddMakeTable(this, false);

            // After a rebuild the scroll view is reset so the list starts from its first row; if
            // the scroll view object is not found, this step is skipped.
            GameObject guildList = GetGameObject("g38_6_2_3_3_ScrollView");
            if (guildList)
            {
                UIScrollView scrollView = guildList.GetComponent<UIScrollView>();
                scrollView.ResetPosition();
            }
        } 
    }

    private void OnClick_g38_6_1_1_3_CloseBtn()
    {
        OnBackButton();
    }

    private void OnClick_g38_6_2_4_Btn(GameObject a_GO)
    {
        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        // With no castle selected, nothing is sent.
        if (0 < CurrCastleTID)
        {
            // The packet carries two variable-length 64-bit values, the castle TID and then 0.
            // Length() passes only the bytes written, not the whole 64-byte buffer.
            byte[] aBuffer = new byte[VarParser.PACKETSIZE_64];
            var COutBuffer = new COutputBuffer(aBuffer);
            
            COutBuffer.WriteVariant64(CurrCastleTID);
            COutBuffer.WriteVariant64(0);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCID_CLI_GUILDBATTLE_ADD_BT_TIME, COutBuffer.Length(), aBuffer);
        }
    }

    private void OnClick_g38_6_2_5_DropInfoBtn()
    {
        // Opens g38_10 with the selected castle TID as its value, then refreshes that popup's grid
        // with key 0.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_10", 0, TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_10", "g38_10_2_2_1_1_Grid", 0);
    }

    string Onxxx_g38_6_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        string strName = string.Empty;
        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        // With no castle selected the title is empty.
        if (CurrCastleTID > 0)
        {
            strName = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", CurrCastleTID);
        }
		return strName;
	}

    string Onxxx_g38_6_2_Center(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CurrCastleTID > 0)
        {
            // These four castles move the center panel 300 units right on x; every other castle
            // resets it to the origin, so switching away from one of the four snaps it back. A TID
            // of 0 leaves the position unchanged.
            if (CurrCastleTID == (long)eCastleTID.CC_CRAVARY_CORRIDOR || CurrCastleTID == (long)eCastleTID.CC_DEVIL_BUNKER
                || CurrCastleTID == (long)eCastleTID.CC_LORDS_STRONGHOLD_2ND || CurrCastleTID == (long)eCastleTID.CC_LORDS_STRONGHOLD_4TH)
                a_GO.transform.localPosition = new Vector3(300, 0, 0);
            else
                a_GO.transform.localPosition = Vector3.zero;
        }
        return string.Empty;
    }


	string Onxxx_g38_6_2_1_1_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        string strRemainCount = string.Empty;
        
        // Default text, shown when there is no selected castle or no member record: the fixed
        // "3/3".
        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
        strBuilder.Append(CSUtils.GetLocalString("CSG38_6__1")); // 남력
        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        strBuilder.Append("3/3");
        strRemainCount = strBuilder.ToString();

        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CurrCastleTID > 0)
        {
            long MyAID = CSPlayer.Instance.GetMyAID();
            PlayerData.CSGuildBattleMember GBM = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(CurrCastleTID, MyAID);
            if (GBM != null)
            {
                // The member's additional battle count is subtracted from the maximum to get what
                // remains.
                long nAddtitionalCount = GBM.GetVarValue((int)eCastleVAR.CV_ADDITIONAL_BATTLE_COUNT);
                long nMaxCount = GetMaxCount();
                strBuilder.Length = 0;

                // Example: additional count 1 and max 3 gives "2/3"; a count of 3 gives "0/3"; a
                // count of 4 is over the maximum and switches to the red "not possible" text
                // instead.
                if (nAddtitionalCount <= nMaxCount)
                {
                    long nRemainCount = nMaxCount - nAddtitionalCount;
                    strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
                    strBuilder.Append(CSUtils.GetLocalString("CSG38_6__1")); // 남력
                    strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    strBuilder.Append(nRemainCount);
                    strBuilder.Append("/");
                    strBuilder.Append(nMaxCount);
                }
                else
                {
                    strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    strBuilder.Append(CSUtils.GetLocalString("CSG38_6__15")); // 공성전 불가능!
                    strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
                strRemainCount = strBuilder.ToString();
            }
        }

        return strRemainCount;
	}

	string Onxxx_g38_6_2_1_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_6__2");	// 매일 4회까지 오전(0~ 12시)! 오후(12 ~ 24시)! 공성전 도전이 가능합니다.
	}

	string Onxxx_g38_6_2_1_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CurrCastleTID > 0)
        {
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
            strBuilder.Append(CSUtils.GetLocalString("CSG38_6__10")); // 최대 가능 수급량
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }

        return strBuilder.ToString();
	}

	string Onxxx_g38_6_2_1_5_Resource(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CurrCastleTID > 0)
        {
            // The three flags come from the Castle CSV row for the selected TID. Each positive
            // flag adds a line made of the localized resource name, the "max" word and the maximum
            // formatted as currency.
            long nSilverActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SILVER_ACTIVE", CurrCastleTID);
            long nIronActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_IRON_ACTIVE", CurrCastleTID);
            long nGoldActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_GOLD_ACTIVE", CurrCastleTID);

            if (nSilverActive > 0)
            {
                long nMaxSilver = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_SILVER", CurrCastleTID);

                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__11")); // 은
                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14")); // 최대
                strBuilder.Append(CSUtils.Instance.GetString_Currency(nMaxSilver));
                // A line break follows silver and iron but not gold. So when gold is active the
                // text has no trailing newline, and when gold is inactive the last line ends with
                // one.
                strBuilder.AppendLine();
            }

            if (nIronActive > 0)
            {
                long nMaxIron = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_IRON", CurrCastleTID);

                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__13")); // 철
                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14")); // 최대
                strBuilder.Append(CSUtils.Instance.GetString_Currency(nMaxIron));
                strBuilder.AppendLine();

            }

            if (nGoldActive > 0)
            {
                long nMaxGold = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_GOLD", CurrCastleTID);

                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__12")); // 금
                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14")); // 최대
                strBuilder.Append(CSUtils.Instance.GetString_Currency(nMaxGold));
            }
        }
        return strBuilder.ToString();
	}

	string Onxxx_g38_6_2_2_1_Timer(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        string strRemainTime = string.Empty;

        // This default text is returned when there is no castle, no member record, no leave time,
        // or less than one second left.
        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
        strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7")); // 공성전 불가능
        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        strRemainTime = strBuilder.ToString();

        long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CurrCastleTID > 0)
        {
            long MyAID = CSPlayer.Instance.GetMyAID();
            PlayerData.CSGuildBattleMember GBM = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(CurrCastleTID, MyAID);
            if (GBM != null)
            {
                long LeaveTime = GBM.GetVarValue((int)eCastleVAR.CV_LEAVE_CASTLE_TIME);
                if (LeaveTime > 0L)
                {

                    DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(LeaveTime);
                    // Re-entry opens two minutes after the recorded leave time, measured against
                    // the synced time from CSTimeManager.
                    lastTime = lastTime.AddMinutes(2);
                    TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                    double totalSec = diffTime.TotalSeconds;
                    if (totalSec >= 1)
                    {
                        // The remaining seconds are added to a default DateTime (midnight) so they
                        // can be formatted as a clock. Example: leave at 10:00:00 and now 10:00:25
                        // gives an end time of 10:02:00, so 95 s shows "00 : 01 : 35"; fractions
                        // of a second are not shown.
                        DateTime DefaultTime = new DateTime();
                        DefaultTime = DefaultTime.AddSeconds(totalSec);

                        strBuilder.Length = 0;

                        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
                        strBuilder.Append(CSUtils.GetLocalString("CSG38_6__3")); // 재입장 남은시간
                        strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                        strBuilder.Append(string.Format("{0:HH : mm : ss}", DefaultTime));

                        strRemainTime = strBuilder.ToString();
                        // Each evaluation with time left restarts the countdown coroutine, which
                        // from then on rewrites this same label.
                        UpdateRemainTime();
                    }
                }
            }
        }

        return strRemainTime;
	}

	string Onxxx_g38_6_2_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_6__4");
	}

	string Onxxx_g38_6_2_3_1_Token(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_6__5");
	}

	string Onxxx_g38_6_2_3_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();

        return strBuilder.ToString();
	}

	string Onxxx_g38_6_2_3_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_6__8");
	}

	string Onxxx_g38_6_2_3_3_0_0_0_GuildName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
        string guildName = string.Empty;
           
        // The row key is a guild UID; 0 or less gives an empty name.
        if (a_KeyValue > 0)
        {
             guildName = LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(a_KeyValue);
        }
        
        return guildName;
	}

	string Onxxx_g38_6_2_3_3_0_0_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        string stampCount = string.Empty;
           
        if (a_KeyValue > 0)
        {
            // Reads the count cached for this UID when UpdateGridControls built the list.
            stampCount = mGuildStampCountDic[a_KeyValue].ToString();
        }

        return stampCount;
	}

	string Onxxx_g38_6_2_3_3_1_0_GuildName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        string guildName = string.Empty;
           
        if (mSortedGuildList.Count > 1)
        {
            long aCardGiveGuildUID = mSortedGuildList[1];
             guildName = LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(aCardGiveGuildUID);
        }

        return guildName;
	}

	string Onxxx_g38_6_2_3_3_1_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        string stampCount = string.Empty;
        if (mSortedGuildList.Count > 1)
        {
            long aCardGiveGuildUID = mSortedGuildList[1];
            stampCount = mGuildStampCountDic[aCardGiveGuildUID].ToString();
        }
        return stampCount;
	}

	string Onxxx_g38_6_2_4_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

        // The button is enabled with one label constant while the battle state is active, and
        // disabled with the other constant otherwise.
        if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveBattleState() == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1568, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
        }

        return string.Empty;
	}

	string Onxxx_g38_6_2_4_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_6__6"); // 입장하기
	}

    /// <summary>
    /// Sets the timer label to the "not possible" text, then, if the member has a leave time,
    /// counts down to leave time plus two minutes. It rewrites the label every half second and
    /// restores the "not possible" text when less than one second remains. If the label or member
    /// record is missing, it ends after a single yield.
    /// </summary>
    IEnumerator EndedTimeLabelCoroutine()
    {
        GameObject go = GetGameObject("g38_6_2_2_1_Timer");
        StringBuilder strBuilder = new StringBuilder();

        if (go != null)
        {
            UILabel a_Label = go.GetComponent<UILabel>();
            if (a_Label != null)
            {
                strBuilder.Length = 0;
                strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7")); // 공성전 불가능
                strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                a_Label.text = strBuilder.ToString();

                // Unlike the label handler, this does not check that SelectCastleTID is positive
                // before looking up the member.
                long CurrCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
                long MyAID = CSPlayer.Instance.GetMyAID();
                PlayerData.CSGuildBattleMember GBM = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(CurrCastleTID, MyAID);
                if (GBM != null)
                {
                    long LeaveTime = GBM.GetVarValue((int)eCastleVAR.CV_LEAVE_CASTLE_TIME);
                    if (LeaveTime > 0L)
                    {
                        while (true)
                        {
                            // The end time and difference are recomputed on every pass, so the
                            // countdown follows the synced clock rather than counting frames.
                            DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(LeaveTime);
                            lastTime = lastTime.AddMinutes(2);
                            TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                            double totalSec = diffTime.TotalSeconds;
                            if (totalSec < 1)
                            {
                                strBuilder.Length = 0;

                                strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
                                strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7")); // 공성전 불가능
                                strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                                a_Label.text = strBuilder.ToString();
                                break;
                            }

                            DateTime DefaultTime = new DateTime();
                            DefaultTime = DefaultTime.AddSeconds(totalSec);

                            strBuilder.Length = 0;

                            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
                            strBuilder.Append(CSUtils.GetLocalString("CSG38_6__3")); // 재입장 남은시간
                            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                            strBuilder.Append(string.Format("{0:HH : mm : ss}", DefaultTime));
                            a_Label.text = strBuilder.ToString();
                            // The label updates twice a second; because the seconds are truncated,
                            // each whole second is shown for about two passes.
                            yield return new WaitForSeconds(0.5f);
                        }
                    }
                }
            }
        }
        yield return null;

    }

    /// <summary>
    /// The maximum is fixed at 3, the same value as the default "3/3" text in the count handler.
    /// </summary>
    private long GetMaxCount()
    {
        long nRet = 3;

        return nRet;
    }
    public void UpdateRemainTime()
    {
        // Stopping by name before starting ensures only one countdown runs at a time. Unity's
        // string-based StopCoroutine matches only coroutines started by string, as the next line
        // does.
        StopCoroutine("EndedTimeLabelCoroutine");
        StartCoroutine("EndedTimeLabelCoroutine");

    }



}
