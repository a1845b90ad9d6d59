/*
 * Exercises UIPrefabManager and the UIManager2 windows it opens from view files under Resources.
 * It covers opening by name, key values passed to a window, button and back-button handling, and
 * grids that build rows from data and bind each row to its key. It also covers the loading view,
 * tooltip events and a reuse grid. ResourcesViews in the constructor supplies the views, and two
 * tests write their own view files. In those files each line names a child path and its
 * components, and "." names the window class. Click sends OnClick to a named control, as a touch
 * would.
 */
using System.Collections.Generic;
using System.IO;
using LanvoTra;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UIFrameworkTests
{
    private const string Popup1 = "Internal/UI/2D/9999_1_popup";
    private const string Popup3 = "Internal/UI/2D/9999_3_popup";
    private const string Popup4 = "Internal/UI/2D/9999_4_popup";

    public UIFrameworkTests() { EngineLoop.Reset(); ResourcesViews.Install(); }

    private static UIPrefabManager UI { get { return TSingleton<UIPrefabManager>.Instance; } }

    private static void Click(UIManager2 window, string button)
    {
        window.GetUIGameObject(button).gameObject.SendMessage("OnClick");
    }

    [Fact]
    public void OpeningByNameBuildsTheViewAndTheKeyFillsTheControls()
    {
        var window = UI.UIValOpen("s2_1", (long)CSEnum.LOADING.WINDOW_TYPE.BG_BASE, (long)CSEnum.LOADING.ACTION_TYPE.FADE_IN);
        // A zero step lets the opened window run its setup before it is read.
        EngineLoop.Step(0f);

        Assert.IsType<CSS2_1>(window);
        Assert.Same(window.transform.parent.gameObject, TSingleton<CS2DAssetManager>.Instance.UIMainRoot);
        Assert.Equal(0f, window.GetUIGameObject("s2_1_1_1_Type").GetComponent<UIWidget>().alpha);
        Assert.Equal(1f, window.GetUIGameObject("s2_1_1_2_Type").GetComponent<UIWidget>().alpha);
        Assert.Equal("UI_1072", window.GetUIGameObject("s2_1_1_2_0_BG").GetComponent<UISprite>().spriteName);

        ((CSS2_1)window).OnOpenUI(CSEnum.LOADING.WINDOW_TYPE.LOADING, CSEnum.LOADING.ACTION_TYPE.FADE_IN);
        Assert.Equal(1f, window.GetUIGameObject("s2_1_1_1_Type").GetComponent<UIWidget>().alpha);
        Assert.Equal("UI_1332", window.GetUIGameObject("s2_1_1_1_1_Icon").GetComponent<UISprite>().spriteName);

        ((CSS2_1)window).OnCloseUI();
        // After OnCloseUI the manager is gone, not only hidden.
        Assert.False(UI.IsUIManger("s2_1"));
    }

    [Fact]
    public void MessageWindowButtonClosesTheWindowItWasOpenedWithAKey()
    {
        // When the popup is opened with key 12, its button closes it. The next test shows the same
        // kind of button does nothing on a window opened without a key.
        UI.UIValOpen(Popup4, 12, 0);
        Click(UI.GetUIManager(Popup4), "9999_4_1_5_Btn");
        Assert.False(UI.IsUIManger(Popup4));

        // UIValOpen returns the window as UIManager2, so it is cast here to reach SetText.
        var one = (CSMessageWindow_Type_1)UI.UIValOpen(Popup1, 3, 0);
        one.SetText("text");
        Assert.Equal("text", one.GetUIGameObject("9999_1_1_2_1_Label").GetComponent<UILabel>().text);
        Click(one, "9999_1_1_4_Btn");
        Assert.False(UI.IsUIManger(Popup1));
    }

    [Fact]
    public void WithoutAKeyTheTouchIsDropped()
    {
        var window = UI.UIOpen(Popup3);
        Click(window, "9999_3_1_4_Btn");
        // The click was dropped, so the popup is still active.
        Assert.True(UI.IsUIActivate(Popup3));
    }

    [Fact]
    public void BackButtonClosesOnlyTheTopWindowUnlessItRefuses()
    {
        UI.UIOpen("s2_1");
        UI.UIOpen(Popup3);

        // Back hides the top window, Popup3. It stays registered with the manager, and s2_1
        // beneath it stays active.
        UI.OnBackButton();
        Assert.False(UI.IsUIActivate(Popup3));
        Assert.True(UI.IsUIManger(Popup3));
        Assert.True(UI.IsUIActivate("s2_1"));

        UI.UIOpen(Popup1);
        // Popup1 refuses the back button, so neither it nor s2_1 changes.
        UI.OnBackButton();
        Assert.True(UI.IsUIActivate(Popup1));
        Assert.True(UI.IsUIActivate("s2_1"));
    }

    /// <summary>
    /// The window class named by the test_grid view. It fills its grid with three rows keyed 10, 11
    /// and 12 and records the key of each row button clicked.
    /// </summary>
    public class GridWindow : UIManager2
    {
        public readonly List<long> m_Clicked = new List<long>();

        protected override void InitUIManager()
        {
            // row_Name labels are filled by OnRowName, and row_Btn clicks are routed by name to
            // OnClickRow.
            SpecialControlHandler.Add("row_Name", OnRowName);
            EventButtonAdder_ParamGameObject("row_Btn", "OnClickRow");
        }

        public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
        {
            // Clearing first keeps a rebuild from adding to the rows already there.
            a_GridBuilder.ClearAndDestroy(this);
            for (int i = 0; i < 3; i++) a_GridBuilder.AddData(i, new SortingData2 { VarName = i, KeyValue = 10 + i });
            a_GridBuilder.AddMakeTable(this);
        }

        /// <summary>
        /// Called for each row with that row's key value, so row 1 gets "row 11".
        /// </summary>
        private string OnRowName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
        {
            a_ResultType = ScriptNameType.StringName;
            return "row " + a_KeyValue;
        }

        /// <summary>
        /// The key comes from the clicked button's own UIContents, which was bound when the row was
        /// built.
        /// </summary>
        private void OnClickRow(GameObject a_GO) { m_Clicked.Add(a_GO.GetComponent<UIContents>().GetKeyValue()); }
    }

    [Fact]
    public void GridMakesARowPerKeyEachFilledAndBoundWithItsOwnKey()
    {
        string view = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Internal", "UI", "2D", "test_grid.txt");
        // The view file is written to the output Resources folder, where UIOpen looks up
        // "test_grid".
        File.WriteAllText(view, ".: GridWindow\nlist: UIGrid NGUIGridBuilder UIContents\nlist/row/row_Name: UILabel UIContents\nlist/row/row_Btn: UIButton UIContents\n");

        var window = (GridWindow)UI.UIOpen("test_grid");
        EngineLoop.Step(0f);
        NGUIGridBuilder grid = window.GetUIGameObject("list").GetComponent<NGUIGridBuilder>();

        Assert.Equal(3, grid.GetChildCount());
        Assert.Equal("row 11", grid.GetChild(1).GetComponentInChildren<UILabel>().text);
        Assert.Equal("row 12", grid.GetChildByKeyValue(12).GetComponentInChildren<UILabel>().text);
        // The third row's button carries key 12, so that is the only click recorded.
        grid.GetChild(2).transform.Find("row_Btn").gameObject.SendMessage("OnClick");
        Assert.Equal(new long[] { 12 }, window.m_Clicked);

        // The count stays at 3 after the rebuild, because UpdateGridControls clears before adding.
        UI.UpdateGrid("test_grid", "list");
        Assert.Equal(3, grid.GetChildCount());
    }

    [Fact]
    public void LoadingViewShowsTheTurningIconUntilItEnds()
    {
        // Start opens s2_1 itself. General shows type 1, the turning icon, and hides type 2.
        TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.General);
        var window = UI.GetUIManager("s2_1");
        Assert.Equal(1f, window.GetUIGameObject("s2_1_1_1_Type").GetComponent<UIWidget>().alpha);
        Assert.Equal(0f, window.GetUIGameObject("s2_1_1_2_Type").GetComponent<UIWidget>().alpha);

        TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
        Assert.False(UI.IsUIManger("s2_1"));
    }

    /// <summary>
    /// A plain MonoBehaviour in the place of a window. Its private handlers are reached only
    /// through the names passed to OnAddEvent.
    /// </summary>
    public class TooltipWindow : MonoBehaviour
    {
        public readonly List<string> m_Calls = new List<string>();
        private void OnPressSelectUI(GameObject a_GO, long a_Key) { m_Calls.Add("press " + a_Key); }
        private void OnReleaseSelectUI(GameObject a_GO, long a_Key) { m_Calls.Add("release " + a_Key); }
    }

    [Fact]
    public void TooltipEventsCallTheWindowWithTheKeyUntilRemoved()
    {
        var window = new GameObject("w").AddComponent<TooltipWindow>();
        var icon = new GameObject("icon");
        var tips = TSingleton<CSTooltipManager>.Instance;
        // Both events use key 7 on the same icon: a press calls the PRESS handler, and the release
        // calls the RELEASE handler.
        tips.OnAddEvent(7, icon, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, window);
        tips.OnAddEvent(7, icon, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, window);

        icon.SendMessage("OnPress", true);
        icon.SendMessage("OnPress", false);
        // After OnDelEvent the icon's next press reaches nothing, so only two calls are recorded.
        tips.OnDelEvent(icon);
        icon.SendMessage("OnPress", true);
        Assert.Equal(new[] { "press 7", "release 7" }, window.m_Calls);
    }

    /// <summary>
    /// The window named by the test_reuse view. Fill loads one data item per aid into the cells
    /// grid and redraws every cell.
    /// </summary>
    public class ReuseWindow : UIManager2
    {
        protected override void InitUIManager() { SpecialControlHandler.Add("cell_Name", OnCellName); }

        public void Fill(params long[] aids)
        {
            UIReuseGrid grid = GetGameObject("cells").GetComponent<UIReuseGrid>();
            // InitData runs only on the first Fill; later fills reuse the grid.
            if (!grid.IsInit()) grid.InitData(null);
            // ClearItem drops the previous fill's data before the new items go in.
            grid.ClearItem(false);
            for (int i = 0; i < aids.Length; i++)
            {
                var data = new UIReuseContentsData();
                data.SetKeyValue(i);
                // The aid goes in as param 0, which OnCellName shows after the key.
                data.SetParam(aids[i], 0);
                grid.AddItem(data, false);
            }
            grid.UpdateAllCellData();
        }

        private string OnCellName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
        {
            a_ResultType = ScriptNameType.StringName;
            // A cell with no params gets an empty name, where a filled cell shows, for example,
            // "1:900".
            return a_Par.Count > 0 ? a_KeyValue + ":" + a_Par[0] : "";
        }
    }

    [Fact]
    public void ReuseGridShowsACellPerDataAndHidesTheCellsLeftOver()
    {
        string view = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Internal", "UI", "2D", "test_reuse.txt");
        File.WriteAllText(view, ".: ReuseWindow\ncells: UIReuseGrid\ncells/cell/cell_Name: UILabel UIContents\n");
        var window = (ReuseWindow)UI.UIOpen("test_reuse");

        window.Fill(500, 600, 700);
        // The first fill leaves three cells, but the second has data for only two, so the third is
        // hidden. GetComponentsInChildren skips inactive objects, so it returns two labels.
        window.Fill(800, 900);
        UILabel[] shown = window.GetUIGameObject("cells").GetComponentsInChildren<UILabel>();
        Assert.Equal(new[] { "0:800", "1:900" }, System.Array.ConvertAll(shown, l => l.text));
        Assert.Equal(900, shown[1].GetComponent<UIContents>().GetParam(0));
    }
}
