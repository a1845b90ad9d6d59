/*
 * Shows the reward table for a raid boss. InitUI stores a boss position ID and level, and
 * UpdateList fills a reusable grid with one cell per matching RaidRandomReward row.
 * GetRewardInfoTIDList picks those rows by position ID and inclusive level range, and puts the
 * rank type 1 and 2 rows in front. The handlers registered in InitUIManager fill each cell's
 * controls: they read keyValue as the row key and look up per-slot columns whose names end in a
 * slot number from 1 to 10. The icon handler also binds press and release callbacks, which open
 * and close a detail popup for the reward under the pointer.
 */
using System.Collections.Generic;

using UnityEngine;

public class CSG46_10 : UIManager2
{
	#region Member Variables
    /// <summary>
    /// Position ID used to select RaidRandomReward rows through the RAIDRANDOM_REWARD_TPOS_ID
    /// column. It stays 0 until InitUI sets it, so a list built before then only finds rows whose
    /// position column reads "0".
    /// </summary>
    private long m_BossTposID = 0L;
    /// <summary>
    /// Boss level compared against each row's inclusive ENEMYLV_FROM to ENEMYLV_TO range. InitUI
    /// sets it and uses 1 when the caller leaves the level out.
    /// </summary>
    private long m_BossLevel = 0L;
	#endregion	// Member Variables

	#region Constructor
	public CSG46_10()
	{
	}

    // 객체 파괴자.
    protected override void OnDestroy ()
    {
        // Teardown is left to the base class Release; this override does nothing else.
        Release();
    }
    #endregion	// Constructor


	#region Base Class
	public override void OnBackButton()
    {
        // Only forwards to the base behaviour. InitButtonHandler binds the close button to this
        // method by its name, so renaming it would leave that button without a handler.
        base.OnBackButton();
    }
	#endregion	// Base Class


