/*
 * Shows the amount stored in the building found by DEF_SILVER_BUILDING_GID against a capacity
 * based on the player level, plus a countdown until the next collection. Setup sends an amount
 * request, reads the building's last harvest second and starts HarvestAvailableCheck. Server
 * replies arrive through OnReceiveRequestAccum and OnReceiveHarvest. Both store the amount in
 * mCurrRemain and send an update message naming the amount label, whose handler tweens the
 * progress bar from mPrevRemain. The collect button is disabled when pressed and during each
 * countdown pass, and the end of the countdown enables it and sends a fresh amount request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using UnityEngine;
public class CSG18_1 : UIManager2
{
    /// <summary>
    /// Amount shown at the last refresh of the amount label; the progress bar tweens from this
    /// value to the new amount.
    /// </summary>
    private long mPrevRemain = 0;
    /// <summary>
    /// Latest amount reported by the server, set in UpdateAccumulation.
    /// </summary>
    private long mCurrRemain = 0;
    private long mTodayAccumation = 0;
    private long mPlayerLevel = 0;
    /// <summary>
    /// Last harvest second read from the building data; HarvestAvailableCheck counts elapsed
    /// seconds from this value.
    /// </summary>
    private long mLastProdSeconds = 0;
    private long mLastPassedSeconds = 0;
    private long mCurrPassedSeconds = 0;
    private long mLastUpdateSeconds = 0;
    private float mProdValuePerLv = 0f;
    private float mProdValuePerSecond = 0f;
    private UIButton mCollectBtn = null;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g18_1_0_1_Title", Onxxx_g18_1_0_1_Title);
        SpecialControlHandler.Add("g18_1_1_1_0_Label", Onxxx_g18_1_1_1_0_Label);
        SpecialControlHandler.Add("g18_1_1_3_0_Label", Onxxx_g18_1_1_3_0_Label);
        SpecialControlHandler.Add("g18_1_1_1_1_Label", Onxxx_g18_1_1_1_1_Label);
        SpecialControlHandler.Add("g18_1_1_1_0_2_Label", Onxxx_g18_1_1_1_0_2_Label);
        SpecialControlHandler.Add("g18_1_1_1_3_Label", Onxxx_g18_1_1_1_3_Label);
        SpecialControlHandler.Add("g18_1_1_1_5_Label", Onxxx_g18_1_1_1_5_Label);

        InitButtonHandler();

        // collect Button
        Transform cBtn = GetUIGameObject("g18_1_1_3_CollectBtn");
        // mCollectBtn must be found before the coroutine starts, because StartCoroutine runs
        // HarvestAvailableCheck up to its first yield at once, and that first pass sets the
        // button's isEnabled.
        if (cBtn != null)
        {
            mCollectBtn = cBtn.GetComponent<UIButton>();
        }

        // The amount request goes out first; its reply arrives later through OnReceiveRequestAccum
        // and fills the amount label.
        RequestAccumu();
        long bid = CSPlayer.Instance.GetPlayerNation().GetBuilingUIDByGID(CSReadOnly.DEF_SILVER_BUILDING_GID);
        LanvoTra.PlayerData.UserBuilding silverBuilding = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetUserBuilding(bid);
        long sValue = 0;
        silverBuilding.GetData((long)LanvoTra.PlayerData.USERBUILDING_KEY.CBN_LAST_HARVEST_SEC, out sValue);
        mLastProdSeconds = sValue;
        // Stopping by name before starting keeps a single countdown running; OnReceiveHarvest
        // restarts it the same way.
        StopCoroutine("HarvestAvailableCheck");
        StartCoroutine("HarvestAvailableCheck");
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g18_1_0_3_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g18_1_1_3_CollectBtn", "OnClickCollectBtn");
    }

    private void OnClickCloseBtn()
    {
        StopCoroutine("HarvestAvailableCheck");
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClickCollectBtn()
    {
        // The button stays disabled until a countdown finishes, and the harvest reply restarts
        // that countdown from the new last harvest second.
        mCollectBtn.isEnabled = false;
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(CSReadOnly.DEF_SILVER_BUILDING_TID);
    }

    private string Onxxx_g18_1_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__1");
    }

    private string Onxxx_g18_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__2");
    }

    private string Onxxx_g18_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__3");
    }

    private string Onxxx_g18_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__4");
    }

    /// <summary>
    /// Formats remain/capacity and animates the bar. With BLD_SPE_PAR6 100, player level 10 and
    /// BLD_SPE_PAR5 1000, capacity is 2000. A remain of 500 after a previous 0 then tweens the bar
    /// from 0 to 0.25 over 1 second.
    /// </summary>
    private string Onxxx_g18_1_1_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sBuilder = new StringBuilder();
        long remain = mCurrRemain;
        long capacity = 1;
        long playerLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)LanvoTra.PlayerData.CommonKey.PCK_PLAYER_LV);
        long baseCapacity = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR5", 1001L);
        long valuePerLv = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR6", 1001L);
        capacity = valuePerLv * playerLevel + baseCapacity;
        sBuilder.Append(CSUtils.Instance.GetString_Currency(remain));
        sBuilder.Append("/");
        sBuilder.Append(CSUtils.Instance.GetString_Currency(capacity));
        Transform progressBar = GetUIGameObject("g18_1_1_1_0_ProgressBar");
        if (progressBar != null)
        {
            UIProgressBar progress = progressBar.GetComponent<UIProgressBar>();
            float prevProg = (float)mPrevRemain / (float)capacity;
            float currProg = (float)remain / (float)capacity;
            // The callback checks the bar's object before each write, because the tween runs for a
            // second and the UI can be deleted in the meantime.
            LeanTween.value(progress.gameObject, delegate (float value)
            {
                if (progress.gameObject != null)
                {
                    progress.value = value;
                }
            }, prevProg, currProg, 1f);
        }
        // Saves the shown amount so that the next refresh tweens from here rather than from zero.
        mPrevRemain = mCurrRemain;
        return sBuilder.ToString();
    }

    private string Onxxx_g18_1_1_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sBuilder = new StringBuilder();
        long p = 0;
        long playerLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)LanvoTra.PlayerData.CommonKey.PCK_PLAYER_LV);
        double baseProd = CSVDataParser.Instance.GetDoubleData("BuildingBasic", "BLD_SPE_PAR3", 1001L);
        double prodPerLv = CSVDataParser.Instance.GetDoubleData("BuildingBasic", "BLD_SPE_PAR4", 1001L);
        // The result is truncated to a whole number. With BLD_SPE_PAR4 0.5, player level 10 and
        // BLD_SPE_PAR3 1, it is (0.5 * 10 + 1) * 3600 = 21600.
        p = (long)((prodPerLv * playerLevel + baseProd) * 3600);
        sBuilder.Append(CSUtils.GetLocalString("CSG18_1__5"));
        sBuilder.Append(CSUtils.Instance.GetString_Currency(p));
        return sBuilder.ToString();
    }

    private string Onxxx_g18_1_1_1_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return ")";
    }

    private void UpdateAccumulation(long remain)
    {
        // mCurrRemain is set before the message is sent, because the message names the amount
        // label, whose handler reads this field.
        mCurrRemain = remain;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g18_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g18_1_1_1_0_2_Label");

        if (CSUtils.IsDebug())
        {
            Debug.Log("Current remain Update");
        }
    }

    public void RequestAccumu()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0");
        }
        // Nothing is written into the buffer before it is sent with the command id.
        byte[] stream = new byte[(int)LanvoTra.VarParser.PACKETSIZE_1024];
        DralaTec.COutputBuffer output = new DralaTec.COutputBuffer(stream);
        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0, output.Length(), stream);
    }

    /// <summary>
    /// Shows the new amount, then reads the last harvest second again from the building data and
    /// restarts the countdown from it. Finally it clears IsFullSilver and updates the alarms.
    /// </summary>
    public void OnReceiveHarvest(long resourceType, long resourceValue, long accum)
    {
        UpdateAccumulation(accum);
        long bid = CSPlayer.Instance.GetPlayerNation().GetBuilingUIDByGID(CSReadOnly.DEF_SILVER_BUILDING_GID);
        LanvoTra.PlayerData.UserBuilding silverBuilding = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetUserBuilding(bid);
        long sValue = 0;
        silverBuilding.GetData((long)LanvoTra.PlayerData.USERBUILDING_KEY.CBN_LAST_HARVEST_SEC, out sValue);
        mLastProdSeconds = sValue;
        if (CSUtils.IsDebug())
        {
            Debug.Log(TSingleton<CSTimeManager>.Instance.GetConvertedStrDateTimeFromLong(mLastProdSeconds));
        }

        StopCoroutine("HarvestAvailableCheck");
        StartCoroutine("HarvestAvailableCheck");
        CSPlayer.Instance.IsFullSilver = false;

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }
    public void OnReceiveRequestAccum(long remain)
    {
        UpdateAccumulation(remain);
    }

    /// <summary>
    /// Counts down from 600 seconds after mLastProdSeconds, updating the time label and keeping the
    /// collect button disabled once per second.
    /// </summary>
    private IEnumerator HarvestAvailableCheck()
    {
        double currPassedSeconds = TSingleton<CSTimeManager>.Instance.GetPassedSeconds(mLastProdSeconds);
        UILabel label = GetUIGameObject("g18_1_1_6_Time").GetComponent<UILabel>();

        // The condition tests the value from the previous pass, so the loop ends one pass after
        // more than 600 seconds have passed. If that is already true at the start, the button is
        // enabled and the request is sent at once.
        while (currPassedSeconds <= 600)
        {
            currPassedSeconds = TSingleton<CSTimeManager>.Instance.GetPassedSeconds(mLastProdSeconds);
            // With 125 seconds passed this gives 475, shown as 7 minutes and 55 seconds. The clamp
            // holds the last pass at 0 instead of a negative value.
            int remain = Mathf.Clamp(600 - (int)currPassedSeconds, 0, 600);
            int minute = remain / 60;
            int second = remain % 60;
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__6"));
            strBuilder.Append(minute);
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__7"));
            strBuilder.Append(second);
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__8"));
            label.text = strBuilder.ToString();
            mCollectBtn.isEnabled = false;
            yield return new WaitForSeconds(1);
        }

        // Once the countdown ends, the button is enabled, the label is cleared and a new amount is
        // requested.
        mCollectBtn.isEnabled = true;
        label.text = string.Format("");
        RequestAccumu();
    }
}
