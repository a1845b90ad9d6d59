/*
 * Drives a result panel with three parts: a countdown, a grid of return entries the player can
 * pick from, and a fixed reward section. InitUIManager maps control names to handlers for text,
 * icons and visibility, wires the select and exit buttons, caches the groups and starts the
 * UpdateRemainTime coroutine. That coroutine keeps pushing the time left until GuildManager's
 * PDunAutoSelectTime into the RemainTime label. A select click sends the row index in a
 * PLAYERDUN_SELECT_RETURN packet. OnReceiveRewardInfo then stops the countdown, rearranges the
 * groups, rebuilds the list and refreshes the reward section.
 */
using LanvoTra;
using System;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG22_4 : UIManager2
{
    /// <summary>
    /// These are cached from named controls in InitUIManager, and OnReceiveRewardInfo uses them, so
    /// it must not run before initialization.
    /// </summary>
    private GameObject mOptionGroup;
    private GameObject mHelperGroup;
    private GameObject mMainGroup;

    private GameObject mButtonGroup;

    /// <summary>
    /// StopCoroutine(string) can only stop a coroutine that was started with the string overload,
    /// which is why InitUIManager starts UpdateRemainTime by name.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        StopCoroutine("UpdateRemainTime");
    }

    /// <summary>
    /// Every message, after the base handling, also removes this panel's entry from the UI prefab
    /// manager's stack, keyed by this GameObject's name.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.gameObject.name);
    }

    /// <summary>
    /// Order: base setup first, then control handlers, then buttons, then group lookups, and the
    /// countdown starts last.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name paired with the handler that supplies its text or image name.
        // resultType tells which kind it is, and None means the handler only changes the widget
        // itself.
        SpecialControlHandler.Add("g22_4_1_3_1_Label", Onxxx_g22_4_1_3_1_Label);
        SpecialControlHandler.Add("g22_4_1_3_0_RemainTime", Onxxx_g22_4_1_3_0_RemainTime);
        SpecialControlHandler.Add("g22_4_1_2_0_1_Open", Onxxx_g22_4_1_2_0_1_Open);
        SpecialControlHandler.Add("g22_4_1_2_0_1_2_Icon", Onxxx_g22_4_1_2_0_1_2_Icon);
        SpecialControlHandler.Add("g22_4_1_2_0_1_3_Count", Onxxx_g22_4_1_2_0_1_3_Count);
        SpecialControlHandler.Add("g22_4_1_2_0_1_4_Name", Onxxx_g22_4_1_2_0_1_4_Name);
        SpecialControlHandler.Add("g22_4_1_2_0_1_5_Check", Onxxx_g22_4_1_2_0_1_5_Check);
        SpecialControlHandler.Add("g22_4_1_2_0_2_1_Label", Onxxx_g22_4_1_2_0_2_1_Label);
        SpecialControlHandler.Add("g22_4_1_2_0_2_SelectBtn", Onxxx_g22_4_1_2_0_2_SelectBtn);
        SpecialControlHandler.Add("g22_4_2_0_Label", Onxxx_g22_4_2_0_Label);

        // These handlers serve the two fixed reward slots, 3_0 and 3_1, which read the default
        // dungeon's CSV row rather than a grid row.
        SpecialControlHandler.Add("g22_4_2_3_0_1_Icon", Onxxx_g22_4_2_3_0_1_Icon);
        SpecialControlHandler.Add("g22_4_2_3_0_2_Count", Onxxx_g22_4_2_3_0_2_Count);
        SpecialControlHandler.Add("g22_4_2_3_0_3_Name", Onxxx_g22_4_2_3_0_3_Name);

        SpecialControlHandler.Add("g22_4_2_3_1_1_Icon", Onxxx_g22_4_2_3_1_1_Icon);
        SpecialControlHandler.Add("g22_4_2_3_1_2_Count", Onxxx_g22_4_2_3_1_2_Count);
        SpecialControlHandler.Add("g22_4_2_3_1_3_Name", Onxxx_g22_4_2_3_1_3_Name);

        SpecialControlHandler.Add("g22_4_3_0_1_Label", Onxxx_g22_4_3_0_1_Label);
        SpecialControlHandler.Add("g22_4_3_1_1_Label", Onxxx_g22_4_3_1_1_Label);

        InitButtonHandler();

        // The groups are cached for OnReceiveRewardInfo, which hides the before-select helper,
        // moves the option list and shows the button group.
        mOptionGroup = GetUIGameObject("g22_4_1_OptionReward").gameObject;
        mHelperGroup = GetUIGameObject("g22_4_1_3_BeforeSelect").gameObject;
        mMainGroup = GetUIGameObject("g22_4_2_Reward").gameObject;
        mButtonGroup = GetUIGameObject("g22_4_3_ButtonGroup").gameObject;

        // The countdown is started by name so that OnDestroy and OnReceiveRewardInfo can stop it
        // with StopCoroutine(string).
        StartCoroutine("UpdateRemainTime");
    }

    protected void InitButtonHandler()
    {
        // The select button sits in each grid row, so the parameterized adder passes the clicked
        // row's GameObject, whose UIContents supplies the key value.
        EventButtonAdder_ParamGameObject("g22_4_1_2_0_2_SelectBtn", "OnClickSelectBtn");
        EventButtonAdder("g22_4_3_1_ExitBtn", "OnClickExitBtn");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO != null)
        {
            // Only the return-entry list is built here; any other grid passed in is left
            // untouched.
            if (a_GO.name == "g22_4_1_2_List")
            {
                // Old rows are destroyed first, so each rebuild, including the one
                // OnReceiveRewardInfo requests, starts from fresh rows and fresh select buttons.
                a_GridBuilder.ClearAndDestroy(this);
                Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
                List<DunReturnInfo> pReturnList = pDungeon.GetDunReturnList();
                for (int i = 0; i < pReturnList.Count; i++)
                {
                    // Each row's KeyValue is its index into GetDunReturnList. The icon, count,
                    // name and check handlers pass that index back to GetDunReturnInfo, and
                    // VarName carries the entry's Par1.
                    SortingData2 pData = new SortingData2();
                    pData.KeyValue = i;
                    pData.VarName = pReturnList[i].Par1;
                    a_GridBuilder.AddData(i, pData);
                }
                a_GridBuilder.ReMakeTable(this, false);

                // Setting repositionNow makes NGUI's UIGrid lay the new rows out on its next
                // update.
                var pUIGrid = a_GO.GetComponent<UIGrid>();
                pUIGrid.repositionNow = true;
            }
        }
    }

    private void OnClickSelectBtn(GameObject go)
    {
        UIContents pContents = go.GetComponent<UIContents>();
        long pKeyValue = pContents.GetKeyValue();
        // The buffer is sized by VarParser.PACKETSIZE_64, but only output.Length() bytes are sent:
        // the variant-encoded row index.
        var buffer = new byte[VarParser.PACKETSIZE_64];
        var output = new COutputBuffer(buffer);
        output.WriteVariant64(pKeyValue);
        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PLAYERDUN_SELECT_RETURN, output.Length(), buffer);
    }

    private void OnClickExitBtn()
    {
        if ( CSUtils.IsDebug())
        {
            Debug.Log("EXITDUNGEON");
        }
        DungeonManager.Instance.RequestExitDungeon();
    }

    /// <summary>
    /// Two checks must both pass: a default dungeon OID above zero and a positive
    /// PRIVATEDUNGEON_CHANCE value in slot 0 of the player data. With no chances left, the
    /// SYS_LACK_MILITARY_2 system message is shown instead; with no dungeon, nothing happens.
    /// </summary>
    private void OnClickRetryBtn()
    {
        long pDunOid = DungeonManager.Instance.GetDefaultDungeonOID();
        if (pDunOid > 0)
        {
            long pDunStock = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)ePlayerState.PRIVATEDUNGEON_CHANCE);
            if (pDunStock > 0)
            {
                GuildManager.Instance.RequestPrivateDunStart(pDunOid);
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_MILITARY_2", 0, 0, null, null, null);
            }
        }
    }

 


    private string Onxxx_g22_4_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG22_4__1");
    }

    /// <summary>
    /// The value is divided by 1000 to get seconds, and only the seconds and milliseconds parts of
    /// the span are printed. For example, 4250 gives 4.25 s, a span of 4 s 250 ms, and the key's
    /// text followed by "04.250".
    /// </summary>
    private string Onxxx_g22_4_1_3_0_RemainTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string pTime = string.Empty;
        double pSec = keyValue / 1000.0f;
        System.TimeSpan TimeSpan = System.TimeSpan.FromSeconds(pSec);
        pTime = CSUtils.GetLocalString("CSG22_4__2") + string.Format("{0:00}.{1:00}", TimeSpan.Seconds, TimeSpan.Milliseconds);
        return pTime;
    }

    /// <summary>
    /// Each pass measures the time left against the local clock, DateTime.Now, and routes it
    /// through UIPrefabManager as a UI_UPDATE_PAR_GAMEOBJECT message for the RemainTime control.
    /// </summary>
    IEnumerator UpdateRemainTime()
    {
        DateTime pCompleteDateTime = GuildManager.Instance.PDunAutoSelectTime;
        // This first reading decides whether the loop runs at all. If the auto-select time has
        // already passed, only the final zero update is sent.
        TimeSpan pRemainTime = pCompleteDateTime.Subtract(DateTime.Now);
        long pTotalMilli = (long)pRemainTime.TotalMilliseconds;
        if (CSUtils.IsDebug())
        {
            Debug.Log("remainTime : " + pTotalMilli );
        }
        while (pTotalMilli > 0)
        {
            // The value is re-read on each pass, so a change to PDunAutoSelectTime takes effect.
            // The value sent on the last pass can be zero or negative before the loop exits.
            pRemainTime = GuildManager.Instance.PDunAutoSelectTime.Subtract(DateTime.Now);
            pTotalMilli = (long)pRemainTime.TotalMilliseconds;
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
                0, pTotalMilli, "g22_4_1_3_0_RemainTime");
            // This yields for about 10 ms, but WaitForSeconds cannot resume more often than once
            // per frame.
            yield return new WaitForSeconds(0.01f);
        }

        // The final update with zero leaves the label reading zero once the time has run out.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
            0, 0, "g22_4_1_3_0_RemainTime");
    }

    /// <summary>
    /// The row's open marker becomes fully opaque when KeyVar is positive and fully transparent
    /// otherwise. The empty return with None means only the alpha changes.
    /// </summary>
    private string Onxxx_g22_4_1_2_0_1_Open(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string localString = string.Empty;

        UIWidget pWidget = cgo.GetComponent<UIWidget>();
        if (pWidget != null)
        {
            if (KeyVar > 0)
            {
                pWidget.alpha = 1.0f;
            }
            else
            {
                pWidget.alpha = 0.0f;    
            }            
        }

        return localString;
    }

    /// <summary>
    /// The icon depends on the entry type. OBJECT entries use the fixed DEF_NAME_UI_1011 sprite,
    /// and ITEM entries look up ITEM_ICON in the Item table with Par1 as the item id. Any other
    /// type, or no default dungeon, gives an empty name.
    /// </summary>
    private string Onxxx_g22_4_1_2_0_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            DunReturnInfo pReturnInfo = pDungeon.GetDunReturnInfo((int)keyValue);
            if (pReturnInfo.type == NikeShopItemType.OBJECT)
            {
                localString = CSReadOnly.DEF_NAME_UI_1011;
            }
            else if (pReturnInfo.type == NikeShopItemType.ITEM)
            {
                long pItemTable = pReturnInfo.Par1;
                localString = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", pItemTable);
            }
        }

        return localString;
    }

    /// <summary>
    /// For OBJECT entries Par1 itself is the amount shown, while ITEM entries show ItemCount. The
    /// += turns the long into decimal text, so an ItemCount of 5 gives "5".
    /// </summary>
    private string Onxxx_g22_4_1_2_0_1_3_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            DunReturnInfo pReturnInfo = pDungeon.GetDunReturnInfo((int)keyValue);
            if (pReturnInfo.type == NikeShopItemType.OBJECT)
            {
                localString += pReturnInfo.Par1;
            }
            else if (pReturnInfo.type == NikeShopItemType.ITEM)
            {
                long pItemCount = pReturnInfo.ItemCount;
                localString += pItemCount;
            }
        }

        return localString;
    }

    /// <summary>
    /// OBJECT entries get one localized name, and ITEM entries get the ITEM_STRING name of the item
    /// whose id is Par1. Other types give an empty string.
    /// </summary>
    private string Onxxx_g22_4_1_2_0_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            DunReturnInfo pReturnInfo = pDungeon.GetDunReturnInfo((int)keyValue);
            if (pReturnInfo.type == NikeShopItemType.OBJECT)
            {
                localString = CSUtils.GetLocalString("CSG22_4__3");
            }
            else if (pReturnInfo.type == NikeShopItemType.ITEM)
            {
                long pItemTable = pReturnInfo.Par1;
                localString = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", pItemTable);
            }
        }

        return localString;
    }

    /// <summary>
    /// The check mark is fully visible only on entries whose AID equals the local player's AID, and
    /// hidden on all others.
    /// </summary>
    private string Onxxx_g22_4_1_2_0_1_5_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string localString = string.Empty;

        UISprite pSprite = cgo.GetComponent<UISprite>();
        if (pSprite != null)
        {
            Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
            if (pDungeon != null)
            {
                DunReturnInfo pReturnInfo = pDungeon.GetDunReturnInfo((int)keyValue);
                if (pReturnInfo.AID == CSPlayer.Instance.GetMyAID())
                {
                    pSprite.alpha = 1.0f;
                }
                else
                {
                    pSprite.alpha = 0.0f;
                }
            }
        }

        return localString;
    }

    private string Onxxx_g22_4_1_2_0_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG22_4__4");
    }

    /// <summary>
    /// The row's button is disabled when KeyVar is positive. Nothing here re-enables it, so fresh
    /// buttons come only from the rebuild in UpdateGridControls.
    /// </summary>
    private string Onxxx_g22_4_1_2_0_2_SelectBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (KeyVar > 0)
        {
            cgo.GetComponent<UIButton>().isEnabled = false;
        }

        return string.Empty;
    }

    private string Onxxx_g22_4_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG22_4__5");
    }

    /// <summary>
    /// The first fixed slot uses the same DEF_NAME_UI_1011 sprite as OBJECT entries in the list,
    /// whenever a default dungeon exists.
    /// </summary>
    private string Onxxx_g22_4_2_3_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            localString = CSReadOnly.DEF_NAME_UI_1011;
        }

        return localString;
    }

    /// <summary>
    /// The amount is read from the DG_RETURN_SILVER column of the Dungeon CSV row keyed by the
    /// default dungeon OID.
    /// </summary>
    private string Onxxx_g22_4_2_3_0_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            long pDunOid = DungeonManager.Instance.GetDefaultDungeonOID();
            long pReturnItemCount = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_SILVER", pDunOid);
            localString += pReturnItemCount;
        }

        return localString;
    }

    private string Onxxx_g22_4_2_3_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            localString = CSUtils.GetLocalString("CSG22_4__6");
        }

        return localString;
    }

    /// <summary>
    /// The lookup takes two steps: DG_RETURN_ITEM in the dungeon row gives an item id, and that
    /// item's ITEM_ICON in the Item table is the sprite name.
    /// </summary>
    private string Onxxx_g22_4_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            long pDunOid = DungeonManager.Instance.GetDefaultDungeonOID();
            long pReturnItemTable = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", pDunOid);
            localString = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", pReturnItemTable);
        }

        return localString;
    }


    /// <summary>
    /// The count comes from DG_RETURN_ITEM_COUNT in the same dungeon row and is shown as decimal
    /// text, or empty without a default dungeon.
    /// </summary>
    private string Onxxx_g22_4_2_3_1_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            long pDunOid = DungeonManager.Instance.GetDefaultDungeonOID();
            long pReturnItemCount = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM_COUNT", pDunOid);
            localString += pReturnItemCount;
        }

        return localString;
    }

    /// <summary>
    /// The same two-step lookup as the slot icon resolves the item id, then reads its ITEM_STRING
    /// name.
    /// </summary>
    private string Onxxx_g22_4_2_3_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;

        Dungeon pDungeon = DungeonManager.Instance.GetDefaultDungeon();
        if (pDungeon != null)
        {
            long pDunOid = DungeonManager.Instance.GetDefaultDungeonOID();
            long pReturnItemTable = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", pDunOid);
            localString = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", pReturnItemTable);
        }

        return localString;
    }

    private string Onxxx_g22_4_3_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__7");
    }

    private string Onxxx_g22_4_3_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__8");
    }

    /// <summary>
    /// The countdown is stopped first, so no further RemainTime updates reach the label once the
    /// reward view is shown.
    /// </summary>
    public void OnReceiveRewardInfo()
    {
        StopCoroutine("UpdateRemainTime");
        mHelperGroup.SetActive(false);
        // The option list is moved to (0, 90, 0) in its parent's space.
        mOptionGroup.transform.localPosition = new Vector3(0.0f, 90.0f, 0.0f);
        mButtonGroup.SetActive(true);
        // Rebuilding the list grid runs UpdateGridControls again, so each row's open, check and
        // select handlers are re-evaluated against the current return list.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_4", "g22_4_1_2_List", 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
            0, 0, "g22_4_2_Reward");
    }
}
