/*
 * Drives a panel for one special mission group: header controls (banner, title, claim button,
 * notice text and active period) and a grid with one row per mission TID in the group. OnMsg2
 * records the group in m_SelectGID. UpdateGridControls then fills the grid with that group's TIDs,
 * storing the row index as KeyValue and the TID as par1. Each row callback turns its key value
 * back into the TID through GetSortData_Par1 and reads reward type, TID, amount and claim state
 * from the player's nation. Reward icons register press and release events that open and close a
 * tooltip window chosen by reward type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CSG29_3 : UIManager2
{
    // 그리드 빌더
	private NGUIGridBuilder		m_GridBuilder	= null;
    // 특수 임무 그룹 ID
    private long                m_SelectGID     = CSReadOnly.DEF_INIT_VALUE;

    public CSG29_3()
    {
    }

    /// <summary>
    /// Teardown is left entirely to Release from the base UI manager.
    /// </summary>
    protected override void OnDestroy()
	{
		Release();
    }

    /// <summary>
    /// Maps control names to callbacks; each callback returns a string and sets a_ResultType to say
    /// whether it is an image or a text. Callbacks that change the object themselves report None
    /// and return an empty string.
    /// </summary>
    protected override void InitUIManager()
	{
        // [idname] Control
        SpecialControlHandler.Add("g29_3_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_0_BG));
        SpecialControlHandler.Add("g29_3_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_1_Title));
        SpecialControlHandler.Add("g29_3_1_1_2_GainBtn", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_2_GainBtn));
        SpecialControlHandler.Add("g29_3_1_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_2_1_Name));
        SpecialControlHandler.Add("g29_3_1_1_3_Desc", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_3_Desc));
        SpecialControlHandler.Add("g29_3_1_1_4_Date", new ProcessSpecialControlFn(Onxxx_g29_3_1_1_4_Date));

        // Controls inside each grid row; these callbacks treat a_KeyValue as the row index the
        // grid stored in KeyValue.
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_0_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_0_RarityBG));
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_1_Icon));
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_2_Amount", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_2_Amount));
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_3_Date", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_3_Date));
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_4_1_Icon));
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_4_2_Label", new ProcessSpecialControlFn(Onxxx_g29_3_2_1_1_1_1_0_4_2_Label));

        // [idname] Button
		InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // The grid fill, the claim click and the completion checks all read m_SelectGID, so it is
        // updated before the base handler runs.
        m_SelectGID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // The base update runs first; only the reward grid object with a non-null builder gets the
        // extra filling below.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g29_3_2_1_1_1_Grid" && a_GridBuilder != null)
		{
            // 기존 맵 정보 날리기
			if(m_GridBuilder != null)
			{
				// The builder kept from an earlier update has its data reset through
				// InitDataWithoutDelete before the field is pointed at the new builder.
				m_GridBuilder.InitDataWithoutDelete(this);
			}
			m_GridBuilder	= a_GridBuilder;

            // 목록
            List<long> tTIDList = GetSpecialMissionTIDList(m_SelectGID);
            // An empty TID list adds no rows, but the table is still built below.
            for (int i = 0; i < tTIDList.Count; ++i)
            {
                // 데이터 추가
                var tSortingData2           = new LanvoTra.SortingData2();
                // Example: TIDs [501, 502] give row 0 with par1 501 and row 1 with par1 502; the
                // row callbacks later look up par1 by the row index.
                tSortingData2.KeyValue      = i;
                tSortingData2.par1          = tTIDList[i];

                m_GridBuilder.AddData(i, tSortingData2);
            }
			// The table is built only after every row has been added.
			m_GridBuilder.AddMakeTable(this, false);
		}
    }

    public override void OnBackButton()
    {
        // Removes the g29_1 UI before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

        base.OnBackButton();
    }
    #region // [idname] Button //
	protected void InitButtonHandler()
	{
		// The handler is given by name, and the string matches the method below, so the two must
		// be renamed together.
		EventButtonAdder_ParamGameObject("g29_3_1_1_2_GainBtn", "OnClick_g29_3_1_1_2_GainBtn");
    }
	private void OnClick_g29_3_1_1_2_GainBtn(GameObject a_GO)
	{
        // 수령 가능 보상 보유 여부
        long tGain = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
        // A request is sent only when the nation returns a TID above DEF_INIT_VALUE; otherwise the
        // click does nothing.
        if (tGain > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(tGain);
        }
    }
#endregion

    #region // Special Control //
    private string Onxxx_g29_3_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string tResultString = string.Empty;

        // A key value of zero or less leaves the banner image name empty.
        if (a_KeyValue > 0)
        {
            tResultString = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
        }
        return tResultString;
    }
    private string Onxxx_g29_3_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tResultString = string.Empty;

        if (a_KeyValue > 0)
        {
            // Title text comes from the S_MISSION_INTRO column of the SpecialMission table for
            // this key.
            tResultString = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
        }
        return tResultString;
    }
    private string Onxxx_g29_3_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_KeyValue > 0)
        {
            // The claim button is enabled at full alpha when a claimable reward exists and
            // disabled at zero alpha when none does. For key values of zero or less its state is
            // not touched.
            if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue) == true)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
            }
        }
        return string.Empty;
    }
    private string Onxxx_g29_3_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG29_3__1");
    }
    private string Onxxx_g29_3_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tResultString = string.Empty;

        if (a_KeyValue > 0)
        {
            // Only an S_MISSION_AUTOGAIN value of 1 shows the localized notice; any other value
            // leaves the text empty.
            long tState = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
            if (tState == 1)
            {
                tResultString = CSUtils.GetLocalString("CSG29_3__2");
            }
        }
        return tResultString;
    }
    private string Onxxx_g29_3_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder tResultString = new StringBuilder();

        if (a_KeyValue > 0)
        {
            // Only an S_MISSION_ACTIVETYPE value of 1 shows a period. For other values the builder
            // stays empty and an empty string is returned.
            long tState = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
            if (tState == 1)
            {
                // The start and end times are read from two global variables and formatted as
                // "start ~ end" with the same month-day-hour-minute format.
                long tSMISSION_START_TIME   = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209);
                long tSMISSION_END_TIME     = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211);

                tResultString.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(tSMISSION_START_TIME));
                tResultString.Append(" ~ ");
                tResultString.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(tSMISSION_END_TIME));
            }
        }

        return tResultString.ToString();
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            // Each row callback turns its row index back into the mission TID stored as par1; a
            // value not above DEF_INIT_VALUE leaves the result empty.
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // 보상 구분
                CSEnum.SPECIAL_MISSION.REWARD_TYPE tRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                // Commander and resource rewards share the DEF_NAME_UI_1079 background. Items use
                // the grade background of the reward item TID. Any other type leaves the name
                // empty.
                switch (tRewardType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            tResultString = CSReadOnly.DEF_NAME_UI_1079;
                        }
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            long tRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                            tResultString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tRewardTID);
                        }
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            tResultString = CSReadOnly.DEF_NAME_UI_1079;
                        }
                        break;
                }
            }
        }

        return tResultString;
    }
    private string Onxxx_g29_3_2_1_1_1_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // 보상TID
                long tRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                // A row with no valid reward TID gets no icon and no tooltip events.
                if (tRewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    // 보상 구분
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                    switch (tRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                // Each branch registers both a press and a release event on the
                                // icon before picking its image. The handlers are named by string,
                                // so they must match OnPressSelectUI and OnReleaseSelectUI below.
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                tResultString = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", (long)tRewardTID);
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                tResultString = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tRewardTID);
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                // For resource rewards the reward TID is cast to MoneyType, so
                                // here it holds a money type value rather than a table key.
                                tResultString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)tRewardTID);
                            }
                            break;
                    }
                }
            }
        }
        return tResultString;
    }
    private string Onxxx_g29_3_2_1_1_1_1_0_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // 보상수량
                long tRewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                // Amounts of 1 or less show no text. Example: 1500 is formatted with N0 as "1,500"
                // under a culture that uses comma group separators.
                if (tRewardAmount > 1)
                {
                    string tCombineString   = string.Format("{0:N0}", tRewardAmount);
                    // 보상 구분
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                    // All three known reward types show the same formatted amount; any other type
                    // leaves the text empty.
                    switch (tRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                tResultString = tCombineString;
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                tResultString = tCombineString;
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                tResultString = tCombineString;
                            }
                            break;
                    }
                }
            }
        }

        return tResultString;
    }
    private string Onxxx_g29_3_2_1_1_1_1_0_3_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The row text is the SR_MISSION_STR entry of the SpecialMissionReturn table for
                // the row's mission TID.
                tResultString = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", tReturnTID);
            }
        }

        return tResultString;
    }
    private string Onxxx_g29_3_2_1_1_1_1_0_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // Completion is checked for the pair of m_SelectGID and the row's TID. The icon
                // sprite is shown at alpha 1 when complete and hidden at alpha 0 otherwise.
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, tReturnTID) == true)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1.0f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.0f);
                }
            }
        }

        return tResultString;
    }
    private string Onxxx_g29_3_2_1_1_1_1_0_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tResultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The label shows localized text only when the row's reward has been claimed;
                // otherwise it stays empty.
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, tReturnTID) == true)
                {
                    tResultString = CSUtils.GetLocalString("CSG29_3__3");
                }
            }
        }

        return tResultString;
    }
    #endregion

    #region // 특수 임무 보상 목록 //
    private List<long> GetSpecialMissionTIDList(long a_GID)
    {
        // UpdateGridControls reads Count on the result directly, so the returned list is used
        // as-is.
        return  TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }
    #endregion


    #region // 아이콘 툴팁 //
    public void OnPressSelectUI(GameObject a_GO, long a_TID)
    {
        // The row is found again from the UIContents key value on the pressed object. The reward
        // TID comes from the event itself as a_TID.
        UIContents tUIContents = a_GO.GetComponent<UIContents>();
        long tKeyValue = tUIContents.GetKeyValue();

        // Key values not above DEF_BASE_VALUE open no tooltip.
        if (tKeyValue > CSReadOnly.DEF_BASE_VALUE)
        {
            long tReturnTID = m_GridBuilder.GetSortData_Par1((int)tKeyValue);
            if (tReturnTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long tRewardTID = a_TID;
                if (tRewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    // 보상 구분
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tRewardType= CSPlayer.Instance.GetPlayerNation().GetRewardType(tReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                    // The reward type is looked up again from the row's mission TID. Commanders
                    // open s4_4 and items open s4_6, both keyed by the reward TID. Resources open
                    // s4_1 and set its text to the resource description for the money type.
                    switch (tRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, tRewardTID, false);
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, tRewardTID, false);
                            }
                            break;

                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                CSS4_1 tComToolTip = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                                if (tComToolTip != null)
                                {
                                    tComToolTip.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)tRewardTID));
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        // Release closes every one of these tooltip windows that is open, whichever reward type
        // was pressed, so one handler serves all rows.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }
    #endregion
}
