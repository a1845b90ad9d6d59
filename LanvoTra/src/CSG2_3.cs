using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>
/// The lobby's menu buttons. Each button's badge is CSAlarmManager's condition method of the
/// control's name; each opens the window its badge describes, or sends the request whose answer
/// opens it.
/// </summary>
public class CSG2_3 : UIManager2
{
    // The buttons with a badge method in CSAlarmManager (the chance button has two, below).
    private static readonly string[] ALARM_CONTROLS =
    {
        "g2_3_2_0_Btn", "g2_3_2_1_Btn", "g2_3_2_2_Btn", "g2_3_2_3_Btn",
        "g2_3_3_1_BattleBtn", "g2_3_3_5_GuildBtn", "g2_3_3_6_SummonBtn", "g2_3_3_7_MissionBtn",
        "g2_3_3_9_ShopBtn", "g2_3_3_11_WorldBtn", "g2_3_3_15_JewelNationBtn",
        "g2_3_4_1_EventBtn", "g2_3_4_4_SpecialShop", "g2_3_5_1_Toggle",
    };

    // The special-mission group of the events (g41_1's own group).
    private const long EVENT_GID = 100;

    protected override void InitUIManager()
    {
        foreach (string control in ALARM_CONTROLS)
        {
            SpecialControlHandler.Add(control, Onxxx_OnRegisterAlarm);
        }
        SpecialControlHandler.Add("g2_3_3_13_ChanceBtn", Onxxx_g2_3_3_13_ChanceBtn);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g2_3_2_0_Btn", "OnClick_g2_3_2_0_Btn");
        EventButtonAdder("g2_3_2_1_Btn", "OnClick_g2_3_2_1_Btn");
        EventButtonAdder("g2_3_2_2_Btn", "OnClick_g2_3_2_2_Btn");
        EventButtonAdder("g2_3_3_1_BattleBtn", "OnClick_g2_3_3_1_BattleBtn");
        EventButtonAdder("g2_3_3_5_GuildBtn", "OnClick_g2_3_3_5_GuildBtn");
        EventButtonAdder("g2_3_3_6_SummonBtn", "OnClick_g2_3_3_6_SummonBtn");
        EventButtonAdder("g2_3_3_7_MissionBtn", "OnClick_g2_3_3_7_MissionBtn");
        EventButtonAdder("g2_3_3_9_ShopBtn", "OnClick_g2_3_3_9_ShopBtn");
        EventButtonAdder("g2_3_3_11_WorldBtn", "OnClick_g2_3_3_11_WorldBtn");
        EventButtonAdder("g2_3_3_13_ChanceBtn", "OnClick_g2_3_3_13_ChanceBtn");
        EventButtonAdder("g2_3_3_15_JewelNationBtn", "OnClick_g2_3_3_15_JewelNationBtn");
        EventButtonAdder("g2_3_4_1_EventBtn", "OnClick_g2_3_4_1_EventBtn");
        EventButtonAdder("g2_3_4_4_SpecialShop", "OnClick_g2_3_4_4_SpecialShop");
        EventToggleAdder("g2_3_5_1_Toggle", "OnToggle_g2_3_5_1_Toggle", 0);
    }

    #region Buttons
    // The silver building (결전); g18_1 finds the building in the player's nation.
    void OnClick_g2_3_2_0_Btn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g18_1");
    }

    // The symbol shop: its list's answer opens g9_1.
    void OnClick_g2_3_2_1_Btn()
    {
        CSGameConnector.Instance.RequestNikeShopList();
    }

    // The lucky pouch: the lucky temple's answer opens g16_1.
    void OnClick_g2_3_2_2_Btn()
    {
        CSGameConnector.Instance.Reqeust_LuckyTempleList();
    }

    // The arena: its badge is the union of g24_1's tiles' badges.
    void OnClick_g2_3_3_1_BattleBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1");
    }

    // The guild's own area, entered as a dungeon channel; inside it, the guild skill the badge
    // counts (a usable one not in use).
    void OnClick_g2_3_3_5_GuildBtn()
    {
        LanvoTra.PlayerData.GuildManager guild = LanvoTra.PlayerData.GuildManager.Instance;
        if (TSingleton<CSSceneManager>.Instance.eCurrentScene != eGameScene.GUILDAREA)
        {
            guild.Request_CreateGuildAgit();
            return;
        }
        List<long> skills = guild.GetListUsableGuildSkill();
        long skillTID = skills.Find(tid => !guild.IsUsingGuildSkill(tid));
        if (skillTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_32", 0, skillTID);
        }
    }

    // Spirit summon: the odds of the first summon row.
    void OnClick_g2_3_3_6_SummonBtn()
    {
        List<long> keys = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
        CSG12_3 ui = (CSG12_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g12_3");
        if (ui != null)
        {
            ui.InitUI(CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER, keys != null && keys.Count > 0 ? keys[0] : 0);
        }
    }

    // Moving troops: the mission window.
    void OnClick_g2_3_3_7_MissionBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1");
    }

    void OnClick_g2_3_3_9_ShopBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, true);
    }

    // The guild-war region.
    void OnClick_g2_3_3_11_WorldBtn()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWORLD);
    }

    // The first open chance; g43_3 resets this button's tweens when it is destroyed.
    void OnClick_g2_3_3_13_ChanceBtn()
    {
        List<long> chances = CSPlayer.Instance.GetChanceListByType(QuestFlagType.FLAG_CHANCE);
        if (chances.Count > 0)
        {
            CSG43_3 ui = (CSG43_3)TSingleton<UIPrefabManager>.Instance.UIValOpen("g43_3", 0, chances[0]);
            if (ui != null)
            {
                ui.SetTweenBtn(GetGameObject("g2_3_3_13_ChanceBtn"));
            }
        }
    }

    void OnClick_g2_3_3_15_JewelNationBtn()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELNATION);
    }

    // The bulletin board: once opened, its badge (the board never opened) goes.
    void OnToggle_g2_3_5_1_Toggle(int a_Param, GameObject a_GO)
    {
        if (a_GO.GetComponent<UIToggle>().value)
        {
            PlayerPrefsInfo.Instance.SetLobbyHubUIOpenedState(true);
            TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        }
    }

    // The events: their own special mission window.
    void OnClick_g2_3_4_1_EventBtn()
    {
        CSG29_1.OpenSpecialMission(EVENT_GID);
    }

    // The event hub g29_1: the other special missions and the coupon.
    void OnClick_g2_3_4_4_SpecialShop()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g29_1");
    }
    #endregion

    /// <summary>Registers the control's badge (CSAlarmManager's method of the control's name).</summary>
    string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }

    /// <summary>The chance button has a second badge: the chance list refreshed.</summary>
    string Onxxx_g2_3_3_13_ChanceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        Onxxx_OnRegisterAlarm(cgo, KeyVar, keyValue, out resultType, par1);
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Time);
        return string.Empty;
    }
}
