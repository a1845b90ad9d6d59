/*
 * Fills a reward list window. UpdateList asks a CompeteReward group for its row keys and adds one
 * grid cell per key, and the special control handlers registered in InitUIManager turn each cell's
 * key value into text, image names and grade sprites. Every per-slot handler follows the same
 * chain: the CompeteReward row gives COMPETEREWARD_TYPE, which is a Billing row key, and that
 * Billing row's BILL_ITEM_TYPE_n, BILL_ITEM_n and BILL_ITEM_COUNT_n columns describe reward slot
 * n. Ten slots per reward are wired, and the slot digit 0 to 9 in a control name maps to column
 * suffix 1 to 10. Icon cells register press and release tooltip events, which open a detail popup
 * on press and close it on release.
 */
using System.Collections.Generic;
using System.Linq;
using LanvoTra;
using UnityEngine;

public class CSG21_7 : UIManager2
{
	/// <summary>
	/// CompeteReward group whose rows are listed. UpdateList passes it to GetRewardTIDList, which
	/// compares it as a string against COMPETEREWARD_GROUP, so the default 1 lists rows whose group
	/// column reads "1".
	/// </summary>
	private long mRewardType = 1L;

	public CSG21_7()
	{
	}

	/// <summary>
	/// Calls Release when Unity destroys the component.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// The close button is bound to this method by name in InitButtonHandler.
	/// </summary>
	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	/// <summary>
	/// Maps control names to the handlers that fill them. The digit after the ..._0_0_3_ part (0 to
	/// 9) selects handlers that pass slot index 1 to 10. The digit after that picks the part: 1
	/// rarity background, 2 icon, 3 amount label, 4 grade sprites. For example,
	/// g21_7_1_2_0_1_0_0_3_4_2_Icon goes to Onxxx_RewardItem4Icon, which reads Billing column
	/// BILL_ITEM_TYPE_5.
	/// </summary>
	protected override void InitUIManager()
	{
		this.SpecialControlHandler.Add("g21_7_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g46_10_1_1_0_Label));
		this.SpecialControlHandler.Add("g21_7_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g46_10_1_2_1_2_Label));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardName));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem0Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem1Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem2Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem3Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem4Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem5Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem6Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem7Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem8Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem9Rarity));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem0Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem1Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem2Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem3Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem4Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem5Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem6Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem7Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem8Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem9Icon));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem0Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem1Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem2Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem3Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem4Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem5Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem6Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem7Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem8Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem9Amount));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem0Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem1Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem2Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem3Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem4Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem5Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem6Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem7Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem8Grade));
		this.SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_RewardItem9Grade));

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// The click handler is given as a string, so renaming OnBackButton means changing this
		// string as well.
		EventButtonAdder("g21_7_1_1_1_CloseBtn", "OnBackButton");
	}

	/// <summary>
	/// Rebuilds the reward grid from scratch. It returns quietly if the grid object or its
	/// UIReuseGrid is missing, clears the old items, then adds one entry per CompeteReward row key
	/// of mRewardType before refreshing the cells.
	/// </summary>
	public void UpdateList()
	{
		GameObject rewardGrid = GetGameObject("g21_7_1_2_0_1_0_Grid");
		if (rewardGrid == null) return;

		UIReuseGrid uiGrid = rewardGrid.GetComponent<UIReuseGrid>();
		if (uiGrid == null) return;

		// InitData runs only while the grid reports it is not initialised; later refreshes skip it
		// and only clear and refill the items.
		if (uiGrid.IsInit() == false) uiGrid.InitData(null);
		uiGrid.ClearItem(false);

		// Rows appear in the order the parser returns them; an empty list leaves an empty grid.
		List<long> list = GetRewardTIDList(mRewardType);
		for (int i = 0; i < list.Count; ++i) 
		{
			UIReuseContentsData data = new UIReuseContentsData();
			// Each entry is keyed by a CompeteReward row key, which matches how the handlers below
			// use keyValue.
			data.SetKeyValue(list[i]);
			uiGrid.AddItem(data, false);
		}
		// Cells are refreshed once, after the whole list has been added.
		uiGrid.UpdateAllCellData();

		UIReuseScrollView scrollView = uiGrid.GetComponentInParent<UIReuseScrollView>();
		// Resets the enclosing scroll view if there is one; a grid without a UIReuseScrollView
		// parent skips this.
		if (scrollView) scrollView.ResetPosition();
	}

