/*
 * Opens real UI windows through the prefab manager and checks their behaviour by the object names
 * of their controls. Click sends OnClick to a named control and Text reads a named label, so each
 * test opens a window, acts on it and asserts on labels, enabled state or the popups that follow.
 * The constructor resets the engine loop, installs resource views and reloads the tables. The
 * coupon test also starts a loopback TCP peer and reads the packet the window sends.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using DralaTec;
using LanvoTra;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UIWindowTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each test and no
    /// window or table state carries over between tests.
    /// </summary>
    public UIWindowTests() { EngineLoop.Reset(); ResourcesViews.Install(); GameTables.Load(); }

    private static UIPrefabManager UI { get { return TSingleton<UIPrefabManager>.Instance; } }

    /// <summary>
    /// Both helpers look up a child control by its object name through GetUIGameObject.
    /// </summary>
    private static void Click(UIManager2 window, string button)
    {
        window.GetUIGameObject(button).gameObject.SendMessage("OnClick");
    }

    private static string Text(UIManager2 window, string label)
    {
        return window.GetUIGameObject(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void BuildingPopupShowsTheBuildingsTextsFromTheTables()
    {
        // The last argument picks the row the popup shows; 7 is expected to yield the Castle texts
        // below.
        UIManager2 window = UI.UIValOpen("g13_2", 0, 7);
        // A zero-length step lets the window run its first refresh before the labels are read.
        EngineLoop.Step(0f);
        Assert.Equal("Castle", Text(window, "g13_2_1_1_Label"));
        Assert.Equal("Icon_Castle", window.GetUIGameObject("g13_2_2_1_Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Holds the lord", Text(window, "g13_2_3_1_Label"));
        Assert.Equal("", Text(window, "g13_2_2_3_Function"));

        // Opening the same name again with 0 updates the already open window, as the assertion on
        // the old reference shows, and it blanks the label.
        UI.UIValOpen("g13_2", 0, 0);
        Assert.Equal("", Text(window, "g13_2_1_1_Label"));
    }

    [Fact]
    public void CouponSendsTheTypedCodeAndLocksItsButtonUntilTheAnswer()
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
        // Connect.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            Assert.True(CSGameConnector.Instance.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, out Exception error));
            using TcpClient peer = server.AcceptTcpClient();
            // The read timeout makes a packet that never arrives fail the test instead of blocking
            // it.
            peer.ReceiveTimeout = 5000;

            UIManager2 window = UI.UIOpen("g29_8");
            UIInput input = window.GetUIGameObject("g29_8_1_1_1_Input").GetComponent<UIInput>();
            UIButton button = window.GetUIGameObject("g29_8_1_2_GainBtn").GetComponent<UIButton>();
            input.value = "ABCD-1234";
            Click(window, "g29_8_1_2_GainBtn");
            // The click must clear the input and disable the button at once, before any reply
            // comes back.
            Assert.Equal("", input.value);
            Assert.False(button.isEnabled);

            // In the header, the command id is an Int32 at offset 3 and the total packet length is
            // an Int16 at offset 1, so the body is that total minus the header length.
            byte[] header = new byte[SerialPacketHeaderPart.GetLength()];
            peer.GetStream().ReadExactly(header);
            Assert.Equal(PacketCommandID.PCCOMMAND_CG_COUPON_REGISTER, (PacketCommandID)BitConverter.ToInt32(header, 3));
            byte[] packet = new byte[BitConverter.ToInt16(header, 1)];
            header.CopyTo(packet, 0);
            peer.GetStream().ReadExactly(packet, header.Length, packet.Length - header.Length);
            // The typed code is read as an ASCII string starting right after the header.
            Assert.Equal("ABCD-1234", new CInputBuffer(packet, header.Length).ReadAsciiString());

            // The reply body is a single variant-encoded 0, which MakeSerialPacket wraps into buf
            // and whose full size it returns through length.
            byte[] data = new byte[16];
            COutputBuffer answer = new COutputBuffer(data);
            answer.WriteVariant64(0);
            byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
            int length = 0;
            VarParser.MakeSerialPacket((int)PacketCommandID.PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1, answer.Length(), data, ref length, buf);
            peer.GetStream().Write(buf, 0, length);
            // The test polls up to 100 times, 20 ms apart (about 2 s), and pumps the connector
            // each time, because the reply is only handled inside ProcessNetwork.
            for (int i = 0; i < 100 && !button.isEnabled; i++)
            {
                System.Threading.Thread.Sleep(20);
                CSGameConnector.Instance.ProcessNetwork();
            }
            Assert.True(button.isEnabled);
        }
        finally
        {
            // Closing in finally keeps the shared connector from holding a connection open into
            // later tests.
            CSGameConnector.Instance.Close();
            server.Stop();
        }
    }

    [Fact]
    public void AmountPickerTurnsTheSliderIntoAWholeCountOfAtLeastOne()
    {
        // With these arguments the slider maps to a count that never drops below 1: values 0 and
        // 0.5 both give 1, and 1 gives 3.
        TSingleton<CSAmountController>.Instance.OnOpenUI(5, CSEnum.MONEY_TYPE.GOLD, 30, 10, null, null);
        EngineLoop.Step(0f);
        UIManager2 window = UI.GetUIManager("AmountUI");
        UISlider slider = window.GetUIGameObject("AmountUI_3_2_2_2_Slider").GetComponent<UISlider>();

        slider.value = 0.5f;
        Assert.Equal("1개", Text(window, "AmountUI_3_2_2_2_4_Amount"));
        slider.value = 1f;
        Assert.Equal("3개", Text(window, "AmountUI_3_2_2_2_4_Amount"));
        slider.value = 0f;
        Assert.Equal("1개", Text(window, "AmountUI_3_2_2_2_4_Amount"));

        slider.value = 1f;
        Click(window, "AmountUI_4_1_Btn");
        // With a gold price, confirming opens this popup, and its key value is the total cost: 30
        // at the full count of 3.
        UIManager2 message = UI.GetUIManager("Internal/UI/2D/9999_4_popup");
        Assert.Equal(30, message.GetComponent<UIContents>().GetKeyValue());
    }

    /// <summary>
    /// Buy is private and named only as a string, so m_Bought shows the controller calling it by
    /// that name.
    /// </summary>
    private sealed class Shop { public int m_Bought; private void Buy() { m_Bought++; } }

    [Fact]
    public void ChosenCountRunsTheCallerOncePerItemBehindTheLoadingView()
    {
        Shop shop = new Shop();
        TSingleton<CSAmountController>.Instance.OnOpenUI(5, CSEnum.MONEY_TYPE.NONE, 30, 10, shop, "Buy");
        EngineLoop.Step(0f);
        CSAmountUI window = (CSAmountUI)UI.GetUIManager("AmountUI");
        window.GetUIGameObject("AmountUI_3_2_2_2_Slider").GetComponent<UISlider>().value = 1f;

        // The first purchase runs within one 0.1 s step, closing the amount window and showing
        // s2_1. The other two purchases run during the next twelve steps, and s2_1 closes after
        // them.
        window.OnUpdateConfirm();
        EngineLoop.Step(0.1f);
        Assert.Equal(1, shop.m_Bought);
        Assert.False(UI.IsUIManger("AmountUI"));
        Assert.True(UI.IsUIManger("s2_1"));
        for (int i = 0; i < 12; i++) EngineLoop.Step(0.1f);
        Assert.Equal(3, shop.m_Bought);
        Assert.False(UI.IsUIManger("s2_1"));
    }

    [Fact]
    public void ConfirmingANoticeTurnsItOffSoItIsAnsweredWithoutShowing()
    {
        // After the sell notice is confirmed, a second identical message is answered without
        // opening the popup, while a different key such as buy still stays on.
        const string popup = "Internal/UI/2D/9999_2_popup";
        CSNoticeWrapper notices = TSingleton<CSNoticeWrapper>.Instance;
        notices.ResetData();
        notices.OnMessage("g3_1", "sell", "SYS_UI_TEST", 0, 0);
        Click(UI.GetUIManager(popup), "9999_2_1_4_Btn");
        Assert.False(UI.IsUIManger(popup));
        Assert.False(notices.IsNotice("g3_1", "sell"));

        notices.OnMessage("g3_1", "sell", "SYS_UI_TEST", 0, 0);
        Assert.False(UI.IsUIManger(popup));
        Assert.True(notices.IsNotice("g3_1", "buy"));
    }

    [Fact]
    public void TwoButtonMessageTakesTheBackButtonAsCancelOnlyForTheBattleExitWarning()
    {
        const string popup = "Internal/UI/2D/9999_2_popup";
        // For an ordinary two-button message the back button does nothing and only the button
        // closes the popup; for the battle exit warning the back button closes it.
        MsgSystem2.Instance.OnMessage("SYS_UI_TEST");
        UI.GetUIManager(popup).OnBackButton();
        Assert.True(UI.IsUIManger(popup));
        Click(UI.GetUIManager(popup), "9999_2_1_4_Btn");
        Assert.False(UI.IsUIManger(popup));

        MsgSystem2.Instance.OnMessage("SYS_BATTLE_EXIT_WARNING");
        UI.GetUIManager(popup).OnBackButton();
        Assert.False(UI.IsUIManger(popup));
    }
}
