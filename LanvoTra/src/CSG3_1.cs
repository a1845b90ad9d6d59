/*
 * Drives the commander list window. It builds a list of commander UIDs for the current mode (info,
 * squad, sell, reinforce, evolution, synthesis, awakening or ready), loads that list into a
 * reusable grid, and answers per-cell render callbacks that look each row up by index and read the
 * commander UID from param 0. The shown squad, the mode, the sort settings, the chosen target
 * m_SelectUID and the checked materials in m_SelectUIDList are shared by every builder, callback
 * and click handler. In enchant-type modes the first click, made while g3_16 exists, picks the
 * target; later clicks add materials, open sibling windows by name and lead to packet requests.
 * UpdateCmdList must run before the cell callbacks can show anything, and each rebuild drops the
 * per-row highlight and check flags, so the selection marks are written back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class CSG3_1 : CSHUDController
{
    /// <summary>
    /// Set by the first OnOpenUI call, so the title, top HUD and background track are applied once
    /// per opening. Reset clears it, so the next open applies them again.
    /// </summary>
    private bool _IsInit;

	/// <summary>
	/// Squad group ID. The toggle handler, the group-name callback and ResetToggleState all treat
	/// the squads in a group as this value plus 1 to 3. Reset, OnInitUI and the open message all
	/// restore the default of 10.
	/// </summary>
	private long m_SquadGID = 10;
	/// <summary>
	/// TID of the squad currently shown. It feeds the formation checks in the list builders, the
	/// cost and count labels, and the squad packet requests. The initial 11 is replaced from nation
	/// data when the window opens or resets.
	/// </summary>
	private long m_SquadTID = 11;

    /// <summary>
    /// Target commander UID. DEF_INIT_VALUE means no target, and the enchant-mode list builders
    /// read that as the target-choosing step. In info and squad modes it holds the commander whose
    /// popup is open and whose cell is highlighted.
    /// </summary>
    private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// Checked material UIDs, kept in step with the check flag in param 1 of the grid rows.
    /// GetSelectKEYListUID returns this same instance and the packet requests receive it, so the
    /// list is cleared in place and never replaced.
    /// </summary>
    private List<long> m_SelectUIDList = new List<long>();

    /// <summary>
    /// Grid cached by UpdateCmdList. While it is null, every cell callback returns its default, and
    /// the highlight, check and scroll helpers return without doing anything.
    /// </summary>
    private UIReuseGrid m_CmdGrid;

    /// <summary>
    /// Local positions of the formation-mode panel. OnCloseFormationMode snaps the panel to the
    /// start position and OnOpenFormationMode tweens it to the end position. Each method compares
    /// the current position with these exact vectors to decide whether to act.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(0.0f, 400.0f, 0.0f);
    private Vector3 m_EndedPos = new Vector3(0.0f, 240.0f, 0.0f);

    /// <summary>
    /// Current mode. It chooses the list builder, the click handler, the side window that is opened
    /// and which top-right controls are visible.
    /// </summary>
    private CSEnum.COMMANDER.WINDOW_TYPE m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;

    /// <summary>
    /// Active sort key and a saved copy. OnUpdateSortUI copies the active pair into the saved pair
    /// before it forces a mode's order, and OnCloseUI copies the saved pair back.
    /// </summary>
    private CSEnum.COMMANDER.SORT_TYPE 
        m_SortType = CSEnum.COMMANDER.SORT_TYPE.GRADE, 
        m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
    /// <summary>
    /// Sort direction and its saved copy. True is shown by flipping the sort button sprite
    /// vertically.
    /// </summary>
    private bool m_Reverse, m_SaveReverse;

    /// <summary>
    /// GetCommanderSortList drops any commander whose GRADE value is below this number, so the
    /// filter applies to every mode's list. Reset and OnCloseUI set it back to 1.
    /// </summary>
    private long m_SelectedMinGrade = 1;    // 등급 필터링 옵션.

	private bool m_IsInit;

    protected override void OnDestroy()
    {
        Release();
    }

	/// <summary>
	/// The prefab manager calls are grouped by kind. Windows that are deleted outright come first.
	/// The reset group is then reset and the same group closed, with this window last in each pass.
	/// The sound call runs only after every window is gone.
	/// </summary>
	public override void OnBackButton()
	{
		// BackButton으로 UI를 닫을 때 g3_1이 가진 ReuseGrid 셋이 인스턴스화된 채로 남아 재활용되는 것을 막기 위해 모두 닫는다.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_4");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_7");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_13");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_17");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_18");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_19");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_24");

		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");

		// These windows are reset and then closed rather than deleted. The same order applies to
		// this window, named by name.
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_2");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_8");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_9");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_10");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_30");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_31");
		TSingleton<UIPrefabManager>.Instance.UIReset("g3_32");
		// name is this component's GameObject name, so this window goes through the same reset and
		// close passes as the side windows.
		TSingleton<UIPrefabManager>.Instance.UIReset(name);

		TSingleton<UIPrefabManager>.Instance.UIClose("g3_2");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_8");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_9");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_10");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_30");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_31");
		TSingleton<UIPrefabManager>.Instance.UIClose("g3_32");
		TSingleton<UIPrefabManager>.Instance.UIClose(name);
		TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
	}

    /// <summary>
    /// Returns the window to its opening state: no target or materials, info mode, grade sort not
    /// reversed, grade filter 1 and squad group 10. Here the saved direction becomes false, while
    /// OnCloseUI leaves it true.
    /// </summary>
    public override void Reset()
    {
        base.Reset();

        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
        m_SelectUIDList.Clear();

        m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;

        m_SortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        m_Reverse = false;
        m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        m_SaveReverse = false;

        m_SelectedMinGrade = 1;

		m_SquadGID = 10;
        // The squad TID is taken from nation data for group 10, the same default that the open
        // message and OnInitUI use.
        m_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(m_SquadGID);
        
        // The g3_5 and g3_6 popups are removed and both toggle groups are reset before the grid is
        // cleared and the cache is dropped.
        OnCloseCommanderInfoUI();
        ResetToggleState();
        ResetChangeToggleState();

        if(m_CmdGrid)
        {
            // ClearItem(true) empties the grid. The reference is dropped so UpdateCmdList
            // re-caches the grid on the next open.
            m_CmdGrid.ClearItem(true);
            m_CmdGrid = null;
        }

		_IsInit = false;
	}

    /// <summary>
    /// Registers the render callbacks by control name, then the button, toggle and drag-drop
    /// handlers. The keys are plain strings, so each one must match the prefab's control name
    /// exactly for the callback to be tied to that control.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_1_1_0_1_Label", Onxxx_g3_1_1_0_1_Label);
        SpecialControlHandler.Add("g3_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
        SpecialControlHandler.Add("g3_1_2_1_1_1_1_Name", Onxxx_g3_1_2_1_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_1_1_Name", Onxxx_g3_1_2_1_1_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_2_1_Name", Onxxx_g3_1_2_1_1_2_2_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_3_1_Name", Onxxx_g3_1_2_1_1_2_3_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_1_1_1_Name", Onxxx_g3_1_2_1_2_1_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_1_2_1_Label", Onxxx_g3_1_2_1_2_1_1_2_1_Label);
        SpecialControlHandler.Add("g3_1_2_1_2_1_2_1_1_Name", Onxxx_g3_1_2_1_2_1_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_2_2_1_Label", Onxxx_g3_1_2_1_2_1_2_2_1_Label);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_1_Name", Onxxx_g3_1_2_1_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_1_1_Name", Onxxx_g3_1_2_1_2_2_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_2_1_1_Name", Onxxx_g3_1_2_1_2_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_2_2_1_Name", Onxxx_g3_1_2_1_2_2_2_2_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_Offence", Onxxx_g3_1_2_1_2_2_1_3_1_Offence);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_2_1_FG", Onxxx_g3_1_2_1_2_2_1_3_1_2_1_FG);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_3_Desc", Onxxx_g3_1_2_1_2_2_1_3_1_3_Desc);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_5_Cursor", Onxxx_g3_1_2_1_2_2_1_3_1_5_Cursor);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_Defence", Onxxx_g3_1_2_1_2_2_1_3_2_Defence);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_2_1_FG", Onxxx_g3_1_2_1_2_2_1_3_2_2_1_FG);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_3_Desc", Onxxx_g3_1_2_1_2_2_1_3_2_3_Desc);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_BG", Onxxx_g3_1_2_2_1_1_1_0_BG);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_0_FG", Onxxx_g3_1_2_2_1_1_1_0_0_FG);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_1_1_Icon", Onxxx_g3_1_2_2_1_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_2_Enchant", Onxxx_g3_1_2_2_1_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_3_Grade", Onxxx_g3_1_2_2_1_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_4_Check", Onxxx_g3_1_2_2_1_1_1_0_4_Check);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_5_Level", Onxxx_g3_1_2_2_1_1_1_0_5_Level);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_6_Mos", Onxxx_g3_1_2_2_1_1_1_0_6_Mos);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_7_Leader", Onxxx_g3_1_2_2_1_1_1_0_7_Leader);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_8_Lock", Onxxx_g3_1_2_2_1_1_1_0_8_Lock);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_9_1_Icon", Onxxx_g3_1_2_2_1_1_1_0_9_1_Icon);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_9_2_Name", Onxxx_g3_1_2_2_1_1_1_0_9_2_Name);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_10_Name", Onxxx_g3_1_2_2_1_1_1_0_10_Name);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_11_New", Onxxx_g3_1_2_2_1_1_1_0_11_New);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_12_Col", Onxxx_g3_1_2_2_1_1_1_0_12_Col);
        SpecialControlHandler.Add("g3_1_2_2_2_2_CountUI", Onxxx_g3_1_2_2_2_2_CountUI);
        SpecialControlHandler.Add("g3_1_2_2_2_2_1_Value", Onxxx_g3_1_2_2_2_2_1_Value);
        SpecialControlHandler.Add("g3_1_2_2_5_Desc", Onxxx_g3_1_2_2_5_Desc);
        SpecialControlHandler.Add("g3_1_2_2_2_1_1_Name", Onxxx_g3_1_2_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_2_2_3_SelectGrade", Onxxx_g3_1_2_2_2_3_SelectGrade);
        SpecialControlHandler.Add("g3_1_2_2_2_3_0_0_Name", Onxxx_g3_1_2_2_2_3_0_0_Name);

        // The three Init methods bind handlers by method-name strings. Renaming a handler method
        // requires changing the matching string as well, or the binding no longer finds the
        // method.
        InitButtonHandler();
        InitToggleHandler();
        InitEventHandler();
    }

    /// <summary>
    /// Only UI_OPEN_END is handled here. Every message, including that one, is then passed on to
    /// the base handler.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        switch (a_MessageID)
        {
            case UIMessage.UI_OPEN_END:
                {
                    // The open message always resets to group 10 and takes that group's current
                    // squad TID from the nation data.
                    long squadGID = 10;
                    long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(squadGID);
                    // SetSquadData only stores the two values. Nothing is redrawn by this step.
                    SetSquadData(squadGID, squadTID);
                }
                break;
        }
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #region GridHndler
    /// <summary>
    /// The base handler runs first for every toggle event, including off events, before the on-only
    /// check below.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            // Only the toggle being turned on acts. The off event from the previously selected
            // toggle is ignored.
            if (toggle != null && toggle.value == true)
            {
                UIContents contents = a_GO.GetComponent<UIContents>();
                long KeyValue = contents.GetKeyValue();
            }
        }
    }

    //=================================================================================================//
    // D.1.2. 장수 정보
    //=================================================================================================//
    //g3_1_2_2_1_1_Grid - 장수 정보.
    public void UpdateCmdList()
    {
	    // The grid is looked up by name on every call. A missing object or a missing UIReuseGrid
	    // component makes the rebuild do nothing and leaves the old rows in place.
	    GameObject m_CmdGridObj = GetGameObject("g3_1_2_2_1_1_Grid");
        if (m_CmdGridObj == null)
        {
            return;
        }

        UIReuseGrid grid = m_CmdGridObj.GetComponent<UIReuseGrid>();
        if (grid == null)
        {
            return;
        }

        // The first grid found is cached for the renderers and lookups. Reset clears and nulls it
        // so the next call caches it again.
        if (m_CmdGrid == null)
        {
            m_CmdGrid = grid;
        }
        
        if (grid.IsInit() == false)
        {
            // InitData runs once per grid instance, guarded by IsInit, before any item is added.
            grid.InitData(null);
        }

        // ClearItem(false) drops the old rows before the list is rebuilt. Skipping it would append
        // a second copy of every row.
        grid.ClearItem(false);
        // Padding zeros from GetSlotList become rows too, so in info mode the grid has at least as
        // many rows as the player's slot count.
        List<long> cmdUIDList = GetSlotList(m_CommanderType);
        for (int index = 0, count = cmdUIDList.Count; index < count; ++index)
        {
            // Each row gets a new data object, so the highlight flag in param 3 and the check flag
            // in param 1 start unset after every rebuild. OnUpdateCurrSelectUI is what writes them
            // back.
            UIReuseContentsData data = new UIReuseContentsData();

            // KeyValue is the row index, and KeyName and param 0 both hold the UID. Cell renderers
            // look data up by index and read the UID from param 0.
            data.SetKeyValue(index);                // cmdUIDList의 index.
            data.SetKeyName(cmdUIDList[index]);     // cmdUID

            // 0번 param은 cmdUID. 정렬, 해금되는 장수에 따라 같은 index라도 다른 장수일 수 있다.
            data.SetParam(cmdUIDList[index], 0);

            grid.AddItem(data, false);
        }

        // Rows are only redrawn after all data is added, so renderers see the complete list.
        grid.UpdateAllCellData();
    }
    #endregion
    //====================================================================================//
    #region Custom_Share_Function
    public CSEnum.COMMANDER.WINDOW_TYPE CommanderType
    {
        get { return m_CommanderType; }
        set { m_CommanderType = value; }
    }
    #endregion Custom_Share_Function
    //====================================================================================//
    #region Control Event Handler Init
    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_1_1_1_BackBtn", "OnBackButton");
        EventButtonAdder("g3_1_1_2_1_3_Btn", "OnClickMoneyPlus", (int)MoneyType.GOLD);
        EventButtonAdder("g3_1_1_2_2_3_Btn", "OnClickMoneyPlus", (int)MoneyType.MP);
        EventButtonAdder("g3_1_1_2_3_3_Btn", "OnClickMoneyPlus", (int)MoneyType.TP);
        EventButtonAdder("g3_1_1_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g3_1_1_4_OptionBtn", "OnClickOption");
        EventButtonAdder("g3_1_1_5_MessageBtn", "OnClickMail");
        EventButtonAdder("g3_1_2_0_BG", "OnClick_g3_1_2_0_BG");
        EventButtonAdder("g3_1_2_1_1_1_0_BG", "OnClick_g3_1_2_1_1_1_0_BG");
        EventButtonAdder("g3_1_2_1_2_2_1_1_Btn", "OnClick_g3_1_2_1_2_2_1_1_Btn");
        EventButtonAdder("g3_1_2_1_2_2_2_1_Btn", "OnClick_g3_1_2_1_2_2_2_1_Btn");
        EventButtonAdder("g3_1_2_1_2_2_2_2_Btn", "OnClick_g3_1_2_1_2_2_2_2_Btn");

		// This button is routed to a handler whose name refers to a different control. That
		// handler ignores its GameObject argument and sends the team-change request for
		// m_SquadTID.
		EventButtonAdder_ParamGameObject("g3_1_2_1_2_2_1_3_1_1_Btn", "OnClick_g3_1_2_1_2_2_1_3_1_2_0_BG");

        // The cell's Col control is the click target. The GameObject parameter lets the handler
        // read the clicked row's UIContents.
        EventButtonAdder_ParamGameObject("g3_1_2_2_1_1_1_0_12_Col", "OnClick_g3_1_2_2_1_1_1_0_BG");
        EventButtonAdder_ParamGameObject("g3_1_2_2_2_2_2_PlusBtn", "OnClick_g3_1_2_2_2_2_2_PlusBtn");
        EventButtonAdder("g3_1_2_2_2_1_SortBtn", "OnClick_SortBtn");
        EventButtonAdder("g3_1_2_2_2_1_0_BG", "OnClick_SortTypeBtn");
        EventButtonAdder("g3_1_2_2_2_3_0_Btn", "OnClick_SelectGradeBtn");
    }

    /// <summary>
    /// The three group toggles pass 1, 2 and 3, which OnTouch_g3_1_2_1_1_2_Toggle adds to the group
    /// ID. The formation toggle passes 0 and has its own handler.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g3_1_2_1_1_2_1_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 1);
        EventToggleAdder("g3_1_2_1_1_2_2_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 2);
        EventToggleAdder("g3_1_2_1_1_2_3_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 3);
        EventToggleAdder("g3_1_2_1_2_2_1_Toggle", "OnTouch_g3_1_2_1_2_2_1_Toggle", 0);
    }

    /// <summary>
    /// Only the template Col object found by name receives the callbacks. They are registered by
    /// method name, with this window as the target.
    /// </summary>
    protected void InitEventHandler()
    {
        GameObject go = GetGameObject("g3_1_2_2_1_1_1_0_12_Col");
        if(go != null)
        {
            UIReuseDragDropItem iDragDropItem = go.GetComponent<UIReuseDragDropItem>();
            if(iDragDropItem != null)
            {
                iDragDropItem.SetTarget(this);
                iDragDropItem.SetDragDropStartFn("OnDragDropStartItem");
                iDragDropItem.SetDropFn("OnDropItem");
            }
        }
    }

	//아무곳이나 클릭하면 강화장수정보가 접히기.
	void OnClick_g3_1_2_0_BG()
	{
		// Other modes ignore the click. In squad mode, with a target set, the g3_5 and g3_6 popups
		// close, and OnResetSelectUI rebuilds the list and then clears the target.
		switch (m_CommanderType)
		{
			case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
				if( m_SelectUID != CSReadOnly.DEF_BASE_VALUE )
				{
					OnCloseCommanderInfoUI();
					OnResetSelectUI();
				}
				break;
		}
	}

	void OnClick_g3_1_2_1_1_1_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g3_3");
	}


	/// <summary>
	/// The sort is forced to grade, reversed, before the mode switch, so the sell list is built in
	/// that order. The scroll view is reset afterwards because the list length changes.
	/// </summary>
	void OnClick_g3_1_2_1_2_2_1_1_Btn()
	{
		// 카테고리 판매.
        OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
        OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
        OnResetScrollViewPosition();
	}

	void OnClick_g3_1_2_1_2_2_2_1_Btn()
	{
		// 편제 재배치.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1(m_SquadTID);
	}

	void OnClick_g3_1_2_1_2_2_2_2_Btn()
	{
		Transform trans = GetUIGameObject("g3_1_2_1_2_2_1_Toggle");
		if (trans != null)
		{
			CSUtilManager.Instance.ToggleOff(trans.gameObject,0,0f);
		}
	}


	void OnClick_g3_1_2_1_2_2_1_3_1_2_0_BG(GameObject a_GO)
	{
		// The clicked GameObject is not used. The request always carries the shown squad's TID.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(m_SquadTID);
	}

	void OnClick_g3_1_2_1_2_2_1_3_2_2_0_BG(GameObject a_GO)
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(m_SquadTID);
	}

    /// <summary>
    /// The UID comes from param 0 rather than the row index, because sorting and filtering can
    /// place a different commander at the same index between rebuilds.
    /// </summary>
    private void OnClick_g3_1_2_2_1_1_1_0_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long KeyValue = contents.GetKeyValue();
        long CmdUID = contents.GetParam(0);

        // The new mark is cleared first, so a row redrawn by the selection handlers no longer
        // shows it.
        OnUpdateNewIcon(CmdUID);
        OnSelectCommander(CmdUID);
    }

    private void OnClick_g3_1_2_2_2_2_2_PlusBtn(GameObject a_GO)
    {
        // Expansion is refused once the slot count reaches the cap. Otherwise the confirm message
        // gets the price and unit as parameters, in that order.
        long curCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData((int)CSEnum.PLAYER.RESOURCE, (int)LanvoTra.Resource.COMMANDER_SLOT_COUNT);
        long maxCount = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;
        if(curCount >= maxCount)
        {
            // 더 이상 확장 불가능 메시지.
            MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX_MEAN");
        }
        else
        {
            long price = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
            long unit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;

            List<long> list = new List<long>();
            list.Add(price);
            list.Add(unit);
            // The two values reach the message as a list, price first and unit second. The zeros
            // and the null are the message's other arguments.
            MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND_MEAN", 0, 0, null, list);
        }
    }

    private void OnClick_SortBtn()
    {
        // SetSortReverse rebuilds the list and then restores the selection marks, so flipping the
        // direction keeps checked materials checked.
        SetSortReverse(!m_Reverse);
    }
    private void OnClick_SortTypeBtn()
    {
        // g3_23 is only opened here. SetSortType and SetSortReverse are the public entry points
        // that apply a new sort to this window.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_23",true,false);
    }
    private void OnClick_SelectGradeBtn()
    {
        // The dropdown grid of g3_29 is refreshed right after the open, addressed by window and
        // grid name. SetSelectedMinGrade is the public setter that applies a chosen grade here.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_29", true, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_29", "g3_29_1_1_DropDownList");
    }
    private void OnClick_AutoRegBtn()
    {
        // Delegates to OnUpdateAutoSelect, which always clears the current picks before it refills
        // them.
        OnUpdateAutoSelect();
    }

    private void OnTouch_g3_1_2_1_1_2_Toggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null && toggle.value == true)
            {
                // Toggle params are 1 to 3, so the selected squad TID is GID plus the param. The
                // naming in ResetToggleState depends on this same offset.
                SetSquadData(m_SquadGID, m_SquadGID + a_Param);
                // After the squad changes, the popups close, the top panels refresh and the target
                // is cleared. Only then is the list rebuilt, because every list builder splits
                // commanders by m_SquadTID.
                OnCloseCommanderInfoUI();
                OnResetUI();
                OnUpdateUI(m_CommanderType);
            }
        }
    }

    private void OnTouch_g3_1_2_1_2_2_1_Toggle(int a_Param, GameObject a_GO)
    {
        // Unlike the group toggles, this handler acts on both the on and the off event, switching
        // between squad mode and info mode.
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                OnUpdateFormationMode(toggle.value);
            }
        }
    }
    #endregion

    #region Custom_DropDown_Event_Handler
    public void OnDropItem(GameObject dropItem, GameObject surface)
    {
        // While g3_7 is open, drags are ignored. The Col renderer also disables dragging in this
        // state.
        bool isFusionWindowActive = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
        if (isFusionWindowActive)
        {
            return;
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            CSG3_2 g3_2 = (CSG3_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
            if (g3_2 != null)
            {
                UIContents contentsDrag = dropItem.GetComponent<UIContents>();
                UIContents contentsDrop = surface.GetComponent<UIContents>();

                // On the drag side, the UID comes from param 0. On the drop side, the key name is
                // taken as the reinforcement UID and the key value as the slot index; either can
                // be replaced below.
                long cmdUID = contentsDrag.GetParam(0);
                long reinforcementUID = contentsDrop.GetKeyname();
                long slotIndex = contentsDrop.GetKeyValue();
                // The three reinforcement surfaces carry no usable key value, so their slot index
                // is set from the surface name. Index 9 and above marks a reinforcement slot,
                // whose UID comes from g3_2 instead of the drop surface.
                if (surface.name == "g3_2_2_1_3_1_0_BG")
                {
                    slotIndex = 9;
                }
                else if (surface.name == "g3_2_2_1_3_2_0_BG")
                {
                    slotIndex = 10;
                }
                else if (surface.name == "g3_2_2_1_3_3_0_BG")
                {
                    slotIndex = 11;
                }
                // Example: a drop on g3_2_2_1_3_2_0_BG sets slotIndex to 10, so the UID comes from
                // g3_2.GetHelperUID(10) rather than from the surface's key name.
                if (slotIndex >= 9)
                {
                    reinforcementUID = g3_2.GetHelperUID(slotIndex);
                }

                // 장수 편성창에서 대상 무장 => 보충병 추가.
                if (surface.name != "g3_2_2_1_2_1_1_0_BG" && !surface.name.Contains("g3_2_2_1_3"))
                {
                    g3_2.OnResetUI();
                    return;
                }

                // 보충병이 예비대에 추가되는 것을 방지.
                if (CSCMDBasicInfo.Instance.GetCMDMaterialType(cmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                {
                    g3_2.OnResetUI();
                    return;
                }

                // Reached only when the surface is the target slot or a reinforcement slot and the
                // dragged commander is not a reinforce-type material.
                g3_2.OnRequestPacket(cmdUID, reinforcementUID, slotIndex);
            }
        }
    }

    /// <summary>
    /// Runs when a drag begins. While g3_7 is open nothing happens. Otherwise g3_2, if it is open,
    /// is updated for the dragged commander before any drop.
    /// </summary>
    public void OnDragDropStartItem(GameObject dropItem)
    {
        bool isFusionWindowActive = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
        if (isFusionWindowActive)
        {
            return;
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            CSG3_2 g3_2 = (CSG3_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
            if (g3_2 != null)
            {
                UIContents contents = dropItem.GetComponent<UIContents>();
                long cmdUID = contents.GetParam(0);     // 마지막 파라미터는 CMD_UID

                g3_2.OnUpdateUI(cmdUID);
            }
        }
    }
    #endregion Custom_DropDown_Event_Handler
    //====================================================================================//
    #region Special_Control_List
    //=================================================================================================//
    // D.1. 장수 정보
    //=================================================================================================//
    // D.1.1. 상단 바 (g3_1_1)
    private String Onxxx_g3_1_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return CSUIManagerUtils.Instance.GetMoneyIconString((LanvoTra.MoneyType.GOLD));
    }

    private String Onxxx_g3_1_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string str = string.Empty;
        long goldCount =   CSPlayer.Instance.GetMyGold();
        // A negative amount leaves the label empty. The N0 format adds group separators and drops
        // decimals, so 1234567 shows as "1,234,567" under a culture that uses commas.
        if(goldCount >= 0)
        {
            str = string.Format("{0:N0}", goldCount);
        }    
        return str;
    }

    private string Onxxx_g3_1_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return CSUIManagerUtils.Instance.GetMoneyIconString((LanvoTra.MoneyType.MP));
    }

    private string Onxxx_g3_1_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string str = string.Empty;
        // The MP label reads GetMySilver, and a negative value again gives an empty label.
        long mpCount = CSPlayer.Instance.GetMySilver();
        if (mpCount >= 0)
        {
            str = string.Format("{0:N0}", mpCount);
        }
        return str;
    }

    private string Onxxx_g3_1_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return CSUIManagerUtils.Instance.GetMoneyIconString((LanvoTra.MoneyType.TP));
    }

    private string Onxxx_g3_1_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The TP label text comes already formatted from the player object. This callback makes no
        // sign check.
        return CSPlayer.Instance.GetString_AllOrder();
    }
    
    private string Onxxx_g3_1_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__1");
    }

    private string Onxxx_g3_1_1_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__2");
    }

    // D.1.2. 장수 정보 (g3_1_2)
    #region g3_1_2_1
    private string Onxxx_g3_1_2_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Shows the name of group m_SquadGID. The three toggle labels below name the squads inside
        // it.
        return TSingleton<CSUIManagerUtils>.Instance.GetSquadGroupName(m_SquadGID);
    }

    // 편성1.
    private string Onxxx_g3_1_2_1_1_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    // 편성2.
    private string Onxxx_g3_1_2_1_1_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    // 편성3.
    private string Onxxx_g3_1_2_1_1_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_1_2_1_1_2_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
		// Group names are looked up by GID plus the index from 1 to 3, matching the TIDs used by
		// the toggles.
		long squadGID = m_SquadGID + a_Index;

        StringBuilder tempString = new StringBuilder();
		// Example: GID 10 with index 2 looks up ID 12 in the Squad table's SQUAD_NAME column,
		// which is the same TID the second toggle selects.
		tempString.Append(CSVDataParser.Instance.GetKoreanName("Squad", "SQUAD_NAME", squadGID));
        return tempString.ToString();
    }

    #endregion g3_1_2_1

    #region g3_1_2_2
    private string Onxxx_g3_1_2_1_2_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__3");
    }

    private string Onxxx_g3_1_2_1_2_1_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string str = string.Empty;
        // The result is null when no formation matches the squad, and the label then stays empty.
        LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(m_SquadTID);
        if (formationPos != null)
        {
            long goldValue = formationPos.GetVarValue((Int32)(LanvoTra.FormationPosVarType.COST));
            // A cost of zero or less also leaves the label empty, so a squad with no cost shows no
            // number.
            if (goldValue > 0)
            {
                str = string.Format("{0:N0}", (goldValue));
            }
        }
        return str;
    }

    private string Onxxx_g3_1_2_1_2_1_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__4");
    }

    private string Onxxx_g3_1_2_1_2_1_2_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;


        // Both counts use 0 as their second argument. Example: 5 placed out of a maximum of 5
        // gives the yellow tag, then "5/5", then the closing tag.
        long count = TSingleton<CSUIManagerUtils>.Instance.GetCurFormationCount(m_SquadTID, 0);
        long max = TSingleton<CSUIManagerUtils>.Instance.GetMaxFormationCount(0);

        StringBuilder tempString = new StringBuilder();
        UILabel uiLabel = a_GO.GetComponent<UILabel>();
        if (uiLabel != null)
        {
            // The count turns yellow once the formation is full and red while slots remain. The
            // colour tag is only written when a UILabel exists, but the closing tag is always
            // appended.
            if (count >= max)
            {
                tempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
            }
            else
            {
                tempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
            }
        }
        tempString.Append(count);
        tempString.Append("/");
        tempString.Append(max);
        tempString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return tempString.ToString();
    }
    #endregion g3_1_2_2

    #region g3_1_2_1
    private string Onxxx_g3_1_2_1_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__5");
    }
    private string Onxxx_g3_1_2_1_2_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__6");
    }
    #endregion g3_1_2_1

    #region g3_1_2_2
    private string Onxxx_g3_1_2_1_2_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__8");
    }

    private string Onxxx_g3_1_2_1_2_2_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__9");
    }
    #endregion g3_1_2_2

    #region g3_1_2_1
    /// <summary>
    /// The offense panel is made fully visible on every redraw, and nothing in this callback hides
    /// it.
    /// </summary>
    private string Onxxx_g3_1_2_1_2_2_1_3_1_Offence(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        UIWidget widget = a_GO.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = 1f;
        }

        return string.Empty;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_1_2_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string imageName = string.Empty;

        //2차 오픈.
        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0f);

        // The FG sprite is hidden first and shown only for the current offense squad, so a reused
        // widget never keeps an old state.
        if (m_SquadTID == CSPlayer.Instance.GetOffenseSquadTID(m_SquadGID))
        {
            CSUtilManager.Instance.SetSpriteAlpha(a_GO, 1f);
        }
        return imageName;
    }
    
    //g3_1_2_1_2_2_1_3_1_3_Desc
    private string Onxxx_g3_1_2_1_2_2_1_3_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__10");
    }

    //g3_1_2_1_2_2_1_3_1_5_Cursor.
    private string Onxxx_g3_1_2_1_2_2_1_3_1_5_Cursor(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

		// Cells are redrawn often. An existing TweenAlpha is destroyed first so repeated redraws
		// never stack loop tweens on the same cursor.
		TweenAlpha tweenAlpha = a_GO.GetComponent<TweenAlpha>();

		if (null != tweenAlpha)
		{
			GameObject.DestroyObject(tweenAlpha);
		}

		CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0f);

		// The blinking cursor runs only when the shown squad is not the offense squad for this
		// group.
		if (m_SquadTID != CSPlayer.Instance.GetOffenseSquadTID(m_SquadGID))
		{
			// The new tween loops the alpha from 0 to 1. For the offense squad the cursor stays at
			// alpha 0 with no tween.
			tweenAlpha = a_GO.AddComponent<TweenAlpha>();
			if (tweenAlpha != null)
			{
				tweenAlpha.from = 0;
				tweenAlpha.to = 1;
				tweenAlpha.style = UITweener.Style.Loop;
			}
		}

		return null;
    }

    /// <summary>
    /// The defence panel is shown only when m_SquadTID is exactly 21 and is hidden for every other
    /// squad.
    /// </summary>
    private string Onxxx_g3_1_2_1_2_2_1_3_2_Defence(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        UIWidget widget = a_GO.GetComponent<UIWidget>();
        if (widget != null)
        {
            if (m_SquadTID == 21)
            {
                widget.alpha = 1f;
            }
            else
            {
                widget.alpha = 0f;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Only group 20 gets the sprite name. In the default group 10 the result is empty.
    /// </summary>
    private string Onxxx_g3_1_2_1_2_2_1_3_2_2_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;

        // 3차 오픈.
		if (m_SquadGID == 20)
		{
			imageName = CSReadOnly.DEF_NAME_UI_1086;
		}

        return imageName;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_2_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__11");
    }
    #endregion g3_1_2_1

    // 장수정보.
    #region g3_1_2_2
    #region g3_1_2_2_1
    private string Onxxx_g3_1_2_2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        // a_KeyValue는 Grid의 Index, a_KeyName은 Data의 시작점.
        imageName = "Commander_1028";
        // Index-based lookup: a_KeyValue is the grid row. Rows with UID above 0 get the filled
        // background, and padding rows keep the empty one.
        if (m_CmdGrid != null)
        {
            // The key value is cast to int for the lookup. A null result keeps the empty-slot
            // background.
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    imageName = "Commander_1025";
                }
            }
        }
        return imageName;
    }

    /// <summary>
    /// The alpha is changed only for filled rows. The highlight shows when param 3 is 1, which
    /// OnUpdateCommanderUI_FG writes. After a rebuild the flag is unset until OnUpdateCurrSelectUI
    /// restores it.
    /// </summary>
    private string Onxxx_g3_1_2_2_1_1_1_0_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    imageName = CSReadOnly.DEF_NAME_UI_1126;
                    long isActive = uiReuseData.GetParam(3);     // param3은 a_IsActive
                    if (isActive == 1)
                    {
                        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 1f);
                    }
                    else
                    {
                        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0f);
                    }
                }
            }
        }
        return imageName;
    }

    /// <summary>
    /// This works the other way round from the other cell callbacks: only empty or padding rows
    /// (UID 0 or less) get a sprite name, and filled rows return empty.
    /// </summary>
    private string Onxxx_g3_1_2_2_1_1_1_0_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID <= 0)
                {
                    imageName = CSReadOnly.DEF_NAME_UI_1072;
                }
            }
        }
        return imageName;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // Filled rows show the commander's icon, and empty rows return an empty name.
                    imageName = CSCMDBasicInfo.Instance.GetCMDIconName(CmdUID);
                }
            }
        }
        return imageName;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;

        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    long CmdEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(CmdUID);
                    // Enchant level 0 shows no icon. Levels above 0 map to their icon through
                    // GetCMDEnchantIcon.
                    if (CmdEnchantLV > 0)
                    {
                        imageName = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(CmdEnchantLV);
                    }
                }
            }
        }
        return imageName;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        
        // Inactive objects are skipped. Unlike the other callbacks, this one passes the UID on
        // even when it is 0, leaving padding rows to UpdateCMDGradeGrid.
        if (a_GO.activeInHierarchy && m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID
                TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, CmdUID);
            }
        }
        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_4_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string imageName = string.Empty;

        // Alpha is cleared before the lookup so empty or missing cells never show a stale check
        // mark.
        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0f);

        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    long isActive = uiReuseData.GetParam(1);     // param1은 a_IsActive
                    if (isActive == 1)
                    {
                        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 1f);
                    }
                    else
                    {
                        CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0f);
                    }
                }
            }
        }
        return imageName;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    long CmdLevel = CSCMDBasicInfo.Instance.GetCMDLevel(CmdUID);
                    if (CmdLevel > 0)
                    {
                        // Example: level 12 gives "Lv.12". A level of 0 or less leaves the label
                        // empty.
                        label = "Lv." + CmdLevel.ToString();
                    }
                }
            }
        }
        return label;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_6_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string image = string.Empty;

        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    image = CSCMDBasicInfo.Instance.GetCMDMOSIcon(CmdUID);
                }
            }
        }
        return image;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_7_Leader(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string label = string.Empty;

        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // Only the row whose UID equals the leader UID gets the sprite name. It is
                    // returned as an image name even though the local variable is called label.
                    long leaderCmdUID = CSPlayer.Instance.GetLeaderCommander();
                    if (CmdUID == leaderCmdUID)
                    {
                        label = CSReadOnly.DEF_NAME_UI_1388;
                    }
                }
            }
        }
        return label;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_8_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string image = string.Empty;

        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // Locked commanders show the lock sprite, and unlocked ones return empty.
                    if (CSCMDBasicInfo.Instance.IsCommanderLock(CmdUID) == true)
                    {
                        image = CSReadOnly.DEF_NAME_UI_1274;
                    }
                }
            }
        }

        return image;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string imageName = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // The current-squad test comes before the any-squad test. Reversing them would
                    // label current squad members as belonging to another squad.
                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(CmdUID, m_SquadTID) == true)
                    {
                        imageName = "Commander_1026";
                    }
                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(CmdUID) == true)
                    {
                        imageName = "Commander_1027";
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(CmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {
                        // Reinforce and awakening materials share one sprite. Formation, evolution
                        // and synthesis materials that are in no squad get no sprite.
                        imageName = "Commander_1047";
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(CmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                    {
                        imageName = "Commander_1047";
                    }
                }
            }
        }
        return imageName;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // Same order as the icon renderer, so the label and icon always agree.
                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(CmdUID, m_SquadTID) == true)
                    {
                        label = CSUtils.GetLocalString("CSG3_1__12");
                    }
                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(CmdUID) == true)
                    {
                        label = CSUtils.GetLocalString("CSG3_1__13");
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(CmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {
                        // Material rows show their type name rather than a fixed string. Other
                        // rows that are in no squad show nothing.
                        label = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(CmdUID);
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(CmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                    {
                        label = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(CmdUID);
                    }
                }
            }
        }
        return label;
    }

    private String Onxxx_g3_1_2_2_1_1_1_0_10_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    label = CSCMDBasicInfo.Instance.GetCMDName(CmdUID);
                }
            }
        }
        return label;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_11_New(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string image = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                long CmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID

                if (CmdUID > 0)
                {
                    // The mark stays until OnUpdateNewIcon removes the commander from the new list
                    // and redraws the row.
                    if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(CmdUID) == true)
                    {
                        image = CSReadOnly.DEF_NAME_UI_1490;
                    }
                }
            }
        }
        return image;
    }

    private String Onxxx_g3_1_2_2_1_1_1_0_12_Col(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string label = string.Empty;

        // Stays 0 when the grid or the row data is missing, and the check below treats that like
        // an empty slot.
        long cmdUID = 0;

        UIReuseContentsData uiReuseData;
        if (m_CmdGrid != null)
        {
            uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (uiReuseData != null)
            {
                cmdUID = uiReuseData.GetParam(0);     // 마지막 파라미터는 CMD_UID
            }
        }

        UIReuseDragDropItem uiReuseDragItem = a_GO.GetComponent<UIReuseDragDropItem>();
        if (uiReuseDragItem)
        {
			// Cells are reused, so interactable is set to true first and then narrowed. A value
			// left over from a previous commander would otherwise stick.
			uiReuseDragItem.interactable = true;
			// Empty padding slots (UID 0) can never be dragged.
			if (cmdUID <= 0)
            {
                uiReuseDragItem.interactable = false;
            }
            else
            {
                // g3_7 is checked on every redraw of each cell, matching the early returns in
                // OnDropItem and OnDragDropStartItem.
                bool isFusionWindowActive = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
                if (isFusionWindowActive)
                {
                    uiReuseDragItem.interactable = false;
                }
                else
                {
                    // 판매/강화/진화/각성/합성/변성 중에는 드래그 불가.
                    if ((CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE == m_CommanderType) 
                        || (CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION == m_CommanderType)
						|| (CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING == m_CommanderType)
						|| (CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS == m_CommanderType)
						|| (CSEnum.COMMANDER.WINDOW_TYPE.TRANSFORM == m_CommanderType)
						|| (CSEnum.COMMANDER.WINDOW_TYPE.SELL == m_CommanderType))
                    {
                        uiReuseDragItem.interactable = false;
                    }
                    else
                    {
                        uiReuseDragItem.interactable = true;

                        // 보충병이 예비대에 추가되는 것을 방지.
                        CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(cmdUID);
                        // Only base commanders may be dragged into squads. Every material type is
                        // locked.
                        if (materialType != CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                        {
                            uiReuseDragItem.interactable = false;
                        }
                    }
                }
            }
        }
        return label;
    }
    #endregion g3_1_2_2_1

    #region g3_1_2_2_2
    private string Onxxx_g3_1_2_2_2_2_CountUI(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The slot counter is visible only in INFO and SELL.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SELL)
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    //g3_1_2_2_2_2_1_Value.
    private string Onxxx_g3_1_2_2_2_2_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder tempString = new StringBuilder();
        // Example: 7 owned commanders with 10 slots reads "7 / 10". The current count is the
        // length of the nation's list, so padding zeros never count.
        long curCount = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
        long maxCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData((int)CSEnum.PLAYER.RESOURCE, (int)LanvoTra.Resource.COMMANDER_SLOT_COUNT);
        tempString.Append(curCount);
        tempString.Append(" / ");
        tempString.Append(maxCount);
        return tempString.ToString();
    }

    //g3_1_2_2_5_Desc.
    private string Onxxx_g3_1_2_2_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder tempString = new StringBuilder();
        tempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);

        // The empty-list message is only added when the current mode's list has no commanders.
        // Otherwise only the colour tags are returned.
        if (GetCommanderUIDList(m_CommanderType).Count <= 0)
        {
            // Reinforce, evolution and synthesis share one message. A mode not listed here gets
            // only the colour tags around an empty text.
            if ((m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
                || (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION)
                || (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS))
            {
                tempString.Append(CSUtils.GetLocalString("CSG3_1__15"));	//강화할 수 있는 장수가 없습니다     
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING)
            {
                tempString.Append(CSUtils.GetLocalString("CSG3_1__16"));	//각성할 수 있는 장수가 없습니다     
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SELL)
            {
                tempString.Append(CSUtils.GetLocalString("CSG3_1__17"));	//판매할 수 있는 장수가 없습니다.    
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
            {
                tempString.Append(CSUtils.GetLocalString("CSG3_1__18"));	//장수가 없습니다.                  
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SQUAD)
            {
                tempString.Append(CSUtils.GetLocalString("CSG3_1__19"));	//편성할 수 있는 장수가 없습니다.     
            }
        }
        tempString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return tempString.ToString();
    }
    #endregion g3_1_2_2_2

    #region g3_1_2_2_1
    private string Onxxx_g3_1_2_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;

        // The sort type arrives as the key value. 1 is level, 2 is battle power, and anything else
        // falls back to the grade text.
        label = CSUtils.GetLocalString("CSG3_1__20");	//등급으로 정렬되었습니다.
		// SetSortTypeText sends (int)a_SortType as the key value, so the text chosen here depends
		// on the numeric values of SORT_TYPE.
		if (a_KeyValue == 1)
        {
            label = CSUtils.GetLocalString("CSG3_1__21");	//레벨순으로 정렬되었습니다.
        }
		else if (a_KeyValue == 2)
        {
            label = CSUtils.GetLocalString("CSG3_1__22");	//전투력순으로 정렬되었습니다.
        }
        return label;
    }
    #endregion
    #region g3_1_2_2_2_3
    private string Onxxx_g3_1_2_2_2_3_SelectGrade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The grade filter button is visible only in reinforce mode.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_2_3_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;
        // Example: with m_SelectedMinGrade at 3, the format fills {0} with 3.
        label = string.Format(CSUtils.GetLocalString("CSG3_1__24"), m_SelectedMinGrade);		//지배력 {0} 이상
        return label;
    }
    #endregion g3_1_2_2_3

    #region g3_1_2_2_4
    /// <summary>
    /// Follows the same rule as the grade filter: the auto-register button is visible only in
    /// reinforce mode and hidden in every other mode.
    /// </summary>
    private string Onxxx_g3_1_2_2_2_4_AutoRegBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            CSUtilManager.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_2_4_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string label = string.Empty;
		// The label text is fixed and does not depend on the mode.
		label = CSUtils.GetLocalString("CSG3_1__23");
        return label;
    }
    #endregion g3_1_2_2_4
    #endregion g3_1_2_2
    #endregion Special_Control_List

    #region Custom_Utillity_Function
    /// <summary>
    /// Only the INFO view pads the list with zero UIDs up to the player's slot count. For example,
    /// 7 commanders with 10 slots gives 3 trailing zeros, which the cell renderers draw as empty
    /// slots. Other modes show only real commanders.
    /// </summary>
    private List<long> GetSlotList(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // GetCommanderUIDList builds a fresh list on each call, so the zeros appended below never
        // change the nation's commander list.
        List<long> cmdUIDList = GetCommanderUIDList(a_Type);

        if (a_Type == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            int cmdCount = cmdUIDList.Count;
			// The slot count is cast to int. The loop below adds one zero for each missing slot.
			int maxCount = (int)CSPlayer.Instance.GetPlayerInfo().GetPlayerData((int)CSEnum.PLAYER.RESOURCE, (int)LanvoTra.Resource.COMMANDER_SLOT_COUNT);

            // When the owned count already meets or exceeds the slot count, nothing is added and
            // nothing is trimmed.
            if (cmdCount < maxCount)
            {
                // 모자라는 만큼 빈 슬롯을 리스트 뒤에 추가한다.
                for (int i = cmdCount; i < maxCount; ++i)
                {
                    cmdUIDList.Add(0);
                }
            }
        }

        return cmdUIDList;
    }

    /// <summary>
    /// Returns a new list for the given mode, grouped first and then sorted group by group. NONE
    /// and READY have no case and return an empty list. Each call re-reads nation data, so a caller
    /// that needs the list twice pays for two builds.
    /// </summary>
    private List<long> GetCommanderUIDList(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        List<long> cmdList = new List<long>();

        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                {
                    // Each commander lands in the first matching group: current squad, any other
                    // squad, then material type, then base. The groups are appended in that order,
                    // so squad members always lead the list regardless of sort direction.
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> SquadCmdUIDList = new List<long>();
                    List<long> PrimaryTmpUIDList = new List<long>();
                    List<long> FormationGroupCmdUIDList = new List<long>();
                    List<long> ReinforceGroupCmdUIDList = new List<long>();
                    List<long> EvolutionGroupCmdUIDList = new List<long>();
                    List<long> AwakeningGroupCmdUIDList = new List<long>();
                    List<long> SynthesisGroupCmdUIDList = new List<long>();
                    List<long> BaseCmdUIDList = new List<long>();
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index], m_SquadTID) == true)
                        {
                            SquadCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                        {
                            PrimaryTmpUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                        {
                            FormationGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                        {
                            ReinforceGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                        {
                            EvolutionGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                        {
                            AwakeningGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                        {
                            SynthesisGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else
                        {
                            BaseCmdUIDList.Add(tempList[index]);
                        }
                    }
                    // Every group passes through GetCommanderSortList with the same key and
                    // direction. That call is where the grade filter is applied, so every group is
                    // filtered.
                    cmdList.AddRange(GetCommanderSortList(SquadCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(PrimaryTmpUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(FormationGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(ReinforceGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(EvolutionGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AwakeningGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(SynthesisGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(BaseCmdUIDList, m_SortType, m_Reverse));

                    // 튜토리얼 퀘스트 중에는 해당 장수를 리스트 맨 앞으로 옮긴다.
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("c7_1"))
                    {
                        CSC7_1 g7_1 = (CSC7_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
                        long questID = g7_1.GetQuestID();
                        // The reorder applies only while c7_1 is active and its quest equals
                        // DEF_QUEST_TID_TUTORIAL_MOSCHANGE. The commander is matched by template
                        // ID, not by UID.
                        if(questID == CSReadOnly.DEF_QUEST_TID_TUTORIAL_MOSCHANGE)
                        {
                            long targetCmd = 0;

                            for (int i = 0; i < cmdList.Count; ++i)
                            {
                                long cmdID = cmdList[i];
                                
                                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(cmdID);
                                if(commander != null)
                                {
                                    long tid = commander.GetCMD_TID();
                                    if(tid == CSReadOnly.DEF_CHAMP_TID_TUTORIAL_SUMMON)
                                    {
                                        targetCmd = cmdID;
                                        // The first commander with the tutorial template ID is
                                        // taken, and the search stops there.
                                        break;
                                    }
                                }
                            }

                            // Remove followed by Insert(0) moves the found commander to index 0
                            // without duplicating it.
                            cmdList.Remove(targetCmd);
                            cmdList.Insert(0, targetCmd);
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                {
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> SquadCmdUIDList = new List<long>();
                    List<long> PrimaryTmpUIDList = new List<long>();
                    List<long> FormationCmdUIDList = new List<long>();
                    List<long> TmpUIDList = new List<long>();

                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        // Only formation-type and base commanders are listed. Formation-type
                        // commanders are not split by squad. Base commanders are split into this
                        // squad, other squads and unassigned.
                        CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                        // 편성창에는 편성 장수와 기본 장수만 보여준다.
                        if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                        {
                            FormationCmdUIDList.Add(tempList[index]);
                        }
                        else if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                        {
                            if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index], m_SquadTID) == true)
                            {
                                SquadCmdUIDList.Add(tempList[index]);
                                continue;
                            }
                            else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                            {
                                PrimaryTmpUIDList.Add(tempList[index]);
                                continue;
                            }
                            else
                            {
                                TmpUIDList.Add(tempList[index]);
                            }
                        }
                    }
                    // The final order is this squad, other squads, formation-type commanders, then
                    // unassigned base commanders.
                    cmdList.AddRange(GetCommanderSortList(SquadCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(PrimaryTmpUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(FormationCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(TmpUIDList, m_SortType, m_Reverse));
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> FormationGroupCmdUIDList = new List<long>();
                    List<long> ReinforceGroupCmdUIDList = new List<long>();
                    List<long> EvolutionGroupCmdUIDList = new List<long>();
                    List<long> AwakeningGroupCmdUIDList = new List<long>();
                    List<long> SynthesisGroupCmdUIDList = new List<long>();
                    List<long> BaseCmdUIDList = new List<long>();
                    // The leader matches the first, empty branch, which skips every add below. The
                    // leader therefore never appears in the sell list, even without a continue.
                    // Locked commanders and commanders in a squad are also skipped.
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        // 지휘관 제외.
                        if (CSPlayer.Instance.GetLeaderCommander() == tempList[index])
                        {
                            // Pass
                        }
                        else if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                        {
                            // Pass
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                        {
                            // 편성에 등록된 장수는 판매 장수에서 제거.
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                        {
                            FormationGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                        {
                            ReinforceGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                        {
                            EvolutionGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                        {
                            AwakeningGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]) == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                        {
                            SynthesisGroupCmdUIDList.Add(tempList[index]);
                            continue;
                        }
                        else
                        {
                            BaseCmdUIDList.Add(tempList[index]);
                        }
                    }
                    // Sell lists base commanders first, unlike INFO, which puts squad members
                    // first.
                    cmdList.AddRange(GetCommanderSortList(BaseCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(FormationGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(ReinforceGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(EvolutionGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AwakeningGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(SynthesisGroupCmdUIDList, m_SortType, m_Reverse));
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    // 강화창을 띄우고서 타겟을 바꿀수도 있으니 여기서 갱신.
                    UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (uiManager != null)
                    {
                        // Whenever the g3_7 manager exists, its SelectUID replaces m_SelectUID
                        // before the phase test below.
                        m_SelectUID = ((CSG3_7)uiManager).SelectUID;
                    }
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> TargetUIDList = new List<long>();
                    List<long> PrimaryTmpUIDList = new List<long>();
                    List<long> ReinforceGroupCmdUIDList = new List<long>();
                    List<long> AllUIDList = new List<long>();
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        // 재료를 고르는 화면이 아니라, 대상을 고르는 화면.
                        if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            // 강화 가능한 대상만 골라서 리스트업.
                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                long curGrade = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(tempList[index]);
                                long curMaxGrade = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
                                // Only base commanders below the max enchant level can be targets.
                                // Maxed ones are hidden rather than shown disabled.
                                if(curGrade < curMaxGrade)
                                {
                                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index], m_SquadTID) == true)
                                    {
                                        TargetUIDList.Add(tempList[index]);
                                        continue;
                                    }
                                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                                    {
                                        PrimaryTmpUIDList.Add(tempList[index]);
                                        continue;
                                    }
                                    else
                                    {
                                        AllUIDList.Add(tempList[index]);
                                    }
                                }
                            }
                        }
                        // 강화창에서 대상을 골랐고, 이제 재료를 고르자.
                        else if (m_SelectUID != tempList[index])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            // In the material phase the target itself is skipped by the test
                            // above. Reinforce-type materials are always accepted. Base commanders
                            // are accepted only when they are not the leader, not locked and in no
                            // squad.
                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                            {
                                ReinforceGroupCmdUIDList.Add(tempList[index]);
                            }
                            else if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                // 기본 장수 중... 지휘관 제외
                                if (CSPlayer.Instance.GetLeaderCommander() == tempList[index])
                                {
                                    // Pass
                                }
                                else if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                                {
                                    // 편성된 장수는 재료에서 제거.
                                    continue;
                                }
                                else
                                {
                                    AllUIDList.Add(tempList[index]);
                                }
                            }
                        }
                    }
                    // In the target phase the order is this squad, other squads, then the rest. In
                    // the material phase the first two groups are empty, and reinforce-type
                    // materials come before base ones.
                    cmdList.AddRange(GetCommanderSortList(TargetUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(PrimaryTmpUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(ReinforceGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AllUIDList, m_SortType, m_Reverse));
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> EvolutionGroupCmdUIDList = new List<long>();
                    List<long> AllUIDList = new List<long>();
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            // 진화 가능한 대상만 골라서 리스트업.
                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(tempList[index]);
                                long curMaxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                                // An evolution target must be below max grade and already at max
                                // enchant and max level. Failing any one hides it.
                                if (curGrade < curMaxGrade)
                                {
                                    long curEnchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(tempList[index]);
                                    long maxEnchant = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
                                    // 강화와 레벨이 최대치에 도달한 장수가 진화 가능한 대상.
                                    if (curEnchant >= maxEnchant)
                                    {
                                        long curLevel = CSCMDBasicInfo.Instance.GetCMDLevel(tempList[index]);
                                        long maxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(tempList[index]);
                                        if (curLevel >= maxLevel)
                                        {
                                            AllUIDList.Add(tempList[index]);
                                        }
                                    }
                                }
                            }
                        }
                        else if (m_SelectUID != tempList[index])
                        {
                            // In the material phase the target is skipped. Evolution-type
                            // materials are always accepted. Base commanders must pass the leader,
                            // lock and squad checks and then the grade rule below.
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                            {
                                EvolutionGroupCmdUIDList.Add(tempList[index]);
                            }
                            else if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                // 기본 장수 중... 지휘관 제외
                                if (CSPlayer.Instance.GetLeaderCommander() == tempList[index])
                                {
                                    // Pass
                                }
                                else if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else
                                {
                                    long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
                                    long curMaxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                                    // When the target is one step below max grade, materials need
                                    // a minimum grade of at least 5. Otherwise a material must
                                    // have the same current grade as the target. For example, a
                                    // grade-3 target takes grade-3 base commanders.
                                    if (curGrade == curMaxGrade - 1)
                                    {
                                        // Example: if the max grade were 6, a grade-5 target would
                                        // reach this branch, and a material would pass only if its
                                        // minimum grade is 5 or more, whatever its current grade.
                                        long minGrade = CSCMDBasicInfo.Instance.GetCMDMinGrade(tempList[index]);
                                        if (minGrade >= 5)
                                        {
                                            AllUIDList.Add(tempList[index]);
                                        }
                                    }
                                    else
                                    {
                                        // 대상과 같은 등급인 장수.
                                        long curEnchant = CSCMDBasicInfo.Instance.GetCMDCurGrade(tempList[index]);
                                        // The local named curEnchant holds the material's current
                                        // grade, not an enchant level.
                                        if (curEnchant == curGrade)
                                        {
                                            AllUIDList.Add(tempList[index]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Evolution-type materials come first, then the base commanders that passed.
                    // In the target phase only the second group fills.
                    cmdList.AddRange(GetCommanderSortList(EvolutionGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AllUIDList, m_SortType, m_Reverse));
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> SynthesisGroupCmdUIDList = new List<long>();
                    List<long> AllUIDList = new List<long>();
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        // 지휘관 제외
                        if (CSPlayer.Instance.GetLeaderCommander() == tempList[index])
                        {
                            continue;
                        }
                        else if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                        {
                            continue;
                        }

                        // The max-enchant and max-level requirement applies to every candidate
                        // before the phase split, so it limits both targets and materials. The
                        // leader and locked commanders have already been skipped above.
                        long curEnchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(tempList[index]);
                        long maxEnchant = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
                        if (curEnchant < maxEnchant)
                        {
                            continue;
                        }

                        long curLevel = CSCMDBasicInfo.Instance.GetCMDLevel(tempList[index]);
                        long maxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(tempList[index]);
                        if (curLevel < maxLevel)
                        {
                            continue;
                        }

                        if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);
                            
                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE && m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                            {
                                // 대상을 고르는 단계.
                                long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(tempList[index]);
                                long curMaxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                                if (curGrade < curMaxGrade)
                                {
                                    AllUIDList.Add(tempList[index]);
                                }
                            }
                        }
                        else if (m_SelectUID != tempList[index])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                            {
                                SynthesisGroupCmdUIDList.Add(tempList[index]);
                            }
                            else if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else
                                {
                                    // Synthesis materials must share the target's current grade.
                                    long tempGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(tempList[index]);
                                    // Example: a grade-4 target accepts only grade-4 base
                                    // materials. Unlike the other modes, a base material here may
                                    // belong to a squad.
                                    long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
                                    if (tempGrade == curGrade)
                                    {
                                        AllUIDList.Add(tempList[index]);
                                    }
                                }
                            }
                        }
                    }
                    cmdList.AddRange(GetCommanderSortList(SynthesisGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AllUIDList, m_SortType, m_Reverse));
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    List<long> tempList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList();

                    List<long> SquadCmdUIDList = new List<long>();
                    List<long> PrimaryTmpUIDList = new List<long>();
                    List<long> AwakeningGroupCmdUIDList = new List<long>();
                    List<long> AllUIDList = new List<long>();
                    for (int index = 0; index < tempList.Count; ++index)
                    {
                        if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            // 각성 등급보다 낮으면 리스트에 추가.
                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(tempList[index]);
                                long curAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(tempList[index]);
                                // An awakening target needs its grade above its current awakening,
                                // so fully awakened commanders are hidden.
                                if (curGrade > curAwake)
                                {
                                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index], m_SquadTID) == true)
                                    {
                                        SquadCmdUIDList.Add(tempList[index]);
                                        continue;
                                    }
                                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                                    {
                                        PrimaryTmpUIDList.Add(tempList[index]);
                                        continue;
                                    }
                                    else
                                    {
                                        AllUIDList.Add(tempList[index]);
                                    }
                                }
                            }
                        }
                        else if (m_SelectUID != tempList[index])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(tempList[index]);

                            if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                            {
                                // Awakening materials, whether awakening-type or base, must share
                                // the target's form ID.
                                long formerCmbTID = CSCMDBasicInfo.Instance.GetCMDFormID(m_SelectUID);
                                long tempCmbTID = CSCMDBasicInfo.Instance.GetCMDFormID(tempList[index]);
                                if (formerCmbTID == tempCmbTID)
                                {
                                    AwakeningGroupCmdUIDList.Add(tempList[index]);
                                }
                            }
                            else if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.BASE)
                            {
                                // 기본 장수 중... 지휘관 제외
                                if (CSPlayer.Instance.GetLeaderCommander() == tempList[index])
                                {
                                    // Pass
                                }
                                else if (CSCMDBasicInfo.Instance.IsCommanderLock(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(tempList[index]) == true)
                                {
                                    // Pass
                                    continue;
                                }
                                else
                                {
                                    // 각성 재료가 될 리스트에 등록.
                                    long formerCmbTID = CSCMDBasicInfo.Instance.GetCMDFormID(m_SelectUID);
                                    long tempCmbTID = CSCMDBasicInfo.Instance.GetCMDFormID(tempList[index]);
                                    if (formerCmbTID == tempCmbTID)
                                    {
                                        AllUIDList.Add(tempList[index]);
                                    }
                                }
                            }
                        }
                    }
                    // The order is target candidates in this squad, target candidates in other
                    // squads, awakening-type materials, then the rest. The first two groups fill
                    // only in the target phase.
                    cmdList.AddRange(GetCommanderSortList(SquadCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(PrimaryTmpUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AwakeningGroupCmdUIDList, m_SortType, m_Reverse));
                    cmdList.AddRange(GetCommanderSortList(AllUIDList, m_SortType, m_Reverse));
                }
                break;
        }

        return cmdList;
    }

    /// <summary>
    /// Picks the sort for a mode. NONE, info and squad reapply the current sort through
    /// OnUpdateSortUI, which also copies it into the saved pair. Sell and the enchant modes force
    /// grade order, reversed. READY looks at the current mode and applies grade order, not
    /// reversed, without saving.
    /// </summary>
    public void OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(m_SortType, m_Reverse);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(m_SortType, m_Reverse);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(m_SortType, m_Reverse);
                }
                break;
            // Example: with level order, not reversed, in use, opening sell saves LEVEL/false and
            // shows GRADE/true. OnCloseUI later brings back LEVEL/false.
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    // 정렬 UI 갱신.
                    OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                {
                    switch (m_CommanderType)
                    {
                        case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                            {
                                // 정렬 UI 갱신.
                                OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                            }
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                            {
                                // 정렬 UI 갱신.
                                OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                            }
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                            {
                                // 정렬 UI 갱신.
                                OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                            }
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                            {
                                // 정렬 UI 갱신.
                                OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                            }
                            break;
                        case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The sort in use is saved before being overridden, so OnCloseUI can restore the user's choice
    /// after a mode that forces grade order.
    /// </summary>
    private void OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE a_Type, bool a_Reverse)
    {
        m_SaveSortType = m_SortType;
        m_SaveReverse = m_Reverse;

        m_SortType = a_Type;
        m_Reverse = a_Reverse;

        // The label and the button sprite are updated here, but the grid is not rebuilt. Callers
        // rebuild through OnUpdateUI or OnUpdateReselectionUI.
        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    /// <summary>
    /// This variant does not save first. The saved sort keeps whatever the last OnUpdateSortUI
    /// stored.
    /// </summary>
    private void OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE a_Type, bool a_Reverse)
    {
        m_SortType = a_Type;
        m_Reverse = a_Reverse;

        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    private void OnOpenSquadUI()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            // If g3_2 is already open, only its info and reinforcement panels are refreshed for
            // the current squad. Otherwise it is opened with the squad TID.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SquadTID, "g3_2_2_1_1_Info");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SquadTID, "g3_2_2_1_3_Reinforcement");
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_2", 0, m_SquadTID);
        }

        // 선택한 분대에 맞는 예비대 표시.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            // The reserve grid is refreshed with key value 0 only if g3_2 is active after the open
            // attempt above.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_2", "g3_2_2_1_2_1_Grid", 0);
        }
    }

    /// <summary>
    /// Only stores the pair. Callers must refresh the view, because the list builders and labels
    /// read these fields on their next run.
    /// </summary>
    private void SetSquadData(long a_SquadGID, long a_SquadTID)
    {
        m_SquadGID = a_SquadGID;
        m_SquadTID = a_SquadTID;
    }

    public void OnResetScrollViewPosition()
    {
        Transform uiTransform = GetUIGameObject("g3_1_2_2_1_ScrollView");
        if (uiTransform != null)
        {
			// The UIReuseScrollView is searched from the named object up through its parents, so
			// the named object may be a child of the scroll view.
			UIReuseScrollView scrollView = uiTransform.gameObject.GetComponentInParent<UIReuseScrollView>();

			if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }
    }

    private void OnResetScrollView(GameObject a_GO)
    {
        if (a_GO != null)
        {
            // The nearest UIScrollView above the given object is reset to its start, and its
            // scroll bar is then updated.
            UIScrollView scrollView = a_GO.GetComponentInParent<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.ResetPosition();
                scrollView.OnScrollBar();
            }
        }
    }

    private void ResetToggleState()
    {
        GameObject go = GetGameObject("g3_1_2_1_1_2_Toggles");
        if (go)
        {
            UIToggle[] toggles = go.GetComponentsInChildren<UIToggle>();
            // All group toggles are switched off first, so only the one matching the current squad
            // ends up on.
            for (int index = 0; index < toggles.Length; ++index)
            {
                CSUtilManager.Instance.ToggleStateOff(toggles[index].gameObject);
            }
        }

        // The toggle number is TID minus GID. For example, GID 10 with TID 12 selects
        // "g3_1_2_1_1_2_2_Toggle". Names outside 1..3 find no object and leave all toggles off.
        long DataGroupID = m_SquadTID - m_SquadGID;
        Transform trans = GetUIGameObject("g3_1_2_1_1_2_" + DataGroupID + "_Toggle");
        if (trans != null)
        {
            CSUtilManager.Instance.ToggleStateOn(trans.gameObject);
        }
    }

    /// <summary>
    /// Reset calls this to switch the formation-mode toggle off.
    /// </summary>
    private void ResetChangeToggleState()
    {
        Transform trans = GetUIGameObject("g3_1_2_1_2_2_1_Toggle");
        if (trans != null)
        {
            CSUtilManager.Instance.ToggleOff(trans.gameObject,0,0f);
        }
    }

    /// <summary>
    /// Each popup is deleted only when IsUIManger reports it, so closing when neither popup exists
    /// does nothing.
    /// </summary>
    private void OnCloseCommanderInfoUI()
    {
        // 장수정보 변경 시 팝업 닫기.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
        }

    }

    /// <summary>
    /// Group 10's current TID is re-read from nation data, so NONE mode always returns to that
    /// squad. Unlike ResetToggleState, this turns the matching toggle on without first turning the
    /// others off.
    /// </summary>
    private void OnInitUI()
    {
        m_SquadGID = 10;
        m_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(m_SquadGID);

        // Refreshes the Use panel. Its name prefix matches the Offence, Defence and Cursor
        // controls whose callbacks depend on m_SquadTID.
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name,UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_1_2_2_1_3_Use"
        );

        long DataGroupID = m_SquadTID - m_SquadGID;
        Transform trans = GetUIGameObject("g3_1_2_1_1_2_" + DataGroupID + "_Toggle");
        if (trans != null)
        {
            CSUtilManager.Instance.ToggleOn(trans.gameObject,0,0f);
        }
    }

    /// <summary>
    /// Refreshes the top bar, attributes and Use panels, scrolls the list back to the top and
    /// clears the target. Checked materials stay in m_SelectUIDList.
    /// </summary>
    private void OnResetUI()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_1_1_Top"
        );

        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_1_2_1_Attributes"
        );
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_1_2_2_1_3_Use"
        );

        OnResetScrollViewPosition();
        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    }

    private void OnUpdateUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // The grade filter and the auto-register control are refreshed for every mode first,
        // because their visibility depends only on the mode.
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_2_2_3_SelectGrade");

        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_2_2_4_AutoRegBtn");

        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
                {
                    // NONE re-initialises the squad to group 10 and then opens INFO. Callers use
                    // it to return to the plain list.
                    OnInitUI();
					OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_1_2_1_Attributes");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    // In info mode the grid is rebuilt before the squad window is opened or
                    // refreshed.
                    UpdateCmdList();

                    OnOpenSquadUI();
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_1_2_1_Attributes");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    OnOpenSquadUI();

                    // In squad mode the formation toggle is forced on and its value is passed to
                    // OnUpdateFormationMode. That keeps the mode at SQUAD, and the panel animation
                    // plays only if the panel is not already in place.
                    GameObject go = GetGameObject("g3_1_2_1_2_2_1_Toggle");
                    UIToggle toggle = go.GetComponent<UIToggle>();
                    if (toggle)
                    {
                        CSUtilManager.Instance.ToggleOn(toggle);
                        OnUpdateFormationMode(toggle.value);
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    // Sell opens g3_4 and refreshes both of its grids with key value 0, after the
                    // list here has been rebuilt.
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g3_4");
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_1_1_Grid", 0);
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_2_2_1_Grid", 0);
				}
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    // The reinforce window is opened with the current target, which can still be
                    // DEF_INIT_VALUE before a target is chosen.
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_17", 0, m_SelectUID);
                    if (manager != null)
                    {
                        ((CSG3_17)manager).OnOpenAction();
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    // Evolution, synthesis and awakening follow the same pattern as reinforce:
                    // rebuild the list, open the side window with the current target, then call
                    // its OnOpenAction.
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_18", 0, m_SelectUID);
                    if (manager != null)
                    {
                        ((CSG3_18)manager).OnOpenAction();
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_19", 0, m_SelectUID);
                    if (manager != null)
                    {
                        ((CSG3_19)manager).OnOpenAction();
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();

                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_24", 0, m_SelectUID);
                    if (manager != null)
                    {
                        ((CSG3_24)manager).OnOpenAction();
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                {
                    // The ready window receives the previous mode type, since m_CommanderType is
                    // not yet READY at this point.
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_16", 0, (int)m_CommanderType);

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_5_Desc");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                        0, 0, "g3_1_2_2_2_2_CountUI");

                    UpdateCmdList();
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes the given mode's side window after a material change. READY does nothing, and info
    /// and squad have no case.
    /// </summary>
    private void OnUpdateEnchantWindow(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    // If the window exists, only its labels and grids are refreshed, so its state
                    // is not lost. Otherwise it is opened first.
                    if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_4"))
                    {
                        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_4");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                             "uimainroot", "g3_4", UIMessage.UI_UPDATE_IN_CHILDRENS,
                             0, 0, "g3_4_1_2_1_2_Label");
                    }

                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_1_1_Grid", 0);
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_2_2_1_Grid", 0);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_17"))
                    {
                        UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_17", 0, m_SelectUID);
                        if (manager != null)
                        {
                            ((CSG3_17)manager).OnOpenAction();
                        }
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_17", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_17_1_3_Info");

                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_17", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_17_1_4_Buttons");
                    }

                    // The g3_17 grid is refreshed in both branches, after either the open or the
                    // two messages.
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_17", "g3_17_1_2_1_Grid", 0);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_18"))
                    {
                        UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_18", 0, m_SelectUID);
                        if (manager != null)
                        {
                            ((CSG3_18)manager).OnOpenAction();
                        }
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_18_1_3_Info");

                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_18_1_4_Buttons");
                    }

                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_1_Grid", 0);
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_2_Grid", 0);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_19"))
                    {
                        UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_19", 0, m_SelectUID);
                        if (manager != null)
                        {
                            ((CSG3_19)manager).OnOpenAction();
                        }
                    }
                    else
                    {
                        // Synthesis and awakening refresh only through messages that carry
                        // m_SelectUID. They have no grid refresh here.
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_19_1_2_Target");

                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_19_1_4_Buttons");
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_24"))
                    {
                        UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_24", 0, m_SelectUID);
                        if (manager != null)
                        {
                            ((CSG3_24)manager).OnOpenAction();
                        }
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", "g3_24", UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, m_SelectUID, "g3_24_1_Window");
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                break;
        }
    }
    
    /// <summary>
    /// Dispatches a cell object to the GameObject handler for the current mode. NONE and READY have
    /// no case and do nothing.
    /// </summary>
    private void OnSelectCommander(GameObject a_GO)
    {
        if (a_GO != null)
        {
            switch (m_CommanderType)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                    {
                        OnSelectCommanderInfo(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                    {
                        OnSelectCommanderSquad(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    {
                        OnSelectCommanderSell(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    {
                        OnSelectCommanderReinforce(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    {
                        OnSelectCommanderEvolution(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    {
                        OnSelectCommanderSynthesis(a_GO);
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    {
                        OnSelectCommanderAwakening(a_GO);
                    }
                    break;
            }
        }
    }

    private void OnSelectCommander(long cmdUID)
    {
        // Padding cells carry UID 0, so clicks on empty slots stop here.
        if(cmdUID <= 0)
        {
            return;
        }

        // NONE and READY have no case, so clicks in those modes do nothing.
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                {
                    OnSelectCommanderInfo(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                {
                    OnSelectCommanderSquad(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    OnSelectCommanderSell(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    OnSelectCommanderReinforce(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    OnSelectCommanderEvolution(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    OnSelectCommanderSynthesis(cmdUID);
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    OnSelectCommanderAwakening(cmdUID);
                }
                break;
        }
    }

    /// <summary>
    /// The row is found by the cell's key value, which UpdateCmdList sets to the row index.
    /// Clearing the mark redraws only that row.
    /// </summary>
    private void OnUpdateNewIcon(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long KeyValue = contents.GetKeyValue();
            if (m_CmdGrid != null)
            {
                UIReuseContentsData uiReuseData = (UIReuseContentsData)m_CmdGrid.GetCellData((int)KeyValue);
                if (uiReuseData != null)
                {
                    long CmdUID = uiReuseData.GetParam(0);
                    if(CmdUID > 0)
                    {
                        // 신규 아이콘 제거.
                        if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(CmdUID) == true)
                        {
                            TSingleton<CSDicDataManager>.Instance.OnRemoveNewCommander(CmdUID);
                            m_CmdGrid.UpdateCellData((int)KeyValue);
                        }
                    }
                }
            }
        }
    }

    private void OnUpdateNewIcon(long cmdUID)
    {
        if(m_CmdGrid != null)
        {
            // Clicks carry a UID, so the row is found by scanning param 0. Only that row is
            // redrawn after its new mark is cleared.
            List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
            for(int i = 0; i < cellDataList.Count; ++i)
            {
                UIReuseContentsData uiReuseData = (UIReuseContentsData)cellDataList[i];
                if(uiReuseData == null)
                {
                    continue;
                }
                long temp = uiReuseData.GetParam(0);
                if(temp == cmdUID)
                {
                    if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(cmdUID) == true)
                    {
                        TSingleton<CSDicDataManager>.Instance.OnRemoveNewCommander(cmdUID);
                        m_CmdGrid.UpdateCellData(i);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// In info mode, when m_SelectUID equals DEF_BASE_VALUE, the cell is highlighted and g3_7 is
    /// opened. A different commander moves the highlight and reopens g3_7 for that commander.
    /// Clicking the current commander again changes nothing on screen. The target is stored last
    /// whenever the grid and UID checks pass.
    /// </summary>
    private void OnSelectCommanderInfo(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long CmdUID = contents.GetParam(0);
            if (m_CmdGrid != null && CmdUID > 0)
            {
                if (m_SelectUID == CSReadOnly.DEF_BASE_VALUE)
                {
                    // 아이콘 강조 추가.
                    OnUpdateCommanderUI_FG(CmdUID, true);

                    // 장수정보 팝업창(g3_7) 열기.
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, CmdUID);
					if (manager != null)
					{
						((CSG3_7)manager).OnOpenUI(CSEnum.COMMANDER.INFO_TYPE.NONE);
					}
				}
				else if (m_SelectUID != CmdUID)
                {
                    // 아이콘 강조 변경.
                    OnUpdateCommanderUI_FG(m_SelectUID, false);
                    OnUpdateCommanderUI_FG(CmdUID, true);
                    
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, CmdUID);
					if (manager != null)
					{
						((CSG3_7)manager).OnOpenUI(CSEnum.COMMANDER.INFO_TYPE.NONE);
					}
				}

				m_SelectUID = CmdUID;
            }
        }
    }

    /// <summary>
    /// Same flow for a UID, with the info type passed on to g3_7. Here the popup opens before the
    /// highlight changes, the reverse of the GameObject overload.
    /// </summary>
    private void OnSelectCommanderInfo(long cmdUID, CSEnum.COMMANDER.INFO_TYPE infoType = CSEnum.COMMANDER.INFO_TYPE.NONE)
    {
        if(cmdUID <= 0)
        {
            return;
        }
        
        if(m_CmdGrid != null)
        {
            if (m_SelectUID == CSReadOnly.DEF_BASE_VALUE)
            {
                // 장수정보 팝업창(g3_7) 열기.
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, cmdUID);
                if(manager != null)
                {
                    ((CSG3_7)manager).OnOpenUI(infoType);
                }
                
                OnUpdateCommanderUI_FG(cmdUID, true);
            }
            else if (m_SelectUID != cmdUID)
            {
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, cmdUID);
				if (manager != null)
				{
					((CSG3_7)manager).OnOpenUI(infoType);
				}

				// 아이콘 강조 변경.
				OnUpdateCommanderUI_FG(m_SelectUID, false);
                OnUpdateCommanderUI_FG(cmdUID, true);
            }

            m_SelectUID = cmdUID;
        }
    }

    /// <summary>
    /// In squad mode, g3_5 opens for the commander and, if g3_2 is active, the commander's reserve
    /// is shown there. Choosing the current commander again only closes the popups and leaves
    /// m_SelectUID set.
    /// </summary>
    private void OnSelectCommanderSquad(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long CmdUID = contents.GetParam(0);     // 마지막 파라미터는 CMD_UID
            // Zero passes this check, so an empty slot can reach the popup code.
            if (CmdUID >= 0)
            {
                if (m_SelectUID != CmdUID)
                {
                    if (m_CmdGrid != null)
                    {
                        // 장수 편성창 장수 초상화 클릭 시 팝업 오픈.
                        UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, CmdUID);
                        if (uiManager2 != null)
                        {
                            ((CSG3_5)uiManager2).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
                        }

                        // 선택한 장수가 속한 곳에 배치되어 있는 예비대 표시.
                        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
                        {
                            UIManager2 uiManager3 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
                            if (uiManager3 != null)
                            {
                                ((CSG3_2)uiManager3).OnUpdateUI(CmdUID);
                            }
                        }

                        m_SelectUID = CmdUID;
                    }
                }
                else
                {
                    OnCloseCommanderInfoUI();
                }
            }
        }
    }

    /// <summary>
    /// Same flow as the GameObject overload, but only positive UIDs get through.
    /// </summary>
    private void OnSelectCommanderSquad(long cmdUID)
    {
        if(cmdUID > 0)
        {
			if (m_SelectUID != cmdUID)
            {
				if (m_CmdGrid != null)
				{
					// 장수 편성창 장수 초상화 클릭 시 팝업 오픈.
					UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, cmdUID);
					if (uiManager2 != null)
					{
						((CSG3_5)uiManager2).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
					}
			
					// 선택한 장수가 속한 곳에 배치되어 있는 예비대 표시.
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
					{
						UIManager2 uiManager3 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
						if (uiManager3 != null)
						{
							((CSG3_2)uiManager3).OnUpdateUI(cmdUID);
						}
					}

					m_SelectUID = cmdUID;
				}
			}
            else
            {
                OnCloseCommanderInfoUI();
            }
        }
    }

    private void OnSelectCommanderSell(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long CmdUID = contents.GetParam(0);     // 마지막 파라미터는 CMD_UID

			// Clicks on the current target are ignored, so the target can never also be sold as
			// its own material.
			if (m_SelectUID != CmdUID)
			{
                if (m_CmdGrid != null)
                {
                    SetSelectKEYList(CmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SELL);
                }
            }
        }
    }

    /// <summary>
    /// UID variant of the sell click. UIDs of zero or less stop at the guard, and a click on the
    /// current target is ignored.
    /// </summary>
    private void OnSelectCommanderSell(long cmdUID)
    {
        if (cmdUID <= 0)
        {
            return;
        }
        
        if (m_SelectUID != cmdUID)
        {
            if (m_CmdGrid != null)
            {
                SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SELL);
            }
        }
    }

    /// <summary>
    /// Reinforce clicks have two steps. While the ready window g3_16 exists, the click picks the
    /// target: g3_16 is deleted, the grade sort is forced, the info selection stores the target and
    /// opens g3_7, and the mode switches to reinforce. Later clicks add materials.
    /// </summary>
    private void OnSelectCommanderReinforce(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long KeyValue = contents.GetKeyValue();
            long CmdUID = contents.GetParam(0);     // 마지막 파라미터는 CMD_UID

            // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                // 장수 강화 과정. 보충병 재료 목록.
                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);

                OnSelectCommanderInfo(a_GO);

                // OnOpenUI runs after the info selection has stored the target in m_SelectUID, so
                // the rebuild sees a target.
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            }
            else
            {
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (manager != null)
                {
                    // The target is re-read from g3_7 before material checks, because the slot
                    // caps and EXP projection use m_SelectUID.
                    m_SelectUID = ((CSG3_7)manager).SelectUID;
                }
                // 보충병 추가 단계.
                SetSelectKEYList(CmdUID, CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            }
        }
    }

    /// <summary>
    /// UID variant of the same two-step flow. UIDs of zero or less stop at the guard.
    /// </summary>
    private void OnSelectCommanderReinforce(long cmdUID)
    {
        if(cmdUID <= 0)
        {
            return;
        }

        // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            // 장수 강화 과정. 보충병 재료 목록.
            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);

            OnSelectCommanderInfo(cmdUID);

            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
        }
        else
        {
            UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (manager != null)
            {
                m_SelectUID = ((CSG3_7)manager).SelectUID;
            }
            // 보충병 추가 단계.
            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
        }
    }

    private void OnSelectCommanderEvolution(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long KeyValue = contents.GetKeyValue();

            // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);

                OnSelectCommanderInfo(a_GO);

                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
            }
            else
            {
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (manager != null)
                {
                    m_SelectUID = ((CSG3_7)manager).SelectUID;
                }
                SetSelectKEYList(KeyValue, CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
            }
        }
    }

    /// <summary>
    /// Evolution uses the same two steps as reinforce. The first click while g3_16 exists picks the
    /// target. Later clicks add materials through SetSelectKEYList, whose evolution cap is the
    /// target's current grade.
    /// </summary>
    private void OnSelectCommanderEvolution(long cmdUID)
    {
        if (cmdUID <= 0)
        {
            return;
        }
        
        // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);

            OnSelectCommanderInfo(cmdUID);

            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
        }
        else
        {
            UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (manager != null)
            {
                m_SelectUID = ((CSG3_7)manager).SelectUID;
            }
            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
        }
    }

    private void OnSelectCommanderSynthesis(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long KeyValue = contents.GetKeyValue();

            // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);

                OnSelectCommanderInfo(a_GO);

                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
            }
            else
            {
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (manager != null)
                {
                    m_SelectUID = ((CSG3_7)manager).SelectUID;
                }
                SetSelectKEYList(KeyValue, CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
            }
        }
    }

    /// <summary>
    /// Synthesis follows the same two-step flow. Its material cap is
    /// DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX, and OnSendPacket sends only the first material.
    /// </summary>
    private void OnSelectCommanderSynthesis(long cmdUID)
    {
        if (cmdUID <= 0)
        {
            return;
        }

        // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);

            OnSelectCommanderInfo(cmdUID);

            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
        }
        else
        {
            UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (manager != null)
            {
                m_SelectUID = ((CSG3_7)manager).SelectUID;
            }
            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
        }
    }

    private void OnSelectCommanderAwakening(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long KeyValue = contents.GetKeyValue();

            // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                // 장수 각성 과정. 재료 목록.
                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);

                OnSelectCommanderInfo(a_GO);
                
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
            }
            else
            {
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (manager != null)
                {
                    m_SelectUID = ((CSG3_7)manager).SelectUID;
                }
                SetSelectKEYList(KeyValue, CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
            }
        }
    }

    /// <summary>
    /// Awakening follows the same two-step flow. The list builder limits its materials to
    /// commanders that share the target's form ID.
    /// </summary>
    private void OnSelectCommanderAwakening(long cmdUID)
    {
        if (cmdUID <= 0)
        {
            return;
        }

        // 대기창은 g3_1 아래가 아니라 g3_16 UI에서 표시된다.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            // 장수 각성 과정. 재료 목록.
            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);

            OnSelectCommanderInfo(cmdUID);

            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
        }
        else
        {
            UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (manager != null)
            {
                m_SelectUID = ((CSG3_7)manager).SelectUID;
            }
            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
        }
    }

    /// <summary>
    /// Changes only the widget under the cell's BG child, not the cell data, so the next redraw of
    /// that row applies whatever param 3 holds.
    /// </summary>
    private void OnUpdateCommanderUI_FG(GameObject a_GO, bool a_IsActive)
    {
        Transform uiTransform = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_0_FG");
        if (uiTransform != null)
        {
            UISprite uiSprite = uiTransform.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                if (a_IsActive)
                {
                    uiSprite.alpha = 1f;
                }
                else
                {
                    uiSprite.alpha = 0f;
                }
            }
        }
    }

    private void OnUpdateCommanderUI_FG(long cmdUID, bool a_IsActive)
    {
        if (m_CmdGrid == null)
        {
            return;
        }
        
        if (cmdUID <= 0)
        {
            return;
        }

        // Rows are scanned in order, and the first row carrying the UID is updated and redrawn. A
        // UID not in the grid changes nothing.
        List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
        for(int i = 0; i < cellDataList.Count; ++i)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)cellDataList[i];
            long temp = uiReuseData.GetParam(0);
            if (temp == cmdUID)
            {
                if (a_IsActive)
                {
                    // Param slot 3 holds the highlight flag, 1 for on and -1 for off. The FG
                    // renderer reads this slot and shows its sprite only when the value is 1.
                    // Writing the flag into the cell data, not the widget, keeps the highlight
                    // when the reuse grid recycles cell objects during scrolling.
                    uiReuseData.SetParam(1, 3);     // a_IsActive
                }
                else
                {
                    uiReuseData.SetParam(-1, 3);     // a_IsActive
                }

                m_CmdGrid.UpdateCellData(i);

                break;
            }
        }
    }

    /// <summary>
    /// Changes only the check widget of a cell object. The next redraw applies whatever param 1
    /// holds for that row.
    /// </summary>
    private void OnUpdateCommanderUI_Check(GameObject a_GO, bool a_IsActive)
    {
        Transform uiTransform = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_4_Check");
        if (uiTransform != null)
        {
            UISprite uiSprite = uiTransform.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                if (a_IsActive)
                {
                    uiSprite.alpha = 1f;
                }
                else
                {
                    uiSprite.alpha = 0f;
                }
            }
        }
    }

    private void OnUpdateCommanderUI_Check(long cmdUID, bool a_IsActive)
    {
        if (m_CmdGrid == null)
        {
            return;
        }

        if (cmdUID <= 0)
        {
            return;
        }

        List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
        for(int i = 0; i < cellDataList.Count; ++i)
        {
            UIReuseContentsData uiReuseData = (UIReuseContentsData)cellDataList[i];
            long temp = uiReuseData.GetParam(0);
            if (temp == cmdUID)
            {
                if (a_IsActive)
                {
                    // Param slot 1 holds the check-mark flag, 1 for on and -1 for off. The Check
                    // renderer reads it. This slot and slot 3 must not be swapped, or the check
                    // and highlight sprites would follow the wrong state.
                    uiReuseData.SetParam(1, 1);     // a_IsActive
                }
                else
                {
                    uiReuseData.SetParam(-1, 1);     // a_IsActive
                }

                m_CmdGrid.UpdateCellData(i);

                break;
            }
        }

        // m_SelectUIDList mirrors the checked cells. Adding only when absent keeps each commander
        // in it once, so re-checking a cell cannot inflate the material count used by the slot
        // limits.
        if (a_IsActive)
        {
            if (m_SelectUIDList.Contains(cmdUID) == false)
            {
                m_SelectUIDList.Add(cmdUID);
            }
        }
        else
        {
            m_SelectUIDList.Remove(cmdUID);
        }
    }

    /// <summary>
    /// Sets or clears the leader sprite directly on a cell object. Clearing the atlas removes the
    /// image. The Leader callback recomputes it on the next redraw.
    /// </summary>
    private void OnUpdateCommanderUI_Leader(GameObject a_GO, bool a_IsActive)
    {
        Transform uiTransform = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_7_Leader");
        if (uiTransform != null)
        {
            UISprite uiSprite = uiTransform.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                if (a_IsActive)
                {
                    CSUtilManager.Instance.SetUISprite(uiTransform.gameObject, CSReadOnly.DEF_NAME_UI_1388);
                }
                else
                {
                    uiSprite.atlas = null;
                }
            }
        }
    }

    /// <summary>
    /// Sets or clears the new mark directly on a cell object. The New callback recomputes it from
    /// the new-commander list on the next redraw.
    /// </summary>
    private void OnUpdateCommanderUI_New(GameObject a_GO, bool a_IsNew)
    {
        Transform uiTransform = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_11_New");
        if (uiTransform != null)
        {
            UISprite uiSprite = uiTransform.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                if (a_IsNew)
                {
                    CSUtilManager.Instance.SetUISprite(uiTransform.gameObject, CSReadOnly.DEF_NAME_UI_1490);

                }
                else
                {
                    uiSprite.atlas = null;
                }
            }
        }
    }

    private Transform GetControlTransform(GameObject a_GO, string a_ControlName)
    {
        Transform result = null;

        if (a_GO != null)
        {
            // Controls are looked up under the BG child of a cell, so these helpers work only on
            // cell objects that keep this hierarchy.
            Transform BGTransform = a_GO.transform.Find("g3_1_2_2_1_1_1_0_BG");
            if (BGTransform != null)
            {
                Transform uiTransform = BGTransform.Find(a_ControlName);
                if (uiTransform != null)
                {
                    result = uiTransform;
                }
            }
        }

        return result;
    }

    private void SetSelectKEYList(long cmdUID, CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // Clicking an already selected material toggles it off. The enchant window is refreshed
        // because removing one can change which grades may still be added.
        if (m_SelectUIDList.Contains(cmdUID))
        {
            // 이미 등록된 장수라면, 체크 표시만 끄고 넘어감.
            OnUpdateCommanderUI_Check(cmdUID, false);

			// 등록해제 시 다른 등급 장수를 등록 못하기도 하므로 추가.
            OnUpdateEnchantWindow(m_CommanderType);
        }
        else if(IsConditionSelectCount(a_Type))       // 장수판매, 장수강화, 장수진화, 장수합성, 장수각성이고 최대치에 도달 안했을 때.
        {
            // A new material that passes the count and EXP checks is added through
            // OnUpdateConfirmUI, which also marks the row and refreshes the side window.
            OnUpdateConfirmUI(cmdUID); 
        }
        else
        {
            // Reaching this branch means IsConditionSelectCount refused. The text depends on
            // whether the refusal came from the slot count or from the projected enchant level.
            if (m_SelectUIDList.Count >= CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX)
            {
                TSingleton<CSTextQueue>.Instance.AddQueue("더 이상 재료를 추가 할 수 없습니다.", Vector3.zero, Color.yellow, 4f, 0f, 170f, 24, 0);
                TSingleton<CSTextQueue>.Instance.PlayQueue();
            }
            else
            {
                TSingleton<CSTextQueue>.Instance.AddQueue("더이상 재료 장수가 필요 없습니다. 이미 충분합니다.", Vector3.zero, Color.yellow, 4f, 0f, 170f, 24, 0);
                TSingleton<CSTextQueue>.Instance.PlayQueue();
            }
        }
    }

    private long GetSelectKEYListTargetKEY()
    {
        long result = CSReadOnly.DEF_BASE_VALUE;

        return result;
    }

    private bool IsConditionSelectCount(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        bool result = true;

        long cmdUID = 0;
        // With no target chosen, cmdUID stays 0 and the evolution cap is read for UID 0.
        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            cmdUID = (long)m_SelectUID;
        }

        long closedCount = 0;
        switch (a_Type)
        {
            // Modes without a case (NONE, info, squad and ready) keep a cap of 0, so any list
            // count refuses them.
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                closedCount = CSReadOnly.DEF_CMD_SELL_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                closedCount = CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                // For evolution the cap is the target's current grade, so a grade-3 target accepts
                // exactly 3 materials. OnSendPacket only sends the evolution request when the
                // selected count equals this same grade, so both places must change together.
                closedCount = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                closedCount = CSReadOnly.DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                closedCount = CSReadOnly.DEF_CMD_AWAKENING_SLOT_COUNT_MAX;
                break;
        }

        // The count check runs before the EXP projection. Example: if the reinforce cap were 5,
        // with 4 picked the projection decides whether a fifth may be added, and with 5 picked the
        // count refuses at once.
        if (m_SelectUIDList != null)
        {
            // 선택 가능 최대치.
            if (m_SelectUIDList.Count >= closedCount)
            {
                result = false;
            }
            // 강화 재료는 최대 강화 단계에 도달했는지 검사.
            else if (a_Type == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
            {
                result = IsConditionReinforceMaterialAdd();
            }
        }

        return result;
    }

    // WINDOW_TYPE.REINFORCE(강화 재료)인 경우.
    private bool IsConditionReinforceMaterialAdd()
    {
        bool result = true;

        // Projects the target's enchant level as if all currently selected materials were
        // consumed. Once the projected level reaches the max, further materials would add nothing,
        // so selection is refused.
        long totalPLUS = CSCMDBasicInfo.Instance.GetTotalEnchantEXP(m_SelectUIDList);
        long enchantEXP;
        long enchantLV;
        GetEnchantValues(totalPLUS, out enchantEXP, out enchantLV);

        // 강화 최대치에 도달했다면.
        if (enchantLV >= CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
        {
			result = false;
        }

        return result;
    }

    /// <summary>
    /// Runs the same projection as IsConditionReinforceMaterialAdd for any list. Auto-select and
    /// IsFullReinforceMaterials pass m_SelectUIDList to it.
    /// </summary>
    private bool IsConditionReinforceMaterials(List<long> cmdUIDList)
    {
        bool result = true;

        long totalPLUS = CSCMDBasicInfo.Instance.GetTotalEnchantEXP(cmdUIDList);
        long enchantEXP;
        long enchantLV;
        GetEnchantValues(totalPLUS, out enchantEXP, out enchantLV);

        // 강화 최대치에 도달했다면.
        if (enchantLV >= CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
        {
			result = false;
        }

        return result;
    }

    private void GetEnchantValues(long a_PlusEXP, out long a_EXP, out long a_EnchantLV)
    {
        a_EXP = 0;
        a_EnchantLV = 0;

        // With no target selected, both outputs stay 0. The projected level is then 0, so the
        // reinforce checks allow adding unless the max enchant level is itself 0.
        if (m_SelectUID > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_SelectUID);
            if (cmd != null)
            {
                cmd.GetExpectPlusMasteryPoint(a_PlusEXP, out a_EXP, out a_EnchantLV);
            }
        }
    }

    //최하 등급.
    public long GetSelectedMinGrade()
    {
        return m_SelectedMinGrade;
    }
    /// <summary>
    /// Rebuilding creates new row data and drops the highlight and check flags, so
    /// OnUpdateCurrSelectUI writes them back for the target and for each material still in
    /// m_SelectUIDList. Materials hidden by the new filter stay in the list.
    /// </summary>
    public void SetSelectedMinGrade(long grade)
    {
        m_SelectedMinGrade = grade;
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, 0, "g3_1_2_2_2_3_SelectGrade"
        );
        UpdateCmdList();

        OnUpdateCurrSelectUI();
    }

    /// <summary>
    /// An empty list, a null grid, or a list whose UIDs are all 0 or less returns true. The first
    /// UID that fails stops the scan.
    /// </summary>
    public bool IsConditionSelectList()
    {
        bool result = true;

        if (m_SelectUIDList != null)
        {
            if (m_CmdGrid != null)
            {
                long cmdUID = 0;
                for (int index = 0; index < m_SelectUIDList.Count; ++index)
                {
                    cmdUID = m_SelectUIDList[index];
                    if (cmdUID > 0)
                    {
                        // 선택한 장수별로 조건 검사 실패
                        if (IsConditionSelect(m_CommanderType, cmdUID) == false)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Per-mode rules for a material. Sell and reinforce refuse high grade, any level above 1, any
    /// enchant and any awakening. Evolution has the same rules without the grade check, synthesis
    /// checks only awakening, and awakening checks level and enchant. Example: a level-1,
    /// unenchanted, non-high-grade commander with awakening 1 fails sell but passes awakening.
    /// </summary>
    private bool IsConditionSelect(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_UID)
    {
        bool result = true;

        long cmdUID = a_UID;
        if (cmdUID > 0)
        {
            switch (a_Type)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    {
                        // 고급등급 이상 장수이거나
                        if (CSCMDBasicInfo.Instance.IsCMDHighGrade(cmdUID))
                        {
                            result = false;
                        }
                            // 레벨업이 된 장수이거나
                        else if (CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID) > 1)
                        {
                            result = false;
                        }
                            // 강화 단계가 0보다 큰 장수이거나
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID) > 0)
                        {
                            result = false;
                        }
                            // 각성 단계가 0보다 큰 장수라면
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID) > 0)
                        {
                            result = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    {
                        // 고급등급 이상 장수이거나
                        if (CSCMDBasicInfo.Instance.IsCMDHighGrade(cmdUID))
                        {
                            result = false;
                        }
                            // 레벨업이 된 장수이거나
                        else if (CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID) > 1)
                        {
                            result = false;
                        }
                            // 강화 단계가 0보다 큰 장수이거나
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID) > 0)
                        {
                            result = false;
                        }
                            // 각성 단계가 0보다 큰 장수라면
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID) > 0)
                        {
                            result = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    {
                        // 레벨업이 된 장수이거나
                        if (CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID) > 1)
                        {
                            result = false;
                        }
                            // 강화 단계가 0보다 큰 장수이거나
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID) > 0)
                        {
                            result = false;
                        }
                            // 각성 단계가 0보다 큰 장수라면
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID) > 0)
                        {
                            result = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    {
                        // 각성 단계가 0보다 큰 장수라면
                        if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID) > 0)
                        {
                            result = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    {
                        // 레벨업이 된 장수이거나
                        if (CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID) > 1)
                        {
                            result = false;
                        }
                            // 강화 단계가 0보다 큰 장수라면
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID) > 0)
                        {
                            result = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Auto-fills materials for sell and reinforce only; other modes leave the list as it is.
    /// Candidates come from a fresh build of the current mode's list, so they are already grouped,
    /// filtered and sorted.
    /// </summary>
    private void OnUpdateAutoSelectKEYList()
    {
        List<long> CMDUIDList = GetCommanderUIDList(m_CommanderType);
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    for (int index = 0; index < CMDUIDList.Count; ++index)
                    {
                        // Takes candidates in list order, so the sort and grade filter decide
                        // which commanders are auto-picked first. The loop keeps running after the
                        // cap is hit but adds nothing more.
                        if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_SELL_SLOT_COUNT_MAX)
                        {
							// Skips zero UIDs so padding entries never become sell materials.
							if (CMDUIDList[index] > 0)
							{
								m_SelectUIDList.Add(CMDUIDList[index]);
							}
						}
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    for (int index = 0; index < CMDUIDList.Count; ++index)
                    {
						// The EXP check runs on the list before each add. The material that pushes
						// the projection to max is still added, and only the next one is refused,
						// so auto-select can end one past the exact threshold.
						if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX
							&& IsConditionReinforceMaterials(m_SelectUIDList))
                        {
							m_SelectUIDList.Add(CMDUIDList[index]);
                        }
                    }
                }
                break;
		}
    }

    private void OnUpdateAutoSelectUI()
    {
        bool isAwakeningNotified = false;
        for (int index = 0; index < m_SelectUIDList.Count; ++index)
        {
            // Each auto-picked UID is marked in the grid. The check call keeps the UID in
            // m_SelectUIDList only once.
            OnUpdateCommanderUI_Check(m_SelectUIDList[index], true);

            // 각성 장수가 재료에 포함되면 한 번만 알린다.
            if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE && !isAwakeningNotified)
            {
                long curAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(m_SelectUIDList[index]);
                if (curAwake > 0)
                {
                    MsgSystem2.Instance.OnMessage("TEXTBOX_UPGRADE_AWAKENING");
                    isAwakeningNotified = true;
                }
            }
        }

        OnUpdateEnchantWindow(m_CommanderType);
    }

    //Key는 리스트 내의 Index.
    private long GetCommanderSelectGridKEY(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_CMDUID)
    {
        // DEF_BASE_VALUE is returned when the UID is not in the current mode's list.
        long result = CSReadOnly.DEF_BASE_VALUE;

        // The list is rebuilt on every call, so the index refers to the current mode's order
        // without padding.
        List<long> tempList = GetCommanderUIDList(a_Type);
        for (int index = 0; index < tempList.Count; ++index)
        {
            if (a_CMDUID == tempList[index])
            {
                result = index;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts an index back to a UID in a freshly rebuilt list. DEF_BASE_VALUE, which the method
    /// above returns when nothing is found, gives DEF_INIT_VALUE here.
    /// </summary>
    private long GetCommanderSelectGridUID(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_KEY)
    {
        long result = CSReadOnly.DEF_INIT_VALUE;
        if (a_KEY != CSReadOnly.DEF_BASE_VALUE)
        {
            List<long> tempList = GetCommanderUIDList(a_Type);
            // Keys past the end of the rebuilt list return DEF_INIT_VALUE rather than throwing.
            if (tempList.Count > a_KEY)
            {
                result = tempList[(int)a_KEY];
            }
        }

        return result;
    }

    private void OnUpdateSellSelectKEYList()
    {
        // 장수판매 리스트 획득.
        UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_4");
        if (manager != null)
        {
            // The selection is rebuilt from g3_4's grid. Commanders missing from the main grid are
            // left out of m_SelectUIDList.
            m_SelectUIDList.Clear();

            // The list was just cleared, so g3_4's UIDs get back into m_SelectUIDList only through
            // the check calls below.
            List<long> cmdUIDList = ((CSG3_4)manager).GetSelectGridCMDUIDList();

            for (int index = 0, maxCount = cmdUIDList.Count; index < maxCount; ++index)
            {
                if (m_CmdGrid != null)
                {
                    // Stays -1 when the sold commander is no longer in the grid, and such
                    // commanders are not re-checked.
                    long KeyValue = -1;

                    List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
                    for(int sub = 0; sub < cellDataList.Count; ++sub)
                    {
                        UIReuseContentsData uiReuseData = (UIReuseContentsData)cellDataList[sub];
                        long temp = uiReuseData.GetParam(0);
                        if (temp == cmdUIDList[index])
                        {
                            KeyValue = uiReuseData.GetKeyValue();
                            break;
                        }
                    }

                    if (KeyValue >= 0)
                    {
                        OnUpdateCommanderUI_Check(cmdUIDList[index], true);
                    }
                }
            }
        }
    }

    private void SetSortTypeText(CSEnum.COMMANDER.SORT_TYPE a_SortType)
    {
        // The sort type goes as the key value to the name label, whose callback picks the text
        // from it. The window is addressed by the fixed name g3_1.
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", "g3_1", UIMessage.UI_UPDATE_IN_CHILDRENS,
            0, (int)a_SortType, "g3_1_2_2_2_1_1_Name"
        );
    }

    private void SetSortReverseImage(bool a_IsReverse)
    {
        UISprite uiSprite = GetUIGameObject("g3_1_2_2_2_1_SortBtn").GetComponent<UISprite>();
        // Reversed order is shown by flipping the sort button sprite vertically.
        if (a_IsReverse)
        {
            // Vertically : 위/아래 뒤집기. Horizontally : 좌/우 뒤집기.
            uiSprite.flip = UIBasicSprite.Flip.Vertically;
        }
        else
        {
            uiSprite.flip = UIBasicSprite.Flip.Nothing;
        }
    }

    /// <summary>
    /// Used after a sort change. The rebuild creates fresh row data, so the target highlight and
    /// the material checks must be written again.
    /// </summary>
    private void OnUpdateReselectionUI()
    {
        // 장수 리스트 UI 갱신.
        UpdateCmdList();

        // 재선택 후, 이전 UI 갱신.
        OnUpdateCurrSelectUI();
    }

    /// <summary>
    /// Clears the marks of the target and of every material and returns the UIDs that were checked.
    /// When the grid exists, the unchecks also empty the live list, so the returned copy is the
    /// only record left. m_SelectUID is not reset here.
    /// </summary>
    private List<long> OnUpdatePrevSelectUI()
    {
        // 이전 강조되었던 UI 반영.
        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            OnUpdateCommanderUI_FG(m_SelectUID, false);
        }
        // GetSelectKEYListUID hands back the live selection list. OnUpdateCommanderUI_Check(false)
        // removes from that same list, so the loop runs over a copy. Iterating the live list would
        // skip every other entry as items shift down.
        List<long> prevSelectUIDList = new List<long>(GetSelectKEYListUID());
        for (int index = 0, count = prevSelectUIDList.Count; index < count; ++index)
        {
            OnUpdateCommanderUI_Check(prevSelectUIDList[index], false);
        }

        return prevSelectUIDList;
    }

    private void OnUpdateCurrSelectUI()
    {
		if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
		{
			OnUpdateCommanderUI_FG(m_SelectUID, true);
		}

        if (m_CmdGrid != null)
        {
            // Checking with true never removes, but a copy keeps the loop bound fixed even if the
            // check call changes the list.
            List<long> currSelectUIDList = new List<long>(m_SelectUIDList);
            for (int index = 0, count = currSelectUIDList.Count; index < count; ++index)
            {
                OnUpdateCommanderUI_Check(currSelectUIDList[index], true);
            }
        }
    }

    //공통---------------------------------------------------------
    private List<long> GetCommanderSortList(List<long> a_CMDUIDList, CSEnum.COMMANDER.SORT_TYPE a_SortType, bool a_Reverse)
    {
        // A new controller per call, so each group passed in is sorted independently.
        CSSortingController controller = new CSSortingController();

        List<object> longList = new List<object>();

        LanvoTra.PlayerData.Commander commander = null;
        for (int index = 0, maxCount = a_CMDUIDList.Count; index < maxCount; ++index)
        {
            long cmdUID = a_CMDUIDList[index];
            // Zero UIDs are padding and have no commander behind them, so they are skipped before
            // lookup.
            if(cmdUID == 0)
            {
                continue;
            }

            // UIDs with no commander object are dropped without notice.
            commander = CSPlayer.Instance.GetCommander(cmdUID);
            if (commander != null)
            {
                long grade, level, deployed, battlePower;
                long commanderGrade = commander.GetVarValue((int)LanvoTra.CommanderVarType.GRADE);
                commander.GetData((long)LanvoTra.CommanderVarType.EQUIP_COUNT, out grade);
                commander.GetData((long)LanvoTra.CommanderVarType.LEVEL, out level);
                commander.GetData((long)LanvoTra.CommanderVarType.DEPLOYED, out deployed);
                commander.GetData((long)LanvoTra.CommanderVarType.BATTLE_PARAM, out battlePower); 

                // 선택된 등급 이상만 필터링.
                if (commanderGrade < m_SelectedMinGrade)
                {
                    // Example: with m_SelectedMinGrade at 3, commanders of grade 1 or 2 are left
                    // out of every group.
                    continue;
                }

                // The same list object is reused for every commander. Its first entry is always
                // the UID, which GetKeyList returns in sorted order. The entries after it are the
                // sort keys in priority order.
                longList.Clear();
                longList.Add(cmdUID);

                switch (a_SortType)
                {
                    // GRADE puts grade before level, and LEVEL swaps them. Any other sort type
                    // skips both, leaving the value read into grade, then deployed, then battle
                    // power as the only keys.
                    case CSEnum.COMMANDER.SORT_TYPE.GRADE:
                    {
                        longList.Add(commanderGrade);
                        longList.Add(level);
					}
                    break;
                    case CSEnum.COMMANDER.SORT_TYPE.LEVEL:
                    {
                        longList.Add(level);
                        longList.Add(commanderGrade);
					}
                    break;
                }
                // The value appended here is the one read from EQUIP_COUNT into the local named
                // grade, not commanderGrade.
                longList.Add(grade);
                longList.Add(deployed);
                longList.Add(battlePower);
                // Example for GRADE order: the entry holds the UID, then GRADE, LEVEL, the
                // EQUIP_COUNT value, DEPLOYED and BATTLE_PARAM as the sort keys in priority order.
                controller.AddSortingData<CSSortingData>(longList);
            }
        }
        // Reverse flips the whole order once, after all keys are added. Each group passed in is
        // sorted on its own, so groups never mix.
        controller.OnSortingData(a_Reverse);

        // GetKeyList returns the UIDs in sorted order, and commanders removed by the filter are
        // absent.
        return controller.GetKeyList();
    }
    //공통---------------------------------------------------------

        #region 공통 --> 개별
        private void OnOpenFormationMode()
        {
            Transform trans = GetUIGameObject("g3_1_1_0_Mode");
            if (trans != null)
            {
                // The position check stops a second open from replaying the animation while the
                // panel is already in place.
                if(trans.localPosition != m_EndedPos)
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                    // The panel starts at half size at the origin and bounces to full size in 0.3
                    // s. After a 0.1 s delay it eases to m_EndedPos in 0.2 s, about 0.6 s in all.
                    trans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    trans.localPosition = Vector3.zero;

                    float time = 0.3f;
                    float delay = 0f;
                    // Input is blocked for the whole animation: the scale, then after a short
                    // delay the move. It is only released in the final callback.
                    LeanTween.scale(trans.gameObject, Vector3.one, time).setDelay(delay).setEase(LeanTweenType.easeOutBounce).setOnComplete
                    (
                        delegate()
                        {
                            float time1 = 0.2f;
                            float delay1 = 0.1f;
                            LeanTween.moveLocal(trans.gameObject, m_EndedPos, time1).setDelay(delay1).setEase(LeanTweenType.easeOutQuad).setOnComplete
                            (
                                delegate()
                                {
                                    // OnResetSelectUI rebuilds squad mode, which turns the toggle
                                    // on and calls OnOpenFormationMode again. By then the panel
                                    // sits at m_EndedPos, so the position check prevents a second
                                    // animation.
                                    OnCloseCommanderInfoUI();
                                    OnResetSelectUI();

                                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

                                    string strKey = "g3_1_Drag";
                                    bool ret = PlayerPrefsInfo.Instance.GetDragGuideUIOpenedState(strKey);
                                    // The drag guide appears once. Its shown state is stored under
                                    // this key in player prefs.
                                    if (ret == false)
                                    {
                                        CSC7_9 C7_9 = (CSC7_9)TSingleton<UIPrefabManager>.Instance.UIOpen("c7_9");
                                        // Fixed local positions for the guide's start and end
                                        // points.
                                        C7_9.SetFromObjPos(new Vector3(220f, 86f, 0f));
                                        C7_9.SetToObjPos(new Vector3(-246f, 86f, 0f));

                                        C7_9.ActGuide();
                                        PlayerPrefsInfo.Instance.SetDragGuideUIOpenedState(strKey, true);
                                    }
                                }
                            );
                        }
                    );
                }
            }
        }

        private void OnCloseFormationMode()
        {
            Transform trans = GetUIGameObject("g3_1_1_0_Mode");
            if (trans != null)
            {
                // Closing snaps to the start position without tweening. It is skipped when the
                // panel is already there.
                if (trans.localPosition != m_StartPos)
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

					// The snap and the UI reset happen within one call, so the input block around
					// them is lifted straight away.
					trans.localPosition = m_StartPos;
					
					OnCloseCommanderInfoUI();
					OnResetSelectUI();
					
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                }
            }
        }
        #endregion
    //====================================================================================//
    #region Custom_Group_Change
        private GameObject GetCellObjByIndex(UIReuseGrid grid, int index)
        {
            if (grid == null)
            {
                return null;
            }

            GameObject result = null;
            UIReuseScrollViewCell[] cellListData = grid.CellListData;
            if(cellListData != null)
            {
                for (int i = 0; i < cellListData.Length; ++i)
                {
                    // Only cells currently built by the reuse grid are searched. A row scrolled
                    // out of view returns null.
                    int cellIndex = cellListData[i].Index;
                    if (cellIndex == index)
                    {
                        result = cellListData[i].gameObject;
                        break;
                    }
                }
            }

            return result;
        }
    #endregion

    #region intrface
        /// <summary>
        /// 재료 장수 인원 등록이 다 찼으면 true, 다 안찼으면 false.
        /// </summary>
        /// <returns></returns>
        public bool IsFullReinforceMaterials()
        {
            bool result = true;

            if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX)
            {
                if (IsConditionReinforceMaterials(m_SelectUIDList))
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Applies a new sort key without saving it, so a later OnCloseUI may replace it with the
        /// saved pair. The rebuild restores the selection marks.
        /// </summary>
        public void SetSortType(CSEnum.COMMANDER.SORT_TYPE a_Type)
        {
            m_SortType = a_Type;
            OnUpdateReselectionUI();
            SetSortTypeText(m_SortType);
        }

        /// <summary>
        /// Same for the direction. The sprite is flipped after the rebuild.
        /// </summary>
        public void SetSortReverse(bool a_Reverse)
        {
            m_Reverse = a_Reverse;
            OnUpdateReselectionUI();
            SetSortReverseImage(m_Reverse);
        }

        public void OnUpdateRightTopUI(bool a_IsEnable)
        {
            GameObject go = GetGameObject("g3_1_2_2_2_Top");
            if (go != null)
            {
                UIWidget widget = go.GetComponent<UIWidget>();
                if (widget != null)
                {
                    // false sets the alpha to 0 and true sets it to 1. The widget stays active
                    // either way.
                    widget.alpha = (float)((a_IsEnable == false) ? 0 : 1);
                }
            }
        }

        public void OnUpdateSquad()
        {
            // Rebuilds the current mode without changing the squad or the selection.
            OnUpdateUI(m_CommanderType);
        }

        /// <summary>
        /// The first call per opening sets the title, the top HUD and the background track. Every
        /// call then stores the mode and rebuilds. Passing NONE goes through OnInitUI and a nested
        /// OnOpenUI(INFO), so the mode ends as INFO.
        /// </summary>
        public void OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
        {
			if (!_IsInit)
			{

                string title = CSUtils.GetLocalString("CSG3_1__1");
				SetTitle(title);

                TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
                _IsInit = true;
				TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M01");
			}

            m_CommanderType = a_Type;
            OnUpdateUI(m_CommanderType);
        }

        public void OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
        {
            // Closing any sub-mode drops the grade filter back to 1, so the next mode starts
            // unfiltered.
            m_SelectedMinGrade = 1;

            // Only the closing mode's side window is deleted. Info and squad have none.
            switch (a_Type)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                    break;
				case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_4");
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_17");
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_18");
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
						TSingleton<UIPrefabManager>.Instance.UIDelete("g3_19");
					break;
				case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
						TSingleton<UIPrefabManager>.Instance.UIDelete("g3_24");
						break;
                case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");
                    break;
            }

            // 강화, 진화창 등에서 강제로 바꾼 정렬 방식을 원래대로 되돌리기.
            m_SortType = m_SaveSortType;
            m_Reverse = m_SaveReverse;

            m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
            // After the restore, the saved pair is set to grade order reversed, so a later
            // OnCloseUI with no new save falls back to that order.
            m_SaveReverse = true;

            SetSortTypeText(m_SortType);
            SetSortReverseImage(m_Reverse);
        }

        // 장수강화/장수진화 등의 버튼을 눌렀을 때 g3_16(대기UI)를 연다. 정렬 방식도 강제로 변경한다.
        public void OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
        {
            // 이전 선택 표시를 먼저 해제한다.
            OnUpdatePrevSelectUI();
            OnResetSelectData();
            // The sort is forced before the list is rebuilt, so the ready view is drawn in the
            // forced order.
            OnUpdateSort(a_Type);
            OnUpdateUI(a_Type);
        }

        // g3_2에서 분대를 선택한 경우.
        public void OnUpdateUI(long a_SquadGID, long a_SquadTID)
        {
            // The list itself is not rebuilt here. Only the panels, the scroll position, the
            // target and the group toggles are refreshed for the new squad.
            SetSquadData(a_SquadGID, a_SquadTID);
            OnResetUI();
            ResetToggleState();
        }

        /// <summary>
        /// A positive UID selects that commander for the current mode and scrolls to it. Otherwise,
        /// when materials are picked, the check marks are re-synced from g3_4's selection and the
        /// list scrolls to the top.
        /// </summary>
        public void OnUpdateSelectUI(long a_CMDUID)
        {
            if (a_CMDUID > 0)
            {
                // a_CMDUID 장수 선택.
                OnSelectCommander(a_CMDUID);

                OnUpdateScroll(a_CMDUID);
            }
            else if (m_SelectUIDList != null && m_SelectUIDList.Count > 0)
            {
                OnUpdateSellSelectKEYList();
                OnResetScrollViewPosition();
            }
        }

        public void OnUpdateSelectCommander(long a_CMDUID)
        {
            if (a_CMDUID > 0)
            {
                OnSelectCommander(a_CMDUID);
            }
        }

        /// <summary>
        /// Redraws only the first row showing the commander. Other rows and the list order are
        /// unchanged.
        /// </summary>
        public void OnUpdateSelectGridItem(long a_CMDUID)
        {
            if (a_CMDUID > 0)
            {
                if (m_CmdGrid != null)
                {
                    List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
                    for(int i = 0; i < cellDataList.Count; ++i)
                    {
                        UIReuseContentsData uiReuseData = (UIReuseContentsData)cellDataList[i];
                        long temp = uiReuseData.GetParam(0);
                        if (temp == a_CMDUID)
                        {
                            m_CmdGrid.UpdateCellData(i);
                            break;
                        }
                    }
                }
            }
        }

        //장수UI 최초 상태로 되돌리기.
        public void OnResetSelectUI()
        {
            OnUpdateUI(m_CommanderType);
            // m_SelectUID is cleared after the rebuild, so OnUpdateUI still opens the side windows
            // with the old target.
            m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
        }

        public void OnResetSelectData()
        {
            //선택 대기목록 삭제.
            if (m_SelectUIDList != null)
            {
                // Iterates a copy for the same reason: unchecking removes the UID from
                // m_SelectUIDList while the loop is still walking it.
                List<long> temp = new List<long>(m_SelectUIDList);
                for (int index = 0, count = temp.Count; index < count; ++index)
                {
                    OnUpdateCommanderUI_Check(temp[index], false);
                }
                m_SelectUIDList.Clear();
            }

            //강화대상 장수가 선택되었으나, 아직 재료가 선택되지 않은 상태 초기화.
            if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
            {
                OnUpdateCommanderUI_FG(m_SelectUID, false);
                m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
            }
        }

        /// <summary>
        /// Unchecks every material and clears the list, but unlike OnResetSelectData it keeps the
        /// target and its highlight.
        /// </summary>
        public void OnResetSelectKeyList()
        {
            if (m_SelectUIDList != null)
            {
                // A copy is needed because each uncheck call shrinks m_SelectUIDList during the
                // loop.
                List<long> temp = new List<long>(m_SelectUIDList);
                for (int index = 0, count = temp.Count; index < count; ++index)
                {
                    OnUpdateCommanderUI_Check(temp[index], false);
                }
                m_SelectUIDList.Clear();
            }
        }

        /// <summary>
        /// Returns the first selected material, or 0 when nothing is picked.
        /// </summary>
        public long GetMaterialCMDUID()
        {
            long result = 0;

            List<long> cmdUIDList = GetSelectKEYListUID();
            if (cmdUIDList.Count >= 1)
            {
                result = cmdUIDList[0];
            }

            return result;
        }

        public List<long> GetSelectKEYListUID()
        {
            List<long> result = new List<long>();

            // The returned list is m_SelectUIDList itself, not a copy. A caller that adds to or
            // clears the result changes the current selection, and the packet requests send this
            // same instance.
            result = m_SelectUIDList;

            return result;
        }

        //셀 클릭.
        public void OnUpdateConfirmUI(long cmdUID)
        {
            // 각성 장수를 강화 재료로 쓰는 경우 알림.
            if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
            {
                long curAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID);
                if (curAwake > 0)
                {
                    MsgSystem2.Instance.OnMessage("TEXTBOX_UPGRADE_AWAKENING");
                }
            }

            // The row is marked and the UID is added once to m_SelectUIDList. The side window is
            // then refreshed so it shows the new material.
            OnUpdateCommanderUI_Check(cmdUID, true);

            OnUpdateEnchantWindow(m_CommanderType);
        }

        public void OnUpdateAutoSelect()
        {
            bool isAddable = false;
            // Both branches clear the current selection first. When no more material can be added,
            // the button only wipes the picks and redraws, and does not refill.
            if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX && IsConditionReinforceMaterials(m_SelectUIDList))
            {
                isAddable = true;
            }

            if (isAddable)
            {
                OnResetSelectData();
                OnUpdateAutoSelectKEYList();
                OnUpdateAutoSelectUI();
            }
            else
            {
                OnResetSelectData();
                OnUpdateAutoSelectUI();
            }
        }

        public void OnUpdateLeaderCommander(long a_CMDUID)
        {
            UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        }

        public void OnUpdateFormationMode(bool a_Active)
        {
            GameObject go = GetGameObject("g3_1_2_1_2_2_1_Toggle");
            if (go != null)
            {
                if (a_Active)
                {
                    // The toggle's collider is disabled while formation mode is on, so it cannot
                    // be pressed again until the mode ends.
                    CSUtilManager.Instance.SetBoxColliderState(go, false);
                    // Only the mode and the panel change here. The list is rebuilt by the
                    // animation's last callback on open, and by OnResetSelectUI on close when the
                    // panel moves.
                    m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.SQUAD;
                    OnOpenFormationMode();
                }
                else
                {
                    CSUtilManager.Instance.SetBoxColliderState(go, true);
                    m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;
                    OnCloseFormationMode();
                }
            }
        }

        /// <summary>
        /// In info mode, the target and the materials are unmarked and the target is cleared. In
        /// squad mode, the panels and the squad window are refreshed first. Other modes do nothing.
        /// </summary>
        public void OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
        {
            switch (a_Type)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                    {
                        OnUpdatePrevSelectUI();
                        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, 0, "g3_1_2_2_5_Desc");

                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, 0, "g3_1_2_1_2_1_Attributes");

                        TSingleton<UIPrefabManager>.Instance.SendMsg(
                            "uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS,
                            0, 0, "g3_1_2_2_2_2_CountUI");

                        OnUpdatePrevSelectUI();
                        OnOpenSquadUI();
                        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
                    }
                    break;
            }
        }
    
    public void OnUpdateScroll(long selectedUID)
    {
        if (m_CmdGrid == null)
        {
            return;
        }

        long index = 0;

        List<IReuseCellData> cellDataList = m_CmdGrid.DataList;
        if(cellDataList != null)
        {
            // There is no break, so the last row with the UID wins. The index stays 0 when nothing
            // matches, which scrolls to the top.
            for (int i = 0; i < cellDataList.Count; ++i)
            {
                UIReuseContentsData data = (UIReuseContentsData)cellDataList[i];
                long result = data.GetParam(0);
                if (result == selectedUID)
                {
                    index = data.GetKeyValue();
                }
            }
        }

        UIWidget widget = null;

        UIReuseScrollViewCell[] cellListData = m_CmdGrid.CellListData;
        if(cellListData != null)
        {
            for (int i = 0; i < cellListData.Length; ++i)
            {
                int cellIndex = cellListData[i].Index;
                if (cellIndex == index)
                {
                    widget = cellListData[i].GetComponentInChildren<UIWidget>();
                    break;
                }
            }
        }

        bool isVisiable = false;
        if(widget)
        {
			// Visibility is asked of the panel above the grid, using the first UIWidget under the
			// row's cell.
			UIPanel uiPanel = m_CmdGrid.GetComponentInParent<UIPanel>();

			isVisiable = uiPanel.IsVisible(widget);
		}
        else
        {
            isVisiable = false;
        }

        // The grid only jumps when the target row's cell is not currently built or not visible in
        // the panel, so visible selections do not scroll.
        if (!isVisiable)
        {
            // SetPostion takes the row index as an int. Index 0, the no-match value, scrolls to
            // the top.
            m_CmdGrid.SetPostion((int)index);
        }
    }
    
    /// <summary>
    /// Sends the request for the current mode. The target always comes from g3_7's SelectUID rather
    /// than m_SelectUID, and nothing is sent when the g3_7 manager is missing. Sell and awakening
    /// send nothing from here.
    /// </summary>
    public void OnSendPacket()
    {
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (manager != null)
                    {
                        long defCmdUID = ((CSG3_7)manager).SelectUID;
                        List<long> selectUIDList = GetSelectKEYListUID();
                        // The live selection list is passed straight to the request.
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(defCmdUID, selectUIDList);
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (manager != null)
                    {
                        long defCmdUID = ((CSG3_7)manager).SelectUID;

                        long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(defCmdUID);

                        List<long> selectUIDList = GetSelectKEYListUID();
                        // The request is only sent when the material count equals the target's
                        // current grade, the same figure used as the evolution slot cap.
                        if (selectUIDList.Count == curGrade)
                        {
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(defCmdUID, selectUIDList);
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    UIManager2 manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (manager != null)
                    {
                        long defCmdUID = ((CSG3_7)manager).SelectUID;

                        // Synthesis sends only the first selected material, and nothing is sent
                        // when the list is empty (UID 0).
                        long materialCmdUID = GetMaterialCMDUID();
                        if (materialCmdUID > 0)
                        {
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(defCmdUID, materialCmdUID);
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                break;
        }
    }
        #endregion
    #endregion Custom_Utillity_Function
    //---------------------------------------------------------------------------------
    public void SelectCommanderInfoType(long a_CMDUID, CSEnum.COMMANDER.INFO_TYPE a_InfoType)
    {
        if (m_CommanderType != CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            // Any mode other than INFO goes back through NONE first, so the info popup opens over
            // the plain list.
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);        //장수UI를 연 상태로 연다.
        }
            

        // Zero or negative UIDs only switch the mode. Positive ones are selected with the given
        // info type and scrolled into view.
        if (a_CMDUID > 0)
        {
            OnSelectCommanderInfo(a_CMDUID, a_InfoType);
            OnUpdateScroll(a_CMDUID);
        }
    }

    /// <summary>
    /// Opens the commander's equipment info, then asks g3_10, if present, to select the slot that
    /// matches the item type. Slot positions of 0 or less are ignored.
    /// </summary>
    public void SelectItemSlot(long a_CMDUID, LanvoTra.ItemType itemType)
    {
        if(a_CMDUID > 0)
        {
            SelectCommanderInfoType(a_CMDUID, CSEnum.COMMANDER.INFO_TYPE.EQUIP);

            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
            if(uiManager != null)
            {
                long itemSlotType = CSItemBasicInfo.Instance.GetItemSlotPos(itemType);
                if(itemSlotType > 0)
                {
                    ((CSG3_10)uiManager).SelectItemSlot((LanvoTra.ItemSlotPosition)itemSlotType);
                }   
            }
        }
    }

    /// <summary>
    /// Forwarded only while g3_13 is active. The item is selected and scrolled into view there.
    /// </summary>
    public void SelectItemInEquipList(long itemUID)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_13"))
        {
            CSG3_13 G3_13 = (CSG3_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_13");
            G3_13.SelectItem(itemUID);
            G3_13.OnUpdateScroll(itemUID);
        }
    }
}