	#region special control func
	/// <summary>
	/// Static captions: this handler and the next one ignore the cell and return a fixed localized
	/// string as text.
	/// </summary>
	string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_7__1");
	}

	string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_7__3");
	}

	/// <summary>
	/// Header text for a reward row, built from its rank range by GetRewardName. Rows with a key
	/// value of 0 or less get an empty string.
	/// </summary>
	string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
	
		string ScriptString = string.Empty;
		if(keyValue > 0)
			ScriptString = GetRewardName(keyValue);
		return ScriptString;
	}

	#region reward type 1
	/// <summary>
	/// Each slot wrapper forwards to the shared rarity handler with its slot index, which is the
	/// control's slot digit plus one. Slot 0 reads the Billing columns ending in _1, and slot 9
	/// reads those ending in _10.
	/// </summary>
	string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}
	#endregion

	#region reward icon
	/// <summary>
	/// The icon wrappers use the same digit-plus-one mapping. The index they pass is also the index
	/// stored with the icon's tooltip events.
	/// </summary>
	string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}
	#endregion

	#region reward amount
	/// <summary>
	/// The amount wrappers pass index 1 to 10, which selects BILL_ITEM_COUNT_1 to
	/// BILL_ITEM_COUNT_10 in the shared amount handler.
	/// </summary>
	string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}
	#endregion

	#region reward grade
	/// <summary>
	/// The grade wrappers pass index 1 to 10 in the same way to the shared grade handler.
	/// </summary>
	string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		return Onxxx_RewardItemGrade(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}
	#endregion
	#endregion

	#region reward item
	/// <summary>
	/// Returns an image name for the slot's background. Only a slot whose BILL_ITEM_TYPE_n is 2
	/// gets a name, which is the item grade background of BILL_ITEM_n. Any other type, a
	/// non-positive key or a non-positive COMPETEREWARD_TYPE yields an empty image name.
	/// </summary>
	string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;
		
		string ScriptString = string.Empty;

		if(keyValue > 0)
		{
			long ty = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
			// A COMPETEREWARD_TYPE of 0 or less means no Billing row is consulted and the slot
			// stays empty.
			if(ty > 0)
			{
				// string.Concat with the long index builds the column name; for example, index 3
				// gives BILL_ITEM_TYPE_3 and BILL_ITEM_3.
				long iType = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_TYPE_", index), ty);
				long iTID = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_", index), ty);
				if(iType == 2)
				{
					ScriptString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(iTID);
				}
			}
		}

		return ScriptString;
	}

	/// <summary>
	/// Picks the icon source by BILL_ITEM_TYPE_n. Type 2 resolves BILL_ITEM_n through item info,
	/// type 3 casts it to MoneyType for a money icon, and type 1 goes through CSCMDBasicInfo. Other
	/// types leave the image name empty but still receive the tooltip events below.
	/// </summary>
	string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;
		
		string ScriptString = string.Empty;

		if(keyValue > 0)
		{
			long ty = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
			if(ty > 0)
			{
				long iType = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_TYPE_", index), ty);
				long iTID = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_", index), ty);
				if(iType == 2)
				{
					ScriptString = CSItemBasicInfo.Instance.GetItemIconName_TID(iTID);
				}
				else if(iType == 3)
				{
					ScriptString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)iTID);
				}
				else if(iType == 1)
				{
					ScriptString = CSCMDBasicInfo.Instance.GetCMDIconName_TID(iTID);
				}


				// Existing tooltip events on the icon are removed before the press and release
				// pair is added, each carrying the slot index. The handlers are named by string,
				// so renaming OnPressSelectUI or OnReleaseSelectUI means changing these strings
				// too.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", LanvoTra.CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}

		return ScriptString;
	}

	/// <summary>
	/// Text for the slot's count, read from BILL_ITEM_COUNT_n of the same Billing row. A key of 0
	/// or less, or a COMPETEREWARD_TYPE of 0 or less, returns an empty label.
	/// </summary>
	string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;

		string ScriptString = string.Empty;
		if(keyValue > 0)
		{
			long ty = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
			if(ty > 0)
			{
				long iType = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_TYPE_", index), ty);
				long iTID = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_", index), ty);
				// The count is read for every slot, but it is only shown for item, currency and
				// unit rewards; anything else leaves the label empty.
				long count = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_COUNT_", index), ty);
				if(iType == 2)
				{
					ScriptString = CSUtils.Instance.GetString_Currency(count);
				}
				else if(iType == 3)
				{
					ScriptString = CSUtils.Instance.GetString_Currency(count);
				}
				else if(iType == 1)
				{
					ScriptString = CSUtils.Instance.GetString_Currency(count);
				}
			}
		}

		return ScriptString;
	}

	/// <summary>
	/// Drives grade sprites directly rather than returning a value: resultType is None and the
	/// result is an empty string. When the control is active in the hierarchy, it hides every
	/// UISprite under it, then shows the first grade sprites in child order and asks the UIGrid to
	/// reposition them. For example, grade 3 shows sprites 0, 1 and 2 and leaves the rest hidden.
	/// </summary>
	string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
    
		// inactive all grade sprites
		if (a_GO.activeInHierarchy == true)
		{
			// Passing true includes inactive children, so sprites hidden by an earlier call are
			// found again. Unity's GetComponentsInChildren also returns a sprite on a_GO itself.
			UISprite[] cShow = a_GO.GetComponentsInChildren<UISprite>(true);
			if (cShow != null)
			{
				for (int i = 0; i < cShow.Length; ++i)
				{
					cShow[i].gameObject.SetActive(false);
				}

				
				// Hiding happens before the key check, so an empty cell (key 0 or less) ends with
				// every grade sprite hidden.
				if (a_KeyValue > 0)
				{
					long grade = 0;
					long curGrade = 0;

					long ty = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", a_KeyValue);
					if(ty > 0)
					{
						long iType = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_TYPE_", index), ty);
						long iTID = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_", index), ty);
						if(iType == 2)
						{
							long itemType = CSItemBasicInfo.Instance.GetItemType_TID(iTID);
							// Material items keep grade 0 and show no sprites. Type 3 rewards have
							// no grade branch, so they also stay at 0.
							if(CSItemBasicInfo.Instance.IsMaterialType(iTID) == false)
							{
								grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(iTID);
							}
						}
						else if(iType == 1)
						{
							grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(iTID);
						}
					}

					// Without a UIGrid on the control, the sprites stay hidden even when a grade
					// was found.
					UIGrid gridObj = a_GO.GetComponent<UIGrid>();
					if (gridObj != null)
					{
						for (int i = 0; i < grade; i++)
						{
							cShow[i].gameObject.SetActive(true);
							if (curGrade > i)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(cShow[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(cShow[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						// repositionNow makes the UIGrid lay out its children again after the hide
						// and show pass.
						gridObj.repositionNow = true;
					}
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Opens a detail popup for the pressed reward slot. The key value comes from the UIContents on
	/// the pressed object, and index is the slot index given when the event was added. The same
	/// CompeteReward-to-Billing chain picks the popup: type 3 opens s4_1 with a resource
	/// description, type 2 opens s4_6 and type 1 opens s4_4, both with BILL_ITEM_n as the value.
	/// </summary>
	private void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents mContents = a_GO.GetComponent<UIContents>();
		long keyItem = mContents.GetKeyname();
		long keyValue = mContents.GetKeyValue();

		if(keyValue > 0)
		{
			long ty = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
			if(ty > 0)
			{
				long iType = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_TYPE_", index), ty);
				long iTID = CSVDataParser.Instance.GetCSVIntData("Billing", string.Concat("BILL_ITEM_", index), ty);
				if(iType == 3)
				{
					// UIOpen's result is cast to CSS4_1; if it is null, no text is set.
					CSS4_1 s4Win = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if(s4Win != null)
					{
						// Only these three MoneyType values get a description. Any other currency
						// opens s4_1 without text being set here.
						if(iTID == 20)
						{
							s4Win.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)20));
						}
						else if(iTID == 40)
						{
							s4Win.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)40));
						}
						else if(iTID == 10)
						{
							s4Win.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)10));
						}
					}
				}
				else if(iType == 2)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, iTID, false);
				}
				else if(iType == 1)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, iTID, false);
				}
			}
		}
	}

	/// <summary>
	/// Closes whichever of the three detail popups is open without looking at the slot again, so a
	/// popup opened by OnPressSelectUI closes on release whatever its type. Each close is guarded
	/// by IsUIManger, so a release with no popup open does nothing.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
	#endregion

	#region data
	/// <summary>
	/// Returns the CompeteReward row keys whose COMPETEREWARD_GROUP column equals rewardType
	/// written in decimal. The empty list created first is replaced by the parser's result, so the
	/// caller gets whatever list the parser returns.
	/// </summary>
	private List<long> GetRewardTIDList(long rewardType)
	{
		List<long> list = new List<long>();
		list = CSVDataParser.Instance.GetColumnSameList("CompeteReward", "COMPETEREWARD_GROUP", rewardType.ToString());			
		return list;
	}

	/// <summary>
	/// Fills placeholder {0} of the localized template CSG21_7__2 with the rank range of the reward
	/// row. Equal bounds give one number, so ranks 3 to 3 produce "3". Different bounds are joined
	/// with a tilde, so 4 and 10 produce "4~10".
	/// </summary>
	private string GetRewardName(long rewardTID)
	{
		string reward = CSUtils.GetLocalString("CSG21_7__2");
		long fromNum = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_RANK_FROM", rewardTID);
		long toNum = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_RANK_TO", rewardTID);

		string range = string.Empty;
		if(fromNum == toNum) // Y1
		{
			range = fromNum.ToString();
		}
		else // Y1~Y2
		{
			range = string.Concat(fromNum, "~", toNum);
		}

		reward = string.Format(reward, range);

		return reward;
	}
	#endregion

	#region etc
	/// <summary>
	/// Public entry point that fills the list; it only rebuilds the grid through UpdateList.
	/// </summary>
	public void InitUI()
	{
		UpdateList();

	}
	#endregion
}
