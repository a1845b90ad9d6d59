/*
 * Builds a chance popup for one player chance, identified by the key value carried by each
 * control. InitUIManager maps control names to handlers that read the chance from the player's
 * nation, pull title, text and up to six reward slots from the Chance and ChanceReward CSV tables,
 * and return text or image names. The gain, cancel and force-gain buttons read the chance UID from
 * the clicked object's UIContents; gain sends a packet, while cancel and force gain post messages.
 * Pressing a reward icon opens a detail popup and releasing it closes that popup. SetTweenBtn must
 * store the tween button before PlayTweenBtn or ResetTweenBtn runs, and OnDestroy calls
 * ResetTweenBtn.
 */
using UnityEngine;

using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;

public class CSG43_3 : UIManager2
{
	/// <summary>
	/// Variable key for reading the reward-table id off a chance, used for every ChanceReward
	/// lookup; the Chance-table lookups use CHANCE_KEY.CHANCE_TID instead.
	/// </summary>
	private const long		CHANCE_REWARD_TID_KEY = 1956L;

	/// <summary>
	/// Button object whose rotation and alpha tweens are played and reset here; it is only assigned
	/// through SetTweenBtn.
	/// </summary>
	private GameObject		mTweenBtn;

	protected override void OnDestroy()
	{
        // Release runs before the tween reset, so that reset dereferences mTweenBtn as it was
        // stored by SetTweenBtn.
        Release();
		
		ResetTweenBtn();
	}

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    /// <summary>
    /// Each control name is bound to a handler that gets the control, its key name and key value,
    /// and returns a string along with a ScriptNameType telling the caller how to use it:
    /// StringName for text, ImageName for a sprite name, None when the handler changed the control
    /// itself.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g43_3_0_Window", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_Window));
        SpecialControlHandler.Add("g43_3_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_1_Label));
        SpecialControlHandler.Add("g43_3_0_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_3_0_Label));
        SpecialControlHandler.Add("g43_3_0_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_4_0_Label));
        SpecialControlHandler.Add("g43_3_0_7_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_7_0_Label));
        SpecialControlHandler.Add("g43_3_0_7_ForceGainBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_7_ForceGainBtn));
        SpecialControlHandler.Add("g43_3_0_5_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_5_Desc));
        // The six slot groups are numbered 0 to 5 in the control names, but their handlers pass
        // reward indexes 1 to 6 to the shared helpers.
        SpecialControlHandler.Add("g43_3_0_2_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_0_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_1_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_2_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_3_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_4_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_5_1_Rarity));
        SpecialControlHandler.Add("g43_3_0_2_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_0_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_1_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_2_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_3_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_4_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_4_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_5_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_5_2_Icon));
        SpecialControlHandler.Add("g43_3_0_2_0_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_0_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_1_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_1_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_2_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_2_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_3_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_3_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_4_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_4_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_5_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_5_3_Grade));
        SpecialControlHandler.Add("g43_3_0_2_0_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_0_4_Count));
        SpecialControlHandler.Add("g43_3_0_2_1_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_1_4_Count));
        SpecialControlHandler.Add("g43_3_0_2_2_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_2_4_Count));
        SpecialControlHandler.Add("g43_3_0_2_3_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_3_4_Count));
        SpecialControlHandler.Add("g43_3_0_2_4_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_4_4_Count));
        SpecialControlHandler.Add("g43_3_0_2_5_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_3_0_2_5_4_Count));
        // Button events are registered after the special controls, so the window's controls are
        // all bound in this one init pass.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Both background objects close the popup through OnBackButton, so a tap outside the
        // window dismisses it.
        EventButtonAdder("g43_3_1_BG", "OnBackButton");
        EventButtonAdder("g43_3_2_BG", "OnBackButton");
        // The ParamGameObject variant passes the clicked button to the handler, which needs that
        // object to read its UIContents key value.
        EventButtonAdder_ParamGameObject("g43_3_0_3_GainBtn", "OnClick_RewardGainBtn");
        EventButtonAdder_ParamGameObject("g43_3_0_4_CancelBtn", "OnClick_CancelChance");
        EventButtonAdder_ParamGameObject("g43_3_0_7_ForceGainBtn", "OnClick_ForceGainBtn");
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
		// Pops this window off the prefab manager's UI stack before the base class handles the
		// message.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
		
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    //======================================================
    // UI_EVENT
    //======================================================
    private void OnClick_RewardGainBtn(GameObject go)
    {
        // The button's UIContents key value holds the chance UID, the same key value the display
        // handlers receive.
        UIContents content = go.GetComponent<UIContents>();
        long chanceUID = content.GetKeyValue();

        // The request is sent only for a positive UID, but the popup closes in either case, so a
        // button without a valid chance still acts as a close button.
        if(chanceUID > 0)
        {
            TSingleton<CSGamePacket>.Instance.RequestGainReward(chanceUID);
        }

        OnBackButton();
    }

    private void OnClick_CancelChance(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();
        long chanceUID = content.GetKeyValue();

        if (chanceUID > 0)
        {
            // Posts the cancel message with 0 in the first numeric slot and the UID in the second;
            // unlike the gain path, the popup stays open.
            MsgSystem2.Instance.OnMessage("CHANCE_MSG_REGISTER_CANCEL_BTN", 0, chanceUID, null, null, null);
        }
    }

    private void OnClick_ForceGainBtn(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();
        long chanceUID = content.GetKeyValue();

        if (chanceUID > 0)
        {
            // Looks up the price for the chance's group, for example 200 for group 3, and sends it
            // with the UID in the force-gain message; groups outside 1 to 6 send 0.
            long priceType = GetPriceForceGain(chanceUID);
            MsgSystem2.Instance.OnMessage("SYS_CHANCE_FORCEGAIN", chanceUID, priceType, null, null, null);
        }
    }

    //==========================================================
    // reflection_function
    //==========================================================
    private string Onxxx_g43_3_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		// This empty string is returned when both buttons exist; the null returns above are used
		// only when a button is missing.
		string result = string.Empty;

        GameObject GainBtn = GetGameObject("g43_3_0_3_GainBtn");
        GameObject CancelBtn = GetGameObject("g43_3_0_4_CancelBtn");
        if (GainBtn == null)
        {
            return null;
        }

        if (CancelBtn == null)
        {
            return null;
        }
		
		// Stays 0 when the key value is not positive or the chance is not found, and then neither
		// branch below runs, so both buttons keep their current active state.
		long chanceType = 0;
        if (a_KeyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
            if (chance != null)
            {
                chanceType = chance.GetVarValue((long)CSEnum.CHANCE_KEY.CHANCE_TYPE);
            }
        }

        // Special chances swap the gain button for the cancel button; normal chances show gain and
        // hide cancel, so at most one of the two is switched on here.
        if (chanceType == (long)CSEnum.CHANCE_TYPE.CHANCE_SPECIAL)
        {
            //획득 버튼이 사라지고 // 해지 버튼이 보이는 형태. (체력 회북량 감소효과)
            GainBtn.SetActive(false);
            CancelBtn.SetActive(true);
        }
        else if(chanceType == (long)CSEnum.CHANCE_TYPE.CHANCE_NORMAL)
        {
            GainBtn.SetActive(true);
            CancelBtn.SetActive(false);
        }

		return result;
	}

    private string Onxxx_g43_3_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
            if (chance != null)
            {
                long chanceTID = chance.GetVarValue((long)CSEnum.CHANCE_KEY.CHANCE_TID);

                // The title comes from the Chance table's CHANCE_TITLE column for the chance's
                // template id; an unknown chance leaves the label empty.
                result = CSVDataParser.Instance.GetKoreanName(CSEnum.CSV_T.Chance, CSEnum.CSV_C.CHANCE_TITLE, chanceTID);
            }
        }

        return result;
    }

    private string Onxxx_g43_3_0_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string result = string.Empty;
        // These three labels ignore the chance and always show fixed localized strings.
        result = CSUtils.GetLocalString("CSG43_3__2");

        return result;
    }

    private string Onxxx_g43_3_0_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG43_3__3");

        return result;
    }

    private string Onxxx_g43_3_0_7_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG43_3__4");

        return result;
    }

    private string Onxxx_g43_3_0_7_ForceGainBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        string result = string.Empty;

        // The button stays enabled for every chance type except NORMAL, including a chance that
        // was not found and so keeps type 0.
        bool useBtn = true;
        long chanceType = 0;
        if (keyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (chance != null)
            {
                chanceType = chance.GetVarValue((long)CSEnum.CHANCE_KEY.CHANCE_TYPE);
            }
        }

        if (chanceType == (long)CSEnum.CHANCE_TYPE.CHANCE_NORMAL)
        {
            useBtn = false;
        }

        if (useBtn == true)
        {
            // SetButtonState gets a sprite name and an enabled flag; the enabled state pairs
            // DEF_NAME_UI_1789 with true and the disabled state pairs DEF_NAME_UI_1561 with false.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1789, true); //사용
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1561, false); //미사용
        }

        return result;
    }

    private string Onxxx_g43_3_0_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
            if (chance != null)
            {
                long chanceTID = chance.GetVarValue((long)CSEnum.CHANCE_KEY.CHANCE_TID);

                // Uses the same lookup as the title label but reads the CHANCE_STRING column, so
                // both texts follow the same template id.
                result = CSVDataParser.Instance.GetKoreanName(CSEnum.CSV_T.Chance, CSEnum.CSV_C.CHANCE_STRING, chanceTID);
            }
        }

        return result;
    }

    private string Onxxx_g43_3_0_2_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Slot 0 maps to reward index 1, so the helper reads column CHANCE_REWARD_TYPE + 1 and
        // CHANCE_REWARD_ITEM + 1.
        return Onxxx_ReturnItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // The icon index is also the tooltip index registered in Onxxx_ReturnItemIcon, which
        // OnPressSelectUI receives back as a_Index.
        return Onxxx_ReturnItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Grade handlers change child sprites directly and always return an empty string with
        // ScriptNameType.None.
        return Onxxx_ReturnItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Count handlers return a formatted amount, or an empty string when the slot has nothing
        // countable to show.
        return Onxxx_ReturnItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_g43_3_0_2_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    
    //=====================================================
    // open UI
    //=====================================================

    //아이템 등급
    private string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Returns an image name only for ITEM rewards: the grade background for the item's
        // template id. Resource and other reward types leave the rarity frame name empty.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (chance != null)
            {
                long chanceTID = chance.GetVarValue(CHANCE_REWARD_TID_KEY);
                // Slot columns are formed by adding the index to a base column; for index 3 this
                // reads CHANCE_REWARD_TYPE + 3 and CHANCE_REWARD_ITEM + 3 from the row picked by
                // chanceTID.
                long rewardType = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_TYPE + index, chanceTID);
                long item = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_ITEM + index, chanceTID);

                if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(item);
                }
            }
        }

        return result;
    }

