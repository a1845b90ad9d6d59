/*
 * Fills in a ranked reward list: each row's key value selects a row of the "ChaosReward" CSV
 * table, and the handlers return the text or image name that each named control should show.
 * InitUIManager maps control names to handlers in SpecialControlHandler. Each row has six reward
 * slots, and each slot has rarity, icon, grade and count controls, all forwarded with a slot index
 * to four shared methods. Each handler reports through its out parameter whether the returned
 * string is a text, an image name or neither. The icon method also binds press and release tooltip
 * events to OnPressSelectUI and OnReleaseSelectUI, which open a detail popup on press and close
 * the s4_4, s4_6 and s4_1 popups on release.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Declares no fields, so every handler works only from the key value it is handed; the same
/// handlers can therefore serve every row of the list.
/// </summary>
public class CSG1_40 : UIManager2 {

	public CSG1_40()
		: base() {

	}

	/// <summary>
	/// Calls the inherited Release when Unity destroys the object; this override does not call the
	/// base OnDestroy itself.
	/// </summary>
	override protected void OnDestroy() {
		Release();
	}

	public override void OnBackButton() {
		base.OnBackButton();
	}

	#region 핸들러 초기화
	/// <summary>
	/// Control names follow g1_40_0_3_N_M: N (0 to 5) is the reward slot, which is passed on as
	/// index N+1, and M picks the field (1 rarity, 2 icon, 3 grade, 4 count). For example,
	/// "g1_40_0_3_2_3_Grade" maps to Onxxx_g44_3_0_3_2_3_Grade, which calls Onxxx_ReturnItemGrade
	/// with index 3 and so reads CHAOSREWARD_CLASS_TYPE_3. Adding a slot needs both a wrapper
	/// method and a registration line here.
	/// </summary>
	override protected void InitUIManager() {

		SpecialControlHandler.Add("g1_40_0_Window", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_Window));
		SpecialControlHandler.Add("g1_40_0_1_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_1_Label));                      	
		SpecialControlHandler.Add("g1_40_0_3_0_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_0_1_Rarity));                
		SpecialControlHandler.Add("g1_40_0_3_1_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_1_1_Rarity));             
		SpecialControlHandler.Add("g1_40_0_3_2_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_2_1_Rarity));                      	
		SpecialControlHandler.Add("g1_40_0_3_3_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_3_1_Rarity));                
		SpecialControlHandler.Add("g1_40_0_3_4_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_4_1_Rarity));             
		SpecialControlHandler.Add("g1_40_0_3_5_1_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_5_1_Rarity));
		
		SpecialControlHandler.Add("g1_40_0_3_0_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_0_2_Icon));                         	
		SpecialControlHandler.Add("g1_40_0_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_1_2_Icon));         	
		SpecialControlHandler.Add("g1_40_0_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_2_2_Icon));         	
		SpecialControlHandler.Add("g1_40_0_3_3_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_3_2_Icon));         	
		SpecialControlHandler.Add("g1_40_0_3_4_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_4_2_Icon));         	
		SpecialControlHandler.Add("g1_40_0_3_5_2_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_5_2_Icon));
		
		SpecialControlHandler.Add("g1_40_0_3_0_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_0_3_Grade));            	
		SpecialControlHandler.Add("g1_40_0_3_1_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_1_3_Grade));         	
		SpecialControlHandler.Add("g1_40_0_3_2_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_2_3_Grade));         	
		SpecialControlHandler.Add("g1_40_0_3_3_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_3_3_Grade));         	
		SpecialControlHandler.Add("g1_40_0_3_4_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_4_3_Grade));         	
		SpecialControlHandler.Add("g1_40_0_3_5_3_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_5_3_Grade));
					
		SpecialControlHandler.Add("g1_40_0_3_0_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_0_4_Count));        	
		SpecialControlHandler.Add("g1_40_0_3_1_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_1_4_Count));     	
		SpecialControlHandler.Add("g1_40_0_3_2_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_2_4_Count));     	
		SpecialControlHandler.Add("g1_40_0_3_3_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_3_4_Count));     	
		SpecialControlHandler.Add("g1_40_0_3_4_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_4_4_Count));     	
		SpecialControlHandler.Add("g1_40_0_3_5_4_Count", new UIManager2.ProcessSpecialControlFn( Onxxx_g44_3_0_3_5_4_Count));   	
		
		InitButtonHandler();
	}
	#endregion 핸들러 초기화

	#region 버튼 이벤트
	protected void InitButtonHandler() {

	}
	#endregion 버튼 이벤트
	
	#region 핸들러 함수
	/// <summary>
	/// Returns null with ScriptNameType.None, so the window control is given neither text nor
	/// image.
	/// </summary>
	private string Onxxx_g44_3_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType ,List<long> a_Par) {
		a_ResultType = ScriptNameType.None;
		return null;
	}

	/// <summary>
	/// Builds the rank range text from the row's RANK_FROM and RANK_TO columns. With from 1 and to
	/// 1, CSG44_3__1 is formatted with 1. With from 4 and to 10, CSG44_3__2 is formatted with 4 and
	/// 10. A key value of zero or less skips the lookup and returns an empty string.
	/// </summary>
	private string Onxxx_g44_3_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;
		string sRankFrom = string.Empty;		
		if( a_KeyValue > 0 ) {
			long lDataFrom = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_FROM", a_KeyValue);
			long lDataTo = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_TO", a_KeyValue);

			if (lDataFrom == lDataTo) {
				sRankFrom = string.Format(CSUtils.GetLocalString("CSG44_3__1"), lDataFrom);
			}
			else {
				sRankFrom = string.Format(CSUtils.GetLocalString("CSG44_3__2"), lDataFrom, lDataTo);
			}			
		}

		return sRankFrom;

	}

	/// <summary>
	/// The six rarity wrappers differ only in the slot index, which is the control's slot digit
	/// plus one (slot 0 gives index 1, slot 5 gives index 6). The icon, grade and count wrappers
	/// below follow the same rule.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity( cgo, 1, KeyVar, keyValue, out resultType  ,par1);
	}
	private string Onxxx_g44_3_0_3_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1  );
	}
	private string Onxxx_g44_3_0_3_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1  );
	}
	private string Onxxx_g44_3_0_3_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1  );
	}
	private string Onxxx_g44_3_0_3_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1  );
	}
	private string Onxxx_g44_3_0_3_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1  );
	}
	

	/// <summary>
	/// Only the icon wrappers lead to tooltip registration, so the icon is the one control of a
	/// slot that reacts to press and release.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}
	private string Onxxx_g44_3_0_3_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	
	
	private string Onxxx_g44_3_0_3_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	
	private string Onxxx_g44_3_0_3_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_g44_3_0_3_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_g44_3_0_3_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}
	private string Onxxx_g44_3_0_3_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}


	/// <summary>
	/// Count controls return plain text (StringName), unlike the rarity and icon controls, which
	/// return image names.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {	
		return Onxxx_ReturnItemAmount( cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemAmount( cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemAmount( cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemAmount( cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemAmount( cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}
	private string Onxxx_g44_3_0_3_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		return Onxxx_ReturnItemAmount( cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}
	#endregion

	/// <summary>
	/// Appends the slot index to the column names, so index 2 reads CHAOSREWARD_CLASS_TYPE_2 and
	/// CHAOSREWARD_DEATIL_TYPE_2 from row keyValue. Only the ITEM reward type yields a grade
	/// background image name. Commander and resource rewards, other types and key values of zero or
	/// less all return an empty string.
	/// </summary>
	private string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		resultType = ScriptNameType.ImageName;
		string sRarity = string.Empty;

		if (keyValue > 0) {
			long lDatT = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long lItem = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);

			if (lDatT == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) {// 아이템
				sRarity = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(lItem);
			}
		}
		return sRarity;

	}


	/// <summary>
	/// Reads the same two columns for the slot. The detail value is treated as an item TID, a
	/// commander TID or a MoneyType, depending on the reward type. Any other type leaves the icon
	/// empty but still binds the tooltip events, as long as keyValue is positive.
	/// </summary>
	private string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		resultType = ScriptNameType.ImageName;
		string icon = string.Empty;
		if (keyValue > 0) {
			long lDatT = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long lDataIndex = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);
			
			if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM ) {// 아이템
				icon = CSItemBasicInfo.Instance.GetItemIconName_TID(lDataIndex);
			}
			else if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER ) {// 지휘관
				icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(lDataIndex);
			}
			else if (lDatT == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE) {// 자원
				icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)lDataIndex);
			}

			// 툴팁 이벤트 추가.
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			// Registers OnPressSelectUI and OnReleaseSelectUI by name on the icon object together
			// with the slot index. The callbacks later receive this same index and re-read the
			// same CSV columns, so the index passed here must match the one used for the lookup
			// above.
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}
		return icon;
	}

	/// <summary>
	/// Draws the result as a side effect instead of returning it. UpdateStarGrid is called on a_GO
	/// with the item's current grade or the commander's grade, and the method returns an empty
	/// string with ScriptNameType.None. For other reward types the grade stays 0, and advGrade is
	/// always 0 here. When the key value is zero or less, UpdateStarGrid is not called at all.
	/// </summary>
	private string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0) {
			long grade = 0L, advGrade = 0L;
			long type = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, a_KeyValue);
			long val = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, a_KeyValue);

			if ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)type == CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) {
				grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(val);				
			}
			else if ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)type == CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER) {	
				grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(val);
			}

			TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, grade, advGrade, string.Empty, string.Empty);
		}

		return string.Empty;
	}


	/// <summary>
	/// Item, commander and resource rewards all format the slot's CHAOSREWARD_COUNT_ column the
	/// same way through GetString_Currency. Any other reward type, or a key value of zero or less,
	/// gives an empty string.
	/// </summary>
	private string Onxxx_ReturnItemAmount( GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType , List<long> par1 ) {
		resultType = ScriptNameType.StringName;
		string txt = string.Empty;


		if (keyValue > 0)
		{
			long lDatT = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long lDataIndex = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);
			long lCount = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_COUNT_" + index, keyValue);
			
			if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM ) {// 아이템
				txt = CSUtils.Instance.GetString_Currency( lCount );
			}
			else if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER ) {// 지휘관
				txt = CSUtils.Instance.GetString_Currency( lCount );
			}
			else if (lDatT == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE) {// 자원
				txt = CSUtils.Instance.GetString_Currency( lCount );
			}

		}
		return txt;
	}


	/// <summary>
	/// Runs when an icon bound by Onxxx_ReturnItemIcon is pressed. It expects the pressed object to
	/// carry a UIContents component, because GetComponent returns null when that component is
	/// missing and the next line would then throw. It takes the row key from that component rather
	/// than from the handler arguments.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long index) {
		UIContents ui_contents = a_GO.GetComponent<UIContents>();
		long keyValue = ui_contents.GetKeyValue();
		
		if (keyValue > 0)
		{
			long lDatT = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long lDataIndex = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);
			
			// Opens no popup when the detail value is at or below CSReadOnly.DEF_INIT_VALUE.
			if( lDataIndex <= CSReadOnly.DEF_INIT_VALUE) {
				return;
			}

			// Character items and any item type other than Resource_Item both open s4_6 with the
			// item TID. Resource items instead open s4_1 with the fixed localized text
			// CSG10_5__39.
			if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM ) {// 아이템
				long lType = CSItemBasicInfo.Instance.GetItemType_TID(lDataIndex);
				if ((LanvoTra.ItemType)lType == LanvoTra.ItemType.Character_Item) {
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, lDataIndex);
				}
				else if ((LanvoTra.ItemType)lType == LanvoTra.ItemType.Resource_Item) {
					string txt = CSUtils.GetLocalString("CSG10_5__39");
					// The popup returned by UIOpen is cast to CSS4_1, and SetText is called only
					// when that result is not null.
					CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
					if (ui != null) { ui.SetText(txt); }
				}
				else {
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, lDataIndex);
				}

			}
			else if( lDatT == ( long )CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER ) {// 지휘관
				// Commander rewards open s4_4 with the commander TID.
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, lDataIndex);
			}
			else if (lDatT == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE) {// 자원
				// Resource rewards open s4_1 with the description of the MoneyType cast from the
				// detail value.
				CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
				if (ui != null) { ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)lDataIndex)); }
			}
		}
	}


	/// <summary>
	/// Ignores the object and the index, and closes each of s4_4, s4_6 and s4_1 that IsUIManger
	/// reports as open. Releasing any icon therefore closes whatever popup a press opened,
	/// whichever slot it came from.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index) {
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}
