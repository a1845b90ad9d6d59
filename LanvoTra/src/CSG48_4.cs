/*
 * Shows a popup listing guild war rewards for one result group: InitUI stores the group (1 or 2)
 * and calls UpdateList, which collects the GWarReward rows in that group and loads their keys into
 * a reusable grid. Each grid cell then fills its controls through the name-bound handlers
 * registered in InitUIManager, and each handler receives the cell's row key as keyValue. The
 * reward-slot handlers all follow one path: the row's GWARREWARD_TYPE gives a Billing row, whose
 * BILL_ITEM_TYPE_n, BILL_ITEM_n and BILL_ITEM_COUNT_n columns describe slot n. The icon handler
 * also hooks press and release on the icon, which open and close a tooltip popup for that slot's
 * card, item or currency.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// The list is only built through InitUI, so mRewardType must be set there before UpdateList runs;
/// the cell handlers themselves keep no state and read everything from the tables using the key of
/// the cell being drawn.
/// </summary>
public class CSG48_4 : UIManager2
{
	/// <summary>
	/// Written only by InitUI and passed to GetRewardTIDList, where it is matched against the
	/// GWARREWARD_GROUP column to pick which reward rows appear.
	/// </summary>
	private Int64	mRewardType;	// 보상 범위 (1:승 2:패)
	
	public CSG48_4()
	{

	}

	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	protected override void InitUIManager()
	{		
		// Handlers are looked up by the exact GameObject name, so renaming a control in the prefab
		// silently stops it from being filled.
		SpecialControlHandler.Add("g48_4_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);

		SpecialControlHandler.Add("g48_4_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);
		
		// 보상형태, 등급
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_1_Name",	Onxxx_RewardName);
		// The ten slots per row follow one naming pattern: the digit after "_3_" is the zero-based
		// slot, and the next digit picks the part (1 rarity frame, 2 icon, 3 amount label, 4 grade
		// sprites).
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_1_Rarity",	Onxxx_RewardItem0Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_1_Rarity",	Onxxx_RewardItem1Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_1_Rarity",	Onxxx_RewardItem2Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_1_Rarity",	Onxxx_RewardItem3Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_1_Rarity",	Onxxx_RewardItem4Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_1_Rarity",	Onxxx_RewardItem5Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_1_Rarity",	Onxxx_RewardItem6Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_1_Rarity",	Onxxx_RewardItem7Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_1_Rarity",	Onxxx_RewardItem8Rarity);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_1_Rarity",	Onxxx_RewardItem9Rarity);
		
		// 보상형태 아이콘
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_2_Icon",	Onxxx_RewardItem0Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_2_Icon",	Onxxx_RewardItem1Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_2_Icon",	Onxxx_RewardItem2Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_2_Icon",	Onxxx_RewardItem3Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_2_Icon",	Onxxx_RewardItem4Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_2_Icon",	Onxxx_RewardItem5Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_2_Icon",	Onxxx_RewardItem6Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_2_Icon",	Onxxx_RewardItem7Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_2_Icon",	Onxxx_RewardItem8Icon);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_2_Icon",	Onxxx_RewardItem9Icon);
		
		// 보상 수량
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_3_Label",	Onxxx_RewardItem0Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_3_Label",	Onxxx_RewardItem1Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_3_Label",	Onxxx_RewardItem2Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_3_Label",	Onxxx_RewardItem3Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_3_Label",	Onxxx_RewardItem4Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_3_Label",	Onxxx_RewardItem5Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_3_Label",	Onxxx_RewardItem6Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_3_Label",	Onxxx_RewardItem7Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_3_Label",	Onxxx_RewardItem8Amount);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_3_Label",	Onxxx_RewardItem9Amount);
		
		// 등급
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_4_Grade",	Onxxx_RewardItem0Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_4_Grade",	Onxxx_RewardItem1Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_4_Grade",	Onxxx_RewardItem2Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_4_Grade",	Onxxx_RewardItem3Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_4_Grade",	Onxxx_RewardItem4Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_4_Grade",	Onxxx_RewardItem5Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_4_Grade",	Onxxx_RewardItem6Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_4_Grade",	Onxxx_RewardItem7Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_4_Grade",	Onxxx_RewardItem8Grade);
		SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_4_Grade",	Onxxx_RewardItem9Grade);

		// The close button is bound by method name, so it routes to the OnBackButton override
		// above.
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g48_4_1_1_1_CloseBtn", "OnBackButton");
	}

	public void UpdateList()
	{
		// Returns quietly when the grid object or its UIReuseGrid component is missing, leaving
		// the popup empty rather than throwing.
		GameObject grid = GetGameObject("g48_4_1_2_0_1_0_Grid");
		
		if( grid == null ) return;
		
		UIReuseGrid reuseGrid = grid.GetComponent<UIReuseGrid>();
		
		if( reuseGrid == null ) return;
		
		// The grid is initialised only once, so calling UpdateList again (for example after InitUI
		// with another type) reuses the same grid.
		if ( !reuseGrid.IsInit() )
		{
			reuseGrid.InitData(null);
		}
		
		// 그리드에 있는 재사용 셀 모두 클리어
		reuseGrid.ClearItem(false);
		
		// Existing cells are cleared first, so rebuilding replaces the list instead of appending a
		// second copy of the rows.
		List<long> reward = GetRewardTIDList(mRewardType);
		// UIReuseContentsData에 Realkey로 인덱스 저장한다.
		for(int i=0; i<reward.Count; i++)
		{
			UIReuseContentsData contentsData = new UIReuseContentsData();
			// The GWarReward row key stored here is what later reaches every cell handler as
			// keyValue and what OnPressSelectUI reads back through GetKeyValue.
			contentsData.SetKeyValue(reward[i]);
			
			reuseGrid.AddItem(contentsData, false);
		}
		
		// Items are added without per-item refresh and the cells are redrawn once here, after the
		// whole list is in place.
		reuseGrid.UpdateAllCellData();

		UIReuseScrollView view = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		// The scroll view is optional; when present it is reset so a rebuilt list starts from its
		// first row.
		if(view)
		{
			view.ResetPosition();
		}
	}

	private string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = CSUtils.GetLocalString("CSG48_4__1");
		
		return retStr;
	}
	private string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retStr = CSUtils.GetLocalString("CSG48_4__2");
		
		return retStr;
	}

	/// <summary>
	/// Fills the row title; rows without a positive key show an empty name.
	/// </summary>
	private string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		
		if(keyValue>0)
		{
			// 다국어
			retStr = GetRewardName(keyValue);
		}
		
		return retStr;
	}
	
	/// <summary>
	/// Each wrapper maps the zero-based slot in its control name to the one-based Billing column
	/// suffix, so slot 0 reads BILL_ITEM_TYPE_1 and slot 9 reads BILL_ITEM_TYPE_10.
	/// </summary>
	private string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 0+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 1+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 2+1, KeyVar, keyValue, out resultType, par1);
	}	
	private string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 3+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 4+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 5+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 6+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 7+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 8+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 9+1, KeyVar, keyValue, out resultType, par1);
	}
	
	
	private string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 0+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 1+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 2+1, KeyVar, keyValue, out resultType, par1);
	}	
	private string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 3+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 4+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 5+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 6+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 7+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 8+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 9+1, KeyVar, keyValue, out resultType, par1);
	}
	
	/// <summary>
	/// Same slot mapping as the other wrappers, written as literal 1 to 10 instead of slot+1.
	/// </summary>
	private string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}
	
	private string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 0+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 1+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 2+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 3+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 4+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 5+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 6+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 7+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 8+1, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 9+1, KeyVar, keyValue, out resultType, par1);
	}
	

	/// <summary>
	/// Returns the grade background image name only for item rewards (type 2); card and currency
	/// slots, empty slots and rows with no Billing row all get an empty image name.
	/// </summary>
	private string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string retStr = string.Empty;
		
		if(keyValue>0)
		{
			// GWARREWARD_TYPE holds the Billing row id for this reward row; a value of 0 or less
			// means there is nothing to show and the frame stays empty.
			long rewardTID = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_TYPE", keyValue);
			if(rewardTID>0)
			{
				// 1 카드, 2 아이템, 3 재화
				long type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardTID);
				// 해당 보상물 ITEMTID
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardTID);
				
				
				// 아이템
				if( type == 2 )
				{
					retStr = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
				}
			}
		}
		
		return retStr;
	}
	
	/// <summary>
	/// Picks the icon by reward type: item icon from item data, currency icon from the item TID
	/// cast to MoneyType, card icon from card data, and an empty name for any other type.
	/// </summary>
	private string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string retStr = string.Empty;
		
		if(keyValue>0)
		{
			long rewardTID = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_TYPE", keyValue);
			if(rewardTID>0)
			{
				// 1 카드, 2 아이템, 3 재화
				long type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardTID);
				// 해당 보상물 ITEMTID
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardTID);
				
				
				// 아이템
				if( type == 2 )
				{
					retStr = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
				}
				// 재화
				else if(type == 3)
				{
					retStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)itemTID);
				}
				else if(type == 1)
				{
					retStr = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemTID);
				}
				else
				{
					// error 아이콘 정보 못찾음
					retStr = string.Empty;
				}

				// Tooltip events are registered whenever the Billing row exists, even for an
				// unknown type. Removing the object's existing events before adding keeps a reused
				// cell from keeping handlers from an earlier bind, and the slot index given here
				// is what OnPressSelectUI and OnReleaseSelectUI receive back.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				// The callbacks are found by method name on this object, so renaming
				// OnPressSelectUI or OnReleaseSelectUI breaks the tooltips.
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo,"OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo,"OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}
		
		return retStr;
	}
	
	/// <summary>
	/// Shows the slot's BILL_ITEM_COUNT_n formatted by GetString_Currency for card, item and
	/// currency slots alike; any other type, or a missing row, leaves the label empty.
	/// </summary>
	private string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if(keyValue>0)
		{
			long rewardTID = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_TYPE", keyValue);
			if(rewardTID>0)
			{
				// 1 카드, 2 아이템, 3 재화
				long type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardTID);
				// 해당 보상물 ITEMTID
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardTID);
				// 아이템 수량
				long itemAmount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_"+index, rewardTID);
				

				// 아이템
				if( type == 2 )
				{
					retStr = CSUtils.Instance.GetString_Currency(itemAmount);
				}
				// 재화
				else if(type == 3)
				{
					retStr = CSUtils.Instance.GetString_Currency(itemAmount);
				}
				else if(type == 1)
				{
					retStr = CSUtils.Instance.GetString_Currency(itemAmount);
				}
			}
		}
		
		return retStr;
	}
	
	/// <summary>
	/// Draws the grade as a row of child sprites and returns an empty string with result type None,
	/// because the display is changed directly on the object rather than through the returned name.
	/// </summary>
	private string  Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Nothing is touched while the cell is not active in the hierarchy.
		if(a_GO.activeInHierarchy)
		{
			// 그림 다 꺼지고
			UISprite[] uisprites = a_GO.GetComponentsInChildren<UISprite>(true);
			if(uisprites!=null)
			{
				for(int i=0; i<uisprites.Length; i++)
				{
					// Every child sprite, including already inactive ones, is hidden first so a
					// reused cell never keeps markers from the reward it showed before.
					uisprites[i].gameObject.SetActive(false);
				}
				
				if(a_KeyValue>0)
				{
					Int64 itemType = 0;
					// 보상  전체 티어
					Int64 itemTier = 0;
					
					Int64 rewardTID = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_TYPE", a_KeyValue);
					if(rewardTID>0)
					{
						// 1 카드, 2 아이템, 3 재화
						Int64 type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardTID);
						// 해당 보상물 ITEMTID
						Int64 itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardTID);
						
						
						// 아이템
						if( type == 2 )
						{
							CSItemBasicInfo.Instance.GetItemType_TID(itemTID);
							// 재료는 등급표시 No.
							if(CSItemBasicInfo.Instance.IsMaterialType(itemTID)==false)
							{
								// Material items leave itemTier at 0, so no grade sprites are
								// shown for them; currency and unknown types also stay at 0.
								itemTier = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);
							}
						}
						// 카드
						else if(type == 1)
						{
							itemTier = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemTID);
						}
					}

					UIGrid grid = a_GO.GetComponent<UIGrid>();
					if(grid!=null)
					{
						// One child sprite is turned on per grade level, in child order; for
						// example a grade of 3 shows the first three sprites.
						for(int i=0; i<itemTier; i++)
						{
							uisprites[i].gameObject.SetActive(true);
							
							// 현재 티어보다 아래즉, 시작하지 여기서는 모두 꽉찬 셋.
							if(itemType > i)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(uisprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else	// 비어있는 건
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(uisprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						
						// Asks the UIGrid to lay out its children again, since the number of
						// visible sprites has just changed.
						grid.repositionNow = true;
					}
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Runs on press of a reward icon: index is the one-based Billing slot set when the icon was
	/// bound, and the cell's row key is read from its UIContents to find the same Billing row
	/// again.
	/// </summary>
	private void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents content = a_GO.GetComponent<UIContents>();

		long key = content.GetKeyname();
		long realKey = content.GetKeyValue();
		
		if(realKey>0)
		{
			long rewardTID = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_TYPE", realKey);
			if(rewardTID>0)
			{
				// 1 카드, 2 아이템, 3 재화
				long type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardTID);
				// 해당 보상물 ITEMTID
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardTID);

				// 재화
				if(type == 3)
				{
					// Currency tooltips use the s4_1 popup and get a description text only for
					// HEART, STAMINA and GOLD; any other currency opens the popup without setting
					// its text.
					CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
					
					if(s4_1!=null)
					{
						if(itemTID == (Int64)MoneyType.HEART)
						{
							s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.HEART));
						}
						else if(itemTID == (Int64)MoneyType.STAMINA)
						{
							s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.STAMINA));
						}
						else if(itemTID == (Int64)MoneyType.GOLD)
						{
							s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.GOLD));
						}
					}
				}
				// 아이템
				else if( type == 2 )
				{
					// Item and card tooltips pass the item TID as the popup value, using s4_6 for
					// items and s4_4 for cards.
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID);
				}
				// 카드
				else if(type == 1)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, itemTID);
				}
			}
		}
	}
	
	/// <summary>
	/// Release closes whichever of the three tooltip popups is open, without checking which reward
	/// type opened it, so a single release always clears any tooltip left from a press.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// 카드 툴팁
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}
		
		// 아이템 툴팁
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		// 재화 툴팁
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}

	/// <summary>
	/// rewardType is compared as its decimal string, so type 1 selects the rows whose
	/// GWARREWARD_GROUP cell reads 1; the returned keys are the rows shown in the grid.
	/// </summary>
	private List<long> GetRewardTIDList(long rewardType)
	{
		List<long> rewardTIDs = new List<long>();
		
		rewardTIDs = CSVDataParser.Instance.GetColumnSameList("GWarReward", "GWARREWARD_GROUP", rewardType.ToString());
		
		return rewardTIDs;
	}
	
	/// <summary>
	/// Builds the row title by filling the localized format text CSG48_4__3 with three values: the
	/// win/lose word, the league name and the rank.
	/// </summary>
	private string GetRewardName(long rewardTID)
	{
		string retStr = string.Empty;
		string winLose = string.Empty;
		string leagueName = string.Empty;
		
		// 주어지는 보상은 %s 리그%d강 승리보상		TID : 48140
		retStr = CSUtils.GetLocalString("CSG48_4__3");
		
		// A group of 1 leaves the first argument empty; only group 2 fills it with the text
		// CSG48_4__4, and any other value also leaves it empty.
		long win = CSVDataParser.Instance.GetCSVIntData("GWarReward","GWARREWARD_GROUP", rewardTID);
		if(win==1)
		{
			//승리
		}
		else if(win==2)
		{
			//경기
			winLose = CSUtils.GetLocalString("CSG48_4__4");		
		}
		
		// 뒤에서 두번째 자리
		long league = (rewardTID%100)/10;
		// 마지막 자리수
		long rank = rewardTID%10;		
		
		// The league digit (0 to 9) is turned into display text by the guild manager before
		// formatting.
		leagueName = PlayerData.GuildManager.Instance.GetStrGWarLeagueByLeagueNum(league);

		retStr = string.Format(retStr, winLose, leagueName, rank);

		return retStr;
	}
	
	/// <summary>
	/// Entry point for showing the popup; calling it again with another type rebuilds the list for
	/// that group.
	/// </summary>
	public void InitUI(Int64 type)
	{
		// 1:승 2:패
		mRewardType = type;
		
		// 최종 어떤보상들이 있는지.
		UpdateList();
	}
}
