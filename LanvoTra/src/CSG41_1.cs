/*
 * Shows the reward list for one special-mission group (the fixed m_SelectGID) in a grid, one row
 * per reward entry. A gain button sends a claim request for that group. UpdateGridControls fills
 * m_GridBuilder with one entry per reward TID, keyed by row index. The handlers registered in
 * InitUIManager then fill each row's controls by looking up that TID and asking the player's
 * nation data for its reward type, id, amount and claim state. Every seventh row gets a red
 * background, red mask, special colour and an effect. The icon handler wires press and release
 * tooltips to OnPressSelectUI and OnReleaseSelectUI. RefreshUI and InitUI re-run the grid and
 * re-evaluate the gain button and description label after the claim state changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG41_1 : UIManager2
{
    /// <summary>
    /// Group ID used as the key for the mission list, the title, the gain request and every
    /// completion check, so the screen only ever shows this one group.
    /// </summary>
    private const long m_SelectGID = 100;

    /// <summary>
    /// Holds the flag last passed to InitUI; it starts false.
    /// </summary>
    private bool mCheckReward = false;

    public CSG41_1()
    {

    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Each key is a control name in the prefab. The handler registered under it returns the text
    /// or sprite name for that control, plus a ScriptNameType telling which kind it is. Buttons are
    /// wired afterwards by InitButtonHandler.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g41_1_1_1_0_Title", Onxxx_g41_1_1_1_0_Title);
        SpecialControlHandler.Add("g41_1_2_1_0_0_0_BG", Onxxx_g41_1_2_1_0_0_0_BG);
        SpecialControlHandler.Add("g41_1_2_1_0_0_1_Day", Onxxx_g41_1_2_1_0_0_1_Day);
        SpecialControlHandler.Add("g41_1_2_1_0_0_2_1_Rarity", Onxxx_g41_1_2_1_0_0_2_1_Rarity);
        SpecialControlHandler.Add("g41_1_2_1_0_0_2_2_Icon", Onxxx_g41_1_2_1_0_0_2_2_Icon);
        SpecialControlHandler.Add("g41_1_2_1_0_0_2_3_Amount", Onxxx_g41_1_2_1_0_0_2_3_Amount);
        SpecialControlHandler.Add("g41_1_2_1_0_0_2_4_Grade", Onxxx_g41_1_2_1_0_0_2_4_Grade);
        SpecialControlHandler.Add("g41_1_2_1_0_0_3_Check", Onxxx_g41_1_2_1_0_0_3_Check);
        SpecialControlHandler.Add("g41_1_2_1_0_0_4_Mask", Onxxx_g41_1_2_1_0_0_4_Mask);
        SpecialControlHandler.Add("g41_1_2_2_GainBtn", Onxxx_g41_1_2_2_GainBtn);
        SpecialControlHandler.Add("g41_1_2_2_0_Name", Onxxx_g41_1_2_2_0_Name);
        SpecialControlHandler.Add("g41_1_2_3_Label", Onxxx_g41_1_2_3_Label);

        InitButtonHandler();
    }

    /// <summary>
    /// Builder of the reward grid, set in UpdateGridControls. Every row handler reads its row's TID
    /// through it and produces an empty result while it is still null.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder = null;
    /// <summary>
    /// Acts only on the reward grid object. When a new builder arrives, the data is rebuilt as one
    /// SortingData2 per TID, with KeyValue and par1 set to the row index and the TID. For a list
    /// [a, b, c], rows 0, 1 and 2 get a, b and c, and a handler called with a_KeyValue 1 gets b
    /// back from GetSortData_Par1(1).
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g41_1_2_1_0_Grid")
        {
            if (a_GridBuilder != null)
            {
                if (m_GridBuilder != null)
                {
                    // The builder being replaced is reinitialised with this manager before the
                    // reference is overwritten.
                    m_GridBuilder.InitDataWithoutDelete(this);
                }

                m_GridBuilder = a_GridBuilder;

                // Row order in the grid follows the order of this list.
                List<long> tidList = GetSpecialMissionTIDList(m_SelectGID);

                for (int i = 0; i < tidList.Count; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // The row index doubles as the handlers' a_KeyValue, which they use both to
                    // fetch the TID and to pick out every seventh row.
                    data.KeyValue = i;
                    data.par1 = tidList[i];

                    m_GridBuilder.AddData(i, data);
                }

                // The table is made only after all rows have been added.
                m_GridBuilder.AddMakeTable(this, false);
            }

            // Runs on every update of this grid, with or without a new builder, so the parent
            // UITable lays the rows out again.
            UITable tTable = m_GridBuilder.GetComponentInParent<UITable>();
            if (tTable)
            {
                tTable.Reposition();
            }
        }
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    protected void InitButtonHandler()
    {
        // Maps the back button and the gain button to methods by name; the gain button's enabled
        // state is set separately by Onxxx_g41_1_2_2_GainBtn.
        EventButtonAdder("g41_1_1_0_BackBtn", "OnBackButton");
        EventButtonAdder("g41_1_2_2_GainBtn", "OnClick_GainBtn");
    }

    private void OnClick_GainBtn()
    {
        // The claim request is only sent when the nation reports a gain TID above DEF_INIT_VALUE
        // for this group; otherwise the click does nothing.
        long tmpGainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
        if (tmpGainTID > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(tmpGainTID);
        }
    }

    // control

    // 타이틀
    private string Onxxx_g41_1_1_1_0_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The title is read from the SpecialMission table, column S_MISSION_NAME, keyed by the
        // group ID, so it is the same for every row.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        tmpRetVal = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_NAME", m_SelectGID);

        return tmpRetVal;
    }

    // 배경
    private string Onxxx_g41_1_2_1_0_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Both background children must exist. If either is missing, the handler returns null
        // rather than an empty string and leaves both children as they were.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        // 기본 BG
        Transform tmpDefBG = a_GO.transform.Find("g41_1_2_1_0_0_0_0_BG");
        if (tmpDefBG == null)
        {
            return null;
        }

        Transform tmpRedBG = a_GO.transform.Find("g41_1_2_1_0_0_0_1_BG");
        if (tmpRedBG == null)
        {
            return null;
        }

        // 7일마다 update
        if ((a_KeyValue + 1) % 7 == 0)
        {
            // (a_KeyValue + 1) % 7 == 0 selects row indices 6, 13, 20 and so on, i.e. the 7th,
            // 14th and 21st entries. Index 6 gives 7 % 7 = 0 and shows the red background, while
            // index 5 gives 6 and shows the default one.
            tmpDefBG.gameObject.SetActive(false);
            tmpRedBG.gameObject.SetActive(true);
        }
        else
        {
            tmpDefBG.gameObject.SetActive(true);
            tmpRedBG.gameObject.SetActive(false);
        }

        return tmpRetVal;
    }

    // 일차
    private string Onxxx_g41_1_2_1_0_0_1_Day(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Colours and sizes the day label by the same seventh-row rule and returns the
        // SR_MISSION_STR text of the row's TID from SpecialMissionReturn. Nothing is changed when
        // the builder is missing or the TID is not above DEF_INIT_VALUE.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        if (m_GridBuilder != null)
        {
            long tmpDayTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpDayTID > CSReadOnly.DEF_INIT_VALUE)
            {
                string tmpDayColor = string.Empty;
                bool tmpIsSpecial = false;
                if ((a_KeyValue + 1) % 7 == 0)
                {
                    tmpIsSpecial = true;
                    // Seventh rows use the special hex colour and font size 16, other rows the
                    // normal colour and size 15.
                    tmpDayColor = CSReadOnly.COLOR_HEX_DAILYEVENT_SPECIAL;
                }
                else
                {
                    tmpDayColor = CSReadOnly.COLOR_HEX_DAILYEVENT_NORMAL;
                }

                UILabel tmpLabel = a_GO.GetComponent<UILabel>();
                if (tmpLabel)
                {
                    Color tmpColor = Color.white;
                    // "#" is prepended to the hex constant so ColorUtility can read it as an HTML
                    // colour string.
                    ColorUtility.TryParseHtmlString("#" + tmpDayColor, out tmpColor);
                    tmpLabel.color = tmpColor;

                    if(tmpIsSpecial)
                    {
                        tmpLabel.fontSize = 16;
                    }
                    else
                    {
                        tmpLabel.fontSize = 15;
                    }
                }

                // The text is looked up even when the object has no UILabel; only the colour and
                // size steps depend on the label.
                tmpRetVal = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", tmpDayTID);
            }
        }

        return tmpRetVal;
    }

    // rarity
    private string Onxxx_g41_1_2_1_0_0_2_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Only item rewards get a rarity sprite, the item's grade background name. Commander and
        // resource rewards, or a missing TID, leave the empty string.
        a_ResultType = ScriptNameType.ImageName;
        string tmpRetVal = string.Empty;

        if (m_GridBuilder != null)
        {
            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // All reward lookups on this screen read column NUMBER_1 of the reward entry.
                CSEnum.SPECIAL_MISSION.REWARD_TYPE tmpRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                switch (tmpRewardType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            long tmpRewardPID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

                            tmpRetVal = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tmpRewardPID);
                        }
                        break;
                }
            }
        }

        return tmpRetVal;
    }

    // icon
    private string Onxxx_g41_1_2_1_0_0_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // For commander, item and resource rewards, registers press and release tooltip events on
        // the icon by method name, then returns the icon sprite name. A commander uses
        // CMD_PORTRAIT_MR, an item uses ITEM_ICON, and a resource casts the reward id to MoneyType
        // for its money icon. Other reward types get no events and an empty name.
        a_ResultType = ScriptNameType.ImageName;
        string tmpRetVal = string.Empty;

        if (m_GridBuilder != null)
        {
            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long tmpRewardPID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                if (tmpRewardPID > CSReadOnly.DEF_INIT_VALUE)
                {
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tmpRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

                    switch (tmpRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                // The reward id passed here comes back as a_TID in
                                // OnPressSelectUI.
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                                                    "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                                                    "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                                
                                tmpRetVal = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", tmpRewardPID); 
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                     "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                                                    "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                                
                                tmpRetVal = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tmpRewardPID); 
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                                                                    "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpRewardPID, a_GO,
                                                                                                    "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                                
                                tmpRetVal = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)tmpRewardPID);
                            }
                            break;
                    }
                }
            }

            // 7일마다 update
            if ((a_KeyValue + 1) % 7 == 0)
            {
                // Runs on every seventh row whenever the builder exists, even without a valid TID.
                // Each call plays a new effect at the icon's local origin and sets its local scale
                // to one.
                GameObject tmpObj = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_LoginCheck_03",
                                                                                new Vector3(0f, 0f, 0f),
                                                                                a_GO.transform);
                if (tmpObj)
                {
                    tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        

        return tmpRetVal;
    }

    // amount
    private string Onxxx_g41_1_2_1_0_0_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Formats the amount with "N0", so 1500 becomes "1,500" in a culture that groups with
        // commas. Amounts of 1 or less, and reward types outside the three listed, show an empty
        // string.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        if (m_GridBuilder != null)
        {
            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long tmpAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                if (tmpAmount > 1)
                {
                    string tmpStrAmount = string.Format("{0:N0}", tmpAmount);
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tmpRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

                    switch (tmpRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                tmpRetVal = tmpStrAmount;
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                tmpRetVal = tmpStrAmount;
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                tmpRetVal = tmpStrAmount;
                            }
                            break;
                    }
                }
            }
        }

        return tmpRetVal;
    }

    // grade
    private string Onxxx_g41_1_2_1_0_0_2_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Hides every UISprite under the object, inactive ones included, then shows the first
        // tmpGradeCount of them. The first tmpAwkCount of those get sprite DEF_NAME_UI_1309 and
        // the rest DEF_NAME_UI_1308. With grade 5 and awakening 2, sprites 0 and 1 use 1309 and
        // sprites 2 to 4 use 1308. Nothing is done while the object is inactive in the hierarchy.
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy)
        {
            UISprite[] uiGradeArray = a_GO.GetComponentsInChildren<UISprite>(true);
            if (uiGradeArray != null)
            {
                for(int i=0; i<uiGradeArray.Length; i++)
                {
                    uiGradeArray[i].gameObject.SetActive(false);
                }

                if (m_GridBuilder != null)
                {
                    long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
                    if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
                    {
                        long tmpGradeCount = 0;
                        long tmpAwkCount = 0;

                        long tmpRewardPID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                        if (tmpRewardPID > CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.SPECIAL_MISSION.REWARD_TYPE tmpRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

                            switch (tmpRewardType)
                            {
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                                    {
                                        tmpGradeCount = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(tmpRewardPID);
                                        tmpAwkCount = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(tmpRewardPID);
                                    }
                                    break;
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                                    {
                                        // Items only get grade and awakening counts when their
                                        // type is an equipment type; other items keep zero, so no
                                        // sprites are shown.
                                        long tmpItemCalc = CSItemBasicInfo.Instance.GetItemType_TID(tmpRewardPID);

                                        if (CSItemBasicInfo.Instance.IsEquipType(tmpItemCalc))
                                        {
                                            tmpGradeCount = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tmpRewardPID);
                                            tmpAwkCount = CSItemBasicInfo.Instance.GetItemAwakening_TID(tmpRewardPID);
                                        }
                                    }
                                    break;
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                                    {
                                        // none
                                    }
                                    break;
                            }
                        }

                        UIGrid tmpGrid = a_GO.GetComponent<UIGrid>();
                        if (tmpGrid != null)
                        {
                            for (int i = 0; i < tmpGradeCount; i++)
                            {
                                uiGradeArray[i].gameObject.SetActive(true);

                                if (tmpAwkCount > i)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(uiGradeArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(uiGradeArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }
                            // Lets the UIGrid lay out the sprites that remain visible.
                            tmpGrid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    // check
    private string Onxxx_g41_1_2_1_0_0_3_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The check mark stays active and is shown or hidden only through its alpha: 1 once the
        // row's reward is claimed for this group, 0 otherwise. A row without a valid TID keeps
        // whatever alpha it had.
        a_ResultType = ScriptNameType.None;
        string tmpRetVal = string.Empty;

        if(m_GridBuilder != null)
        {
            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, tmpRewardGTID))
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                }
            }
        }

        return tmpRetVal;
    }

    // mask
    private string Onxxx_g41_1_2_1_0_0_4_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Picks the default or red mask by the seventh-row rule, as the background handler does.
        // Only the chosen mask's alpha is then set, 1 when claimed and 0 when not. The handler
        // returns null if either mask child is missing, and does nothing while the builder is
        // null.
        a_ResultType = ScriptNameType.None;
        string tmpRetVal = string.Empty;

        if(m_GridBuilder != null)
        {
            // 기본 BG
            Transform tmpDefMask = a_GO.transform.Find("g41_1_2_1_0_0_4_0_Mask");
            if(tmpDefMask == null)
            {
                return null;
            }

            Transform tmpRedMask = a_GO.transform.Find("g41_1_2_1_0_0_4_1_Mask");
            if (tmpRedMask == null)
            {
                return null;
            }

            GameObject tmpMaskObj = null;

            // 7일마다 update
            if ((a_KeyValue + 1) % 7 == 0)
            {
                tmpDefMask.gameObject.SetActive(false);
                tmpRedMask.gameObject.SetActive(true);

                tmpMaskObj = tmpRedMask.gameObject;
            }
            else
            {
                tmpDefMask.gameObject.SetActive(true);
                tmpRedMask.gameObject.SetActive(false);

                tmpMaskObj = tmpDefMask.gameObject;
            }

            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, tmpRewardGTID))
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(tmpMaskObj, 1f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(tmpMaskObj, 0f);
                }
            }
        }

        return tmpRetVal;
    }
    
    // ok label
    private string Onxxx_g41_1_2_1_0_0_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns the localised string under key CSG41_1__2.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        tmpRetVal = CSUtils.GetLocalString("CSG41_1__2");

        return tmpRetVal;
    }
    
    // gainbtn
    private string Onxxx_g41_1_2_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The button is enabled at full alpha only when the nation has a gain TID for this group;
        // otherwise it is disabled and fully transparent. The empty return leaves its text to the
        // name handler.
        a_ResultType = ScriptNameType.None;

        if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID))
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
        }

        return string.Empty;
    }

    // 버튼명
    private string Onxxx_g41_1_2_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The button caption is the localised string under key CSG41_1__3.
        string tmpRetVal = CSUtils.GetLocalString("CSG41_1__3");

        return tmpRetVal;
    }
    
    // desc
    private string Onxxx_g41_1_2_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Uses the same IsRewardExistGainTID check as the gain button, but inverted. The
        // description text CSG41_1__4 appears only while the button is disabled, and is empty
        // otherwise.
        a_ResultType = ScriptNameType.StringName;
        string tmpRetVal = string.Empty;

        if (!CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID))
        {
            tmpRetVal = CSUtils.GetLocalString("CSG41_1__4");
        }

        return tmpRetVal;
    }

    // etc function
    private List<long> GetSpecialMissionTIDList(long a_GID)
    {
        // Returns the reward TIDs for the given group from the dictionary data manager;
        // UpdateGridControls turns each one into a grid row.
        return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }

    /// <summary>
    /// Called by name through the tooltip events registered in the icon handler. The row index is
    /// read from the pressed object's UIContents to find the row's reward type, while the id shown
    /// is a_TID. A commander opens s4_4 and an item opens s4_6, each with that id. A resource opens
    /// s4_1 and sets its text to the resource description for the id cast to MoneyType.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_TID)
    {
        UIContents tmpContents = a_GO.GetComponent<UIContents>();
        long tmpDataIndex = tmpContents.GetKeyValue();
        // The index must exceed DEF_BASE_VALUE before it is used to read grid data; the TID and id
        // checks then use DEF_INIT_VALUE.
        if (tmpDataIndex > CSReadOnly.DEF_BASE_VALUE)
        {
            long tmpRewardGTID = m_GridBuilder.GetSortData_Par1((int)tmpDataIndex);
            if (tmpRewardGTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long tmpSelectPID = a_TID;
                if (tmpSelectPID > CSReadOnly.DEF_INIT_VALUE)
                {
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE tmpRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(tmpRewardGTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                    switch (tmpRewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, tmpSelectPID, false);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, tmpSelectPID, false);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                CSS4_1 tmpS4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                                if (tmpS4_1 != null)
                                {
                                    tmpS4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)tmpSelectPID));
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
        // Closes each of s4_4, s4_5, s4_6 and s4_1 that is open, whichever of them the press
        // opened.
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

    private void RefreshGrid()
    {
        // Requests an update of the reward grid, addressed by window name g41_1 and grid name.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g41_1", "g41_1_2_1_0_Grid", 0);
    } 

    public void RefreshUI()
    {
        RefreshGrid();

        // Tells the gain button and the description label to update, so both re-run their
        // IsRewardExistGainTID check after the grid refresh.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g41_1_2_2_GainBtn");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g41_1_2_3_Label");
    }

    public void InitUI(bool checkReward)
    {
        // The flag is stored before the refresh, so it is already set while the grid and controls
        // update.
        mCheckReward = checkReward;

        RefreshUI();
    }
}
