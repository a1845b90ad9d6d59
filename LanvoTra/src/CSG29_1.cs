using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>
/// The event hub the special shop button opens: a row per special-mission group the player has
/// (as the button's badge counts them: not the events' 100, nor 900), opening the group's window
/// with the group, and a row for the coupon (g29_8). Each of those windows deletes g29_1 on its
/// back, so the hub's back button goes back from the one open over it, else deletes the hub.
/// </summary>
public class CSG29_1 : UIManager2
{
    // The window of each special-mission group: g41_1, g29_4 and g29_7 name theirs (100, 300,
    // 700); the others take the remaining windows in order (no source names them).
    private static readonly Dictionary<long, string> SPECIAL_MISSION_WINDOW = new Dictionary<long, string>
    {
        { 100, "g41_1" }, { 200, "g29_2" }, { 300, "g29_4" }, { 400, "g29_3" },
        { 500, "g29_5" }, { 600, "g29_6" }, { 700, "g29_7" },
    };

    // The coupon row's key (no group has it).
    private const long COUPON_KEY = 0;

    // The windows of the rows shown.
    private readonly List<string> m_RowWindows = new List<string>();

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g29_1_2_1_1_1_Name", Onxxx_g29_1_2_1_1_1_Name);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g29_1_1_0_BackBtn", "OnBackButton");
        EventButtonAdder_ParamGameObject("g29_1_2_1_1", "OnClick_g29_1_2_1_1");
    }

    /// <summary>Opens the group's special mission window with the group (g41_1 made for its own).</summary>
    public static void OpenSpecialMission(long a_GID)
    {
        string window;
        if (!SPECIAL_MISSION_WINDOW.TryGetValue(a_GID, out window))
        {
            return;
        }
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen(window, 0, a_GID);
        CSG41_1 g41_1 = ui as CSG41_1;
        if (g41_1 != null)
        {
            g41_1.InitUI(true);
        }
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO.name != "g29_1_2_1_Grid")
        {
            return;
        }
        a_GridBuilder.ClearAndDestroy(this);
        m_RowWindows.Clear();

        List<long> groups = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGIDList();
        groups.Remove(100);
        groups.Remove(900);
        int row = 0;
        foreach (long gid in groups)
        {
            string window;
            if (SPECIAL_MISSION_WINDOW.TryGetValue(gid, out window))
            {
                a_GridBuilder.AddData(row++, new SortingData2 { KeyValue = gid });
                m_RowWindows.Add(window);
            }
        }
        a_GridBuilder.AddData(row, new SortingData2 { KeyValue = COUPON_KEY });
        m_RowWindows.Add(GOConstants.g29_8);
        a_GridBuilder.ReMakeTable(this);
    }

    public override void OnBackButton()
    {
        foreach (string window in m_RowWindows)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(window))
            {
                TSingleton<UIPrefabManager>.Instance.GetUIManager(window).OnBackButton();
            }
        }
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    private void OnClick_g29_1_2_1_1(GameObject a_GO)
    {
        long key = a_GO.GetComponent<UIContents>().GetKeyValue();
        if (key == COUPON_KEY)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen(GOConstants.g29_8);
        }
        else
        {
            OpenSpecialMission(key);
        }
    }

    // The group's name, or the coupon window's title.
    private string Onxxx_g29_1_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        if (a_KeyValue == COUPON_KEY)
        {
            return CSUtils.GetLocalString("CSG29_8__2");
        }
        return CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_NAME", a_KeyValue);
    }
}