	#region Logic
    /// <summary>
    /// Maps control names in the prefab to the handlers that produce their text or image names.
    /// Each of the ten slot columns in the names gets its own set of wrappers, and those wrappers
    /// shift the slot to a 1-based index for the CSV column suffix. The name strings must match the
    /// prefab's control names character for character.
    /// </summary>
    protected override void InitUIManager()
    {
        // 특수 컨트롤 초기화
        //================================================================
        SpecialControlHandler.Add("g46_10_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);
        // Second fixed label, filled from a localized string that does not depend on the row.
        SpecialControlHandler.Add("g46_10_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);
        // Row heading: Onxxx_RewardName turns the row's rank type into the heading text.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_1_Name", Onxxx_RewardName);
        // Ten reward slots per row, each with rarity, icon, amount and grade controls. In these
        // names the digit after _3_ is the slot (0 to 9), and the next digit picks the control
        // kind: 1 rarity, 2 icon, 3 amount, 4 grade.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_1_Rarity", Onxxx_RewardItem0Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_1_Rarity", Onxxx_RewardItem1Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_1_Rarity", Onxxx_RewardItem2Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_1_Rarity", Onxxx_RewardItem3Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_1_Rarity", Onxxx_RewardItem4Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_1_Rarity", Onxxx_RewardItem5Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_1_Rarity", Onxxx_RewardItem6Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_1_Rarity", Onxxx_RewardItem7Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_1_Rarity", Onxxx_RewardItem8Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_1_Rarity", Onxxx_RewardItem9Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_2_Icon", Onxxx_RewardItem0Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_2_Icon", Onxxx_RewardItem1Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_2_Icon", Onxxx_RewardItem2Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_2_Icon", Onxxx_RewardItem3Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_2_Icon", Onxxx_RewardItem4Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_2_Icon", Onxxx_RewardItem5Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_2_Icon", Onxxx_RewardItem6Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_2_Icon", Onxxx_RewardItem7Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_2_Icon", Onxxx_RewardItem8Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_2_Icon", Onxxx_RewardItem9Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_3_Label", Onxxx_RewardItem0Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_3_Label", Onxxx_RewardItem1Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_3_Label", Onxxx_RewardItem2Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_3_Label", Onxxx_RewardItem3Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_3_Label", Onxxx_RewardItem4Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_3_Label", Onxxx_RewardItem5Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_3_Label", Onxxx_RewardItem6Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_3_Label", Onxxx_RewardItem7Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_3_Label", Onxxx_RewardItem8Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_3_Label", Onxxx_RewardItem9Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_4_Grade", Onxxx_RewardItem0Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_4_Grade", Onxxx_RewardItem1Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_4_Grade", Onxxx_RewardItem2Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_4_Grade", Onxxx_RewardItem3Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_4_Grade", Onxxx_RewardItem4Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_4_Grade", Onxxx_RewardItem5Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_4_Grade", Onxxx_RewardItem6Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_4_Grade", Onxxx_RewardItem7Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_4_Grade", Onxxx_RewardItem8Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_4_Grade", Onxxx_RewardItem9Grade);

        // 버턴 핸들러 초기화
        InitButtonHandler();
    }


    // 버턴 핸들러 초기화
    protected void InitButtonHandler()
    {
        //-------------------------------------------------
        // 닫기 버튼
        EventButtonAdder("g46_10_1_1_1_CloseBtn", "OnBackButton");
    }


    /// <summary>
    /// Rebuilds the grid from m_BossTposID and m_BossLevel. The grid is initialised once, then
    /// emptied and refilled with one data entry per reward TID. UpdateAllCellData is called a
    /// single time, after every entry has been added.
    /// </summary>
    public void UpdateList()
    {
        // If the grid object or its UIReuseGrid component is missing, the method returns without
        // touching the list.
        GameObject go = GetGameObject("g46_10_1_2_0_1_0_Grid");
        if (go == null)
            return;

        UIReuseGrid Grid = go.GetComponent<UIReuseGrid>();
        if (Grid == null)
            return;

        // InitData runs only while the grid reports it is not yet initialised, so later refreshes
        // reuse the same grid setup.
        if (!Grid.IsInit())
            Grid.InitData(null);

        // The grid is emptied before refilling, so the entries after this point are exactly the
        // TIDs returned below.
        Grid.ClearItem(false);

        // The returned order is kept in the grid: the rank type 1 row, then the rank type 2 row,
        // then the rank type 0 rows in table order.
        List<long> rewardInfoTIDList = GetRewardInfoTIDList(m_BossTposID, m_BossLevel);
        for (int i = 0; i < rewardInfoTIDList.Count; ++i)
        {
            UIReuseContentsData cellReuse = new UIReuseContentsData();
            // The TID becomes the cell's key value. The slot handlers later receive it as keyValue
            // and use it as the RaidRandomReward row key.
            cellReuse.SetKeyValue(rewardInfoTIDList[i]);
            Grid.AddItem(cellReuse, false);
        }
        Grid.UpdateAllCellData();

        // The scroll position is reset after a refill, but only when a UIReuseScrollView sits
        // above the grid.
        UIReuseScrollView reuseScrollView = Grid.GetComponentInParent<UIReuseScrollView>();
        if (reuseScrollView)
        {
            reuseScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Title label. It ignores the cell and row arguments and always returns the same localized
    /// string as text.
    /// </summary>
    string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = CSUtils.GetLocalString("CSG46_10__1");

        return str;
    }

    /// <summary>
    /// Same pattern as the title: a fixed localized string that does not change with the row.
    /// </summary>
    string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = CSUtils.GetLocalString("CSG46_10__5");

        return str;
    }

    /// <summary>
    /// Produces a row heading from GetRewardName when keyValue is a positive row key. For 0 or a
    /// negative key the label gets an empty string.
    /// </summary>
    string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        if (keyValue > 0L)
        {
            name = GetRewardName(keyValue);
        }

        return name;
    }

    /// <summary>
    /// Slot 0 wrapper passes 1 as index, so it reads the columns ending in _1. Each of the nine
    /// wrappers after it adds one, up to slot 9, which reads the _10 columns.
    /// </summary>
    string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }



