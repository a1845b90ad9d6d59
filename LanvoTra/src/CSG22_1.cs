/*
 * Runs a screen that lists dungeons and, for the one picked, shows its leader and sub formations,
 * records and rewards on an info tab and its weekly ranking on a rank tab. InitUIManager maps
 * control names to handlers that return a string and a ScriptNameType for their control, and
 * SendMsg or grid rows supply the two key values each handler reads. Picking a grid row sets
 * mSelectDunID, mSubList, mRankList and mFirstAID, then UpdateTab refreshes whichever tab mCurrTab
 * selects, and the handlers read those fields. Entry goes from the enter button through the daily
 * count, the formation state and the level checks to BattleStart.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
// Nation 별 던전에 관한 클래스 private dungeon
public class CSG22_1 : CSHUDController
{
	/// <summary>
	/// Roots of the rank and info panels, cached at the end of InitUIManager. UpdateTab shows one
	/// and hides the other, so both must be set before the first dungeon is selected. The mCurrTab
	/// field below is 1 for the info tab and 2 for the rank tab, as set by OnChangeTab.
	/// </summary>
	private GameObject mRankUI;
	private GameObject mInfoUI;

	// 데이터
	private long mCurrTab = 1;

	private long mMyRank;

	private long mMyWeekRecord;

	private long mMyBestRecord;

	private long mWeekFirstRecord;

    /// <summary>
    /// Formation IDs, used as TroopsPosition keys, whose TPOS_NAT column matches the selected
    /// dungeon's nation, in the order the parser returns them. The last entry is drawn as the
    /// leader and entries fill the sub slots by position. The list's count becomes the battle's
    /// phase count, and entry 0 starts the first phase.
    /// </summary>
    private List<long> mSubList = new List<long>();

    /// <summary>
    /// Alliance IDs in the selected dungeon's weekly ranking, with index 0 as first place. Every
    /// rank row handler and OnClickUserInfo treat a row's key value as an index into this list, so
    /// the grid keys must stay 0..Count-1.
    /// </summary>
    private List<long> mRankList = new List<long>();

    /// <summary>
    /// Selected dungeon ID, where 0 means none. Most handlers return empty text, and enter, record
    /// and reward logic is skipped, while this is not positive.
    /// </summary>
    private long mSelectDunID = 0;

    /// <summary>
    /// Alliance ID at mRankList[0]. It is refreshed only when a selected dungeon has a non-empty
    /// ranking, so with an empty ranking it keeps its earlier value.
    /// </summary>
    private long mFirstAID = 0;

    /// <summary>
    /// Troops ID of the last clicked commander frame, passed on to the g22_2 popup.
    /// </summary>
    private long mSelectTroops = 0;

    /// <summary>
    /// Bar and label captured by the remaining-time label handler, then written by UpdateRemainTime
    /// every half second.
    /// </summary>
    private UIProgressBar mRemainProgress;

    private UILabel mRemainLabel;

    public CSG22_1()
    {

    }
    /// <summary>
    /// After Release, deletes the g22_2 and s4 popups if the UI manager still holds them, so none
    /// outlive this screen. Commander frames open g22_2 and reward presses open s4_6.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g22_2"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g22_2");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_4");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_1");
        }
    }
    /// <summary>
    /// Runs the base back handling first, then opens g24_1 as the screen to return to.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();

        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true);
    }
    /// <summary>
    /// Each Add maps a control name to the handler whose returned string and ScriptNameType fill
    /// that control when it is refreshed. The base call runs first so this class's entries sit on
    /// top of the base setup, and the cached panel roots are read last.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g22_1_1_2_0_0_2_Label", Onxxx_g22_1_1_2_0_0_2_Label);
        SpecialControlHandler.Add("g22_1_1_2_0_1_2_Label", Onxxx_g22_1_1_2_0_1_2_Label);
        SpecialControlHandler.Add("g22_1_1_2_0_2_2_Label", Onxxx_g22_1_1_2_0_2_2_Label);
        SpecialControlHandler.Add("g22_1_1_1_Title", Onxxx_g22_1_1_1_Title);
        SpecialControlHandler.Add("g22_1_2_1_0_0_1_Label", Onxxx_g22_1_2_1_0_0_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_0_1_1_Label", Onxxx_g22_1_2_1_0_1_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_0_2_Label", Onxxx_g22_1_2_1_0_2_Label);
        SpecialControlHandler.Add("g22_1_2_1_0_3_Label", Onxxx_g22_1_2_1_0_3_Label);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_0_0_FG", Onxxx_g22_1_2_0_1_0_0_0_0_FG);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_1_0_Portrait", Onxxx_g22_1_2_0_1_0_0_1_0_Portrait);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_1_1_Lock", Onxxx_g22_1_2_0_1_0_0_1_1_Lock);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_2_DunName", Onxxx_g22_1_2_0_1_0_0_2_DunName);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_3_Name", Onxxx_g22_1_2_0_1_0_0_3_Name);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_4_Level", Onxxx_g22_1_2_0_1_0_0_4_Level);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_5_LockTip", Onxxx_g22_1_2_0_1_0_0_5_LockTip);
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_6_LockCollider", Onxxx_g22_1_2_0_1_0_0_6_LockCollider);
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_1_Portrait", Onxxx_g22_1_2_1_1_0_0_1_Portrait);
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_2_DunName", Onxxx_g22_1_2_1_1_0_0_2_DunName);
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_3_Name", Onxxx_g22_1_2_1_1_0_0_3_Name);
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_4_Level", Onxxx_g22_1_2_1_1_0_0_4_Level);
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_5_Dialogue", Onxxx_g22_1_2_1_1_0_0_5_Dialogue);
        SpecialControlHandler.Add("g22_1_2_1_1_0_3_Label", Onxxx_g22_1_2_1_1_0_3_Label);
        // Adds handlers for the sub-commander slots found by child name at runtime, so renaming
        // those children changes which handler they get.
        RegisterSubHandler();
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_1_Label", Onxxx_g22_1_2_1_1_1_0_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_4_Label", Onxxx_g22_1_2_1_1_1_0_4_Label);
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_2_FirstRecord", Onxxx_g22_1_2_1_1_1_0_2_FirstRecord);
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_5_MyRecord", Onxxx_g22_1_2_1_1_1_0_5_MyRecord);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_0_Label", Onxxx_g22_1_2_1_1_1_2_0_Label);
        SpecialControlHandler.Add("g22_1_2_1_1_1_1_0_Label", Onxxx_g22_1_2_1_1_1_1_0_Label);
        SpecialControlHandler.Add("g22_1_2_1_1_1_1_1_Label", Onxxx_g22_1_2_1_1_1_1_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_0_BG", Onxxx_g22_1_2_1_1_1_2_2_0_BG);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_1_Icon", Onxxx_g22_1_2_1_1_1_2_2_1_Icon);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_2_Count", Onxxx_g22_1_2_1_1_1_2_2_2_Count);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_0_BG", Onxxx_g22_1_2_1_1_1_2_3_0_BG);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_1_Icon", Onxxx_g22_1_2_1_1_1_2_3_1_Icon);
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_2_Count", Onxxx_g22_1_2_1_1_1_2_3_2_Count);
        // Same approach for the reward cells under the reward grid: each child's name picks its
        // icon, count or background handler.
        RegisterSubRewardHandler();
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_0_Label", Onxxx_g22_1_2_1_2_0_0_0_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_1_Label", Onxxx_g22_1_2_1_2_0_0_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_2_Label", Onxxx_g22_1_2_1_2_0_0_2_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_3_Label", Onxxx_g22_1_2_1_2_0_0_3_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_4_Label", Onxxx_g22_1_2_1_2_0_0_4_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_0_BG", Onxxx_g22_1_2_1_2_0_2_0_0_0_BG);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_1_Rank", Onxxx_g22_1_2_1_2_0_2_0_0_1_Rank);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_2_Name", Onxxx_g22_1_2_1_2_0_2_0_0_2_Name);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_3_Level", Onxxx_g22_1_2_1_2_0_2_0_0_3_Level);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_4_Point", Onxxx_g22_1_2_1_2_0_2_0_0_4_Point);
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_5_InfoBtn", Onxxx_g22_1_2_1_2_0_2_0_0_5_InfoBtn);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_3_Label", Onxxx_g22_1_2_1_2_1_0_3_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_4_Label", Onxxx_g22_1_2_1_2_1_0_4_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_5_Label", Onxxx_g22_1_2_1_2_1_0_5_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_6_MyBestRecord", Onxxx_g22_1_2_1_2_1_0_6_MyBestRecord);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_7_FirstRecord", Onxxx_g22_1_2_1_2_1_0_7_FirstRecord);
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_8_MyRecord", Onxxx_g22_1_2_1_2_1_0_8_MyRecord);
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_0_Label", Onxxx_g22_1_2_1_2_1_1_0_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_1_Label", Onxxx_g22_1_2_1_2_1_1_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_2_HighReward", Onxxx_g22_1_2_1_2_1_1_2_HighReward);
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_3_MiddleReward", Onxxx_g22_1_2_1_2_1_1_3_MiddleReward);
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_0_Label", Onxxx_g22_1_2_1_2_1_2_0_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_1_1_Label", Onxxx_g22_1_2_1_2_1_2_1_1_Label);
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_2_Label", Onxxx_g22_1_2_1_2_1_2_2_Label);
        SpecialControlHandler.Add("g22_1_2_2_0_0_Label", Onxxx_g22_1_2_2_0_0_Label);
        SpecialControlHandler.Add("g22_1_2_2_1_EnterBtn", Onxxx_g22_1_2_2_1_EnterBtn);
        SpecialControlHandler.Add("g22_1_2_2_1_0_Label", Onxxx_g22_1_2_2_1_0_Label);
        SpecialControlHandler.Add("g22_1_2_2_1_1_Label", Onxxx_g22_1_2_2_1_1_Label);
        SpecialControlHandler.Add("g22_1_2_2_1_2_1_Label", Onxxx_g22_1_2_2_1_2_1_Label);

        InitButtonHandler();
        InitToggleHandler();

        // GetUIGameObject returns a Transform, hence the .gameObject. These two roots are the
        // panels UpdateTab switches between.
        mInfoUI = GetUIGameObject("g22_1_2_1_1_Info").gameObject;
        mRankUI = GetUIGameObject("g22_1_2_1_2_Rank").gameObject;
    }
    protected void InitButtonHandler() 
    {
        // The back button goes through the overridden OnBackButton, so the base handling and the
        // g24_1 opening both happen.
        EventButtonAdder("g22_1_1_0_BackBtn", "OnBackButton");

        // The three money buttons share OnClickMoneyPlus and differ only by the integer passed
        // with each one.
        EventButtonAdder("g22_1_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);

        EventButtonAdder("g22_1_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);

        EventButtonAdder("g22_1_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40);

        EventButtonAdder("g22_1_1_2_3_ChatBtn", "OnClickChatting");

        EventButtonAdder("g22_1_1_2_2_OptionBtn", "OnClickOption");

        EventButtonAdder("g22_1_1_2_1_MessageBtn", "OnClickMail");

        // All six commander frames route to OnClickCommanderFrame with their own GameObject. That
        // object's UIContents key is read as the troops ID.
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_0_0_Frame", "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_0_0_BG", "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_1_0_BG", "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_2_0_BG", "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_3_0_BG", "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_4_0_BG", "OnClickCommanderFrame");

        // squad formation을 눌렸다면?
        EventButtonAdder("g22_1_2_2_0_ChangeBtn", "OnClick_g22_1_2_2_0_ChangeBtn");

        // 던전 입장
        EventButtonAdder("g22_1_2_2_1_EnterBtn", "OnClickEnterDungeon");

        // 유저정보보기
        EventButtonAdder_ParamGameObject("g22_1_2_1_2_0_2_0_0_5_InfoBtn", "OnClickUserInfo");
    }
    /// <summary>
    /// Both tabs share OnChangeTab, and the integer given here becomes mCurrTab: 1 shows the info
    /// panel and 2 shows the rank panel.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g22_1_2_1_0_0_InfoTab", "OnChangeTab", 1);
        EventToggleAdder("g22_1_2_1_0_1_RankTab", "OnChangeTab", 2);
    }
    /// <summary>
    /// Rebuilds one of two grids, chosen by the GameObject's name. The dungeon grid gets one row
    /// per positive dungeon ID and then auto-selects a row. The rank grid gets one row per ranking
    /// entry, keyed by index. Either way the enclosing scroll view is reset to its start.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO != null)
        {
            if (a_GO.name == "g22_1_2_0_1_0_Grid")
            {
                // Clearing first keeps rows from an earlier build from piling up when the grid is
                // refreshed again.
                a_GridBuilder.ClearAndDestroy(this);

                int idx = 0;
                // Entries of 0 or less are skipped, but the loop index i is still used as the row
                // key and as the candidate auto-select index.
                List<long> list = LanvoTra.PlayerData.DungeonManager.Instance.GetPDungeonList();
                for (int i = 0; i < list.Count; i++)
				{
                    if (list[i] <= 0) 
                    {
                        continue;
                    }

                    // The auto-selected row is the last unlocked dungeon whose level range
                    // contains the player's level. For example, with player level 15 and unlocked
                    // dungeons at positions 0 (Lv 1~10) and 2 (Lv 10~20), idx ends as 2. If none
                    // match, idx stays 0.
                    bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(list[i]);
                    long localMinLv = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MINREQ_LEVEL", (long)list[i]);
                    long localMaxLv = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MAXREQ_LEVEL", (long)list[i]);
                    long playerLv = CSUsersInfo.Instance.GetPlayerLevel(0);
                    if (bUnlock == true && playerLv >= localMinLv && playerLv <= localMaxLv) 
                    {
                        idx = i;
                    }

					LanvoTra.SortingData2 data_1 = new LanvoTra.SortingData2();
					// The row's key is the dungeon ID, which ToggleEventHandlerOnlyGrid later
					// reads back through UIContents as mSelectDunID.
					data_1.KeyValue = list[i];
                    a_GridBuilder.AddData(i, data_1);
				}
                a_GridBuilder.ReMakeTable(this);

                // idx is always below list.Count once the list has entries, so this test only
                // fails for an empty list, and then nothing is selected.
                if (list.Count > idx) {
                    // Setting the toggle on does not by itself load the selection data, so the
                    // handler is also called directly to fill the selection fields and refresh the
                    // tab immediately.
                    UIToggle toggle = a_GridBuilder.GetChild(idx).GetComponentInChildren<UIToggle>();
                    toggle.value = true;

                    // 자동선택
                    ToggleEventHandlerOnlyGrid(0, toggle.gameObject);
                }
            }
            else if (a_GO.name == "g22_1_2_1_2_0_2_0_Grid")
            {
                // Rank rows are keyed by position (0, 1, 2, ...), which the row handlers use to
                // index mRankList.
                a_GridBuilder.ClearAndDestroy(this);

                int iSize = mRankList.Count;
                for (int n = 0; n < iSize; n++)
                {
                    LanvoTra.SortingData2 data_1 = new LanvoTra.SortingData2();
                    data_1.KeyValue = n;
                    a_GridBuilder.AddData(n, data_1);
                }
                a_GridBuilder.ReMakeTable(this);
            }

            // Applies to both grids, so each rebuild scrolls back to the start.
            UIScrollView scroll_view = a_GO.GetComponentInParent<UIScrollView>();
            if (scroll_view != null) scroll_view.ResetPosition();
        }
    }
    /// <summary>
    /// Fills the reusable rank grid with one item per mRankList entry, each keyed by its index. The
    /// grid is initialized lazily on first use and cleared before refilling, then every cell is
    /// redrawn and the scroll view reset. It returns quietly if the grid object or its component is
    /// absent.
    /// </summary>
    public void UpdateScrollList()
    {
        GameObject go = GetGameObject("g22_1_2_1_2_0_2_0_Grid");
        if (go == null) return;

        UIReuseGrid reuse_grid = go.GetComponent<UIReuseGrid>();
        if (reuse_grid == null) return;

        if (!reuse_grid.IsInit())
            reuse_grid.InitData(null);

        reuse_grid.ClearItem(false);

        int iSize = mRankList.Count;
        for (int n = 0; n < iSize; n++)
        {
            UIReuseContentsData userdata_1 = new UIReuseContentsData();
            userdata_1.SetKeyValue(n);
            reuse_grid.AddItem(userdata_1, false);
        }

        // Items are only added above; this pass makes the visible cells run their handlers with
        // the new keys.
        reuse_grid.UpdateAllCellData();

        UIReuseScrollView scroll_view = reuse_grid.gameObject.GetComponentInParent<UIReuseScrollView>();
        if (scroll_view) scroll_view.ResetPosition();
    }
    /// <summary>
    /// Runs for any grid toggle, but only a toggle in group 2 that has just turned on changes the
    /// selection. That filter skips the turning-off event and toggles from other groups.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            if (toggle != null && toggle.value == true && toggle.group == 2)
            {
                // The row's own contents: every row of the grid has the template's name.
                UIContents contents = toggle.GetComponent<UIContents>();
                if (contents != null)
                {
                    // The key is the dungeon ID stored as the row's KeyValue in
                    // UpdateGridControls. A non-positive key leaves the other fields untouched.
                    mSelectDunID = contents.GetKeyValue();
                    if (mSelectDunID > 0)
                    {
                        // The dungeon's nation decides which formations make up mSubList. The
                        // ranking is fetched for the same dungeon.
                        long localNation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_NAT_ID", mSelectDunID);
                        mSubList = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", localNation.ToString());
                        mRankList = CSRankManager.Instance.GetPDunWeekRkList(mSelectDunID);
                        if (mRankList.Count > 0)
                        {
                            mFirstAID = mRankList[0];
                        }

                        // Refreshes the my-rank label directly, because it lies outside the panels
                        // UpdateTab refreshes.
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g22_1_2_1_0_3_Label");
                        UpdateTab();
                    }
				}
            }
        }
    }
    #region event handling
    /// <summary>
    /// The frame's UIContents key is the troops ID. It is stored and then passed to the g22_2
    /// popup, which UpdateTab closes when switching to the rank tab.
    /// </summary>
    private void OnClickCommanderFrame(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();

        long TroopsID = contents.GetKeyValue();
        mSelectTroops = TroopsID;

        TSingleton<UIPrefabManager>.Instance.UIValOpen("g22_2", 0, mSelectTroops);
    }
    /// <summary>
    /// Opens the g3_1 screen, which is cast to CSG3_1, in a fixed sequence. First it opens with no
    /// window type, then it is loaded with team 30 and that team's current squad, and then it
    /// switches to the squad window. The squad is looked up for the same team before OnUpdateUI, so
    /// the screen shows the player's present setup.
    /// </summary>
    private void OnClick_g22_1_2_2_0_ChangeBtn()
    {
        UIManager2 uiInstance = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true);
        if (uiInstance != null)
        {
            CSG3_1 uiScript = (CSG3_1)uiInstance;
            uiScript.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

            long teamID = 30;
            long squadID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(teamID);
            uiScript.OnUpdateUI(teamID, squadID);

            uiScript.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
        }
    }
    private void OnClickEnterDungeon()
    {
        if (mSelectDunID > 0)
        {
            // Remaining daily entries. A positive count allows entry and zero or less shows the
            // count-over message. The same value drives the enter-count label and the cost object.
            long nCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT);
            if (CSUtils.IsDebug())
            {
                Debug.LogError("Dungeon Remain Count : " + nCount);
            }

            if (nCount > 0)
            {
				// Continues to the level check only when the formation-state check for the KINGDOM
				// nation type returns true.
				if( TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((long)LanvoTra.Constant.NationType.KINGDOM) )
				{
					OnCheckSquadFormationStateConfirm();
				}
			}
			else
			{
				MsgSystem2.Instance.OnMessage("SYS_DUNGEON_COUNT_OVER", 0, 100);
			}
        }
    }
    /// <summary>
    /// The info button's key is a rank row index. For example, key 2 requests the user info for
    /// mRankList[2], the third-place alliance.
    /// </summary>
    private void OnClickUserInfo(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();

        long Index = contents.GetKeyValue();
        long AllianceID = mRankList[(int)Index];

        CSGameConnector.Instance.RequestScoutUserInfo(AllianceID);
    }
    /// <summary>
    /// NGUI toggles report both turning on and turning off, so only the toggle that turned on sets
    /// mCurrTab and redraws.
    /// </summary>
    private void OnChangeTab(int a_Param, GameObject a_GO)
    {
		if( a_GO != null )
		{
	        UIToggle toggle = a_GO.GetComponent<UIToggle>();
	        if( toggle != null && toggle.value == true )
	        {
	            if (CSUtils.IsDebug())
	            {
	                Debug.Log(a_Param + "tab");
	            }
	            mCurrTab = a_Param;

	            UpdateTab();
	        }
        }
    }
    #endregion
    #region handler
    // 골드
    private string Onxxx_g22_1_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long nValue = CSPlayer.Instance.GetMyGold();

        // N0 adds group separators and no decimals, so 1234567 shows as 1,234,567 with the
        // separator set by the current culture.
        return string.Format("{0:N0}", nValue);
    }
    // 실버
    private string Onxxx_g22_1_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long nValue = CSPlayer.Instance.GetMySilver();

        return string.Format("{0:N0}", nValue);
    }
    // 전투력
    private string Onxxx_g22_1_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSPlayer.Instance.GetString_AllOrder();
    }
    // 타이틀
    private string Onxxx_g22_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__1");
    }
    // 탭1
    private string Onxxx_g22_1_2_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__2");
    }
    // 탭2
    private string Onxxx_g22_1_2_1_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__3");
    }
    // 토탈
    private string Onxxx_g22_1_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__4");
    }
    // 마이순위
    private string Onxxx_g22_1_2_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the player's place in the selected dungeon's ranking. Empty means no dungeon is
        // selected; a localized suffix follows the 1-based place when the player is found; a
        // separate localized text is used when the player is absent.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            for (int i = 0; i < mRankList.Count; i++)
            {
                // A 1-based place is found by linear search. For example, the player's AID at
                // index 4 gives "5" followed by the suffix string.
                if (mRankList[i] == CSPlayer.Instance.GetMyAID())
                {
                    result = (i + 1) + CSUtils.GetLocalString("CSG22_1__5");
                    return result;
                }
            }
            result = CSUtils.GetLocalString("CSG22_1__6");
        }

        return result;
    }
    // 던전 슬롯
    private string Onxxx_g22_1_2_0_1_0_0_0_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns an empty string with type None, so the work is the side effect of choosing the
        // row's sprite on the parent object by lock state.
        resultType = ScriptNameType.None;

        string result = string.Empty;
        GameObject obj_sp = cgo.transform.parent.gameObject;
        if (keyValue > 0) 
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(obj_sp, "PrivateDun_1064");
            }
            else 
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(obj_sp, "PrivateDun_1088");
            }

        }

        return result;
    }
    // 커맨더포트레이트
    private string Onxxx_g22_1_2_0_1_0_0_1_0_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            // Chains dungeon, then required formation, then that formation's general commander,
            // then the portrait. Lock state is not checked here.
            long nReqFormation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);

            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", nReqFormation);
            if (nCmdTID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", nCmdTID);
            }
        }
        
        return result;
    }
    // 잠김
    private string Onxxx_g22_1_2_0_1_0_0_1_1_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        // The lock image appears only for locked dungeons; an unlocked one gets an empty image
        // name.
        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == false)
            {
                result = CSReadOnly.DEF_NAME_UI_1272;
            }
        }

        return result;
    }
    // 슬롯던전이름
    private string Onxxx_g22_1_2_0_1_0_0_2_DunName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        // The slot's dungeon name, commander name and level range show only for unlocked dungeons,
        // while the lock tip shows only for locked ones.
        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == true)
            {
                result = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", keyValue);
            }
        }

        return result;
    }
    // 슬롯커맨더이름
    private string Onxxx_g22_1_2_0_1_0_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == true)
            {
                long nReqFormation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);

                long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", nReqFormation);
                if (nCmdTID > 0)
                {
                    result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(nCmdTID);
                }
            }
        }

        return result;
    }
    // 슬롯레벨
    private string Onxxx_g22_1_2_0_1_0_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == true)
            {
                long minReq = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MINREQ_LEVEL", keyValue);
                long maxReq = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MAXREQ_LEVEL", keyValue);
                // Formats the range as "Lv. min~max", so 10 and 20 give "Lv. 10~20".
                result = "Lv. " + minReq + "~" + maxReq;
            }
        }

        return result;
    }
    // 잠김팁
    private string Onxxx_g22_1_2_0_1_0_0_5_LockTip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == false)
            {
                // Builds the unlock hint from the nation of the dungeon's required formation. It
                // fills the localized format's placeholders with that nation's name and its mode
                // text.
                long nReqFormation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);
                long nReqNation = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", nReqFormation);
                string strNation = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", nReqNation);
                string strMode = TSingleton<CSUtilManager>.Instance.GetNationMode(nReqNation);

                result = CSUtils.GetLocalString("CSG22_1__7");
                result = string.Format(result, strNation, strMode);
            }
        }

        return result;
    }
    // 잠김컬라이더
    private string Onxxx_g22_1_2_0_1_0_0_6_LockCollider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // A sprite alpha of 1 shows this collider over locked slots, and 0 hides it on unlocked
        // ones.
        resultType = ScriptNameType.None;

        string result = string.Empty;

        if (keyValue > 0)
        {
            bool bUnlock = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (bUnlock == false)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
            }
        }

        return result;
    }
    // 리더포트레이트
    private string Onxxx_g22_1_2_1_1_0_0_1_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        // The leader is the last entry of mSubList, so the leader portrait, name and level read
        // index count-1 and stay empty while the list is empty.
        int count = mSubList.Count;

        if (count > 0)
        {
            long nReqFormation = mSubList[count - 1];

            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", nReqFormation);
            if (nCmdTID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", nCmdTID);
            }
        }

        return result;
    }
    // 리더던전이름
    private string Onxxx_g22_1_2_1_1_0_0_2_DunName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        // KeyVar here is the dungeon ID that UpdateLeaderTroopsInfo sends as its first value.
        if (KeyVar > 0)
        {
            result = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", KeyVar);
        }

        return result;
    }
    // 리더커맨더이름
    private string Onxxx_g22_1_2_1_1_0_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        int count = mSubList.Count;

        if (count > 0)
        {
            long nReqFormation = mSubList[count-1];

            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", nReqFormation);
            if (nCmdTID > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(nCmdTID);
            }
        }

        return result;
    }
    // 리더레벨
    private string Onxxx_g22_1_2_1_1_0_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        int count = mSubList.Count;

        if (count > 0)
        {
            long nReqFormation = mSubList[count - 1];

            // The level text comes straight from the formation's TPOS_LV column, prefixed with
            // "Lv. ".
            result = "Lv. " + CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_LV", nReqFormation);
        }

        return result;
    }
    // 리더다이얼로그
    private string Onxxx_g22_1_2_1_1_0_0_5_Dialogue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        // Follows dungeon, then required formation, then commander, then intro ID to find the
        // intro dialogue line. The result stays empty when the formation has no commander.
        if (KeyVar > 0)
        {
            long nReqFormation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", KeyVar);

            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", nReqFormation);
            if (nCmdTID > 0)
            {
                long nIntro = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_INTRO", nCmdTID);

                result = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DIALOGUE_TXT", nIntro);
            }
        }

        return result;
    }
    /// <summary>
    /// Refreshes the leader node, sending mSelectDunID as KeyVar and the last formation ID, or 0
    /// for an empty list, as the second value.
    /// </summary>
    private void UpdateLeaderTroopsInfo()
    {
        long nLeaderFormationID = 0;

        int count = mSubList.Count;

        if (count > 0)
        {
            nLeaderFormationID = mSubList[count - 1];
        }

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, mSelectDunID, nLeaderFormationID, "g22_1_2_1_1_0_0_Leader");
    }
    // 서브스킬레이블
    private string Onxxx_g22_1_2_1_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__10");
    }
    /// <summary>
    /// Scans the sub-commander node's children whose names contain "Sub" and registers each
    /// grandchild by name. The checks run in this order, so a name containing both "Portrait" and
    /// "Name" gets the portrait handler. Each grandchild needs a distinct name because the handler
    /// table is keyed by name.
    /// </summary>
    private void RegisterSubHandler() 
    {
        Transform hd_list = GetUIGameObject("g22_1_2_1_1_0_1_SubCommanders");
        if (hd_list == null) return;

        int iSize = hd_list.childCount;
        for (int n = 0; n < iSize; n++)
        {
            Transform tf = hd_list.GetChild(n);
            if (tf.name.Contains("Sub"))
            {
                int count = tf.childCount;
                for (int m = 0; m < count; m++)
                {
                    Transform tf1 = tf.GetChild(m);
                    if (tf1.name.Contains("Portrait"))
                    {
                        SpecialControlHandler.Add(tf1.name, Onxxx_SubPortrait);
                    }
                    else if (tf1.name.Contains("Name"))
                    {
                        SpecialControlHandler.Add(tf1.name, Onxxx_SubName);
                    }
                    else if (tf1.name.Contains("Level"))
                    {
                        SpecialControlHandler.Add(tf1.name, Onxxx_SubLevel);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Sends each sub slot a formation ID from mSubList by position, or 0 for slots past the list.
    /// The sub handlers treat 0 as empty.
    /// </summary>
    private void UpdateSubTroopsInfo() 
    {
        Transform hd_list = GetUIGameObject("g22_1_2_1_1_0_1_SubCommanders");
        if (hd_list == null) return;

        int subCount = mSubList.Count;
        int count = hd_list.childCount;
        // Worked cases with 5 slots: 3 formations give finalCount 3, lowered to 2, so slots 0 to 2
        // get mSubList[0..2] and slots 3 and 4 get 0. 5 or more formations leave finalCount at 5,
        // so every slot n at 4 or below reads mSubList[n]. 0 formations give -1, so every slot
        // gets 0.
        int finalCount = Mathf.Min(subCount, count);
        if (finalCount < count)
            finalCount--;

        for (int n = 0; n < count; n++)
        {
            long nFormation = 0;

            Transform tf = hd_list.GetChild(n);
            if (n <= finalCount)
            {
                nFormation = mSubList[n];
            }
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, nFormation, tf.name);
        }
    }
    // 1-3. 스킬
    private string Onxxx_g22_1_2_1_1_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__11");
    }
    // 최단시간
    private string Onxxx_g22_1_2_1_1_1_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__12");
    }
    // 1위기록
    private string Onxxx_g22_1_2_1_1_1_0_2_FirstRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strTime = string.Empty;
        double seconds = 0;
        System.DateTime dt = new System.DateTime();

        // First place's weekly time in milliseconds becomes seconds added to a zero DateTime, then
        // formatted. For example, 90500 ms gives 90.5 s and "01:30.50". The format has no hour
        // field. With no first place or no info, the text is "00:00.00".
        if (mFirstAID > 0)
        {
            CSRankManager.PDunWeekRank_INFO info = CSRankManager.Instance.GetPDunWeekRank(mFirstAID, mSelectDunID);
            if (info != null) 
            {
                seconds = info.Time / 1000f; // ms
            }
        }

        dt = dt.AddSeconds(seconds);
        strTime = string.Format("{0:mm:ss.ff}", dt);

        return strTime;
    }
    // 나의기록
    private string Onxxx_g22_1_2_1_1_1_0_5_MyRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strTime = string.Empty;
        double seconds = 0;
        System.DateTime dt = new System.DateTime();

        if (mSelectDunID > 0) 
        {
            // Uses the player's weekly best (WeekBest) for the selected dungeon, formatted the
            // same way as the first-place time.
            CSRankManager.PDunRank_INFO info = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (info != null) 
            {
                seconds = info.WeekBest / 1000f; // ms
            }
        }

        dt = dt.AddSeconds(seconds);
        strTime = string.Format("{0:mm:ss.ff}", dt);

        return strTime;
    }
    /// <summary>
    /// Redraws the whole record node so the first-place time and my time are read again from the
    /// current selection.
    /// </summary>
    private void UpdateRecordUI() 
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_1_1_0_Record");
    }
    // 최초 클리어 보상
    private string Onxxx_g22_1_2_1_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__13");
    }
    // 고정보상
    private string Onxxx_g22_1_2_1_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__14");
    }
    // 토벌보상
    private string Onxxx_g22_1_2_1_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__15");
    }
    /// <summary>
    /// Registers the reward cells under the reward grid by name. The checks run in the order Icon,
    /// Count, BG, so a name matching more than one takes the first. Unlike RegisterSubHandler there
    /// is no filter on the cell's own name.
    /// </summary>
    private void RegisterSubRewardHandler()
    {
        Transform hd_list = GetUIGameObject("g22_1_2_1_1_1_1_2_Grid");
        if (hd_list == null) return;

        int iSize = hd_list.childCount;
        for (int n = 0; n < iSize; n++)
        {
            Transform tf = hd_list.GetChild(n);

            int count = tf.childCount;
            for (int m = 0; m < count; m++)
            {
                Transform tf1 = tf.GetChild(m);
                if (tf1.name.Contains("Icon"))
                {
                    SpecialControlHandler.Add(tf1.name, Onxxx_SubRewardIcon);
                }
                else if (tf1.name.Contains("Count"))
                {
                    SpecialControlHandler.Add(tf1.name, Onxxx_SubRewardCount);
                }
                else if (tf1.name.Contains("BG"))
                {
                    SpecialControlHandler.Add(tf1.name, Onxxx_SubRewardBG);
                }
            }
        }

    }
    /// <summary>
    /// Sends each reward cell its index as the key value. Index 0 is the silver cell, and index n
    /// above 0 reads the DG_DROPITEM_n and DG_DROPITEM_COUNT_n columns.
    /// </summary>
    private void UpdateSubRewardUI()
    {
        Transform hd_list = GetUIGameObject("g22_1_2_1_1_1_1_2_Grid");
        if (hd_list == null) return;

        int count = hd_list.childCount;
        for (int n = 0; n < count; n++)
        {
            Transform tf = hd_list.GetChild(n);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, n, tf.name);
        }
    }
    // 보상배경
    private string Onxxx_g22_1_2_1_1_1_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // Clears this object's earlier tooltip events before adding fresh ones. Key 0 is
            // passed, so OnPressSelectUI returns without opening anything for this silver cell.
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        result = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }
    // 보상아이콘
    private string Onxxx_g22_1_2_1_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // The icon name is fixed whenever a dungeon is selected. The count comes from the
            // DG_RETURN_SILVER column as text.
            result = "UI_1011";
        }

        return result;
    }
    // 보상갯수
    private string Onxxx_g22_1_2_1_1_1_2_2_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            string strValue = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_RETURN_SILVER", mSelectDunID);
            result = strValue;
        }

        return result;
    }
    // 보상배경
    private string Onxxx_g22_1_2_1_1_1_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // The item TID becomes the tooltip key, so pressing this cell opens the s4_6 item
            // popup for that item.
            long lItemTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", (long)mSelectDunID);
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

            TSingleton<CSTooltipManager>.Instance.OnAddEvent(lItemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(lItemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        result = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }
    // 보상아이콘
    private string Onxxx_g22_1_2_1_1_1_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            long lItemTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", (long)mSelectDunID);

            // Looks the icon up in the Item table from the dungeon's DG_RETURN_ITEM ID.
            result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", lItemTID);
        }

        return result;
    }
    // 보상갯수
    private string Onxxx_g22_1_2_1_1_1_2_3_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            string strValue = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_RETURN_ITEM_COUNT", mSelectDunID);
            result = strValue;
        }

        return result;
    }
    private void UpdateFixedRewardUI()
    {
        // Redraws the fixed reward node so its background, icon and count handlers run again for
        // the current dungeon.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_1_1_2_Reward");
    }

    // 랭킹순위
    private string Onxxx_g22_1_2_1_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__17");
    }
    // 닉네임
    private string Onxxx_g22_1_2_1_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__18");
    }
    // 레벨
    private string Onxxx_g22_1_2_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__19");
    }
    // 기록
    private string Onxxx_g22_1_2_1_2_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__20");
    }
    // 정보
    private string Onxxx_g22_1_2_1_2_0_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__21");
    }
    // 랭킹배경
    private string Onxxx_g22_1_2_1_2_0_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        // Shifting the key by one makes every odd row index take the sprite. Indices 1, 3 and 5
        // become 2, 4 and 6 and get it, while 0, 2 and 4 become odd and get an empty name.
        keyValue++;

        if (keyValue > 0 && keyValue % 2 == 0) 
        {
            result = "PrivateDun_1063";
        }

        return result;
    }
    // 인덱스
    private string Onxxx_g22_1_2_1_2_0_2_0_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                // The row index plus one is the displayed place, so key 0 shows "1" followed by
                // the localized suffix. The text is then colored and outlined for the player's own
                // row or for guild mates.
                result = (keyValue + 1) + CSUtils.GetLocalString("CSG22_1__22");

                result = SetLabelColor(mRankList[(int)keyValue], result);
                SetLabelEffect(cgo, mRankList[(int)keyValue]);
            }
        }

        return result;
    }
    // 닉네임
    private string Onxxx_g22_1_2_1_2_0_2_0_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                // Maps the row index to an alliance ID and shows that player's name, colored and
                // outlined the same way as the place.
                long AllianceID = mRankList[(int)keyValue];
                CSRankManager.PDunWeekRank_INFO info = CSRankManager.Instance.GetPDunWeekRank(AllianceID, mSelectDunID);
                result = CSUsersInfo.Instance.GetPlayerName(AllianceID);
                result = SetLabelColor(AllianceID, result);
                SetLabelEffect(cgo, AllianceID);
            }
        }

        return result;
    }
    // 레벨
    private string Onxxx_g22_1_2_1_2_0_2_0_0_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                long AllianceID = mRankList[(int)keyValue];
                CSRankManager.PDunWeekRank_INFO info = CSRankManager.Instance.GetPDunWeekRank(AllianceID, mSelectDunID);
                // Appends the ranked player's level to the empty result, giving its plain text
                // before coloring.
                result += info.Level; // 레벨
                result = SetLabelColor(AllianceID, result);
                SetLabelEffect(cgo, AllianceID);
            }
        }

        return result;
    }
    // 점수
    private string Onxxx_g22_1_2_1_2_0_2_0_0_4_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                // The weekly time uses the same millisecond-to-"mm:ss.ff" conversion as the record
                // labels, and shows "00:00.00" when there is no info.
                long AllianceID = mRankList[(int)keyValue];
                CSRankManager.PDunWeekRank_INFO info = CSRankManager.Instance.GetPDunWeekRank(AllianceID, mSelectDunID);

                double seconds = 0;
                System.DateTime dt = new System.DateTime();
                if (info != null )
                {
                    seconds = info.Time / 1000f; // ms
                }
                dt = dt.AddSeconds(seconds);
                result = string.Format("{0:mm:ss.ff}", dt);

                result = SetLabelColor(AllianceID, result);
                SetLabelEffect(cgo, AllianceID);
            }
        }

        return result;
    }
    // 인포버튼
    private string Onxxx_g22_1_2_1_2_0_2_0_0_5_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                // The info button's widget alpha is 0 on the player's own row and 1 on others.
                // Rows with a non-positive ID keep their alpha unchanged.
                long AllianceID = mRankList[(int)keyValue];
                if (AllianceID > 0)
                {
                    if (AllianceID == CSPlayer.Instance.GetMyAID())
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }

        return result;
    }
    // 나의1위기록
    private string Onxxx_g22_1_2_1_2_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__23");
    }
    // 나의기록
    private string Onxxx_g22_1_2_1_2_1_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__24");
    }
    // 금주1위
    private string Onxxx_g22_1_2_1_2_1_0_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__25");
    }
    // 최단시간
    private string Onxxx_g22_1_2_1_2_1_0_6_MyBestRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strTime = string.Empty;
        double seconds = 0;
        System.DateTime dt = new System.DateTime();

        // 마이기록
        if (mSelectDunID > 0)
        {
            // Uses the all-time Best value, where the record handlers elsewhere use WeekBest,
            // converted from milliseconds as there.
            CSRankManager.PDunRank_INFO info = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (info != null)
            {
                seconds = info.Best / 1000f; // ms
            }
        }

        dt = dt.AddSeconds(seconds);

        strTime = string.Format("{0:mm:ss.ff}", dt);

        return strTime;
    }
    // 금주기록
    private string Onxxx_g22_1_2_1_2_1_0_7_FirstRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strTime = string.Empty;
        double seconds = 0;
        System.DateTime dt = new System.DateTime();

        // 1등
        if (mSelectDunID > 0)
        {
            if (mRankList.Count > 0)
            {
                // Reads first place straight from mRankList[0] rather than mFirstAID, and shows
                // "00:00.00" when the list is empty.
                long AllianceID = mRankList[0];
                CSRankManager.PDunWeekRank_INFO info = CSRankManager.Instance.GetPDunWeekRank(AllianceID, mSelectDunID);
                if (info != null)
                {
                    seconds = info.Time / 1000f; // ms
                }
            }
        }

        dt = dt.AddSeconds(seconds);

        strTime = string.Format("{0:mm:ss.ff}", dt);

        return strTime;
    }
    // 마이기록
    private string Onxxx_g22_1_2_1_2_1_0_8_MyRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strTime = string.Empty;
        double seconds = 0;
        System.DateTime dt = new System.DateTime();

        // 마이기록
        if (mSelectDunID > 0)
        {
            CSRankManager.PDunRank_INFO info = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (info != null)
            {
                seconds = info.WeekBest / 1000f; // ms
            }
        }

        dt = dt.AddSeconds(seconds);

        strTime = string.Format("{0:mm:ss.ff}", dt);

        return strTime;
    }
    // 랭킹보상
    private string Onxxx_g22_1_2_1_2_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__26");
    }
    // 진행도표시
    private string Onxxx_g22_1_2_1_2_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0) 
        {
            // The text is the localized label followed by the dungeon's maximum required level.
            long level = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MAXREQ_LEVEL", (long)mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__27") + level;
        }

        return result;
    }
    // 상위
    private string Onxxx_g22_1_2_1_2_1_1_2_HighReward(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // The text is the localized label, then the DG_RETURN_IRON_1 amount, then the IRON
            // money name. The middle reward does the same with DG_RETURN_IRON_2.
            long goldVal = CSVDataParser.Instance.GetIntData("Dungeon", "DG_RETURN_IRON_1", mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__28") + goldVal + TSingleton<CSUIManagerUtils>.Instance.GetMoneyName(LanvoTra.MoneyType.IRON);
        }

        return result;
    }
    // 중위
    private string Onxxx_g22_1_2_1_2_1_1_3_MiddleReward(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            long goldVal = CSVDataParser.Instance.GetIntData("Dungeon", "DG_RETURN_IRON_2", mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__29") + goldVal + TSingleton<CSUIManagerUtils>.Instance.GetMoneyName(LanvoTra.MoneyType.IRON);
        }

        return result;
    }
    // 최단시간기록진행바
    private string Onxxx_g22_1_2_1_2_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__30");
    }
    // 최단시간기록진행바
    private string Onxxx_g22_1_2_1_2_1_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns empty text with type None. The handler's job is to capture the enclosing
        // progress bar and its own label for UpdateRemainTime.
        resultType = ScriptNameType.None;

        string result = string.Empty;

        UIProgressBar bar = cgo.GetComponentInParent<UIProgressBar>();
        if (bar != null) 
        {
            mRemainProgress = bar;
        }

        UILabel label = cgo.GetComponent<UILabel>();
        if (label != null)
        {
            mRemainLabel = label;
        }

        if (bar && label)
        {
            // Stopping by the same method name before starting again keeps one timer loop running
            // however often this label is refreshed. The loop starts only when both the bar and
            // the label were found.
            StopCoroutine("UpdateRemainTime");
            StartCoroutine("UpdateRemainTime");
        }
        
        return result;
    }
    // 최단시간기록진행바
    private string Onxxx_g22_1_2_1_2_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__31");
    }
    /// <summary>
    /// Reads the player data value at key 12207 as the rest time. While CSTimeManager reports time
    /// left, the loop writes the time text and a rate against DEF_RANKING_RESET_TIME to the
    /// captured label and bar, then rereads the value. The loop ends once the rest time is over.
    /// </summary>
    IEnumerator UpdateRemainTime() 
    {
        long rest = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 12207);
        while (TSingleton<CSTimeManager>.Instance.IsRestTime(rest)) 
        {
            mRemainLabel.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(rest);

            float value = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(rest, CSReadOnly.DEF_RANKING_RESET_TIME);
            mRemainProgress.value = value;

            rest = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 12207);

            yield return new WaitForSeconds(0.50f); /* 0.5초 주기로 업데이트 합니다. */
        }
    }

    // 던전입장 레이블
    private string Onxxx_g22_1_2_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__32");
    }
    // 던전입장 버튼
    private string Onxxx_g22_1_2_2_1_EnterBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (mSelectDunID > 0)
        {
            // The cost object is shown when no daily entries remain and hidden otherwise.
            // Returning null leaves the button's own text unchanged.
            GameObject hd_cost = GetGameObject("g22_1_2_2_1_2_Gold");
            long nAvailableCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT);
            if (nAvailableCount <= 0)
            {
                hd_cost.SetActive(true);
            }
            else
            {
                hd_cost.SetActive(false);
            }
        }
        return null;
    }
    // 결속레이블
    private string Onxxx_g22_1_2_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__33");
    }
    // 던전입장여부 레이블
    private string Onxxx_g22_1_2_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        if (mSelectDunID > 0)
        {
            long nCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.EPlayerData.TODAY_ENTER_DUNGEON_CNT);
            // With entries left, shows "count/3" wrapped in the default color tag and the closing
            // tag, so 2 left shows as "2/3". With none left, or no dungeon selected, the label is
            // empty.
            long nReps = 3l;

            if (nCount > 0)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                sb.Append(string.Format("{0}/{1}", nCount, nReps));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return sb.ToString();
    }
    // 구매비용
    private string Onxxx_g22_1_2_2_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        // The cost text is always the fixed string "100".
        result = "100";

        return result;
    }
    #endregion    
    #region Private Dungeon Sub Handler
    // 서브포트레이트
    private string Onxxx_SubPortrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        // Here keyValue is a formation ID sent by UpdateSubTroopsInfo. A value of 0 marks an empty
        // slot and leaves the portrait, name and level blank.
        if (keyValue > 0)
        {
            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (nCmdTID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", nCmdTID);
            }
        }

        return result;
    }
    // 서브커맨더이름
    private string Onxxx_SubName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            long nCmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (nCmdTID > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(nCmdTID);
            }
        }

        return result;
    }
    // 서브레벨
    private string Onxxx_SubLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            result = "Lv. " + CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_LV", keyValue);
        }

        return result;
    }

    // 보상배경
    private string Onxxx_SubRewardBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // keyValue is the reward cell index. Index n maps to the DG_DROPITEM_n column, and a
            // negative TID is raised to 0. The tooltip key 0 then makes OnPressSelectUI do
            // nothing, as it also does for the silver cell at index 0.
            if (keyValue >= 0)
            {
                string strItemType = "DG_DROPITEM_" + keyValue;
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", strItemType, (long)mSelectDunID);
                if (lItemTID < 0)
                    lItemTID = 0;

                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

                TSingleton<CSTooltipManager>.Instance.OnAddEvent(lItemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(lItemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }

        result = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }
    // 보상아이콘
    private string Onxxx_SubRewardIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            // Cell 0 always uses the fixed silver icon. Cells above 0 look their icon up in the
            // Item table from the DG_DROPITEM_n TID.
            if (keyValue == 0)
            {
                result = "UI_1011";
            }
            else if (keyValue > 0)
            {
                string strItemType = "DG_DROPITEM_" + keyValue;
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", strItemType, (long)mSelectDunID);
               
                result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", lItemTID);
            }
        }

        return result;
    }
    // 보상갯수
    private string Onxxx_SubRewardCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (mSelectDunID > 0)
        {
            if (keyValue == 0)
            {
                // A count text of exactly "0" hides the whole cell by deactivating the label's
                // parent, and any other value shows it again. For example, DG_DROPITEM_COUNT_3 =
                // "0" hides cell 3.
                string strValue = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_DROP_SILVER", mSelectDunID);
                result = strValue;
                if (strValue == "0")
                {
					cgo.transform.parent.gameObject.SetActive(false);
                }
                else
                {
					cgo.transform.parent.gameObject.SetActive(true);
                }
            }
            else if(keyValue > 0)
            {
                string strCount = "DG_DROPITEM_COUNT_" + keyValue;
                string strValue = CSVDataParser.Instance.GetCSVData("Dungeon", strCount, mSelectDunID);
                result = strValue;
                if (strValue == "0")
                {
					cgo.transform.parent.gameObject.SetActive(false);
                }
                else
                {
					cgo.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        return result;
    }
    #endregion    
    #region private dungeon ui update
    /// <summary>
    /// Switches the panels by mCurrTab. Tab 1 redraws the leader, subs, records, drop rewards,
    /// fixed rewards and enter button in that order. Tab 2 first closes any open g22_2 popup, then
    /// redraws the rank node and refills the reusable rank list. Any other tab value does nothing.
    /// </summary>
    private void UpdateTab()
    {
        if (mCurrTab == 1)
        {
            mRankUI.SetActive(false);
            mInfoUI.SetActive(true);

            // 리더 정보
            UpdateLeaderTroopsInfo();
            // 서브 정보
            UpdateSubTroopsInfo();
            // 기록 정보
            UpdateRecordUI();
            // 보상 정보
            UpdateSubRewardUI();            
            // 고정 보상
            UpdateFixedRewardUI();
            // Enter button
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_2_1_EnterBtn");
        }
        else if (mCurrTab == 2)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g22_2"))
            {
                TSingleton<UIPrefabManager>.Instance.UIClose("g22_2");
            }

            mInfoUI.SetActive(false);
            mRankUI.SetActive(true);
            // 랭킹 그리드
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_2_Rank");
            // 랭킹 리스트
            UpdateScrollList();
        }
    }
    /// <summary>
    /// Wraps text in an NGUI color tag and a closing "[-]". The player's own row gets one fixed
    /// color. When the player has no guild, every other row gets the black constant. Same-guild
    /// rows get another fixed color, and anyone else gets no opening tag. For example, a guild mate
    /// "Bob" becomes "[4BDBD9FF]Bob[-]".
    /// </summary>
    private string SetLabelColor(long keyValue, string text) 
    {
        string result = string.Empty;

        if (CSPlayer.Instance.GetMyAID() == keyValue)
        {
            result += "[14DD22FF]";
        }
        else
        {
            long myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
            long otherGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);

            if (myGuildID == 0)
            {
                result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
            }
            else
            {
                if (myGuildID == otherGuildID)
                {
                    result += "[4BDBD9FF]";
                }
            }
        }

        result += text;
        result += "[-]";

        return result;
    }
    /// <summary>
    /// Outlines the label for the player's own row, and for rows in the player's guild when the
    /// player is in one. Other rows have their effect set to None, so reused rows drop an earlier
    /// outline.
    /// </summary>
    private void SetLabelEffect(GameObject labelObj, long keyValue) 
    {
        bool bOn = false;

        if (CSPlayer.Instance.GetMyAID() == keyValue)
        {
            bOn = true;
        }
        else
        {
            long myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
            long otherGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);

            if (myGuildID != 0)
            {
                if (myGuildID == otherGuildID)
                {
                    bOn = true;
                }
            }
        }

        UILabel label = labelObj.GetComponent<UILabel>();
        if (label)
        {
            if (bOn)
            {
                label.effectStyle = UILabel.Effect.Outline;
            }
            else
            {
                label.effectStyle = UILabel.Effect.None;
            }
        }
    }

    /// <summary>
    /// The key is the item TID registered by the reward background handlers. A value of 0 means the
    /// silver cell, which opens nothing, and a positive value opens the s4_6 item popup.
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long keyValue)
    {
        if (mSelectDunID > 0)
        {
            if (keyValue == 0)
            {
                // DungeonSilver
                return;
            }
            else if (keyValue > 0)
            {
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue);
            }
        }
    }

    /// <summary>
    /// Pressing and releasing act as a hold-to-view tooltip: on release, each s4 popup the manager
    /// still holds is closed.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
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
    /// <summary>
    /// Needs a selected dungeon and at least one formation, because BattleStart reads mSubList[0].
    /// It then runs the same KINGDOM formation-state check as the enter button.
    /// </summary>
    public void EnterBattle()
    {
        if (mSelectDunID <= 0 || mSubList.Count <= 0)
        {
            return;
        }

		if( TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((long)LanvoTra.Constant.NationType.KINGDOM) )
		{
			OnCheckSquadFormationStateConfirm();
		}
    }

    public void OnCheckSquadFormationStateConfirm()
    {
        long nMinValue = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MINREQ_LEVEL", mSelectDunID);
        long nMaxValue = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MAXREQ_LEVEL", mSelectDunID);
        long nPlayerLevel = CSUsersInfo.Instance.GetPlayerLevel(0);

        // The player may enter only when the level is inside the dungeon's range. For example,
        // with range 10 to 20, level 15 clamps to 15 and the battle starts, while level 25 clamps
        // to 20 and the notice is shown with 10 and 20 as parameters. The values are cast to int
        // for Mathf.Clamp.
        long enterLevel = Mathf.Clamp((int)nPlayerLevel, (int)nMinValue, (int)nMaxValue);

        if (nPlayerLevel == enterLevel)
        {
			BattleStart();

        }
        else
        {
            List<long> lstParam = new List<long>();
            lstParam.Add(nMinValue);
            lstParam.Add(nMaxValue);
            MsgSystem2.Instance.OnMessage("SYS_PDUN_AVAILABLE_NOTICE", 0, mSelectDunID, null, lstParam);
        }
    }

    /// <summary>
    /// Sets up a continuous run whose phase count is the number of formations, starting at phase 0
    /// in the selected dungeon. It then goes to war against the dungeon's nation with mSubList[0]
    /// as the first formation, so the list must not be empty.
    /// </summary>
    public void BattleStart()
    {
        CSBattleObjectMgr.Instance.MaxPhase = mSubList.Count;
        CSBattleObjectMgr.Instance.CurrentPhase = 0;
        CSBattleObjectMgr.Instance.IsContinuous = true;
        CSBattleObjectMgr.Instance.DungeonTID = mSelectDunID;
        long nationTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_NAT_ID", mSelectDunID);
		CSBattleObjectMgr.Instance.GoToWarOnScenario(nationTID, mSubList[0], 0);
    }

    /// <summary>
    /// Rebuilds the dungeon grid and then finds the row holding mSelectDunID. The grid's key list
    /// maps child positions to sort data, and a missing dungeon falls back to index 0. The row is
    /// converted to a grid point and the scroll view is moved toward it, then the title and the top
    /// HUD are set.
    /// </summary>
    public void InitUI() 
    {
        // 던전 리스트 갱신
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_1", "g22_1_2_0_1_0_Grid", 0);

        GameObject hd_list = GetGameObject("g22_1_2_0_1_0_Grid");
        NGUIGridBuilder grid_list = hd_list.GetComponent<NGUIGridBuilder>();
        int find = 0;
        List<long> idxList = grid_list.GetKeyList();
        int count = grid_list.GetChildCount();
        for(int i=0;i<count;i++)
        {
            // Each child's sort key is looked up through the key list, and the matching key
            // itself, not the loop position, becomes the index passed to IndexToPoint.
            long targetID = grid_list.GetSortData_KeyValue((int)idxList[i]);
            if(targetID == mSelectDunID)
            {
                find = (int)idxList[i];
                break;
            }
        }

        int finalCol, finalRow = 0;
        grid_list.IndexToPoint(find, out finalCol, out finalRow);

        UIScrollView scroll_view = grid_list.GetComponentInParent<UIScrollView>();
        if(scroll_view != null)
        {
            // The vertical drag amount comes from the found finalCol over max minus one, and stays
            // 0 unless max is above 3. For example, 12 rows with ColumnLimit 2 give max 6, and
            // finalCol 2 gives 2 / 5 = 0.4. With max of 3 or less the view stays at the start.
            float max = count / grid_list.ColumnLimit;
            float result = 0;
            if(max > 1)
            {
                if(max > 3)
                    result = finalCol / (max -1);
                else
                    result = 0;
            }

            scroll_view.SetDragAmount(0,result,false);
        }

        // 지역 별 던전
        string Title = CSUtils.GetLocalString("CSG22_1__1");
        SetTitle(Title);
        
        // 기본정보
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
    #endregion
}
