/*
 * Runs the sweep result screen. Each UI control name is registered to a handler that returns label
 * text or a sprite name, and handlers that return None set the control directly. Three grids are
 * built: a row per sweep run, nested drop slots inside each row, and the formation's commanders.
 * Opening the screen saves the current player and commander level and experience, and InitUI sets
 * the nation and troops TIDs and builds the commander grid. A sweep request locks input and clears
 * mSweepResult; the response is stored through UpdateData. BeginResultAction then reveals the
 * loot, animates the experience bars from the saved values to the live ones, and after
 * m_TotalActionTime saves the values again and unlocks input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// CSG10_17
/// -소탕결과
/// </summary>
public class CSG10_17 : UIManager2
{
    /// <summary>
    /// Stay 0 until InitUI sets them. The sweep button's clear check, the required-order lookup and
    /// the request all use this pair.
    /// </summary>
    private long m_NationTID = 0L;
    private long m_TroopsTID = 0L;

    /// <summary>
    /// Cleared before each request and filled from the response by UpdateData. resultDic maps a
    /// 1-based run number to that run's drop list, and maxCount is the number of runs.
    /// </summary>
    private SweepResult mSweepResult = new SweepResult();

    /// <summary>
    /// Values saved before each sweep, keyed by commander UID; the bars animate from these to the
    /// current values.
    /// </summary>
    Dictionary<long, Dictionary<LanvoTra.ENUMLIST, object>> m_DicMYOldValue = new Dictionary<long, Dictionary<LanvoTra.ENUMLIST, object>>();     // 지휘관(UID), 지휘관 속성.
    /// <summary>
    /// Written only by SaveOldValue. The player level label, bar and percentage show these saved
    /// values until OnUpdatePlayerEXP animates from them to the live values.
    /// </summary>
    long m_PlayerOldLevel = 0L; // 플레이어 LVL, 클라에서 개인적으로 관리.
    long m_PlayerOldExp = 0L;   // 플레이어 EXP, 클라에서 개인적으로 관리.
    /// <summary>
    /// Filled from the PExp table for the saved level, not the live one. It divides the saved
    /// experience both for the initial bar and for the first pass of the level-up animation.
    /// </summary>
    long m_PlayerOldReqExp = 0L; //플레이어 EXP, 클라에서 개인적으로 관리.

    /// <summary>
    /// Set when the commander grid is built in UpdateGridControls. BeginExpAction looks up
    /// commander cards in it by UID, and while it is null no commander bar is animated.
    /// </summary>
    NGUIGridBuilder m_CMDgrid = null;

    /// <summary>
    /// Only the total time gates the input unlock and re-save; the loot and experience timers run
    /// alongside it.
    /// </summary>
    float m_TotalActionTime = 1.5f;
    /// <summary>
    /// Measured from the start of BeginLootAction: the drop covers lift at 0.7 seconds, the sweep
    /// effect is destroyed at 1.0 seconds, and the experience bars get 1.5 seconds.
    /// </summary>
    float m_LootOpenDelayTime = 0.7f;
    float m_LootActionTime = 1.0f;
    float m_ExpActionTime = 1.5f;

    protected override void OnDestroy()
    {
        // self Release
        Release();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    //3rd Init.
    protected override void InitUIManager()
    {
        // Special Handler.
        //----------------------------------------------------------
        SpecialControlHandler.Add("g10_17_1_0_Title", Onxxx_g10_17_1_0_Title);
        // The base class calls the handler registered under a control's name on each refresh. The
        // returned ScriptNameType tells it whether the string is label text, a sprite name, or
        // nothing because the handler changed the control itself.
        SpecialControlHandler.Add("g10_17_1_3_2_0_Label", Onxxx_g10_17_1_3_2_0_Label);
        SpecialControlHandler.Add("g10_17_1_3_3_0_Label", Onxxx_g10_17_1_3_3_0_Label);
        SpecialControlHandler.Add("g10_17_1_3_1_2_Label", Onxxx_g10_17_1_3_1_2_Label);

        // uiS1_g10_17_1_1_0_Grid
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_1_0_Num", Onxxx_g10_17_1_1_0_0_0_1_0_Num);
        // The cover is re-enabled on every refresh, so each rebuilt run row starts with its drops
        // hidden until BeginLootAction lifts the covers.
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_0_2_BG", Onxxx_ItemCoverSprite);
        // These slot handlers read KeyVar as the run number and keyValue as the drop index, the
        // pair that UpdateGridControls stores in each slot's sort data.
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_1_Icon", Onxxx_SweepItemGridIcon);
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_2_Amount", Onxxx_SweepItemGridAmount);
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_3_Rarity", Onxxx_SweepItemGridRarity);
        SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_4_Grade", Onxxx_SweepItemGridGrade);

        // uiS1_g10_17_1_2_0_PlayerExp
        SpecialControlHandler.Add("g10_17_1_2_0_1_1_Icon", Onxxx_PlayerIcon);
        SpecialControlHandler.Add("g10_17_1_2_0_2_Name", Onxxx_PlayerName);
        SpecialControlHandler.Add("g10_17_1_2_0_3_1_Label", Onxxx_PlayerLevel);
        SpecialControlHandler.Add("g10_17_1_2_0_4_Exp", Onxxx_PlayerExp);
        SpecialControlHandler.Add("g10_17_1_2_0_4_2_Label", Onxxx_PlayerExpLabel);
        SpecialControlHandler.Add("g10_17_1_2_0_5_Levelup", Onxxx_PlayerLevelup);

        // uiS1_g10_17_1_2_1_0_Grid
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_1_Icon", Onxxx_CmdIcon);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_2_Enchant", Onxxx_CmdEnchant);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_3_Grade", Onxxx_CmdGrade);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_2_Name", Onxxx_CmdName);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_3_1_Label", Onxxx_CmdLevel);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_4_Exp", Onxxx_CmdExp);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_4_2_Label", Onxxx_CmdExpLabel);
        SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_5_Levelup", Onxxx_CmdLevelup);

        // init ButonHandler.
        //----------------------------------------------------------
        this.InitButtonHandler();

        // save OldValue
        this.SaveOldValue();
    }

    //Update Grid Controls.
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // The base update runs first; the name checks below then fill the three grids this screen
        // owns.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // update grid.
        if (a_GO.name == "g10_17_1_1_0_0_Grid")
        {
            if (a_GridBuilder != null)
            {
                // The sequence is InitDataWithoutDelete, then AddData for each entry, then
                // AddMakeTable to create the children; each branch below follows it.
                a_GridBuilder.InitDataWithoutDelete(this);

                // One row per run: a single sweep fills one row and a ten-run sweep fills ten,
                // keyed 1 to maxCount to match the keys in resultDic.
                long MAX_GRID_SIZE = this.mSweepResult.maxCount;

                // Before a response arrives maxCount is 0 after Reset, so the run grid is built
                // with no rows.
                for (int i = 0; i < MAX_GRID_SIZE; i++)
                {
                    SortingData2 data = new SortingData2();
                    // Row keys start at 1 because resultDic is keyed by run number, and the row
                    // number label leaves key 0 blank.
                    data.KeyValue = (long)(i + 1);

                    a_GridBuilder.AddData(i, data);
                }

                // The children exist only after this call, which is why the nested item grids can
                // be filled in the loop below.
                a_GridBuilder.AddMakeTable(this);

                UIScrollView scrollView = a_GridBuilder.GetComponentInParent<UIScrollView>();
                if (scrollView)
                {
                    scrollView.ResetPosition();
                    // After a ten-run sweep the view is dragged to the far end once the position
                    // is reset.
                    if (this.mSweepResult.maxCount == 10)
                    {
                        // A drag amount of 1 on the vertical axis moves the view to the end of its
                        // range.
                        scrollView.SetDragAmount(0, 1, false);
                    }
                }

                // The per-run item grids are rebuilt here because each row only gets its keyValue
                // once the outer table has been made.
                for (int i = 0, imax = a_GridBuilder.GetChildCount(); i < imax; i++)
                {
                    // Each row child holds one nested item grid. Its UIContents key is the run
                    // number given to it in the loop above.
                    GameObject child = a_GridBuilder.GetChild(i);
                    NGUIGridBuilder gridBuilder = child.GetComponentInChildren<NGUIGridBuilder>();

                    if (gridBuilder != null)
                    {
                        UIContents uiContents = child.GetComponent<UIContents>(); //uiL_UI_ITEM_SWEEP_GRID_ROW
                        long keyValue = uiContents.GetKeyValue();
                        // This recursive call passes the nested grid's own GameObject, whose name
                        // matches the item-grid branch below, along with the run number.
                        this.UpdateGridControls(gridBuilder.gameObject, gridBuilder, keyValue);
                    }
                }
            }
        }
        else if (a_GO.name == "g10_17_1_1_0_0_0_2_0_Grid")
        {
            if (a_GridBuilder != null)
            {
                a_GridBuilder.InitDataWithoutDelete(this);
                // Update Grid
                if (this.mSweepResult.resultDic.ContainsKey(a_KeyValue))
                {
                    // The list holds the drops of run a_KeyValue in response order.
                    List<DropItemData> dic = this.mSweepResult.resultDic[a_KeyValue];
                    List<long> List_Lastsort = new List<long>();
                    // Each run row always gets at least six slots so the row keeps its layout;
                    // slots past the drop count display empty because the slot handlers check the
                    // index range.
                    int table_Maxcount = Mathf.Max(dic.Count, 6);  // count < 6, 6개 임시 생성
                    // index counts slots already filled. It drifts from i whenever a drop is
                    // moved, because a moved drop is skipped here and placed after the loop.
                    int index = 0;
                    for (int i = 0; i < table_Maxcount; i++)
                    {
                        // Only real drops can be moved to the end; the padding indexes past
                        // dic.Count are placed in order.
                        if (dic.Count > i)
                        {
                            // 제련석, 승급석인경우 마지막 으로 정렬.
                            if (dic[i].type == 3 && dic[i].tid == 50)
                            {
                                List_Lastsort.Add(i);
                                continue;
                            }
                            else if (dic[i].type == 3 && dic[i].tid == 200)
                            {
                                List_Lastsort.Add(i);
                                continue;
                            }
                        }

                        SortingData2 data = new SortingData2();
                        data.VarName = a_KeyValue;
                        // VarName carries the run number and KeyValue the drop index. The slot
                        // handlers and OnPressSelectUI read these back to find the drop.
                        data.KeyValue = (long)(i);

                        // Example: three drops where drop 1 is type 3 tid 50. The row has 6 slots:
                        // drop 0 goes to slot 0, drop 2 to slot 1, indexes 3 to 5 to slots 2 to 4,
                        // and drop 1 is placed at slot 5 after the loop.
                        a_GridBuilder.AddData(index, data);
                        index++;
                    }

                    for (int i = 0; i < List_Lastsort.Count; i++)
                    {
                        SortingData2 data = new SortingData2();
                        data.VarName = a_KeyValue;
                        // The moved entries carry their drop index, so the slot handlers show
                        // them like any other drop.
                        data.KeyValue = (long)List_Lastsort[i];

                        // The moved entries fill the last slots of the row. With 6 slots and two
                        // moved entries, they land at positions 4 and 5 after the four kept slots
                        // at 0 to 3.
                        a_GridBuilder.AddData(i + table_Maxcount - List_Lastsort.Count, data);
                    }
                }

                // The table is made even when the run is absent from resultDic, which leaves an
                // empty row.
                a_GridBuilder.AddMakeTable(this);

                UIScrollView scrollView = a_GridBuilder.GetComponentInParent<UIScrollView>();
                if (scrollView)
                {
                    scrollView.ResetPosition();
                }
            }
        }
        else if (a_GO.name == "g10_17_1_2_1_0_0_Grid")
        {
            if (a_GridBuilder != null)
            {
                a_GridBuilder.InitDataWithoutDelete(this);

                // Commanders come from the current formation, and those already at the level cap
                // with no level gained sort behind the rest.
                List<long> result = this.GetSortedCMDList();

                for (int i = 0; i < result.Count; i++)
                {
                    SortingData2 data = new SortingData2();
                    data.KeyValue = result[i];

                    a_GridBuilder.AddData(i, data);
                }

                a_GridBuilder.AddMakeTable(this);

                // Kept so BeginExpAction can find each commander's card by UID when the experience
                // animation starts.
                this.m_CMDgrid = a_GridBuilder;
            }

            // This runs even when a_GridBuilder is null, in which case the lookup throws.
            UIScrollView scrollView = a_GridBuilder.GetComponentInParent<UIScrollView>();
            if (scrollView)
            {
                scrollView.ResetPosition();
            }
        }
    }

    protected void InitButtonHandler()
    {
        // The sweep buttons pass 1 or 10 as the count argument of OnClickSweepBtn; the close
        // button takes none.
        EventButtonAdder("g10_17_0_2_ExitBtn", "OnClickCloseBtn");

        EventButtonAdder("g10_17_1_3_2_Sweep1Btn", "OnClickSweepBtn", 1);
        EventButtonAdder("g10_17_1_3_3_Sweep10Btn", "OnClickSweepBtn", 10);
    }

    //close button.
    private void OnClickCloseBtn()
    {
        OnBackButton();
    }

    //sweep button.
    private void OnClickSweepBtn(long count)
    {
        // The checks run in this order: stage cleared, sweep items held, military order. The first
        // one that fails shows its message and returns before input is locked or anything is sent.
        bool isClear = CSPlayer.Instance.GetPlayerInfo().IsClearTroopsPos(this.m_NationTID, this.m_TroopsTID);
        if (!isClear)
        {
            MsgSystem2.Instance.OnMessage("SYS_SWEEP_WARNING");
            return;
        }

        // Example: holding 7 sweep items and pressing the ten-run button fails here with the
        // lack-of-items message.
        long haveCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
        // A ten-run sweep needs ten sweep items in stock; a partial run is never attempted.
        if (haveCount < count)
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_SWEEP_ITEM");
            return;
        }

        long level = CSPlayer.Instance.GetMyOrder();
        // Reads the required order for this troops position from the TroopsPosition table.
        long tPosLV = CSVDataParser.Instance.GetCSVIntData(
                    "TroopsPosition",
                    "TPOS_NEED_ORDER",
                    this.m_TroopsTID);

        // The required order scales with the run count, so ten runs need ten times the table
        // value.
        tPosLV *= count;

        // Example: a table value of 30 with count 10 requires an order of at least 300; a player
        // at 250 can sweep once but not ten times.
        if (level < tPosLV)
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_MILITARY");
            return;
        }

        // Lock Control.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        // Protocol..
        this.mSweepResult.Reset();
        // The result is cleared first so a refresh before the response shows no stale rows. Input
        // stays locked until the delayed call in BeginResultAction releases it.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(this.m_NationTID, this.m_TroopsTID, count);
    }

    #region SpecialControlMethod
    //----------------------------------------------------------------

    //----------------------------------------------------------------
    // for User.
    private string Onxxx_g10_17_1_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // The static labels are localized strings looked up by key, with nothing computed.
        string labelText = CSUtils.GetLocalString("CSG10_17__1");

        return labelText;
    }

    private string Onxxx_g10_17_1_3_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelText = CSUtils.GetLocalString("CSG10_17__6");

        return labelText;
    }

    private string Onxxx_g10_17_1_3_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelText = CSUtils.GetLocalString("CSG10_17__7");

        return labelText;
    }

    private string Onxxx_g10_17_1_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string amountStr = string.Empty;

        // The current stock of sweep items, formatted through the currency formatter.
        // BeginResultAction sends a refresh to this label once the response is in.
        long amount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
        amountStr = CSUtils.Instance.GetString_Currency(amount);

        return amountStr;
    }
    //----------------------------------------------------------------

    //uiS1_g10_17_1_1_0_Grid
    private string Onxxx_g10_17_1_1_0_0_0_1_0_Num(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string numStr = string.Empty;

        // keyValue is the 1-based run number, so key 0 leaves the label empty.
        if (keyValue > 0)
        {
            // The localized format string receives the run number as its single argument.
            numStr = string.Format(CSUtils.GetLocalString("CSG10_17__2"), keyValue);
        }

        return numStr;
    }

    private string Onxxx_ItemCoverSprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // None tells the base class that the handler changed the control itself and the returned
        // null is ignored.
        resultType = ScriptNameType.None;

        // Scale, sprite and collider are all restored, undoing what the loot reveal did to this
        // cover on the previous sweep.
        cgo.transform.localScale = Vector3.one;
        UISprite sprite = cgo.GetComponent<UISprite>();
        if (sprite)
        {
            sprite.enabled = true;
        }

        BoxCollider collider = cgo.GetComponent<BoxCollider>();
        if (collider)
        {
            collider.enabled = true;
        }
        return null;
    }

    private string Onxxx_SweepItemGridIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string icon = string.Empty;

        {
            // KeyVar selects the run and keyValue the drop within it; a missing run leaves the
            // icon name empty.
            if (this.mSweepResult.resultDic != null && this.mSweepResult.resultDic.ContainsKey(KeyVar))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[KeyVar];

                // keyValue is the drop index inside run KeyVar; indexes past the run's drops show
                // no icon.
                if ((keyValue >= 0) && (keyValue < result.Count))
                {
                    LanvoTra.DropItemData info = result[(int)keyValue];
                    // Type 3 uses three fixed tids (20 gold, 50, 200) with their own icons; other
                    // type 3 tids get no icon.
                    if (info.type == 3)
                    {
                        if (info.tid == 20)
                        {
                            // Drop type 3 with tid 20 uses the gold money icon. Tids 50 and 200
                            // use fixed UI sprites, and any other type 3 tid returns an empty
                            // name.
                            icon =  TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.GOLD);
                        }
                        else if (info.tid == 50)
                        {
                            icon = CSReadOnly.DEF_NAME_UI_1411;
                        }
                        else if (info.tid == 200)
                        {
                            icon = CSReadOnly.DEF_NAME_UI_1437;
                        }
                    }
                    else if (info.type == 2) icon = CSItemBasicInfo.Instance.GetItemIconName_TID(info.tid);
                    else if (info.type == 1) icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(info.tid);
                    
                    // Tooltip.
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                    // The old events are removed first, so repeated refreshes leave one press and
                    // one release handler on the icon, both dispatched back to this screen.
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnReleaseSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                }
            }
            return icon;
        }
    }

    private string Onxxx_SweepItemGridAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string text = string.Empty;

        {
            if (this.mSweepResult.resultDic != null && this.mSweepResult.resultDic.ContainsKey(KeyVar))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[KeyVar];

                if ((keyValue >= 0) && (keyValue < result.Count))
                {
                    LanvoTra.DropItemData info = result[(int)keyValue];
                    // N0 prints the amount with group separators and no decimals in the current
                    // culture, for example 12345 as 12,345.
                    text = string.Format("{0:N0}", info.amount);
                }
            }
            return text;
        }
    }

    private string Onxxx_SweepItemGridRarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string spriteName = string.Empty;

        {
            if (this.mSweepResult.resultDic != null && this.mSweepResult.resultDic.ContainsKey(KeyVar))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[KeyVar];

                if ((keyValue >= 0) && (keyValue < result.Count))
                {
                    LanvoTra.DropItemData info = result[(int)keyValue];
                    // Only type 2 drops get a grade background; type 1 and type 3 drops return an
                    // empty sprite name.
                    if (info.type == 2)
                    {
                        spriteName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(info.tid);
                    }
                }
            }

            return spriteName;
        }
    }

    private string Onxxx_SweepItemGridGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string icon = string.Empty;

        // Slots that are not active in the hierarchy are left untouched, stars included.
        if (cgo.activeInHierarchy == true)
        {
            UISprite[] children = cgo.GetComponentsInChildren<UISprite>(true);

            if (children != null)
            {
                // All star sprites are hidden first, then as many as the grade are turned back on,
                // so a grade higher than the child count throws.
                for (int i = 0; i < children.Length; i++)
                {
                    children[i].gameObject.SetActive(false);
                }

                long CurrGrade = 0;

                if (this.mSweepResult.resultDic != null && this.mSweepResult.resultDic.ContainsKey(KeyVar))
                {
                    List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[KeyVar];

                    if ((keyValue >= 0) && (keyValue < result.Count))
                    {
                        LanvoTra.DropItemData info = result[(int)keyValue];

                        if (info.type == 2) CurrGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(info.tid);
                        else if (info.type == 1) CurrGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(info.tid);
                    }
                }

                // Stars are switched on only when the control has a UIGrid. repositionNow asks the
                // grid to lay out the visible stars on its next update.
                UIGrid grid = cgo.GetComponent<UIGrid>();
                if (grid != null)
                {
                    for (int i = 0; i < (int)CurrGrade; i++)
                    {
                        children[i].gameObject.SetActive(true);
                        // Each visible star is given the same star sprite; the grade decides how
                        // many are shown, not which image they use.
                        TSingleton<CSUtilManager>.Instance.SetUISprite(children[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                    }
                    grid.repositionNow = true;
                }
            }
        }
        return icon;
    }

    // uiS1_g10_17_1_1_0_0_0_2_0_Grid
    // 0
    private string Onxxx_g10_17_1_1_0_0_0_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // These wrappers pass a fixed slot index from 0 to 5 to the shared helpers, one set per
        // slot position.
        return Onxxx_SweepItemIcon(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_0_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_0_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }
    //1
    private string Onxxx_g10_17_1_1_0_0_0_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_1_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    //2
    private string Onxxx_g10_17_1_1_0_0_0_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_2_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_2_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_2_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    //3
    private string Onxxx_g10_17_1_1_0_0_0_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_3_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_3_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_3_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    //4
    private string Onxxx_g10_17_1_1_0_0_0_2_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_4_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_4_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_4_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }
    //5
    private string Onxxx_g10_17_1_1_0_0_0_2_5_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_5_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemAmount(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_5_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemRarity(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g10_17_1_1_0_0_0_2_5_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_SweepItemGrade(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
    }

    // 'g10_17_1_1_0_0_0_2_X_Grid'
    // --
    private string Onxxx_SweepItemIcon(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string icon = string.Empty;

        {
            // These helpers take the run key in keyValue and a fixed slot index instead of the row
            // item index.
            if ((keyValue > 0) && (this.mSweepResult.resultDic.ContainsKey(keyValue)))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[keyValue];

                // A slot index at or past the run's drop count shows an empty slot.
                if (index < result.Count)
                {
                    LanvoTra.DropItemData info = result[index];
                    if (info.type == 3)
                    {
                        if (info.tid == 20)
                        {
                            icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.GOLD);
                        }
                        else if (info.tid == 50)
                        {
                            icon = CSReadOnly.DEF_NAME_UI_1411;
                        }
                        else if (info.tid == 200)
                        {
                            icon = CSReadOnly.DEF_NAME_UI_1437;
                        }
                    }
                    else if (info.type == 2) icon = CSItemBasicInfo.Instance.GetItemIconName_TID(info.tid);
                    else if (info.type == 1) icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(info.tid);

                    // Tooltip.
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                    // Unlike the grid handler, the tooltip events are registered with the slot
                    // index as their index.
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                }
            }
            return icon;
        }
    }

    private string Onxxx_SweepItemAmount(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string text = string.Empty;

        {
            if ((keyValue > 0) && (this.mSweepResult.resultDic.ContainsKey(keyValue)))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[keyValue];

                if (index < result.Count)
                {
                    LanvoTra.DropItemData info = result[index];
                    // Same N0 formatting as the grid amount handler.
                    text = string.Format("{0:N0}", info.amount);
                }
            }
            return text;
        }
    }

    private string Onxxx_SweepItemRarity(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string spriteName = string.Empty;

        {
            if ((keyValue > 0) && (this.mSweepResult.resultDic.ContainsKey(keyValue)))
            {
                List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[keyValue];

                if (index < result.Count)
                {
                    LanvoTra.DropItemData info = result[index];
                    // As in the grid rarity handler, only type 2 drops get a background sprite.
                    if (info.type == 2)
                    {
                        spriteName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(info.tid);
                    }
                }
            }

            return spriteName;
        }
    }

    private string Onxxx_SweepItemGrade(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string icon = string.Empty;

        if (cgo.activeInHierarchy == true)
        {
            UISprite[] children = cgo.GetComponentsInChildren<UISprite>(true);

            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    children[i].gameObject.SetActive(false);
                }

                long CurrGrade = 0;

                if ((keyValue > 0) && (this.mSweepResult.resultDic.ContainsKey(keyValue)))
                {
                    List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[keyValue];

                    if ((index < result.Count))
                    {
                        LanvoTra.DropItemData info = result[index];
                        
                        if (info.type == 2) CurrGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(info.tid);
                        else if (info.type == 1) CurrGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(info.tid);
                    }
                }

                UIGrid grid = cgo.GetComponent<UIGrid>();
                if (grid != null)
                {
                    // The star count comes from the item or commander grade table, and types other
                    // than 1 and 2 show no stars.
                    for (int i = 0; i < (int)CurrGrade; i++)
                    {
                        children[i].gameObject.SetActive(true);
                        TSingleton<CSUtilManager>.Instance.SetUISprite(children[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                    }
                    grid.repositionNow = true;
                }
            }
        }
        return icon;
    }
    //----------------------------------------------------------------

    // uiS1_g10_17_1_2_0_PlayerExp
    private string Onxxx_PlayerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string icon = string.Empty;

        // 대표 지휘관 데이터 : l-leader
        long UID = CSPlayer.Instance.GetLeaderCommander();
        // The icon belongs to the player's leader commander, looked up by its UID.
        icon = CSCMDBasicInfo.Instance.GetCMDIconName(UID);      // 아이콘

        return icon;
    }

    private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string text = string.Empty;

        // 대표 지휘관 + my 데이터 : B-base, l-leader, m-my
        long AID = CSPlayer.Instance.GetMyAID();
        // The player's own account ID keys the name lookup.
        text = CSUsersInfo.Instance.GetPlayerName(AID);

        return text;
    }

    private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string valueStr = string.Empty;

        // 대표 지휘관 데이터 : B-base, l-leader, m-my
        long AID = CSPlayer.Instance.GetMyAID();
        // The level label reads the live level through the account ID. Its text is also set
        // directly by OnUpdatePlayerEXP during the animation.
        valueStr = CSUsersInfo.Instance.GetPlayerLevel(AID).ToString();

        return valueStr;
    }

    private string Onxxx_PlayerExp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string valueStr = string.Empty;

        // 대표 지휘관 데이터 : B-base, l-leader, m-my
        long AID = CSPlayer.Instance.GetMyAID();
        valueStr = CSUsersInfo.Instance.GetPlayerLevel(AID).ToString();

        // The type is switched to None, so the base class ignores the return value and only the
        // bar set below takes effect.
        resultType = ScriptNameType.None;
        UIProgressBar bar = cgo.GetComponent<UIProgressBar>();

        if (bar != null)
        {
            long currExp = this.m_PlayerOldExp;
            long requestExp = this.m_PlayerOldReqExp;
            // The bar shows the value saved before the sweep so the animation can start from it; a
            // requirement of 0 gives infinity or NaN.
            float valueExp = (float)currExp / (float)requestExp;

            // Example: saved experience 30 with a saved requirement of 100 sets the bar to 0.3
            // before the animation begins.
            bar.value = valueExp;
        }

        return null;
    }

    private string Onxxx_PlayerExpLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string valueStr = string.Empty;

        // 대표 지휘관 데이터 : B-base, l-leader, m-my
        long oldLVL = this.m_PlayerOldLevel;
        // The live level is compared with the saved one, so a player who just reached 90 in this
        // sweep still sees a percentage.
        long currLVL = CSUsersInfo.Instance.GetPlayerLevel();

        // Player level 90 is treated as the cap: the label reads MAX only if the level also did
        // not change in this sweep.
        if (oldLVL == currLVL && currLVL >= 90)
        {
            valueStr = "MAX";
        }
        else
        {
            long currExp = this.m_PlayerOldExp;
            long requestExp = this.m_PlayerOldReqExp;
            float per = (float)currExp / (float)requestExp;

            // P1 prints the fraction as a percentage with one decimal, so 0.456 reads as 45.6 with
            // the percent sign placed by the current culture.
            valueStr = string.Format("{0:P1}", per);
        }

        return valueStr;
    }

    private string Onxxx_PlayerLevelup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strName = string.Empty;

        // Stops the blinking started by OnActLevelUp whenever the control is refreshed, so the
        // level-up mark goes away between sweeps.
        LeanTween.cancel(cgo);

        return strName;
    }
    //----------------------------------------------------------------

    //uiS1_g10_17_1_2_1_0_Grid
    private string Onxxx_CmdIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string spriteName = string.Empty;

        // A key of 0 means no commander, and every card handler then returns an empty value.
        if (keyValue > 0)
        {
            spriteName = CSCMDBasicInfo.Instance.GetCMDIconName(keyValue);
        }

        return spriteName;
    }

    private string Onxxx_CmdEnchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string spriteName = string.Empty;

        if (keyValue > 0)
        {
            long currLVL = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
            // An enchant level of 0 shows no enchant icon.
            if (currLVL > 0)
            {
                spriteName = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(currLVL);
            }
        }

        return spriteName;
    }

    private string Onxxx_CmdGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string icon = string.Empty;

        if (keyValue > 0)
        {
            // The grade stars are drawn on the control by the shared utility, so nothing is
            // returned for the base class to apply.
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(cgo, keyValue);
        }
        return icon;
    }

    private string Onxxx_CmdName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string nameStr = string.Empty;

        if (keyValue > 0)
        {
            nameStr = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
        }

        return nameStr;
    }

    private string Onxxx_CmdLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string valueStr = string.Empty;

        if (keyValue > 0)
        {
            // The card shows the level saved before the sweep. OnUpdateEXPCoroutine then steps the
            // label up one level per pass.
            valueStr = ((long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDLV)).ToString();
        }

        return valueStr;
    }

    private string Onxxx_CmdExp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIProgressBar bar = cgo.GetComponent<UIProgressBar>();

            if (bar != null)
            {
                // The bar starts at the saved fraction. Example: 120 of 400 shows 0.3 until the
                // coroutine animates it.
                long currExp = (long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDEXP);
                long requestExp = (long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDREQ_EXP);
                float valueExp = (float)currExp / (float)requestExp;

                bar.value = valueExp;
            }
        }

        return string.Empty;
    }

    private string Onxxx_CmdExpLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string valueStr = string.Empty;

        if (keyValue > 0)
        {
            long oldLVL = (long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDLV);
            long currLVL = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
            // MAX only when the commander was at its level cap before the sweep and stayed there.
            if (oldLVL == currLVL && currLVL >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
            {
                // As with the player label, MAX appears only when the commander was already at its
                // cap before this sweep.
                valueStr = "MAX";
            }
            else
            {
                long currExp = (long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDEXP);
                long requestExp = (long)GetOldValue(keyValue, LanvoTra.ENUMLIST.CMDREQ_EXP);
                float per = (float)currExp / (float)requestExp;

                valueStr = string.Format("{0:P1}", per);
            }
        }

        return valueStr;
    }

    private string Onxxx_CmdLevelup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strName = string.Empty;

        // Cancels every tween on the level-up mark, including the ping-pong blink set up by
        // OnActLevelUp.
        LeanTween.cancel(cgo);

        return strName;
    }

    //----------------------------------------------------------------
    #endregion

    #region Grid PressAction

    private void OnPressSelectUI(GameObject a_GO, long index)
    {
        // The pressed slot's UIContents supplies the run key (keyname) and drop index (keyValue)
        // set on the item grid.
        UIContents uiContents = a_GO.GetComponent<UIContents>();
        // Keyname holds the run number and keyValue the drop index, taken from the VarName and
        // KeyValue that UpdateGridControls set on the slot.
        long keyName = uiContents.GetKeyname();
        long keyValue = uiContents.GetKeyValue();

        if( this.mSweepResult.resultDic != null && this.mSweepResult.resultDic.ContainsKey(keyName) )
        {
            List<LanvoTra.DropItemData> result = this.mSweepResult.resultDic[keyName];
            if( (keyValue >= 0) && (keyValue < result.Count) )
            {
                LanvoTra.DropItemData info = result[(int)keyValue];
                // Each drop type opens its own tooltip panel: type 3 opens a text panel, type 2 an
                // equipment panel and type 1 a commander panel, the last two opened with the
                // drop's tid.
                if( info.type == 3 )
                {
                    // The panel is opened before the tid is checked, so a type 3 tid other than
                    // 20, 50 or 200 opens it with no text set.
                    CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                    if( ui != null )
                    {
                        if( info.tid == 20 )
                        {                            
                            // Gold uses the shared resource description; the other two tids use
                            // localized strings.
                            ui.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc( MoneyType.GOLD ) );
                        }
                        else if( info.tid == 50 )
                        {
                            string text = CSUtils.GetLocalString("CSG10_5__41");
                            ui.SetText(text);
                        }
                        else if( info.tid == 200 )
                        {
                            string text = CSUtils.GetLocalString("CSG10_5__42");
                            ui.SetText(text);
                        }
                    }
                }
                else if( info.type == 2 )   // 장비.
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, info.tid);
                }
                else if( info.type == 1 )   // 영웅.
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, info.tid);
                }
            }
        }
    }

    /// <summary>
    /// Release closes every tooltip kind that press may have opened, whichever one it was.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        // Each panel is closed only if it is currently open, so releasing after a press that
        // opened nothing changes nothing.
        if( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") )
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }
        if( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") )
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
        if( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") )
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }
    #endregion

    #region methods
    //----------------------------------------------------------------
    //편성부대 관련 지휘관 UID 리턴.
    private List<long> GetCurrCMDList()
    {
        List<long> result = new List<long>();

        // Both commander lists depend on the g10_5 screen being open for its current squad;
        // without it the cast result is null and this throws.
        CSG10_5 g10_5 = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
        // The squad chosen on the g10_5 screen selects the formation whose commanders this screen
        // lists.
        long squadSlotID = g10_5.CurSquad;
        PlayerData.FormationPos formPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(squadSlotID);

        if (formPos != null)
        {
            StructSort sorting = new StructSort();

            // Formation positions 0 to 11 are read and empty slots (UID 0) are skipped.
            for (int i = 0; i <= 11; ++i)
            {
                // GetEnum_Fin_Pos_Cmd maps each of the twelve slot indexes to the formation field
                // that holds that slot's commander UID.
                long cmdUID = formPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (cmdUID > 0)
                {
                    result.Add(cmdUID);
                }
            }
        }

        return result;
    }

    //편성부대 관련 지휘관 UID 리턴 + 정렬.
    private List<long> GetSortedCMDList()
    {
        List<long> result = new List<long>();

        CSG10_5 g10_5 = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
        long squadSlotID = g10_5.CurSquad;
        PlayerData.FormationPos formPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(squadSlotID);

        if (formPos != null)
        {
            StructSort sorting = new StructSort();

            for (int i = 0; i <= 11; ++i)
            {
                long cmdUID = formPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (cmdUID > 0)
                {
                    // UIDs with no commander in player data are skipped, so the grid can have
                    // fewer cards than filled slots.
                    LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdUID);
                    if (cmd != null)
                    {
                        long currLVL = 0;
                        long prevLVL = 0;
                        long flag = 1;

                        // Field VALUE105 is the level that SaveOldValue stores as CMDLV, so the
                        // two levels compared here match.
                        cmd.GetData(LanvoTra.CSCommanderData.ENUMLIST.VALUE105, out currLVL);
                        prevLVL = (long)GetOldValue(cmdUID, LanvoTra.ENUMLIST.CMDLV);

                        // Commanders that were already at max level and did not level up sort
                        // behind the others.
                        if(prevLVL == currLVL && currLVL >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(cmdUID))
                        {
                            // 최대 레벨인 경우, 뒤로 보낸다.
                            flag = 0;
                        }
                        // Each entry carries the UID, the flag (0 for a capped commander that did
                        // not level, 1 otherwise) and the current level as sort values.
                        sorting.AddData(cmdUID, flag, currLVL);
                    }
                }
            }

            // 레벨순으로 정렬.            
            sorting.Sort(false, true, false);
            // The UIDs are read back in sorted order as the row keys, and Reset then empties the
            // sorter.
            for (int i = 0; i < sorting.GetSize(); ++i)
            {
                LanvoTra.LongSortingData data = new LanvoTra.LongSortingData();
                sorting.GetData(i, ref data);
                long cmdUID = data.KeyValue;
                result.Add(cmdUID);
            }
            sorting.Reset();
        }

        return result;
    }

    //기존 데이터 저장 리스트.
    private void SaveOldValue()
    {
        //지휘관 정보
        List<long> CMDList = new List<long>();
        // The list is in formation slot order. Only commanders placed in the current squad get
        // saved values.
        CMDList = this.GetCurrCMDList();

        for (int i = 0; i < CMDList.Count; ++i)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(CMDList[i]);

            if (cmd != null)
            {
                // VALUE105, VALUE117 and VALUE118 are the level, experience and required
                // experience that the experience coroutine reads again after the sweep.
                long currLv = cmd.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE105);
                long currExp = cmd.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE117);
                long requestExp = cmd.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE118);

                // Saving again overwrites each field in place, so a commander keeps one entry per
                // field no matter how many sweeps run.
                this.SetCMDOldValue(CMDList[i], ENUMLIST.CMDLV, currLv);
                this.SetCMDOldValue(CMDList[i], ENUMLIST.CMDEXP, currExp);
                this.SetCMDOldValue(CMDList[i], ENUMLIST.CMDREQ_EXP, requestExp);
            }
        }

        //플레이어 정보
        this.m_PlayerOldLevel = CSUsersInfo.Instance.GetPlayerLevel();
        // The player experience is read through the same call OnUpdatePlayerEXP uses, so the
        // before and after values are comparable.
        this.m_PlayerOldExp = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, (long)CSUserInfo.ENUMLIST.VALUE10024);
        // The requirement is read for the saved level; it is the divisor of the player bar until
        // the next save.
        this.m_PlayerOldReqExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", this.m_PlayerOldLevel);
    }

    //oldValue 관련 함수들. cmdUID + enumValue + value.
    private void SetCMDOldValue(long cmdUID, LanvoTra.ENUMLIST enumValue, long value)
    {
        Dictionary<LanvoTra.ENUMLIST, System.Object> result = null;

        // A commander seen for the first time gets a new field map in the else branch below; a
        // known one has its field updated or added.
        if (this.m_DicMYOldValue.ContainsKey(cmdUID))
        {
            // A key mapped to a null dictionary gets a fresh one built here, but it is never
            // stored back into the map.
            if (this.m_DicMYOldValue[cmdUID] == null)   // key값 유무 체크만으로 검색 안되는 오류 방지.
            {
                result = new Dictionary<LanvoTra.ENUMLIST, object>();
                result.Add(enumValue, value);
            }
            else
            {
                result = this.m_DicMYOldValue[cmdUID];
                //Key값에 대한 Value값이 없으면 생성 시킴.
                if (result.ContainsKey(enumValue))
                {
                    // An existing field is overwritten rather than added again, which keeps
                    // repeated saves from throwing on a duplicate key.
                    result[enumValue] = value;
                }
                else
                {
                    this.m_DicMYOldValue[cmdUID].Add(enumValue, value);
                }
            }
        }
        else
        {
            result = new Dictionary<LanvoTra.ENUMLIST, object>();
            result.Add(enumValue, value);

            this.m_DicMYOldValue.Add(cmdUID, result);
        }
    }

    private System.Object GetOldValue(long a_CMDUID, LanvoTra.ENUMLIST a_EnumList)
    {
        // Returns null when the commander or the field is missing; callers cast it straight to
        // long, so it must have been saved.
        if (this.m_DicMYOldValue.ContainsKey(a_CMDUID) && this.m_DicMYOldValue[a_CMDUID] != null && this.m_DicMYOldValue[a_CMDUID].ContainsKey(a_EnumList))
        {
            // The value is boxed as object, so callers cast it back to long when they use it.
            return this.m_DicMYOldValue[a_CMDUID][a_EnumList];
        }
        return null;
    }

    //소탕확인 이후 할당된 정보 초기화.
    private void ClearOldValue()
    {
        // After this every GetOldValue lookup returns null until SaveOldValue runs again.
        this.m_DicMYOldValue.Clear();
    }

    // PlayerInfo NEW Exp Animate
    IEnumerator OnUpdatePlayerEXP(GameObject a_ParentGO, float a_Time)
    {
        if (a_ParentGO != null)
        {
            // The effect anchor is found on the whole screen, while the level label, bar and
            // percent label are searched under the player panel passed in.
            GameObject iconObj = this.GetGameObject("g10_17_1_2_0_0_BG");
            UILabel LBLLevel = Framework.UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_0_3_Level/g10_17_1_2_0_3_1_Label");
            UIProgressBar PBEXP = Framework.UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g10_17_1_2_0_4_Exp");
            UILabel LBLValue = Framework.UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_0_4_Exp/g10_17_1_2_0_4_2_Label");

            float time = a_Time;
            bool isChange = true;

            long currLVL = 0;
            long currEXP = 0;

            long prevLVL = 0;
            long prevEXP = 0;

            long plusLVL = 0;
            long plusEXP = 0;

            // The current values come from live player data that already includes this sweep's
            // gains.
            currLVL = CSUsersInfo.Instance.GetPlayerLevel();
            currEXP = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, (long)CSUserInfo.ENUMLIST.VALUE10024);

            prevLVL = this.m_PlayerOldLevel;
            prevEXP = this.m_PlayerOldExp;

            plusLVL = currLVL - prevLVL;
            // plusEXP is the current experience inside the new level, not the gain; the final pass
            // divides it by the new level's requirement.
            plusEXP = currEXP;

            // With nothing changed the coroutine only waits a_Time, so it ends at the same time as
            // an animated one.
            if (currLVL == prevLVL && currEXP == prevEXP)
            {
                isChange = false;
            }

            if (isChange)
            {
                if (plusLVL > 0)
                {
                    Transform leveupTF = Framework.UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_0_5_Levelup");
                    // The level-up mark starts blinking and keeps blinking until a refresh of that
                    // control cancels its tweens.
                    OnActLevelUp(leveupTF.gameObject);

                    List<GameObject> effectList = new List<GameObject>();

                    long rqstOldEXP = this.m_PlayerOldReqExp;
                    // Example: a saved 30 of 100 starts the first pass at 0.3.
                    float startEXP = (float)prevEXP / (float)rqstOldEXP;
                    float endedEXP = 1.0f;

                    // The total time is split evenly across plusLVL + 1 bar passes. With a_Time
                    // 1.5 and two level-ups, each pass gets 0.5 seconds, plus the 0.1 second wait
                    // after each.
                    float timeInterval = time / (plusLVL + 1);

                    for (int i = 0; i <= plusLVL; ++i)
                    {
                        if (prevLVL + i == currLVL)
                        {
                            // On the final pass the divisor becomes the new level's requirement
                            // from the PExp table.
                            rqstOldEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLVL);
                            endedEXP = (float)plusEXP / (float)rqstOldEXP;
                        }

                        // Each pass animates one level segment: the first runs from the saved
                        // fraction to a full bar, middle passes run 0 to 1, and the last (prevLVL
                        // + i == currLVL) ends at the current fraction of the new level's
                        // requirement. With old level 5 at 30/100 and new level 7 at 20/50, the
                        // passes are 0.3→1, 0→1 and 0→0.4.
                        LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval).setOnUpdate((float a_Value) =>
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
                        });

                        // The extra 0.1 seconds lets each pass finish before the next one starts,
                        // so the whole animation runs longer than a_Time by 0.1 seconds per pass.
                        yield return new WaitForSeconds(timeInterval + 0.1f);

                        // One level-up effect is spawned per pass and all are destroyed together
                        // after the loop, so they pile up on the icon while the bar fills.
                        GameObject levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, iconObj.transform);
                        effectList.Add(levelupFX);

                        // The label only moves up while a level remains to be reached; the final
                        // pass leaves it at currLVL.
                        if (prevLVL + i < currLVL)
                        {
                            LBLLevel.text = (prevLVL + i + 1).ToString();
                        }

                        startEXP = 0;
                        endedEXP = 1.0f;
                    }

                    foreach (var effect in effectList)
                    {
                        NGUITools.Destroy(effect);
                    }
                    effectList.Clear();
                }
                else
                {
                    // Same-level case: both ends are measured against the current level's
                    // requirement. Example: 30 to 55 of 100 animates the bar from 0.3 to 0.55 over
                    // a_Time.
                    long rqstEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLVL);
                    float startEXP = (float)prevEXP / (float)rqstEXP;
                    float endedEXP = (float)currEXP / (float)rqstEXP;

                    LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time).setOnUpdate((float a_Value) =>
                    {
                        PBEXP.value = a_Value;
                        LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
                    });

                    yield return new WaitForSeconds(a_Time);
                }
            }
            else
            {
                yield return new WaitForSeconds(a_Time);
            }
        }
        // The final yield just ends the coroutine one frame later.
        yield return null;
    }

    // CMD EXP Coroutine (경험치, 레벨, 레벨업 연출)
    IEnumerator OnUpdateEXPCoroutine(GameObject a_ParentGO, long a_CMDUID, float a_Time)
    {
        if (a_ParentGO != null)
        {
            Transform iconTrans = Framework.UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_0_BG");
            UILabel LBLLevel = Framework.UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_3_Level/g10_17_1_2_1_0_0_0_3_1_Label");
            UIProgressBar PBEXP = Framework.UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_4_Exp");
            UILabel LBLValue = Framework.UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_4_Exp/g10_17_1_2_1_0_0_0_4_2_Label");

            float time = a_Time;
            bool isChange = true;

            long currLVL = 0;
            long currEXP = 0;

            long prevLVL = 0;
            long prevEXP = 0;

            long plusLVL = 0;
            long plusEXP = 0;

            // If the commander is not found all values stay 0, the no-change branch is taken, and
            // the coroutine only waits.
            LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
            if (commander != null)
            {
                currLVL = commander.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE105);
                currEXP = commander.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE117);
                // GetOldValue returns null for a commander that was not saved, so casting the
                // result to long throws; every commander shown here must have gone through
                // SaveOldValue first.
                prevLVL = (long)GetOldValue(a_CMDUID, LanvoTra.ENUMLIST.CMDLV);
                prevEXP = (long)GetOldValue(a_CMDUID, LanvoTra.ENUMLIST.CMDEXP);

                plusLVL = currLVL - prevLVL;
                plusEXP = currEXP;
            }

            // 값이 변한 경우에만 체크, 레벨업 / 경험치 증가 연출.
            if (currLVL == prevLVL && currEXP == prevEXP)
            {
                isChange = false;
            }

            if (isChange)
            {
                if (plusLVL > 0)
                {
                    Transform leveupTF = Framework.UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_5_Levelup");
                    OnActLevelUp(leveupTF.gameObject);

                    // 스킬 해금 연출.
                    this.OnMessageSkillEnable(a_CMDUID, prevLVL, currLVL);

                    List<GameObject> effectList = new List<GameObject>();

                    // The first pass starts from the fraction saved before the sweep, against the
                    // old level's requirement, so it must be read before SaveOldValue runs again.
                    long rqstOldEXP = (long)GetOldValue(a_CMDUID, LanvoTra.ENUMLIST.CMDREQ_EXP);
                    float startEXP = (float)prevEXP / (float)rqstOldEXP;
                    float endedEXP = 1.0f;

                    // One bar pass per level crossed plus one for the final partial level, so
                    // three passes for a two-level gain with a_Time 1.5 gives 0.5 seconds each.
                    float timeInterval = time / (plusLVL + 1);

                    for (int i = 0; i <= plusLVL; ++i)
                    {
                        // Only the final pass stops short of a full bar; the divisor switches to
                        // the commander's current required experience so the bar ends where the
                        // new level actually stands.
                        if (prevLVL + i == currLVL)
                        {
                            // Field VALUE118 is the commander's live required experience, which
                            // belongs to the level just reached.
                            rqstOldEXP = commander.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE118);
                            endedEXP = (float)plusEXP / (float)rqstOldEXP;
                        }

                        LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval).setOnUpdate((float a_Value) => 
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
                        });

                        yield return new WaitForSeconds(timeInterval + 0.1f);

                        GameObject levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, iconTrans);
                        effectList.Add(levelupFX);

                        // Example: going from level 5 to 7 sets the label to 6 after the first
                        // pass and to 7 after the second; the third pass leaves it at 7.
                        if (prevLVL + i < currLVL)
                        {
                            LBLLevel.text = (prevLVL + i + 1).ToString();
                        }

                        startEXP = 0;
                        endedEXP = 1.0f;
                    }

                    foreach (var effect in effectList)
                    {
                        NGUITools.Destroy(effect);
                    }
                    effectList.Clear();
                }
                else
                {
                    // Without a level-up both ends use the commander's live requirement. Example:
                    // 120 to 200 of 400 animates from 0.3 to 0.5.
                    long rqstEXP = commander.GetVarValue((long)LanvoTra.CSCommanderData.ENUMLIST.VALUE118);
                    float startEXP = (float)prevEXP / (float)rqstEXP;
                    float endedEXP = (float)currEXP / (float)rqstEXP;


                    LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time).setOnUpdate((float a_Value) =>
                    {
                        PBEXP.value = a_Value;
                        LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
                    });

                    yield return new WaitForSeconds(a_Time);
                }
            }
            else
            {
                yield return new WaitForSeconds(a_Time);
            }
        }
        yield return null;
    }

    // LevelUp 연출.
    private void OnActLevelUp(GameObject go)
    {
        if (go != null)
        {
            // The blinking sprite is set before the tween starts, so the mark shows the level-up
            // image while it fades in and out.
            TSingleton<CSUtilManager>.Instance.SetUISprite(go, CSReadOnly.DEF_NAME_UI_1652);

            // Cancelling first keeps repeated level-ups from stacking ping-pong tweens on the same
            // object.
            LeanTween.cancel(go);

            // Alpha loops between 0 and 1 every 0.5 seconds until the object's tweens are
            // cancelled.
            LeanTween.value(go, (float value) =>
            {
                UISprite sprite = go.GetComponent<UISprite>();
                if (sprite)
                {
                    sprite.alpha = value;
                }
            }, 0f, 1.0f, 0.5f).setLoopPingPong();
        }
    }

    // 스킬 습득시간 확인
    private void OnMessageSkillEnable(long a_CMDUID, long prevLV, long currLV)
    {
        long cmdUID = a_CMDUID;

        if (cmdUID > 0)
        {
            // The list holds the skill indexes that open between the two levels. Each message
            // carries the UID, the opening level and the skill TID, in that order.
            List<long> indexList = CSCMDBasicInfo.Instance.GetSkillOpenIndexList(cmdUID, prevLV, currLV);
            for (int i = 0; i < indexList.Count; ++i)
            {
                long openLV = CSCMDBasicInfo.Instance.GetSkillOpenLevel(cmdUID, (CSCMDBasicInfo.SkillIndexDef)indexList[i]);
                long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(cmdUID, indexList[i]);

                List<long> paramList = new List<long>();
                paramList.Add(cmdUID);
                paramList.Add(openLV);
                paramList.Add(skillTID);
                MsgSystem2.Instance.OnMessage("TEXTBOX_CMD_SKILL_OPEN", 0, 0, null, paramList);
            }
        }
    }

    // Main Action Function.
    //----------------------------------------------------------------

    //소탕 Item 처리.
    public void BeginLootAction()
    {
        // Rebuilding the run grid from the new result runs the cover handler again, so every drop
        // starts covered.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_1_0_0_Grid");

        // 사운드 플레이.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("g14_2");

        // effect eff_sweep
        Transform effectPanel = GetUIGameObject("g10_17_1_4_EffectPanel");
        // The sweep effect is spawned under the screen's effect panel.
        Transform effectChild = TSingleton<CSEffectManager>.Instance.OnPlay("eff_sweep", Vector3.zero, effectPanel).transform;
        // The effect is reset to the world origin after being parented to the panel.
        effectChild.position = Vector3.zero;

        GameObject nationGrid = this.GetGameObject("g10_17_1_1_0_0_Grid");
        NGUIGridBuilder nationBuilder = nationGrid.GetComponent<NGUIGridBuilder>();

        for (int i = 0, imax = nationBuilder.GetChildCount(); i < imax; i++)
        {
            Transform itemGridRow = nationBuilder.GetChild(i).transform;
            NGUIGridBuilder itemGridBuilder = itemGridRow.GetComponentInChildren<NGUIGridBuilder>();

            for (int j = 0, jmax = itemGridBuilder.GetChildCount(); j < jmax; j++)
            {
                // Each slot schedules its own delayed call with the same delay, so all covers
                // across all runs lift together after m_LootOpenDelayTime.
                GameObject itemObj = itemGridBuilder.GetChild(j);

                // Sprite Open, GridAction.
                LeanTween.delayedCall(gameObject, this.m_LootOpenDelayTime, () =>
                {
                    // The slot may have been destroyed during the delay; Unity's null check skips
                    // it.
                    if (itemObj)
                    {
                        Transform itemCover = itemObj.transform.FindChild("g10_17_1_1_0_0_0_2_0_0_0_BG/g10_17_1_1_0_0_0_2_0_0_0_2_BG");
                        if(itemCover)
                        {
                            UISprite coverSprite = itemCover.GetComponent<UISprite>();
                            if(coverSprite)
                            {
                                // Disabling both the cover sprite and its collider shows the drop
                                // underneath; the cover handler enables both again on the next
                                // rebuild.
                                coverSprite.enabled = false;
                            }
                            BoxCollider boxCollider = itemCover.GetComponent<BoxCollider>();
                            if(boxCollider)
                            {
                                boxCollider.enabled = false;
                            }
                        }
                    }
                });
            }
        }

        // effect destroy.
        LeanTween.delayedCall(gameObject, this.m_LootActionTime, () =>
        {
            // The effect may already have been destroyed along with the screen, so it is checked
            // before being destroyed here.
            if (effectChild)
            {
                GameObject.Destroy(effectChild.gameObject);
            }
        });
    }

    //프로필(경험증) 연출.
    public void BeginExpAction()
    {
        // 플레이어 정보 1회 갱신.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_17_1_2_0_PlayerExp");
        // 지휘관 카드 정보 1회 갱신. (새로 고침)
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_2_1_0_0_Grid");

        // 유저 경험치 관련.
        GameObject uiObj = this.GetGameObject("g10_17_1_2_0_PlayerExp");
        // The coroutine runs on this component, so it stops if the screen is destroyed partway
        // through.
        StartCoroutine(this.OnUpdatePlayerEXP(uiObj, this.m_ExpActionTime));

        // 지휘관 경험치.
        List<long> cmdList = this.GetCurrCMDList();

        if( (m_CMDgrid != null) && (cmdList != null) )
        {
            // Coroutines run for commanders in formation order, but each grid child is looked up
            // by UID, so the sorted display order does not matter.
            for (int i = 0; i < cmdList.Count; ++i )
            {
                // GetChildByKeyValue finds the card whose row key is this UID; a commander with no
                // card is skipped.
                GameObject child = this.m_CMDgrid.GetChildByKeyValue(cmdList[i]);

                if(child != null)
                {
                    StartCoroutine(this.OnUpdateEXPCoroutine(child, cmdList[i], this.m_ExpActionTime));
                }
            }
        }
    }

    /// <summary>
    /// The raw response is handed over as is; the result must be stored here before
    /// BeginResultAction reads it.
    /// </summary>
    public void UpdateData(byte[] a_Buffer, int a_Length)
    {
        // SetData fills resultDic and maxCount from the buffer; nothing is shown until
        // BeginResultAction runs.
        this.mSweepResult.SetData(a_Buffer, a_Length);
    }

    /// <summary>
    /// Runs after the response has been stored through UpdateData; the loot grid, experience bars
    /// and the final unlock all read that result and the values saved before the request.
    /// </summary>
    public void BeginResultAction()
    {
        // -. 재화 보유 수량 Update.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_17_1_3_1_2_Label");

        // 1.각 요소 연출.
        // 1-1 Item Loot, g10_17_1_1_0_Grid
        //----------------------------------------------------------
        this.BeginLootAction();

        // 1-2 유저 프로필, 지휘관 경험치.
        //----------------------------------------------------------
        this.BeginExpAction();

        // 2. 전체 연출 끝.
        LeanTween.delayedCall(gameObject, this.m_TotalActionTime, () =>
        {
            // 기존 데이터 다시 저장.
            this.SaveOldValue();

            // Unlock Control.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        });
    }

    public void InitUI( long nationTID, long troopsTID )
    {
        // These TIDs identify the stage the sweep buttons request and check.
        this.m_NationTID = nationTID;
        this.m_TroopsTID = troopsTID;

        // The commander grid is built at open time, after the old values were saved in
        // InitUIManager, so it shows the pre-sweep state.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_2_1_0_0_Grid");
    }
    #endregion
}
