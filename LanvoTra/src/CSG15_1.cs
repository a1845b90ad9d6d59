/*
 * Runs a lucky-temple wheel screen. A fifteen-cell grid is filled with three middle cells hidden,
 * and the other twelve cells' highlight sprites form a ring keyed by slot numbers 0 to 11. The
 * spin button checks the free-spin cooldown or the gold cost and asks the server to launch. Launch
 * then receives the winning slot and starts a coroutine that walks the highlight around the ring,
 * speeding up and then slowing down, until it lands on that slot and reports completion. A
 * one-second timer, started by the first message, keeps the mask and cooldown label current and
 * requests a new list when the cooldown ends. Callbacks registered by control name build each
 * cell's and each label's text or image from the nation's temple items and the free-spin time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// 행운의 신전 메뉴
/// </summary>
public class CSG15_1 : UIManager2
{
    public CSG15_1() { }

    /// <summary>
    /// Closes the screen only while the exit button is enabled. Launch disables that button, so
    /// back does nothing while it stays off.
    /// </summary>
    public override void OnBackButton()
    {
        Transform trans = GetUIGameObject("g15_1_1_2_ExitBtn");
        UIButton btn = trans.GetComponent<UIButton>();

        if (btn.isEnabled && TSingleton<UIPrefabManager>.Instance.IsUIManger(base.name))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
        }
    }

    protected override void OnDestroy()
    {
        // Clears the cached widgets and the slot-to-sprite map so nothing holds on to the
        // destroyed UI.
        Release();
        _sprite_Mask = null;
        _label_Timer = null;

        _dic_Srpites.Clear();

        // Stops the one-second timer that OnMsg2 starts, so Update_Mask is not called on a
        // torn-down screen.
        CancelInvoke("OnTimerEvent");

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g15_1_1_1_Name", Onxxx_g15_1_1_1_Name);
        SpecialControlHandler.Add("g15_1_2_1_1_0_BG", Onxxx_g15_1_2_1_1_0_BG);
        SpecialControlHandler.Add("g15_1_2_1_1_1_IconBG", Onxxx_g15_1_2_1_1_1_IconBG);
        SpecialControlHandler.Add("g15_1_2_1_1_2_Icon", Onxxx_g15_1_2_1_1_2_Icon);
        SpecialControlHandler.Add("g15_1_2_1_1_3_Name", Onxxx_g15_1_2_1_1_3_Name);
        SpecialControlHandler.Add("g15_1_2_1_1_4_Amount", Onxxx_g15_1_2_1_1_4_Amount);

        SpecialControlHandler.Add("g15_1_2_2_1_1_Label", Onxxx_g15_1_2_2_1_1_Label);
        SpecialControlHandler.Add("g15_1_2_2_3_1_Label", Onxxx_g15_1_2_2_3_1_Label);
        SpecialControlHandler.Add("g15_1_2_2_1_2_Lbl", Onxxx_g15_1_2_2_2_Lbl);
        SpecialControlHandler.Add("g15_1_3_1_Desc", Onxxx_g15_1_3_1_Desc);

        SpecialControlHandler.Add("g15_1_2_2_1_3_Lbl", Onxxx_g15_1_2_2_5_Lbl);
        SpecialControlHandler.Add("g15_1_2_2_1_4_Lbl", Onxxx_g15_1_2_2_1_4_Lbl);

        InitButtonHandler();

        // Caches the mask sprite and timer label. Update_Mask and Set_IsEnable_Btn use them
        // without null checks.
        Set_Mask();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, Int64 VarKeyName, Int64 VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        // The IsInvoking check keeps repeated messages from stacking several one-second timers.
        if (!IsInvoking("OnTimerEvent"))
        {
            InvokeRepeating("OnTimerEvent", 0f, 1f);
        }
    }

    protected override void ToggleEventHandlerOnlyGrid(Int32 a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null && toggle.value)
            {
                Int64 keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }

    //DB Lucky Temple Index = Wheel Index
    private int Convet_SlotIndex(int index)
    {
        // Maps a grid cell (0 to 14) to a wheel slot. Cells 6, 7 and 8 are hidden, and the other
        // twelve cells map to slots 0 to 11 once each. For example, cell 5 becomes slot 11, cell 9
        // becomes slot 5, and cells 12, 13 and 14 become slots 8, 7 and 6, so the ring runs
        // backwards along the last row.
        int resultIndex = index;
        switch (resultIndex)
        {
            case 5: resultIndex = 11; break;
            case 9: resultIndex = 5; break;
            case 11: resultIndex = 9; break;
            case 12: resultIndex = 8; break;
            case 13: resultIndex = 7; break;
            case 14: resultIndex = 6; break;
        }
        return resultIndex;
    }
    private int Convert_gridIndex(int index)
    {
        // Inverse of Convet_SlotIndex for slots 0 to 11. For example, slot 11 goes back to cell 5
        // and slot 6 goes back to cell 14.
        int resultIndex = index;
        switch (resultIndex)
        {
            case 5: resultIndex = 9; break;
            case 9: resultIndex = 11; break;
            case 8: resultIndex = 12; break;
            case 7: resultIndex = 13; break;
            case 6: resultIndex = 14; break;
            case 11: resultIndex = 5; break;
        }
        return resultIndex;
    }

    private bool IsActive_Index(Int64 index)
    {
        // True for cells 6, 7 and 8, the cells that UpdateGridControls hides and leaves out of the
        // ring.
        return (index == 6 || index == 7 || index == 8 ? true : false);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, Int64 a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the item list is rebuilt. Set_IsEnable_Btn(false) at the end still runs for every
        // grid, unless the nation check returns early.
        if (a_GridBuilder != null && a_GridBuilder.name == "g15_1_2_1_ItemList")
        {
            // Closes any item popup opened through OnClickSelectUI before its cell is destroyed.
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
            // The map is emptied before refilling because Dictionary.Add throws on a key that is
            // already present.
            _dic_Srpites.Clear();

            a_GridBuilder.ClearAndDestroy(this);

            for (int i = 0, max = 15; i < max; i++)
            {
                Int64 varName = 0;
                if (IsActive_Index(i) == false)
                {
                    varName = (long)Convet_SlotIndex(i);
                }

                SortingData2 data = new SortingData2();
                // Key values run from 1 to 15, so each cell callback sees keyValue > 0. VarName
                // carries the slot number, and hidden cells get 0, the same as cell 0.
                data.KeyValue = i + 1;
                data.VarName = varName;
                a_GridBuilder.AddData(i, data);
            }
            a_GridBuilder.ReMakeTable(this, false);

            Nation nation = CSPlayer.Instance.GetPlayerNation();
            if (nation == null)
            {
                // Without a nation, the highlight sprites are not collected, so the map stays
                // empty and IEnumLaunch cannot index it.
                return;
            }

            // Init 시 Highlight를 다 꺼준다
            for (int i = 0, max = 15; i < max; i++)
            {
                GameObject go = a_GridBuilder.GetChildByKeyValue(i + 1);
                if (go != null)
                {
                    if (IsActive_Index(i))
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        Transform tr_Image = go.transform.FindChild("g15_1_2_1_1_0_BG_Sub");
                        if (tr_Image != null)
                        {
                            UISprite sprite = tr_Image.GetComponent<UISprite>();

                            int resultIndex = Convet_SlotIndex(i);
                            // Keys are slot numbers, not cell numbers, so IEnumLaunch can step 0
                            // to 11 around the ring.
                            _dic_Srpites.Add(resultIndex, sprite);
                            sprite.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        Set_IsEnable_Btn(false);
    }

    private int GetIndex_Previous(int index)
    {
        // Steps back one slot on the twelve-slot ring, wrapping 0 to 11.
        int resultIndex = index - 1;
        if (resultIndex < 0)
        {
            resultIndex = 11;
        }

        return resultIndex;
    }
    private int GetIndex(int index)
    {
        // Steps forward one slot on the twelve-slot ring, wrapping 11 to 0.
        index++;
        if (index == 12)
        {
            index = 0;
        }
        return index;
    }
    private IEnumerator IEnumLaunch()
    {
        // Indexes the map by 0 to Count-1, which needs all twelve slots 0 to 11 to be present.
        for (int i = 0; i < _dic_Srpites.Count; i++)
        {
            _dic_Srpites[i].gameObject.SetActive(false);
        }

        int index = 0;
        float time = 0;
        float delay = 0;
        int _count_Stop = 14;
        int _count_Acc = 12;

        bool isDeceleration = false;

        // The step count is chosen so the highlight ends on the result. The loop lights N + 10
        // slots (N accelerating steps, then 10 slowing steps), and the last lit slot is (N + 9)
        // mod 12. For a result of 4, N = 43, 53 slots are lit, and the last is 52 mod 12 = 4.
        _count_Acc = 36 + _index_Result + 3;
        _count_Stop = 10;

        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10004");

        while (_isUpdate)
        {
            // Turns off the previous slot and lights the current one, so exactly one highlight
            // moves around the ring.
            int preIndex = GetIndex_Previous(index);
            _dic_Srpites[preIndex].gameObject.SetActive(false);
            _dic_Srpites[index].gameObject.SetActive(true);
            index = GetIndex(index);

            if (_isStop)
            {
                isDeceleration = true;
            }

            if (isDeceleration)
            {
                _count_Stop--;
                // While slowing, time falls toward 0, so delay moves from 0.025 toward _delay_Stop
                // (0.8 seconds per step).
                time = Mathf.Max(time - delay * Time.deltaTime * 20f, 0f);
                delay = Mathf.Lerp(_delay_Stop, _delay_Max, time);
            }
            else
            {
                // While speeding up, time rises toward 1, so delay shrinks from 0.08 toward 0.025.
                // On the first step delay is 0, so time stays 0 and the first wait is 0.08.
                time = Mathf.Min(time + delay * Time.deltaTime * 40f, 1f);
                delay = Mathf.Lerp(_delay_Start, _delay_Max, time);
                _count_Acc--;
            }

            // Once the accelerating steps run out, the next step switches to slowing down. _isStop
            // stays true and keeps the local flag set.
            if (_count_Acc == 0) _isStop = true;

            if (_count_Stop == 0)
            {
                // Both flags are reset so the next Launch starts by speeding up, and the spin
                // button accepts clicks again.
                _isStop = false;
                _isUpdate = false;
                break;
            }

            yield return new WaitForSeconds(delay);
        }

        // Reports the landed slot to the server only after the animation has finished.
        CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);
    }

    #region Init

    protected void InitButtonHandler()
    {
        EventButtonAdder("g15_1_1_2_ExitBtn", "OnBackButton");
        // TestBtn drives the rotating variant in OnClick_TestBtn.
        EventButtonAdder_ParamGameObject("g15_1_2_2_1_Btn", "OnClick_g15_1_2_2_1_Btn");

        EventButtonAdder_ParamGameObject("TestBtn", "OnClick_TestBtn");
    }

    /// <summary>
    /// If either object is missing, its field stays null, and Update_Mask would then fail when it
    /// reads it.
    /// </summary>
    private void Set_Mask()
    {
        Transform trans = GetUIGameObject("g15_1_2_2_3_Mask");
        if (trans != null)
        {
            _sprite_Mask = trans.GetComponent<UISprite>();
        }
        trans = null;

        trans = GetUIGameObject("g15_1_2_2_4_Time");
        if (trans != null)
        {
            _label_Timer = trans.GetComponent<UILabel>();
        }
        trans = null;
    }
    /// <summary>
    /// Called every second by OnTimerEvent. The mask is shown while a spin is pending
    /// (_isEnable_Btn). When nothing is pending and the cooldown has reached zero, one list request
    /// is made.
    /// </summary>
    public void Update_Mask()
    {
        Int64 maxCount = GetMaxCount();
        Int64 lastTime = CSPlayer.Instance.GetPlayerData(0, 10129);

        double remainSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(lastTime);
        if (_isEnable_Btn || remainSec != 0)
        {
            _isReqList = false;
            DateTime toTime = new DateTime();
            // Adding the remaining seconds to a zero DateTime makes its time-of-day part hold the
            // countdown. For example, 125 seconds reads as 00:02:05 when formatted.
            toTime = toTime.AddSeconds(remainSec);
            _label_Timer.text = string.Format(CSUtils.GetLocalString("CSG15_1__1"), toTime);
        }

        if (_isEnable_Btn)
        {
            _sprite_Mask.alpha = 1;
        }
        else
        {
            _sprite_Mask.alpha = 0;
        }

        // _isReqList limits this to one request until the cooldown becomes nonzero or a spin is
        // pending again, which clears it above.
        if (_isEnable_Btn == false && _isReqList == false && remainSec == 0)
        {
            CSGameConnector.Instance.Reqeust_LuckyTempleList();
            _isReqList = true;
        }
    }

    #endregion Init

    #region Public Methods

    public void Launch(int a_slotNumber)
    {
        // Ignored while a spin coroutine runs, so two spins never overlap.
        if (_isUpdate == false)
        {
            Transform trans = GetUIGameObject("g15_1_1_2_ExitBtn");
            UIButton btn = trans.GetComponent<UIButton>();
            btn.isEnabled = false;

            _index_Result = a_slotNumber;

            // Must be set before the message below, because the refreshed label
            // (Onxxx_g15_1_2_2_3_1_Label) shows its text only while _isUpdate is true.
            _isUpdate = true;
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g15_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g15_1_2_2_3_1_Label");
            StartCoroutine(IEnumLaunch());

            // Set as soon as the spin starts, so after a Launch _prev_Result equals _index_Result.
            _prev_Result = _index_Result;
        }
    }

    public void Set_IsEnable_Btn(bool flag)
    {
        _isEnable_Btn = flag;
        // Only true raises the mask here. With false the mask keeps its alpha until the next
        // Update_Mask tick sets it to 0.
        if (_isEnable_Btn)
        {
            _sprite_Mask.alpha = 1;
        }
    }

    /// <summary>
    /// Tooltip click callback registered in Onxxx_g15_1_2_1_1_0_BG. keyValue is the product id, and
    /// zero or negative ids open nothing.
    /// </summary>
    public void OnClickSelectUI(GameObject a_GO, Int64 keyValue)
    {
        if (keyValue > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue, false);
        }
    }

    public void OnUpdateConfirm()
    {
        // Marks a spin as pending, which raises the mask and keeps Update_Mask from requesting the
        // list, then asks the server to launch.
        Set_IsEnable_Btn(true);
        CSGameConnector.Instance.Reqeust_LucyTemple_Launch();
    }

    private void OnClick_g15_1_2_2_1_Btn(GameObject a_GO)
    {
        if (_isUpdate == false)
        {
            // A free spin goes straight to the server. A paid spin first checks gold against
            // GetCost and, if there is enough, asks for confirmation showing the cost of 50.
            bool isFree = IsFree();
            if (isFree == true)
            {
                OnUpdateConfirm();
            }
            else
            {
                bool isBuyable = IsBuyable();
                if (isBuyable == false)
                {
                    MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
                }
                else
                {
                    Int64 cost = GetCost();
                    TSingleton<CSNoticeWrapper>.Instance.OnMessage(gameObject.name, a_GO.name, "SYS_CONSUM_GOLDMIX", 0, cost);
                }
            }

        }
    }

    private void OnClick_TestBtn(GameObject a_GO)
    {
        Transform itemsTrans = GetUIGameObject("g15_1_4_1_Items");
        NGUIGridBuilder gridBuilder = itemsTrans.GetComponent<NGUIGridBuilder>();

        int preValue = _prev_Result;
        int curValue = _index_Result;

        int childCount = 0;
        if (gridBuilder != null)
        {
            childCount = gridBuilder.GetChildCount();
        }

        // Each child gets an equal slice of the circle. With 12 children, div360 is 30 degrees.
        float div360 = 360f / childCount;

        float stepValueStart = div360 * preValue;
        float loop = 360 * 4;
        // The end angle adds four full turns (1440 degrees) to the previous and current slot
        // angles. With 12 children, a previous slot of 2 and a current slot of 5, the end is 60 +
        // 1440 + 150 = 1650 degrees.
        float stepValueEnd = div360 * preValue + 360 * 4 + div360 * curValue;

        float middle = stepValueEnd / 2;

        // The tween always starts from angle 0 and eases out over 4 seconds, so the turn slows as
        // it nears the end angle.
        LeanTween.value(itemsTrans.gameObject, (float value) =>
        {
            if (itemsTrans != null)
            {
                itemsTrans.localEulerAngles = new Vector3(0, 0, value);
            }
        }, 0
            , stepValueEnd
            , 4f
        )
        .setEase(LeanTweenType.easeOutCubic)
        .setOnComplete( () => {
            CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);

            // Stores the landed slot so the next turn's end angle is offset by it.
            _prev_Result = _index_Result;
        });
    }

    #endregion Public Methods

    #region Regacy CallBack Methods

    private string Onxxx_g15_1_2_1_1_0_BG(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturn = string.Empty;

        // Only ITEM entries get a click handler. Other item types leave the cell without one.
        if (keyValue > 0)
        {
            CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (luckyTempleItem != null)
            {
                Int64 productId = 0;
                NikeShopItemType itemType = (NikeShopItemType)luckyTempleItem.GetItemType();

                switch (itemType)
                {
                    case NikeShopItemType.ITEM:
                        {
                            productId = luckyTempleItem.GetProductID();
                            // The old handler is removed first so repeated refreshes of the same
                            // cell do not stack click events.
                            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(productId, cgo, "OnClickSelectUI", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        return strReturn;
    }

    private string Onxxx_g15_1_1_1_Name(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG15_1__2");
    }

    private string Onxxx_g15_1_2_1_1_1_IconBG(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (keyValue > 0)
        {
            CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (luckyTempleItem != null)
            {
                NikeShopItemType itemType = (NikeShopItemType)luckyTempleItem.GetItemType();
                Int64 productId = 0;
                switch (itemType)
                {
                    // ITEM entries use the item's grade background from its product id. ENCHANT
                    // entries use a fixed sprite. Other types, or a missing entry, return an empty
                    // image name.
                    case NikeShopItemType.ITEM:
                        productId = luckyTempleItem.GetProductID();
                        imageName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(productId);
                        break;
                    case NikeShopItemType.ENCHANT:
                        imageName = "g3_box_5";
                        break;
                }
            }
        }

        return imageName;
    }

    private string Onxxx_g15_1_2_1_1_2_Icon(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (keyValue > 0)
        {
            CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (luckyTempleItem != null)
            {
                NikeShopItemType itemType = (NikeShopItemType)luckyTempleItem.GetItemType();
                Int64 productId = 0;
                switch (itemType)
                {
                    case NikeShopItemType.ITEM:
                        productId = luckyTempleItem.GetProductID();
                        imageName = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", productId);
                        break;
                    // For ENCHANT entries the product id is read as a MoneyType and shown as that
                    // currency's large icon.
                    case NikeShopItemType.ENCHANT:
                        {
                            Int64 sortID = luckyTempleItem.GetProductID();
                            imageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyBigIconString((MoneyType)sortID);
                        }
                        break;
                }
            }
        }

        return imageName;
    }

    private string Onxxx_g15_1_2_1_1_3_Name(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string productName = string.Empty;

        if (keyValue > 0)
        {
            CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (luckyTempleItem != null)
            {
                NikeShopItemType itemType = (NikeShopItemType)luckyTempleItem.GetItemType();
                Int64 productId = 0;
                switch (itemType)
                {
                    case NikeShopItemType.ITEM:
                        productId = luckyTempleItem.GetProductID();
                        // ITEM names come from the Item table's ITEM_STRING column. ENCHANT names
                        // come from the currency named by the product id.
                        productName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", productId);
                        break;
                    case NikeShopItemType.ENCHANT:
                        {
                            productName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)luckyTempleItem.GetProductID());
                        }
                        break;
                }
            }
        }
        return productName;
    }

    private string Onxxx_g15_1_2_1_1_4_Amount(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        Int64 amount = 0;

        if (keyValue > 0)
        {
            CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (luckyTempleItem != null)
            {
                NikeShopItemType itemType = (NikeShopItemType)luckyTempleItem.GetItemType();
                Int64 productID = 0;
                switch (itemType)
                {
                    case NikeShopItemType.ITEM:
                        {
                            productID = luckyTempleItem.GetProductID();
                            ItemType curType = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", productID);
                            // Non-material items show no amount. ENCHANT entries always show their
                            // amount.
                            if (CSItemBasicInfo.Instance.IsMaterialType(curType))
                            {
                                amount = luckyTempleItem.GetProductAmount();
                            }
                        }
                        break;
                    case NikeShopItemType.ENCHANT:
                        amount = luckyTempleItem.GetProductAmount();
                        break;
                }
            }
        }

        // Zero or negative amounts give an empty label instead of a formatted 0.
        if (amount > 0)
        {
            return CSUtils.Instance.GetString_Currency(amount);
        }
        return string.Empty;
    }

    private string Onxxx_g15_1_2_2_1_1_Label(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        bool isFree = IsFree();

        if (cgo != null)
        {
            UILabel label = cgo.GetComponent<UILabel>();
            if (label != null)
            {
                // In free mode the label gets an empty string and keeps whatever pivot and font
                // size it already had.
                if (isFree == false)
                {
                    label.pivot = UIWidget.Pivot.Right;
                    label.fontSize = 18;
                    strReturn = CSUtils.GetLocalString("CSG15_1__9");
                }
            }
        }

        return strReturn;
    }

    private string Onxxx_g15_1_2_2_3_1_Label(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        // Shows the in-progress text only during a spin. Launch refreshes this label right after
        // setting _isUpdate.
        if (_isUpdate == true)
        {
            strReturn = CSUtils.GetLocalString("CSG15_1__4");
        }
        return strReturn;
    }

    private string Onxxx_g15_1_2_2_2_Lbl(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        bool isFree = IsFree();
        if (cgo != null)
        {
            // The free-spin text is shown only in free mode. Otherwise the whole object is
            // deactivated.
            if (isFree == true)
            {
                cgo.gameObject.SetActive(true);
                strReturn = CSUtils.GetLocalString("CSG15_1__8");
            }
            else
            {
                cgo.gameObject.SetActive(false);
            }
        }

        return strReturn;
    }

    private string Onxxx_g15_1_2_2_5_Lbl(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        bool isFree = IsFree();

        // 무료화 시 0 처리
        if (cgo != null)
        {
            // Alpha 0 hides the cost in free mode without deactivating the object, so the cost
            // text below is still produced.
            if (isFree == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1);
            }
        }

        Int64 cost = GetCost();

        // NGUI color tag that marks an unaffordable cost. For example, 30 gold against the cost of
        // 50 gives the tag followed by the formatted 50.
        if (IsBuyable() == false)
        {
            strReturn += "[FF2563]";
        }

        strReturn += CSUtils.Instance.GetString_Currency(cost);

        return strReturn;
    }

    private string Onxxx_g15_1_2_2_1_4_Lbl(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        bool isFree = IsFree();
        // Shows the time left until a free spin only when one is not yet available. The countdown
        // coroutine is restarted by name so only one copy runs per refresh.
        if (cgo != null && isFree == false)
        {
            double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan time = TimeSpan.FromSeconds(remainSec);
            strReturn = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(time, 0);

            StopCoroutine("UpdateRemainTimeForFree");
            StartCoroutine("UpdateRemainTimeForFree");
        }

        return strReturn;
    }


    private IEnumerator UpdateRemainTimeForFree()
    {
        GameObject labelObj = GetGameObject("g15_1_2_2_1_4_Lbl");
        UILabel label = labelObj.GetComponent<UILabel>();
        // If the time is already 0 or less, the loop is skipped and the label is cleared at once.
        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
        WaitForSeconds wait = new WaitForSeconds(0.5f);
        while (remainSec > 0d)
        {
            remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan time = TimeSpan.FromSeconds(remainSec);
            label.text = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(time, 0);
            yield return wait;	// wait
        }
        label.text = string.Empty;
        GameObject btnObj = GetGameObject("g15_1_2_2_1_Btn");
        // Once the cooldown ends, the spin button's children are refreshed so their handlers
        // re-read IsFree and switch to the free display.
        RefreshChildren(btnObj);
        yield return null;	// wait

    }
    private string Onxxx_g15_1_3_1_Desc(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG15_1__6");
    }

    #endregion Regacy CallBack Methods

    #region Timer

    private void OnTimerEvent()
    {
        Update_Mask();
    }

    #endregion Timer

    #region Get & Set

    private Int64 GetMaxCount()
    {
        return 5;
    }

    private bool IsFree()
    {
        bool result = false;

        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
        // Zero or negative remaining time both count as free.
        if (remainSec <= 0)
        {
            result = true;
        }

        return result;
    }

    private bool IsBuyable()
    {
        Int64 myGold = CSPlayer.Instance.GetMyGold();
        Int64 cost = GetCost();
        // Having exactly the cost counts as buyable. For example, 50 gold against a cost of 50
        // passes.
        if (myGold < cost)
        {
            return false;
        }
        return true;
    }

    public Int64 GetCost()
    {
        // Fixed cost read by the cost label, the confirmation prompt and IsBuyable.
        return 50;
    }
    #endregion Get & Set

    #region Member Variables

    private UISprite _sprite_Mask = null;
    private UILabel _label_Timer = null;

    /// <summary>
    /// True while a spin request is pending. It shows the mask and stops Update_Mask from
    /// requesting the list.
    /// </summary>
    private bool _isEnable_Btn = false;
    /// <summary>
    /// Set once a list request has been sent, so the one-second timer does not resend it every
    /// tick.
    /// </summary>
    private bool _isReqList = false;

    /// <summary>
    /// True from Launch until the spin coroutine ends. Launch and the spin button both check it.
    /// </summary>
    private bool _isUpdate = false;
    /// <summary>
    /// Raised when the accelerating steps run out, and cleared when the spin ends.
    /// </summary>
    private bool _isStop = false;

    /// <summary>
    /// Winning slot from Launch, in the range 0 to 11. It sets the step count and is sent back on
    /// completion.
    /// </summary>
    private int _index_Result = 0;
    private int _prev_Result = 0;

    /// <summary>
    /// Highlight sprites keyed by wheel slot 0 to 11. The map is rebuilt on each item-list refresh.
    /// </summary>
    private Dictionary<long, UISprite> _dic_Srpites = new Dictionary<long, UISprite>();

    /// <summary>
    /// Step delays in seconds. Speeding up goes from _delay_Start toward _delay_Max, and slowing
    /// down goes from _delay_Max back toward _delay_Stop.
    /// </summary>
    private float _delay_Start = 0.08f;
    private float _delay_Stop = 0.8f;
    private float _delay_Max = 0.025f;

    #endregion Member Variables
}