    //아이템 아이콘
    private string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (chance != null)
            {
                // The type and item columns are read the same way as in the rarity helper, so each
                // slot's icon and frame come from the same reward entry.
                long chanceTID = chance.GetVarValue(CHANCE_REWARD_TID_KEY);
                long rewardType = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_TYPE + index, chanceTID);
                long item = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_ITEM + index, chanceTID);

                //보상이 아이템이다.
                if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    //우선 무슨 아이템인지.
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(item);
                    // Counsel books and chaos inventory items use the item's own icon; other items
                    // show the generic drop icon for their grade and item type.
                    if (itemType == (long)ItemType.COUNSEL_BOOK || itemType == (long)ItemType.CHAOS_INVENTORY_INCREASE)
                    {
                        result = CSItemBasicInfo.Instance.GetItemIconName_TID(item);
                    }
                    else
                    {
                        long itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(item);

                        result = CSItemBasicInfo.Instance.GetDropItemIconName(itemGrade, (ItemType)itemType);
                    }
                }
                else if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    // For resource rewards, the item column holds a money type value and is cast
                    // straight to MoneyType.
                    result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)item);
                }

                // Any tooltip events already on the icon are cleared before the press and release
                // pair is added again, because this handler runs every time the slot refreshes.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // The slot index goes in as the event index, so OnPressSelectUI later reads the
                // same reward columns this icon was built from.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI"
                                                                          , CSEnum.INPUT.EVENT_TYPE.PRESS
                                                                          , this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI"
                                                                            , CSEnum.INPUT.EVENT_TYPE.RELEASE
                                                                            , this);
            }
        }

        return result;
    }

    /* 아이템 등급 별. */
    private string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The grade row is only rebuilt while the control is active in the hierarchy; an inactive
        // control keeps its earlier sprites.
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            // Passing true also collects inactive child sprites, so stars hidden by an earlier
            // refresh can be switched back on.
            UISprite[] gradeSprite = a_GO.GetComponentsInChildren<UISprite>(true);

            if (gradeSprite != null)
            {
                for(int i = 0; i < gradeSprite.Length; ++i)
                {
                    // All stars are hidden first, so a chance that is missing or has a lower grade
                    // shows no leftover stars from a previous slot.
                    gradeSprite[i].gameObject.SetActive(false);
                }

                if(a_KeyValue > 0)
                {
                    long maxGrade = 0;
                    long currGrade = 0;
                    CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
                    if(chance != null)
                    {
                        long chanceTID = chance.GetVarValue(CHANCE_REWARD_TID_KEY);
                        long rewardType = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_TYPE + index, chanceTID);
                        long item = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_ITEM + index, chanceTID);
                        
                        // The star count is the item's current grade from its template id; for
                        // example, grade 3 turns on sprites 0, 1 and 2.
                        maxGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(item);
                    }

                    UIGrid LayoutList = a_GO.GetComponent<UIGrid>();
                    if (LayoutList != null)
                    {
                        for (int i = 0; i < maxGrade; ++i)
                        {
                            gradeSprite[i].gameObject.SetActive(true);
                            

                            if (currGrade > i) //최대 등급은 넘어선 초월 등급.
                            {

                                // Stars with an index below currGrade get sprite DEF_NAME_UI_1309,
                                // and all others get DEF_NAME_UI_1308.
                                TSingleton<CSUtilManager>.Instance.SetUISprite(gradeSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                            }
                            else
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(gradeSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                            }                                                        
                        }

                        // Tells the NGUI grid to lay out its children again, so only the active
                        // stars are packed together.
                        LayoutList.repositionNow = true;
                    }
                }
            }
        }

        return string.Empty;
    }

    //아이템 량

    private string Onxxx_ReturnItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Reads the amount from column CHANCE_REWARD_NUM + index alongside the type and item
        // columns of the same slot.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (chance != null)
            {
                long chanceTID = chance.GetVarValue(CHANCE_REWARD_TID_KEY);
                long rewardType = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_TYPE + index, chanceTID);
                long item = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_ITEM + index, chanceTID);
                long num = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_NUM + index, chanceTID);

                //보상이 아이템이다.
                if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    //우선 무슨 아이템인지.
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(item);
                    // Among item rewards, only these two item types show an amount, and only when
                    // it is positive; any other item leaves the count empty.
                    if (itemType == (long)ItemType.COUNSEL_BOOK || itemType == (long)ItemType.CHAOS_INVENTORY_INCREASE)
                    {
                        if (num > 0)
                        {
                            result = CSUtils.Instance.GetString_Currency(num);
                        }
                    }
                }
                else if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    // Resource rewards always show their amount, even when it is 0.
                    result = CSUtils.Instance.GetString_Currency(num);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Maps the chance's CHANCE_GROUP from the Chance table to a force-gain price in steps of 50:
    /// group 1 is 100 and group 6 is 350. A missing chance or any other group returns 0.
    /// </summary>
    long GetPriceForceGain(long chanceUID)
    {
        long price = 0;
        CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceUID);
        if (chance != null)
        {
            long chanceTID = chance.GetVarValue((long)CSEnum.CHANCE_KEY.CHANCE_TID);
            long powerGroup = CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.Chance, CSEnum.CSV_C.CHANCE_GROUP, chanceTID);

            if (powerGroup == 1)
            {
                price = 100;
            }
            else if(powerGroup == 2)
            {
                price = 150;
            }
            else if(powerGroup == 3)
            {
                price = 200;
            }
            else if(powerGroup == 4)
            {
                price = 250;
            }
            else if(powerGroup == 5)
            {
                price = 300;
            }
            else if(powerGroup == 6)
            {
                price = 350;
            }
        }

        return price;
    }

    /// <summary>
    /// Opens a detail popup for the pressed reward slot. a_Index is the slot index given when the
    /// tooltip event was added, so the reward columns match those shown on the icon.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_Index)
    {
		UIContents content = a_GO.GetComponent<UIContents>();
		// The pressed icon's UIContents key value is used as the chance UID, the same value the
		// display handlers used.
		long		chanceUID = (long)content.GetKeyValue();
		
		CSChance chance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceUID);
		
		if( chance != null)
		{
			long chanceTID = chance.GetVarValue(CHANCE_REWARD_TID_KEY);
			long rewardType = (long)CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_TYPE + a_Index, chanceTID);
			long rewardId = (long)CSVDataParser.Instance.GetCSVIntData(CSEnum.CSV_T.ChanceReward, CSEnum.CSV_C.CHANCE_REWARD_ITEM + (long)a_Index, chanceTID);

			// Empty slots, where the item id does not exceed DEF_INIT_VALUE, open nothing.
			if( rewardId > (long)CSReadOnly.DEF_INIT_VALUE )
			{
				switch( (LanvoTra.CSEnum.SPECIAL_MISSION.REWARD_TYPE)rewardType )
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					// Commander rewards open the S4_4 view with the reward id as its value, and
					// chaos inventory items open S4_6 the same way. Every other case below uses
					// the shared S4_1 text popup.
					TSingleton<UIPrefabManager>.Instance.UIValOpen( CSReadOnly.DEF_NAME_S4_4, 0L, rewardId, false );
					break;
					
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					{
						long itemType = CSItemBasicInfo.Instance.GetItemType_TID(rewardId);
						switch( itemType )
						{
						case (long)ItemType.CHAOS_INVENTORY_INCREASE:
							TSingleton<UIPrefabManager>.Instance.UIValOpen( CSReadOnly.DEF_NAME_S4_6, 0L, rewardId, false );
							break;
							
						case (long)ItemType.COUNSEL_BOOK:
							{
								// Counsel books show a fixed localized description instead of an
								// item-specific one.
								string desc = CSUtils.GetLocalString("CSG10_5__39");
								CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( CSReadOnly.DEF_NAME_S4_1, true, false);
								if( s4_1 != null )
								{
									s4_1.SetText(desc);
								}
							}
							break;
							
						default:
							{
								long itemGradeTID = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardId);
								// Other items show a random-drop tooltip built from the item's
								// grade and type.
								string toolTip = CSItemBasicInfo.Instance.GetRandomDropToolTip(itemGradeTID, itemType);
								
								CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( CSReadOnly.DEF_NAME_S4_1, true, false);
								if( s4_1 != null )
								{
									s4_1.SetText(toolTip);
								}
							}
							break;
						}
					}
					break;
					
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					{
						CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( CSReadOnly.DEF_NAME_S4_1, true, false);
						if( s4_1 != null )
						{
							// Resource rewards show the description for the money type stored in
							// the item column.
							s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)rewardId));
						}
					}
					break;
				}
			}
		}
    }

    /// <summary>
    /// Runs when the press on a reward icon ends and closes whichever of the three detail popups
    /// OnPressSelectUI could have opened; each is checked separately, so this does nothing when no
    /// popup is open.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSReadOnly.DEF_NAME_S4_4) == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(CSReadOnly.DEF_NAME_S4_4);
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSReadOnly.DEF_NAME_S4_6) == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(CSReadOnly.DEF_NAME_S4_6);
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSReadOnly.DEF_NAME_S4_1) == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(CSReadOnly.DEF_NAME_S4_1);
        }

        return;

    }

	//======================================================
	// add / remove
	//======================================================
	public void	ResetTweenBtn()
	{
		// GetComponentsInChildren also includes mTweenBtn's own components; each tween is sent
		// back to its start and disabled so it stops updating.
		TweenRotation[] trs = mTweenBtn.GetComponentsInChildren<TweenRotation>();
		for(int i=0; i<trs.Length; ++i)
		{
			trs[i].ResetToBeginning();
			trs[i].enabled = false;
		}
		
		// Alpha tweens are reset the same way, so both rotation and fade restart from the
		// beginning the next time PlayTweenBtn runs.
		TweenAlpha[] tas = mTweenBtn.GetComponentsInChildren<TweenAlpha>();
		for(int i=0; i<tas.Length; ++i)
		{
			tas[i].ResetToBeginning();
			tas[i].enabled = false;
		}
	}

    /// <summary>
    /// Moves the window to the world y position given by the caller and then shifts it 120 units
    /// vertically in local space.
    /// </summary>
    public void SetPosition(float yPos)
    {
        Transform Window = GetUIGameObject("g43_3_0_Window");
        if (Window == null)
        {
            return;
        }

        if (UICamera.currentCamera)
        {
            Vector3 viewPos = UICamera.currentCamera.WorldToViewportPoint(new Vector3(0, yPos, 0));
            Debug.Log(viewPos);
        }

        //world coordinate. 
        Vector3 pos = new Vector3(0, yPos, 0);
        // The world position is set first so the local offset below works from the converted local
        // coordinates.
        Window.position = pos;

        //local coordinate.  (이건 조건 범위에서 넘어가면 바꿔줌)
        {
            Vector3 localpos = Window.localPosition;
            // The window moves 120 down unless that would take it below -150, and in that case it
            // moves 120 up. For example, local y 0 becomes -120, while local y -50 would reach
            // -170 and becomes 70 instead.
            if(localpos.y - 120 < -150)
            {
                localpos.y += 120;
            }
            else
            {
                localpos.y -= 120;
            }
            // The horizontal local position is always fixed at -160, whatever x the world
            // placement gave.
            localpos.x = -160;
            Window.localPosition = localpos;
        }
    }

	public void SetTweenBtn(GameObject btnObj)
	{
		// Stores the button that PlayTweenBtn and ResetTweenBtn act on; it has to be called before
		// either of them.
		mTweenBtn = btnObj;
	}

	public void	PlayTweenBtn()
	{
		UIPlayTween uiPlayTween = mTweenBtn.GetComponent<UIPlayTween>();
		// NGUI's UIPlayTween.Play with false runs the attached tweens in the reverse direction.
		uiPlayTween.Play(false);
	}
}