    /// <summary>
    /// Icon wrappers follow the same shift: slot n passes n + 1, so icon control 0 reads the _1
    /// columns and icon control 9 reads the _10 columns.
    /// </summary>
    string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }



    /// <summary>
    /// Amount wrappers: slot n passes index n + 1, like the rarity and icon wrappers.
    /// </summary>
    string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Grade wrappers. The GameObject passed through is the grade container whose child sprites
    /// Onxxx_RewardItemGrade switches on and off.
    /// </summary>
    string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }



    /// <summary>
    /// Returns the grade background image name for an item reward. A slot counts only when its
    /// RAIDRANDOM_REWARD_RATE_&lt;index&gt; is above 0, and even then only class type 2 yields a
    /// name, taken from the item TID stored in the detail-type column. Every other case, including
    /// a keyValue of 0, returns an empty image name. Example: index 3 reads
    /// RAIDRANDOM_REWARD_RATE_3; with class type 2 and detail 5001, the result is the grade
    /// background for item 5001.
    /// </summary>
    string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string textureName = string.Empty;

        if (keyValue > 0L)
        {
            long RAIDRANDOM_REWARD_RATE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (RAIDRANDOM_REWARD_RATE > 0L)
            {
                // The class type picks the kind of reward (the icon handler treats 2 as an item, 3
                // as money and 1 as a CMD entry). The detail type holds that reward's ID in the
                // matching table.
                long RAIDRANDOM_REWARD_CLASS_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long RAIDRANDOM_REWARD_DEATIL_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                if (RAIDRANDOM_REWARD_CLASS_TYPE == 2)
                {
                    textureName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                }
            }
        }

        return textureName;
    }

    /// <summary>
    /// Chooses an icon by class type. Type 2 reads the item icon of the detail value. Type 3 casts
    /// the detail value to LanvoTra.MoneyType and asks for that money icon. Type 1 reads the CMD
    /// icon. Any other class type leaves the name empty, but still reaches the tooltip binding
    /// below, because that binding depends only on the rate check.
    /// </summary>
    string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string textureName = string.Empty;

        if (keyValue > 0L)
        {
            long RAIDRANDOM_REWARD_RATE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (RAIDRANDOM_REWARD_RATE > 0L)
            {
                long RAIDRANDOM_REWARD_CLASS_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long RAIDRANDOM_REWARD_DEATIL_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                if (RAIDRANDOM_REWARD_CLASS_TYPE == 2)
                {
                    textureName = CSItemBasicInfo.Instance.GetItemIconName_TID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                }
                else if (RAIDRANDOM_REWARD_CLASS_TYPE == 3)
                {
                    textureName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)RAIDRANDOM_REWARD_DEATIL_TYPE);
                }
                else if (RAIDRANDOM_REWARD_CLASS_TYPE == 1)
                {
                    textureName = CSCMDBasicInfo.Instance.GetCMDIconName_TID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                }

                // The events already on this cell object are removed before the two new ones are
                // added, and index is stored with them. OnPressSelectUI later receives that same
                // 1-based slot index and uses it to read the matching columns.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }

        return textureName;
    }

    /// <summary>
    /// Returns the reward count formatted by GetString_Currency. Class types 2 and 3 always show
    /// it. For any other class type the count is shown only when the detail type equals 1. Example:
    /// class 1 with detail 1 and count 500 shows the formatted 500, while class 1 with detail 7
    /// shows an empty label.
    /// </summary>
    string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string stringName = string.Empty;

        if (keyValue > 0L)
        {
            long RAIDRANDOM_REWARD_RATE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (RAIDRANDOM_REWARD_RATE > 0L)
            {
                long RAIDRANDOM_REWARD_CLASS_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long RAIDRANDOM_REWARD_DEATIL_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                // Only the amount handler reads the COUNT column, and it formats the count the
                // same way in each branch that shows it.
                long RAIDRANDOM_REWARD_COUNT = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_COUNT_" + index, keyValue);

                if (RAIDRANDOM_REWARD_CLASS_TYPE == 2)
                {
                    stringName = CSUtils.Instance.GetString_Currency(RAIDRANDOM_REWARD_COUNT);
                }
                else if (RAIDRANDOM_REWARD_CLASS_TYPE == 3)
                {
                    stringName = CSUtils.Instance.GetString_Currency(RAIDRANDOM_REWARD_COUNT);
                }
                else if (RAIDRANDOM_REWARD_DEATIL_TYPE == 1)
                {      //PT 황고를 쓰기 때문에 하드 코딩으로 처리
                    stringName = CSUtils.Instance.GetString_Currency(RAIDRANDOM_REWARD_COUNT);
                }
            }
        }

        return stringName;
    }

    /// <summary>
    /// Sets up the grade sprites under a_GO and returns an empty string with result type None, so
    /// its only effect is on the child sprites. Nothing happens while a_GO is inactive in the
    /// hierarchy. Otherwise every child sprite is hidden first, and then the first N are shown
    /// again, where N is the criteria grade found for the slot.
    /// </summary>
    string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            // The true argument also collects inactive children, so sprites hidden by an earlier
            // refresh can be switched back on.
            UISprite[] childSprite = a_GO.GetComponentsInChildren<UISprite>(true);
            if (childSprite != null)
            {
                for (int i = 0; i < childSprite.Length; ++i)
                {
                    // Because everything is hidden first, a slot with no grade, or a row with
                    // keyValue 0, ends with no sprite visible.
                    childSprite[i].gameObject.SetActive(false);
                }

                if (a_KeyValue > 0L)
                {
                    // This value stays 0 within the method, so in the loop below i is never less
                    // than it, and each shown sprite gets Common_1033.
                    long RAIDRANDOM_REWARD_GRADE = 0L;
                    // Number of sprites to show. It stays 0 unless the slot has a positive rate
                    // and its class type yields a grade.
                    long RAIDRANDOM_REWARD_CRITERIA_GRADE = 0L;

                    long RAIDRANDOM_REWARD_RATE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, a_KeyValue);
                    if (RAIDRANDOM_REWARD_RATE > 0L)
                    {
                        long RAIDRANDOM_REWARD_CLASS_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, a_KeyValue);
                        long RAIDRANDOM_REWARD_DEATIL_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, a_KeyValue);
                        long RAIDRANDOM_REWARD_COUNT = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_COUNT_" + index, a_KeyValue);

                        if (RAIDRANDOM_REWARD_CLASS_TYPE == 2)
                        {
                            long itemType = CSItemBasicInfo.Instance.GetItemType_TID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                            // Material items keep the count at 0 and show no grade sprites; other
                            // items use their current grade from the item table.
                            if (CSItemBasicInfo.Instance.IsMaterialType(RAIDRANDOM_REWARD_DEATIL_TYPE) == false)
                            {
                                RAIDRANDOM_REWARD_CRITERIA_GRADE = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                            }
                        }
                        else if (RAIDRANDOM_REWARD_CLASS_TYPE == 1)
                        {
                            // Class type 1 takes the grade of the CMD entry named by the detail
                            // value. Class 3 and any other type keep the count at 0.
                            RAIDRANDOM_REWARD_CRITERIA_GRADE = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(RAIDRANDOM_REWARD_DEATIL_TYPE);
                        }
                    }

                    // The sprites are switched on only when a_GO also carries a UIGrid; without
                    // one they all stay hidden.
                    UIGrid UIGrid = a_GO.GetComponent<UIGrid>();
                    if (UIGrid != null)
                    {
                        // The loop indexes childSprite directly, so a_GO must hold at least as
                        // many sprites as the grade. Example: a criteria grade of 3 shows
                        // childSprite[0], [1] and [2], each set to Common_1033.
                        for (int i = 0; i < RAIDRANDOM_REWARD_CRITERIA_GRADE; ++i)
                        {
                            childSprite[i].gameObject.SetActive(true);
                            if (RAIDRANDOM_REWARD_GRADE > i)
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(childSprite[i].gameObject, "Common_1034");
                            }
                            else
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(childSprite[i].gameObject, "Common_1033");
                            }
                        }
                        // Setting repositionNow makes NGUI's UIGrid lay out its children again, so
                        // the changed set of visible sprites is arranged on the grid's next
                        // update.
                        UIGrid.repositionNow = true;
                    }
                }
            }
        }

        return string.Empty;
    }

    // 마우스 포인터를 아이템위로 갔을떄
    void OnPressSelectUI(GameObject a_GO, long index)
    {
        // a_GO is the object registered in Onxxx_RewardItemIcon. Its UIContents supplies the row
        // key, and index is the 1-based slot stored with the event.
        UIContents UI = a_GO.GetComponent<UIContents>();

        long keyName = UI.GetKeyname();
        long keyValue = UI.GetKeyValue();

        // Opens a detail popup based on the class type. Type 3 opens s4_1 and sets a description
        // for REWARD_GOLD2, CHAOS_POINT or PT_COIN_ID; any other money type opens s4_1 with no
        // text set. Type 2 opens s4_6 and type 1 opens s4_4, each given the detail value.
        if (keyValue > 0L)
        {
            long RAIDRANDOM_REWARD_RATE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (RAIDRANDOM_REWARD_RATE > 0L)
            {
                long RAIDRANDOM_REWARD_CLASS_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long RAIDRANDOM_REWARD_DEATIL_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                if (RAIDRANDOM_REWARD_CLASS_TYPE == 3)
                {
                    // The opened window is cast to CSS4_1. The null check below skips SetText when
                    // no window comes back.
                    CSS4_1 s41UI = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);

                    if (s41UI != null)
                    {
                        if ((LanvoTra.MoneyType)RAIDRANDOM_REWARD_DEATIL_TYPE == LanvoTra.MoneyType.REWARD_GOLD2)
                        {
                            s41UI.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.REWARD_GOLD2));
                        }
                        else if ((LanvoTra.MoneyType)RAIDRANDOM_REWARD_DEATIL_TYPE == LanvoTra.MoneyType.CHAOS_POINT)
                        {
                            s41UI.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.CHAOS_POINT));
                        }
                        else if ((LanvoTra.MoneyType)RAIDRANDOM_REWARD_DEATIL_TYPE == LanvoTra.MoneyType.PT_COIN_ID)
                        {
                            s41UI.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.PT_COIN_ID));
                        }
                    }
                }
                else if (RAIDRANDOM_REWARD_CLASS_TYPE == 2)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, RAIDRANDOM_REWARD_DEATIL_TYPE, false);
                }
                else if (RAIDRANDOM_REWARD_CLASS_TYPE == 1)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, RAIDRANDOM_REWARD_DEATIL_TYPE, false);
                }
            }
        }
    }

    // 마우스 포인터가 아이템을 벗어났을때
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        // Closes whichever of the three popups that OnPressSelectUI can open is currently shown.
        // Neither argument is used, so any release closes all three.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }

    /// <summary>
    /// Collects the reward rows to show for a boss position and level. Rows are first selected by
    /// the TPOS_ID column, compared as text, and then kept only if the level lies in their
    /// inclusive enemy level range. Rank type 0 rows keep their table order. For rank types 1 and
    /// 2, only the last matching row of each is kept, and it is moved to the front. Rows of any
    /// other rank type are dropped.
    /// </summary>
    List<long> GetRewardInfoTIDList(long a_tposID, long a_BossLevel)
    {
        List<long> returnRewardTIDList = new List<long>();

        // These hold the matched rank type 1 and rank type 2 TIDs. A value of 0 means none
        // matched, which is why the inserts below check for a value above 0.
        long tempFindKey = 0L;
        long tempFindKey2 = 0L;

        List<long> rewardTIDList = CSVDataParser.Instance.GetColumnSameList("RaidRandomReward", "RAIDRANDOM_REWARD_TPOS_ID", a_tposID.ToString());
        for (int i = 0; i < rewardTIDList.Count; ++i)
        {
            long RAIDRANDOM_REWARD_ENEMYLV_FROM = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_FROM", rewardTIDList[i]);
            long RAIDRANDOM_REWARD_ENEMYLV_TO = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_TO", rewardTIDList[i]);

            // The range is inclusive on both ends: with FROM 10 and TO 20, levels 10 and 20 both
            // match and 21 does not.
            if (RAIDRANDOM_REWARD_ENEMYLV_FROM <= a_BossLevel && a_BossLevel <= RAIDRANDOM_REWARD_ENEMYLV_TO)
            {
                long RAIDRANDOM_REWARD_RANK_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", rewardTIDList[i]);
                if (RAIDRANDOM_REWARD_RANK_TYPE == 1L)
                {
                    // A later rank type 1 row overwrites an earlier one, so at most one such row
                    // reaches the list; rank type 2 behaves the same way.
                    tempFindKey = rewardTIDList[i];
                    continue;
                }
                else if (RAIDRANDOM_REWARD_RANK_TYPE == 2L)
                {
                    tempFindKey2 = rewardTIDList[i];
                    continue;
                }
                else if (RAIDRANDOM_REWARD_RANK_TYPE == 0L)
                {
                    returnRewardTIDList.Add(rewardTIDList[i]);
                    continue;
                }
            }
        }
        // Type 2 is inserted at position 0 before type 1, so type 1 ends up first. Example:
        // matching rows A (type 0), B (type 1), C (type 2) and D (type 0) give [B, C, A, D].
        if (tempFindKey2 > 0L)
        {
            returnRewardTIDList.Insert(0, tempFindKey2);
        }
        if (tempFindKey > 0L)
        {
            returnRewardTIDList.Insert(0, tempFindKey);
        }

        return returnRewardTIDList;
    }

    /// <summary>
    /// Builds the row heading from the rank type. Types 1 and 2 use fixed localized strings, type 0
    /// uses a localized format filled with the rank range, and any other type gives an empty
    /// string.
    /// </summary>
    string GetRewardName(long rewardTID)
    {
        string rewardName = string.Empty;

        long RAIDRANDOM_REWARD_RANK_TYPE = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", rewardTID);
        if (RAIDRANDOM_REWARD_RANK_TYPE == 1L)
        {
            rewardName = CSUtils.GetLocalString("CSG46_10__2");
        }
        else if (RAIDRANDOM_REWARD_RANK_TYPE == 2L)
        {
            rewardName = CSUtils.GetLocalString("CSG46_10__3");
        }
        else if (RAIDRANDOM_REWARD_RANK_TYPE == 0L)
        {
            rewardName = CSUtils.GetLocalString("CSG46_10__4");

            long RAIDRANDOM_REWARD_RANK_FROM  = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_FROM", rewardTID);
            long RAIDRANDOM_REWARD_RANK_TO = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TO", rewardTID);

            string RAIDRANDOM_REWARD_RANK = string.Empty;
            // A single rank prints as one number and a span prints as FROM~TO. Example: FROM 4 and
            // TO 4 give "4", while FROM 4 and TO 10 give "4~10".
            if (RAIDRANDOM_REWARD_RANK_FROM == RAIDRANDOM_REWARD_RANK_TO)
            {
                RAIDRANDOM_REWARD_RANK = RAIDRANDOM_REWARD_RANK_FROM.ToString();
            }
            else
            {
                RAIDRANDOM_REWARD_RANK = RAIDRANDOM_REWARD_RANK_FROM + "~" + RAIDRANDOM_REWARD_RANK_TO;
            }

            // string.Format places the rank text into the {0} placeholder of the localized string.
            rewardName = string.Format(rewardName, RAIDRANDOM_REWARD_RANK);
        }

        return rewardName;
    }

	/// <summary>
	/// Both fields are set before UpdateList runs, because GetRewardInfoTIDList reads them. Calling
	/// this again with other values rebuilds the same grid for the new boss and level.
	/// </summary>
	public void InitUI(long a_BossTposID, long a_BossLevel = 1L)
	{
        m_BossTposID = a_BossTposID;
        m_BossLevel = a_BossLevel;

        UpdateList();
	}
	#endregion	// Logic
}
