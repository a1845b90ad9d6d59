/*
 * Binds a reward-list window to table data: each named control gets a handler that turns a key
 * name and key value into a label string, image name or sprite layout. Key name 0 reads the
 * ActivityReward table and key name 1 reads the ActivityIndividualReward table, with the key value
 * as the row id. That row's reward type is a row id in the Billing table. There, six numbered
 * column groups describe up to six reward entries, one per slot. The icon handler also registers
 * press and release tooltip events, which open a detail popup and then close it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSG44_3 : UIManager2
{
    private GameObject mTweenBtn;

    public CSG44_3()
    {
    }

    protected override void OnDestroy()
    {
        // Hands teardown to the inherited Release, so registered handlers and other base-class
        // state are cleaned up when the object is destroyed.
        Release();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // Registers every special handler under its control name. The lookup is by exact string,
        // so a renamed control in the layout no longer reaches its handler.
        SpecialControlHandler.Add("g44_3_0_Window", Onxxx_g44_3_0_Window);

        SpecialControlHandler.Add("g44_3_0_1_Label", Onxxx_g44_3_0_1_Label);

        // The six rarity controls differ only in the slot digit after g44_3_0_3_. Each forwards a
        // slot index from 1 to 6 to the shared helper. For example, slot _2_ passes 3, which reads
        // BILL_ITEM_TYPE_3 and BILL_ITEM_3.
        SpecialControlHandler.Add("g44_3_0_3_0_1_Rarity", Onxxx_g44_3_0_3_0_1_Rarity);
        SpecialControlHandler.Add("g44_3_0_3_1_1_Rarity", Onxxx_g44_3_0_3_1_1_Rarity);
        SpecialControlHandler.Add("g44_3_0_3_2_1_Rarity", Onxxx_g44_3_0_3_2_1_Rarity);
        SpecialControlHandler.Add("g44_3_0_3_3_1_Rarity", Onxxx_g44_3_0_3_3_1_Rarity);
        SpecialControlHandler.Add("g44_3_0_3_4_1_Rarity", Onxxx_g44_3_0_3_4_1_Rarity);
        SpecialControlHandler.Add("g44_3_0_3_5_1_Rarity", Onxxx_g44_3_0_3_5_1_Rarity);

        // Icon handlers follow the same slot-to-index mapping. They also attach the tooltip events
        // for that slot.
        SpecialControlHandler.Add("g44_3_0_3_0_2_Icon", Onxxx_g44_3_0_3_0_2_Icon);
        SpecialControlHandler.Add("g44_3_0_3_1_2_Icon", Onxxx_g44_3_0_3_1_2_Icon);
        SpecialControlHandler.Add("g44_3_0_3_2_2_Icon", Onxxx_g44_3_0_3_2_2_Icon);
        SpecialControlHandler.Add("g44_3_0_3_3_2_Icon", Onxxx_g44_3_0_3_3_2_Icon);
        SpecialControlHandler.Add("g44_3_0_3_4_2_Icon", Onxxx_g44_3_0_3_4_2_Icon);
        SpecialControlHandler.Add("g44_3_0_3_5_2_Icon", Onxxx_g44_3_0_3_5_2_Icon);

        // Grade handlers drive a row of star sprites for each slot rather than returning text.
        SpecialControlHandler.Add("g44_3_0_3_0_3_Grade", Onxxx_g44_3_0_3_0_3_Grade);
        SpecialControlHandler.Add("g44_3_0_3_1_3_Grade", Onxxx_g44_3_0_3_1_3_Grade);
        SpecialControlHandler.Add("g44_3_0_3_2_3_Grade", Onxxx_g44_3_0_3_2_3_Grade);
        SpecialControlHandler.Add("g44_3_0_3_3_3_Grade", Onxxx_g44_3_0_3_3_3_Grade);
        SpecialControlHandler.Add("g44_3_0_3_4_3_Grade", Onxxx_g44_3_0_3_4_3_Grade);
        SpecialControlHandler.Add("g44_3_0_3_5_3_Grade", Onxxx_g44_3_0_3_5_3_Grade);

        // Count handlers return the formatted amount for each slot.
        SpecialControlHandler.Add("g44_3_0_3_0_4_Count", Onxxx_g44_3_0_3_0_4_Count);
        SpecialControlHandler.Add("g44_3_0_3_1_4_Count", Onxxx_g44_3_0_3_1_4_Count);
        SpecialControlHandler.Add("g44_3_0_3_2_4_Count", Onxxx_g44_3_0_3_2_4_Count);
        SpecialControlHandler.Add("g44_3_0_3_3_4_Count", Onxxx_g44_3_0_3_3_4_Count);
        SpecialControlHandler.Add("g44_3_0_3_4_4_Count", Onxxx_g44_3_0_3_4_4_Count);
        SpecialControlHandler.Add("g44_3_0_3_5_4_Count", Onxxx_g44_3_0_3_5_4_Count);

        //게임 씬 인풋
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
    }


    //================ Special
    string Onxxx_g44_3_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // Places the window by key name: 0 puts it at (275, 10), 1 puts it at (180, 0), and any
        // other value leaves it where it is. The null return with result type None means the
        // handler supplies no text or image.
        a_ResultType = ScriptNameType.None;
        if (a_KeyName == 0)
            a_GO.transform.localPosition = new Vector3(275.0f, 10.0f, 0.0f);
        else if (a_KeyName == 1)
            a_GO.transform.localPosition = new Vector3(180, 0, 0.0f);
        return null;
    }

    string Onxxx_g44_3_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // Builds the rank caption. It is empty whenever the key value is not positive or the key
        // name is neither 0 nor 1.
        a_ResultType = ScriptNameType.StringName;

        string rankValue = string.Empty;
        if (a_KeyValue > 0)
        {
            if (a_KeyName == 0)
            {
                // Group rewards cover a rank range. A single rank such as from 4 to 4 uses the
                // one-argument format, while a range such as 4 to 10 uses the two-argument format.
                long fromRank = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_FROM", a_KeyValue);
                long toRank = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_TO", a_KeyValue);
                if (fromRank == toRank)
                    rankValue = string.Format(CSUtils.GetLocalString("CSG44_3__1"), fromRank);
                else
                    rankValue = string.Format(CSUtils.GetLocalString("CSG44_3__2"), fromRank, toRank);
            }
            else if (a_KeyName == 1)
            {
                // Individual rewards store a single rank, so only the one-argument format applies.
                long rank = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_RANK", a_KeyValue);
                rankValue = string.Format(CSUtils.GetLocalString("CSG44_3__3"), rank);
            }
        }
        return rankValue;
    }

    string Onxxx_g44_3_0_3_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        // Slot 0 maps to Billing column index 1. The mapping is one-based across all four handler
        // families.
        return Onxxx_ReturnItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g44_3_0_3_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        return Onxxx_ReturnItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }



    // special Script Func
    string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        // Returns an image name for the grade background. Only item rewards get one, and
        // commanders, resources, a non-positive key value or a zero reward type all yield an empty
        // string.
        resultType = ScriptNameType.ImageName;

        string rarity = string.Empty;
        if (keyValue > 0)
        {
            long rewardType = 0;
            // Same table choice as the label: key name 0 reads ActivityReward and 1 reads
            // ActivityIndividualReward. Any other key name leaves rewardType at 0, which skips the
            // rest.
            if (KeyVar == 0)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
            else if (KeyVar == 1)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);

            if (rewardType > 0)
            {
                // Column names are built by appending the slot index. For example, index 5 reads
                // BILL_ITEM_TYPE_5 for the kind and BILL_ITEM_5 for the id, both from the Billing
                // row numbered by rewardType.
                long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
                long billItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);

                if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    // The Billing id is treated as an item table id to look up the grade
                    // background name.
                    rarity = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(billItemTID);
                }
            }
        }
        return rarity;
    }

    string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        // Resolves the slot's icon image from the reward kind. It uses the item table for items,
        // the commander table for commanders, and a money-type icon for resources, where the
        // Billing id is cast to MoneyType.
        resultType = ScriptNameType.ImageName;

        string icon = string.Empty;
        if (keyValue > 0)
        {
            long rewardType = 0;
            if (KeyVar == 0)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
            else if (KeyVar == 1)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);

            if (rewardType > 0)
            {
                long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
                long billItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);

                if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    icon = CSItemBasicInfo.Instance.GetItemIconName_TID(billItemTID);
                }
                else if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER)
                {
                    icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(billItemTID);
                }
                else if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)billItemTID);
                }

                // The tooltip events are attached whenever rewardType is positive, even when the
                // kind matches none of the three branches and the icon stays empty. Existing
                // events on the control are removed first, before the press and release pair is
                // added.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // The slot index is passed with the events. The strings name the two methods
                // below, with this window as the target, so renaming those methods would break the
                // binding.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }
        return icon;
    }

    string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // Result type None: the stars are shown by toggling child sprites, and the returned string
        // is always empty.
        a_ResultType = ScriptNameType.None;

        // An inactive control is left untouched. Its sprites keep whatever state they had from the
        // last refresh.
        if (a_GO.activeInHierarchy == false)
            return string.Empty;

        // Passing true includes inactive children, so stars hidden on an earlier refresh are found
        // again. The control's own UISprite, if it has one, is also in the list.
        UISprite[] gradeList = a_GO.GetComponentsInChildren<UISprite>(true);
        if (gradeList != null)
        {
            // Hides every star first, so a slot with a lower grade, a non-positive key value or a
            // non-item reward never keeps stars from a previous binding.
            for (int i = 0; i < gradeList.Length; i++)
                gradeList[i].gameObject.SetActive(false);

            if (a_KeyValue > 0)
            {
                long rarityGrade = 0;
                // gradeCount stays 0 in this method, so the test below sends every shown star to
                // the DEF_NAME_UI_1308 sprite.
                long gradeCount = 0;

                long rewardType = 0;
                if (a_KeyName == 0)
                    rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", a_KeyValue);
                else if (a_KeyName == 1)
                    rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", a_KeyValue);

                if (rewardType > 0)
                {
                    long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
                    long billItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);

                    // Only items and commanders give a grade. A resource reward leaves rarityGrade
                    // at 0, so no stars are shown.
                    if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                        rarityGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(billItemTID);
                    else if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER)
                        rarityGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(billItemTID);
                }

                UIGrid selfGO = a_GO.GetComponent<UIGrid>();
                // Stars are shown only when the control itself carries a UIGrid. Without it, every
                // star stays hidden.
                if (selfGO != null)
                {
                    // Turns on the first rarityGrade sprites in hierarchy order. For example,
                    // grade 3 activates entries 0, 1 and 2 and leaves the rest hidden.
                    for (int i = 0; i < rarityGrade; i++)
                    {
                        gradeList[i].gameObject.SetActive(true);
                        if (gradeCount > i)
                            TSingleton<CSUtilManager>.Instance.SetUISprite(gradeList[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                        else
                            TSingleton<CSUtilManager>.Instance.SetUISprite(gradeList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                    }

                    // Asks the grid to lay its children out again, so the visible stars close up
                    // after some were hidden.
                    selfGO.repositionNow = true;
                }
            }
        }

        return string.Empty;
    }

    string Onxxx_ReturnItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        // Formats the slot's count with the currency formatter. The count is read from
        // BILL_ITEM_COUNT_ plus the slot index.
        resultType = ScriptNameType.StringName;

        string amount = string.Empty;
        if (keyValue > 0)
        {
            long rewardType = 0;
            if (KeyVar == 0)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
            else if (KeyVar == 1)
                rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);

            if (rewardType > 0)
            {
                long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
                long billItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);
                long amountValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index, rewardType);

                // All three known reward kinds format the count the same way. Any other kind, or a
                // zero reward type, leaves the amount empty.
                if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    amount = CSUtils.Instance.GetString_Currency(amountValue);
                }
                else if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER)
                {
                    amount = CSUtils.Instance.GetString_Currency(amountValue);
                }
                else if (billItemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    amount = CSUtils.Instance.GetString_Currency(amountValue);
                }
            }
        }
        return amount;
    }

    /// <summary>
    /// Runs when the registered icon is pressed. The key name and key value come from the control's
    /// UIContents, which are the same values the binding used, and the slot index comes from the
    /// event registration.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long index)
    {
        UIContents ut = a_GO.GetComponent<UIContents>();
        long keyValue = ut.GetKeyValue();
        long keyName = ut.GetKeyname();

        long rewardType = 0;
        if (keyName == 0)
            rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
        else if (keyName == 1)
            rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);

        // A reward type of 0, from an unknown key name or a missing row, opens nothing.
        if (rewardType > 0)
        {
            long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
            long billItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);

            // Ids at or below DEF_INIT_VALUE are treated as empty slots and open no popup.
            if (billItemTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)billItemType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        // Commanders open the s4_4 popup with the commander id.
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, billItemTID, false);
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        long itemType = CSItemBasicInfo.Instance.GetItemType_TID(billItemTID);
                        switch ((LanvoTra.ItemType)itemType)
                        {
                            // Box items and any unlisted item type open the s4_6 popup with the
                            // item id.
                            case LanvoTra.ItemType.BOX:
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, billItemTID, false);
                                break;
                            case LanvoTra.ItemType.STAR:
                                // Star items open the s4_1 text popup with a fixed localized
                                // description instead of an id-based view.
                                string starDesc = CSUtils.GetLocalString("CSG10_5__39");
                                CSS4_1 ss = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                                if (ss != null)
                                    ss.SetText(starDesc);
                                break;
                            default:
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, billItemTID, false);
                                break;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        // Resources reuse the s4_1 text popup and fill it with the description for
                        // the money type, cast from the Billing id.
                        CSS4_1 s2 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                        if (s2 != null)
                            s2.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)billItemTID));
                        break;
                }
            }
        }
    }

    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        // Closes each popup that the press handler can open, checking each name separately.
        // Whichever one the press opened is closed on release, whatever the reward kind was.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }
}
