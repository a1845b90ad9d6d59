/*
 * Lists one row per key of the ManToManReward CSV table in a reusable grid and fills each row's
 * controls with text, sprite names or sprite visibility derived from that key. InitUIManager binds
 * each named control to a handler, and InitUI calls UpdateList, which rebuilds the grid from the
 * table's keys and refreshes every cell. The reward handlers treat keyValue as a ManToManReward
 * key and read its MANTOMAN_REWARD_TYPE as a Billing row id. They then read that Billing row's
 * columns for one of ten item slots, numbered 1 to 10. Icon binding also attaches press and
 * release events: a press opens a detail popup chosen by the slot's item type, and a release
 * closes such popups.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LanvoTra;

public class CSG49_2 : UIManager2
{
	long mRewardType = 1;

	public CSG49_2() {
	}

	/// <summary>
	/// Hands cleanup to the inherited Release when Unity destroys this component.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	// Back key
	public override void OnBackButton() 
	{
		base.OnBackButton();
	}

	// 스페셜 핸들러 등록
	protected override void InitUIManager()
	{
		// The two title labels get fixed localized strings, and their handlers ignore every
		// argument, so the text is the same on every row.
		SpecialControlHandler.Add("g49_2_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_10_1_1_0_Label));
		SpecialControlHandler.Add("g49_2_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_10_1_2_1_2_Label));
		// Reward
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardName));
		// Ten rarity controls, one per item slot; the control with slot digit n is served by the
		// RewardItem handler with the same digit, which passes index n+1 because the Billing
		// columns are numbered from 1 (slot 4 reads BILL_ITEM_TYPE_5 and BILL_ITEM_5).
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Rarity));

		// Icon handlers use the same slot-to-index rule and, besides the sprite name, attach the
		// press and release tooltip events for their cell.
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Icon));

		// Amount labels show the slot's BILL_ITEM_COUNT value formatted as currency text.
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Amount));

		// Grade controls get no text back; their handler works by switching child sprites on and
		// off.
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Grade));
		
		InitButtonHandler();

	}

	protected void InitButtonHandler()
	{
		// The close button is bound by method name to OnBackButton, so it takes the same path as
		// the back key.
		EventButtonAdder("g49_2_1_1_1_CloseBtn", "OnBackButton");
	}

	/// <summary>
	/// Rebuilds the reward list from scratch on each call; if the grid object or its UIReuseGrid
	/// component is missing, it returns without changing anything.
	/// </summary>
	public void UpdateList()
	{
		GameObject go = GetGameObject("g49_2_1_2_0_1_0_Grid");
		if (go == null)		return;

		UIReuseGrid reuseGrid = go.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)		return;

		// The grid is initialised only once; later calls reuse it and only replace its items.
		if ( !reuseGrid.IsInit())
			reuseGrid.InitData();

		// Existing items are removed first, so calling UpdateList again does not append duplicate
		// rows.
		reuseGrid.ClearItem(false);

		// Each key becomes one row, in the order the CSV parser returns them; an empty table
		// leaves the grid empty but still refreshed.
		List<long> rewardList = GetRewardTIDList();
		for( int i=0; i<rewardList.Count; i++)
		{			
			UIReuseContentsData contentsData = new UIReuseContentsData ();
			// Only the reward key is stored per row; the control handlers derive everything else
			// from it by CSV lookups.
			contentsData.SetKeyValue( rewardList[i] );			
			reuseGrid.AddItem(contentsData, false );
		}

		// One refresh after the loop updates all cells at once instead of once per added item.
		reuseGrid.UpdateAllCellData();


		// GetComponentInParent also checks the grid's own object; if no scroll view is found, the
		// position is left as it is.
		UIReuseScrollView scrollView = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if (scrollView) scrollView.ResetPosition();
	}
	
	/// <summary>
	/// Returns the localized string CSG49_2__1 as plain text; the control, key and parameter
	/// arguments are not used.
	/// </summary>
	string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG49_2__1");
	}

	string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG49_2__4");
	}

	/// <summary>
	/// Shows the name of the Billing product that a reward row points to. keyValue selects the
	/// ManToManReward row, its MANTOMAN_REWARD_TYPE is taken as a Billing id, and BILL_PRODUCT_NAME
	/// is read through GetKoreanName. A keyValue or billing id of zero or less leaves the label
	/// empty.
	/// </summary>
	string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 ) 
	{
		resultType = ScriptNameType.StringName;
		String textString = string.Empty;
		
		if( keyValue > 0)
		{
			long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			if( billTid > 0)
			{
				textString = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", billTid);
			}
		}
		
		return textString;
	}
	
	
	/// <summary>
	/// Slot wrappers: slot 0 forwards index 1, up to slot 9, which forwards index 10, since the
	/// shared routines append the index to Billing column names that start at 1.
	/// </summary>
	string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 1 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 2 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 3 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 4 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 5 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 6 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 7 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 8 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 9 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 10 , KeyVar, keyValue, out resultType, par1);
	}
	
	
	
	/// <summary>
	/// Same 0-to-1 offset as the rarity wrappers; the index passed here is also the one attached to
	/// the tooltip events.
	/// </summary>
	string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 1 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 2 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 3 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 4 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 5 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 6 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 7 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 8 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 9 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 10 , KeyVar, keyValue, out resultType, par1);
	}
	
	
	/// <summary>
	/// Amount wrappers use the same offset, so slot 0 reads BILL_ITEM_COUNT_1.
	/// </summary>
	string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 1 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 2 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 3 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 4 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 5 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 6 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 7 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 8 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 9 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 10 , KeyVar, keyValue, out resultType, par1);
	}
	
	
	/// <summary>
	/// Grade wrappers use the same offset, so slot 9 inspects BILL_ITEM_TYPE_10.
	/// </summary>
	string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 1 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 2 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 3 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 4 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 5 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 6 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 7 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 8 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 9 , KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 10 , KeyVar, keyValue, out resultType, par1);
	}
	


	/// <summary>
	/// Returns the grade background sprite name for a slot as an image name. Only slots whose
	/// BILL_ITEM_TYPE_n is an item get a name. Money or command slots, and rows with no positive
	/// key or billing id, get an empty string.
	/// </summary>
	string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{	
		resultType = ScriptNameType.ImageName;
		String textString = string.Empty;
		if (keyValue >  0)
		{
			long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			
			if (billTid > 0)
			{
				// Example: index 3 reads BILL_ITEM_TYPE_3 and BILL_ITEM_3 from Billing row
				// billTid; both lookups run before the type is checked.
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, billTid);				
				long itemTid = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billTid);
				if ( itemType == (int)BillItemType.BILL_ITEM_TYPE_ITEM )
				{
					textString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTid);				
				}			
			}
		}
		
		return textString;
	}
	
	/// <summary>
	/// Returns the icon sprite name for a slot, choosing the lookup by item type: item icons come
	/// from CSItemBasicInfo, money icons from casting the id to MoneyType, and command icons from
	/// CSCMDBasicInfo. Any other type yields an empty string.
	/// </summary>
	string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;		
		String textString = string.Empty;
		if (keyValue > 0)
		{
			long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			if (billTid > 0)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, billTid);
				long itemTid = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billTid);
				if (itemType == (int)BillItemType.BILL_ITEM_TYPE_ITEM)
				{
					textString = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTid);
				}
				else if (itemType == (int)BillItemType.BILL_ITEM_TYPE_MONEY)
				{
					textString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)itemTid);
				}
				else if (itemType == (int)BillItemType.BILL_ITEM_TYPE_CMD)
				{
					textString = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemTid);
				}

				// Events are refreshed whenever billTid is positive, even when the slot's type
				// matched none of the branches above. Earlier events on cgo are removed first,
				// then press and release events are added with this slot index, which the
				// callbacks take as their index argument.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
			
		}

		return textString;		
	}
	
	/// <summary>
	/// Formats BILL_ITEM_COUNT_n for the slot; the three known item types format it the same way.
	/// Any other type, or a missing key or billing id, gives an empty label.
	/// </summary>
	string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		String textString = string.Empty;
		
		if (keyValue > 0)
		{
			long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			
			if (billTid > 0)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, billTid);
				long itemTid = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billTid);	
				long itemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index, billTid);				
				
				if (itemType == (int)BillItemType.BILL_ITEM_TYPE_ITEM)
				{
					textString = CSUtils.Instance.GetString_Currency(itemCount);
				}
				else if (itemType == (int)BillItemType.BILL_ITEM_TYPE_MONEY)
				{
					textString = CSUtils.Instance.GetString_Currency(itemCount);
				}
				else if (itemType == (int)BillItemType.BILL_ITEM_TYPE_CMD)
				{
					textString = CSUtils.Instance.GetString_Currency(itemCount);
				}
			}
		}

		return textString;
	}
	
	/// <summary>
	/// Shows a row of grade marks by toggling the control's child sprites, and returns no text
	/// (result type None, empty string). Nothing happens while the control is inactive in the
	/// hierarchy.
	/// </summary>
	string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
	
		if (a_GO.activeInHierarchy)
		{
			// The true argument includes inactive children, so sprites hidden by an earlier call
			// are found again.
			UISprite[] sprit = a_GO.GetComponentsInChildren<UISprite>(true);
			if (sprit != null)
			{
				// Every mark is hidden first, so a later call with a lower grade does not keep
				// extra marks from the previous one.
				for (int i = 0; i < sprit.Length; ++i)
				{
					sprit[i].gameObject.SetActive(false);
				}
			
				if (a_KeyValue > 0)
				{
					// tempTid holds the number of marks to show; it stays 0 for money slots,
					// material items, unknown types and a non-positive billing id.
					long tempTid = 0L;
					long similarLvl = 0L;
					
					long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", a_KeyValue);
					if (billTid > 0)
					{
						long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, billTid);
						long itemTid = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billTid);
						
						if (itemType == (int)BillItemType.BILL_ITEM_TYPE_ITEM)
						{
							long itemRare = CSItemBasicInfo.Instance.GetItemType_TID(itemTid);
							// Material items show no marks; other items use their current grade,
							// and command slots use their command grade.
							if (CSItemBasicInfo.Instance.IsMaterialType(itemTid) == false)
							{
								tempTid = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTid);
							}							
						}
						else if (itemType == (int)BillItemType.BILL_ITEM_TYPE_CMD)
						{
							tempTid = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemTid);
						}
					}
					
					// Marks are shown again only when the control also carries a UIGrid; without
					// one, all marks stay hidden.
					UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
					if (uiGrid != null)
					{
						// Example: a grade of 3 activates sprites 0, 1 and 2 and sets each one's
						// sprite through SetUISprite, leaving the rest hidden.
						for (int i = 0; i < tempTid; ++i)
						{
							sprit[i].gameObject.SetActive(true);
							if (similarLvl > i)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(sprit[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(sprit[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						
						// NGUI's UIGrid repositions its children on its next update when
						// repositionNow is set, which closes the gaps left by hidden marks.
						uiGrid.repositionNow = true;
					}
				}
			}		
		}		
		return string.Empty;
	}
		
	/// <summary>
	/// Press callback for an icon: it reads the row key from the pressed object's UIContents rather
	/// than from arguments given at binding time, then resolves the slot given by index. Money
	/// opens s4_1 with a resource description, an item opens s4_6, and a command opens s4_4, the
	/// last two given the item id.
	/// </summary>
	void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents content = a_GO.GetComponent<UIContents>();
		
		long a_KeyName = content.GetKeyname();
		long a_KeyValue = content.GetKeyValue();
		// A key or billing id of zero or less opens nothing.
		if (a_KeyValue > 0)
		{
			long billTid = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", a_KeyValue);
			if (billTid > 0)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, billTid);
				long itemTid = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billTid);
				if ( itemType == (int)BillItemType.BILL_ITEM_TYPE_MONEY )
				{
					CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
					
					if (ui != null)
					{
						// Only BRONZE, GOLD and HONOR get a description; any other money type
						// opens s4_1 without setting its text.
						if (itemTid == (int)MoneyType.BRONZE)
						{
							ui.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.BRONZE)  );
						}
						else if (itemTid == (int)MoneyType.GOLD)
						{
							ui.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.GOLD) );
						}
						else if (itemTid == (int)MoneyType.HONOR)
						{
							ui.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.HONOR) );
						}
					}
				}
				else if ( itemType == (int)BillItemType.BILL_ITEM_TYPE_ITEM )
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 	0, 	itemTid);
				}
				else if ( itemType == (int)BillItemType.BILL_ITEM_TYPE_CMD )
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, itemTid);
				}
			}
		}
	}
	
	/// <summary>
	/// Release callback: closes whichever of the three detail popups is open, without checking
	/// which one the press opened and without using the index.
	/// </summary>
	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if ( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true )
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");			
		
		if ( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true )
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");			
		
		if ( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true )
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");			
	}

	/// <summary>
	/// Returns the ManToManReward keys as the parser gives them; the list created first is replaced
	/// by that result.
	/// </summary>
	private List<long> GetRewardTIDList()
	{
		List<long> retList = new List<long>();

		retList = CSVDataParser.Instance.GetColumnKeyList("ManToManReward");

		return retList;
	}

	/// <summary>
	/// Builds a rank-range title for a reward row from localized format strings: group 1 uses
	/// CSG49_2__2 and group 2 uses CSG49_2__3, each formatted with the rank text as its single
	/// argument. Any other group returns an empty string.
	/// </summary>
	private string GetRewardName(long rewardTID)
	{
		string rewardName = string.Empty;

		long groupType = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_GROUP", rewardTID);
		if( groupType == 1)
		{
			rewardName = CSUtils.GetLocalString("CSG49_2__2");
			long from = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_FROM", rewardTID);
			long to = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_TO", rewardTID);

			string rankString = string.Empty;
			// Example: FROM 1 and TO 10 give "1~10", and FROM and TO both 3 give "3".
			if( from == to)
			{
				rankString = from.ToString();
			}
			else
			{
				rankString = from+"~"+to;
			}

			rewardName = string.Format( rewardName, rankString);
		}
		else if( groupType == 2)
		{
			rewardName = CSUtils.GetLocalString("CSG49_2__3");
			long from = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_FROM", rewardTID);
			long to = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_TO", rewardTID);
			
			string rankString = string.Empty;
			// This group writes the range in reverse order, so FROM 1 and TO 10 give "10~1"; equal
			// values still give a single number.
			if( from == to)
			{
				rankString = from.ToString();
			}
			else
			{
				rankString = to+"~"+from;
			}

			rewardName = string.Format( rewardName, rankString);	
		}

		return rewardName;
	}	

	/// <summary>
	/// Public entry that fills the list; calling UpdateList again later rebuilds it from the
	/// current table.
	/// </summary>
	public void InitUI()
	{
		UpdateList();
	}
}
