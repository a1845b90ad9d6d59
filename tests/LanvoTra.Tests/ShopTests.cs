using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// The shops, the lucky temple, the special missions and the coupon, tried as a new user: the
/// client started as Unity starts it, against the game server stand-in, to the lobby, then each
/// window opened by its request as the lobby's buttons send it.
/// </summary>
[Collection("engine")]
public class ShopTests : ClientAgainstServer
{
    public ShopTests()
        : base(Settings("StartGold=100", "StartSilver=1000", "Coupons=WELCOME:201:700"))
    {
        // The special missions' steps, as the tables' load files them (once a process) in the
        // dictionary the engine's reset dropped.
        foreach (long gid in CSVDataParser.Instance.GetColumnKeyList("SpecialMission"))
            TSingleton<CSDicDataManager>.Instance.SetSpecialMission(gid, CSVDataParser.Instance.GetColumnSameList("SpecialMissionReturn", "SR_MISSION_GID", gid.ToString()));
    }

    private static UIPrefabManager UI { get { return TSingleton<UIPrefabManager>.Instance; } }

    private static bool RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int frame = 0; frame < frames && !done(); frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(2);
        }
        return done();
    }

    /// <summary>A new guest started to the lobby; its account on the server.</summary>
    private Account Lobby()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("[g2_1]"), 1500));
        return m_accounts.Characters().Single();
    }

    private static void LobbyClick(string button)
    {
        GameObject.Find(button).SendMessage("OnClick");
    }

    private static void Click(string window, string control)
    {
        UI.GetUIManager(window).GetUIGameObject(control).gameObject.SendMessage("OnClick");
    }

    /// <summary>The consume message's confirm button (its window is a two-button one).</summary>
    private static void Confirm()
    {
        Assert.True(RunUntil(() => UI.IsUIActivate("Internal/UI/2D/9999_4_popup")));
        Click("Internal/UI/2D/9999_4_popup", "9999_4_1_4_Btn");
    }

    /// <summary>Whether the message (MessageSystem id) is open.</summary>
    private static bool Shows(string message)
    {
        string prefab = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_PREFAB_NAME", message);
        UIManager2 window = UI.GetUIManager("Internal/UI/2D/" + prefab);
        return window != null && window.gameObject.activeSelf
            && window.GetComponent<UIContents>().GetKeyname() == CSVDataParser.Instance.GetCSVIntData("MessageSystem", "MESGS_NUMBER", message);
    }

    private static long Client(long var)
    {
        return CSPlayer.Instance.GetPlayerData(0, var);
    }

    private static LanvoTra.PlayerData.CSNikeShopItem Slot(long slot)
    {
        return CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(slot);
    }

    /// <summary>How many of the item the client's inventory holds.</summary>
    private static long Held(long tid)
    {
        return CSPlayer.Instance.GetPlayerNation().m_ItemComponentData.Values.Where(item => item.GetItemTID() == tid)
            .Sum(item => { long amount; item.GetData(11, out amount); return amount; });
    }

    /// <summary>The price button of g9_1's row of the slot.</summary>
    private static void Buy(long slot)
    {
        Transform grid = UI.GetUIManager("g9_1").GetUIGameObject("g9_1_2_1_ItemList");
        foreach (Transform row in grid)
        {
            GameObject price = row.Find("g9_1_2_1_1_2_Price").gameObject;
            if (price.activeInHierarchy && price.GetComponent<UIContents>().GetKeyname() == slot)
            {
                price.SendMessage("OnClick");
                return;
            }
        }
        Assert.Fail("no row of slot " + slot);
    }

    [Fact]
    public void SymbolShopSellsTwoItemsRefusesAThirdWithoutMoneyAndChangesItsProducts()
    {
        Account account = Lobby();
        LobbyClick("g2_3_2_1_Btn");
        Assert.True(RunUntil(() => UI.IsUIActivate("g9_1") && Slot(0) != null));
        Assert.Equal(4, Enumerable.Range(0, 10).Count(slot => Slot(slot) != null));
        // A product's detail, opened as a row's toggle opens it, shows its price and the money it is paid in.
        UI.UIValOpen("g9_5", 0, Slot(0).GetProductID(), false);
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("label g9_5_1_2_3_1_Label: " + CSUtils.Instance.GetString_Currency(Slot(0).GetProductPrice()))));
        Assert.Contains("sprite g9_5_1_2_3_1_1_Icon: " + TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(Slot(0).GetProductPayMentType()), ScreenView.Describe());
        Click("g9_5", "g9_5_1_1_2_ExitBtn");
        long[] before = Enumerable.Range(0, 4).Select(slot => Slot(slot).GetProductID() * 100 + Slot(slot).GetProductAmount()).ToArray();

        // "물품 변경": 50 of the start's 100 gold, and every slot shows another product.
        Click("g9_1", "g9_1_3_2_Btn");
        Confirm();
        Assert.True(RunUntil(() => Client(VAR_NAME.VARNAME_gold) == 50 && Enumerable.Range(0, 4).All(slot => Slot(slot) != null
            && !before.Contains(Slot(slot).GetProductID() * 100 + Slot(slot).GetProductAmount()))));

        // Money for the first two item slots only.
        long[] items = Enumerable.Range(0, 4).Where(slot => Slot(slot).GetItemType() == NikeShopItemType.ITEM).Select(slot => (long)slot).Take(3).ToArray();
        m_accounts.Update(() =>
        {
            account.PlayerVars[VAR_NAME.VARNAME_gold] = 0;
            account.PlayerVars[VAR_NAME.VARNAME_silver] = 0;
            foreach (long slot in items.Take(2))
                account.PlayerVars[Slot(slot).GetProductPayMentType() == MoneyType.GOLD ? VAR_NAME.VARNAME_gold : VAR_NAME.VARNAME_silver] += Slot(slot).GetProductPrice();
        });
        foreach (long slot in items.Take(2))
        {
            long tid = Slot(slot).GetProductID();
            long held = Held(tid);
            Buy(slot);
            Assert.True(RunUntil(() => Slot(slot).GetBuyPossible() == 1 && Held(tid) == held + Slot(slot).GetProductAmount()));
        }
        Assert.True(RunUntil(() => Client(VAR_NAME.VARNAME_gold) == 0 && Client(VAR_NAME.VARNAME_silver) == 0));

        Buy(items[2]);
        Assert.True(RunUntil(() => Shows(Slot(items[2]).GetProductPayMentType() == MoneyType.GOLD ? "SYS_LACK_GOLD" : "SYS_LACK_SILVER")));
        Assert.Equal(0, Slot(items[2]).GetBuyPossible());
    }

    /// <summary>The slot under the pointer: the wheel turns -360 / 8 degrees a slot.</summary>
    private static int WheelSlot()
    {
        float angle = UI.GetUIManager("g16_1").GetUIGameObject("g16_1_2_1_1_ItemList").localEulerAngles.z;
        return (int)Math.Round(((-angle % 360f) + 360f) % 360f / 45f) % 8;
    }

    private static UIButton LaunchButton()
    {
        return UI.GetUIManager("g16_1").GetUIGameObject("g16_1_2_2_0_Btn").GetComponent<UIButton>();
    }

    private static long Prize(Account account, Dictionary<string, string> row)
    {
        long id = ServerTables.Long(row, "L_SLOT_PRODUCT_ID");
        if (ServerTables.Long(row, "L_SLOT_TYPE") == (long)NikeShopItemType.ITEM)
            return account.Objects((long)NationVar.ITEM_AID).Values.Where(item => item[(long)ItemEnum.ItemComponent_TID] == id).Sum(item => item[11]);
        return Client(id == (long)MoneyType.GOLD ? VAR_NAME.VARNAME_gold : VAR_NAME.VARNAME_silver);
    }

    [Fact]
    public void LuckyTempleSpinsFreeThenForGoldStoppingOnTheServersSlotAndAddsItsPrize()
    {
        Account account = Lobby();
        LobbyClick("g2_3_2_2_Btn");
        // The wheel's slots are the window's grid rows, built on its first refresh.
        Assert.True(RunUntil(() => UI.IsUIActivate("g16_1") && UI.GetUIManager("g16_1").GetUIGameObject("g16_1_2_1_1_ItemList").GetComponent<NGUIGridBuilder>().GetChildCount() == 8));
        List<Dictionary<string, string>> rows = ServerTables.Rows("LuckyTempleSlot");

        for (int spin = 0; spin < 2; spin++)
        {
            long paid = spin == 0 ? 0 : 50;
            long[] before = rows.Select(row => Prize(account, row)).ToArray();
            long gold = Client(VAR_NAME.VARNAME_gold);
            Click("g16_1", "g16_1_2_2_0_Btn");
            if (spin == 1)
                Confirm();
            // The wheel turns for 6 s, then the client reports the slot, the prize comes in the reward window and the button is on again.
            Assert.True(RunUntil(() => UI.IsUIActivate("g14_2") && LaunchButton().isEnabled, 400));
            int stopped = WheelSlot();
            bool goldPrize = ServerTables.Long(rows[stopped], "L_SLOT_TYPE") != (long)NikeShopItemType.ITEM && ServerTables.Long(rows[stopped], "L_SLOT_PRODUCT_ID") == (long)MoneyType.GOLD;
            Assert.Equal(ServerTables.Long(rows[stopped], "L_SLOT_AMOUNT") - (goldPrize ? paid : 0), Prize(account, rows[stopped]) - before[stopped]);
            if (!goldPrize)
                Assert.Equal(gold - paid, Client(VAR_NAME.VARNAME_gold));
            // The reward window slides in for 0.3 s before its button closes it.
            RunUntil(() => false, 10);
            Click("g14_2", "g14_2_1_3_1_EnterBtn");
            Assert.True(RunUntil(() => !UI.IsUIActivate("g14_2")));
        }
    }

    [Fact]
    public void SpecialMissionPaysItsReachedStepOnceFromTheEventButton()
    {
        Account account = Lobby();
        Assert.True(RunUntil(() => CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(100) == 101));
        long silver = Client(VAR_NAME.VARNAME_silver);
        LobbyClick("g2_3_4_1_EventBtn");
        // The events' group 100: its own window g41_1, or a special-mission group window g29_x.
        string window = null;
        Assert.True(RunUntil(() => (window = new[] { "g41_1", "g29_2" }.FirstOrDefault(UI.IsUIActivate)) != null));
        string gain = window == "g41_1" ? "g41_1_2_2_GainBtn" : "g29_2_1_1_2_GainBtn";

        Click(window, gain);
        // Day 1's step: 500 silver, in the reward window; day 2 is not reached yet.
        Assert.True(RunUntil(() => Client(VAR_NAME.VARNAME_silver) == silver + 500 && UI.IsUIActivate("g14_2")));
        Assert.Equal(101, CSPlayer.Instance.GetPlayerNation().GetRewardGainTID(100));
        Assert.Equal(0, CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(100));
        m_accounts.Update(() => account.Objects((long)NationVar.SMISSION_AID)[100][10706] = 100);
        Click(window, gain);
        RunUntil(() => false, 40);
        Assert.Equal(silver + 500, Client(VAR_NAME.VARNAME_silver));
    }

    private static void RedeemCoupon(string code)
    {
        // The button is off from a redeem until the server's answer.
        Assert.True(RunUntil(() => UI.GetUIManager("g29_8").GetUIGameObject("g29_8_1_2_GainBtn").GetComponent<UIButton>().isEnabled));
        UI.GetUIManager("g29_8").GetUIGameObject("g29_8_1_1_1_Input").GetComponent<UIInput>().value = code;
        Click("g29_8", "g29_8_1_2_GainBtn");
    }

    [Fact]
    public void CouponIsRedeemedOnceAndAnUnknownCodeIsRefused()
    {
        Lobby();
        long silver = Client(VAR_NAME.VARNAME_silver);
        // The event hub's coupon tab.
        UI.UIOpen("g29_8");
        RedeemCoupon("welcome");
        Assert.True(RunUntil(() => Shows("SYS_COUPON_SUCCESS") && Client(VAR_NAME.VARNAME_silver) == silver + 700));
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("쿠폰이 등록되었습니다.")));

        RedeemCoupon("WELCOME");
        Assert.True(RunUntil(() => Shows("SYS_COUPON_USED")));
        RedeemCoupon("NOSUCHCODE");
        Assert.True(RunUntil(() => Shows("SYS_COUPON_WRONG")));
        Assert.Equal(silver + 700, Client(VAR_NAME.VARNAME_silver));
    }

    [Fact]
    public void CashStoreAnswersNotPaid()
    {
        Lobby();
        long gold = Client(VAR_NAME.VARNAME_gold);
        LobbyClick("g2_3_3_9_ShopBtn");
        Assert.True(RunUntil(() => Shows("SYS_BILLING_UNPAID")));
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("결제되지 않았습니다.")));
        Assert.Equal(gold, Client(VAR_NAME.VARNAME_gold));
    }

    [Fact]
    public void SummonOddsListTheGradesAndTheSpecialListFromTheTables()
    {
        Lobby();
        LobbyClick("g2_3_3_6_SummonBtn");
        Assert.True(RunUntil(() => ScreenView.Describe().Contains("특별 소환 5%")));
        string screen = ScreenView.Describe();
        // 6000 of the 95% left after the special list's 500, and its two commanders half each.
        Assert.Contains("1등급 57%", screen);
        Assert.Contains("3등급 9.5%", screen);
        Assert.Contains(CSCMDBasicInfo.Instance.GetCMDName_BYTID(1001) + " 2.5%", screen);
        // A grade's commanders share its rate after the special list's share: 9.5% over two.
        Assert.Contains(CSCMDBasicInfo.Instance.GetCMDName_BYTID(1001) + " 4.75%", screen);
    }
}
