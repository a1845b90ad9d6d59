/*
 * Shows one inventory item in a popup: its grade background, icon, name with enchant level, grade
 * and type, the champion that can equip it, and a grid of its main stats, with buttons to equip it
 * or to go to jewel socketing. OnMsg2 stores the item UID and slot. UpdateList then rebuilds the
 * stat dictionaries from this item and the item whose UID the g3_34 UI reports, picks Normal or
 * Compare view, and refreshes the stat grid. The framework calls the handlers registered in
 * InitUIManager once for each named control. The stat-row handlers read the shared
 * m_ViewMainStatList, m_DicItemStat and m_DicEffect, which only UpdateList fills.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSG3_35 : UIManager2
{
	/// <summary>
	/// Chooses how the stat value column is rendered. It stays None until UpdateList first runs,
	/// and in None both stat value handlers return an empty string because neither of their
	/// branches matches.
	/// </summary>
	enum ViewType
	{
		None = 0,
		Normal = 1,
		Compare = 2,
	}

	ViewType m_ViewType = ViewType.None;

	// 선택된 아이템 정보
	long m_ItemUID = CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// Slot read from a_KeyName in OnMsg2. It is sent with the equip packet, and
	/// RequestEquipItemAlready uses it to look up whatever item already sits in that slot.
	/// </summary>
	long m_SelectedItemSlot = CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// Per-stat change shown in Compare view. After SetEquipEffectCompareData it holds new minus
	/// old for shared stats, minus the old value for stats only the previous item has, and the new
	/// value for stats only this item has.
	/// </summary>
	Dictionary<string, float> m_DicEffect = new Dictionary<string, float>();
	Dictionary<long, string> m_DicGridValue = new Dictionary<long, string>();
	/// <summary>
	/// Base stat values of this item, keyed by stat name. Only SetEquipEffectCompareData fills it,
	/// so it is empty whenever no item could be compared.
	/// </summary>
	Dictionary<string, float> m_DicItemStat = new Dictionary<string, float>();
	/// <summary>
	/// Union of stat names from the previous item and then this item, with no duplicates because
	/// every add is guarded by Contains.
	/// </summary>
	List<string> m_MainStatList = new List<string>();
	/// <summary>
	/// Rows the ability grid shows. In Compare view this refers to the same list object as
	/// m_MainStatList, so the Clear in MakeEquipEffectDic empties it too.
	/// </summary>
	List<string> m_ViewMainStatList = new List<string>();

	#region Util_Function
	protected override void OnDestroy()
	{
		// Releases the manager's resources when the GameObject is destroyed; the base OnDestroy is
		// not called from here.
		Release();
	}
	#endregion Util_Function

	#region Init
	protected override void InitUIManager()
	{
		// Maps each g3_35 control name to the handler that supplies its image name or text. The
		// handler names carry the g3_15 prefix, so a control is found by the string on the left,
		// not by the method name.
		SpecialControlHandler.Add("g3_35_0_1_1_Rarity", Onxxx_g3_15_2_1_0_BG_Rarity);			// 배경 등급 표시 이미지
		SpecialControlHandler.Add("g3_35_0_1_2_Icon", Onxxx_g3_15_2_1_1_Icon);					// 아이콘 이미지
		SpecialControlHandler.Add("g3_35_0_1_3_Name", Onxxx_g3_15_2_1_3_Name);					// 선택한 아이템 이름
		SpecialControlHandler.Add("g3_35_0_1_4_Rarity", Onxxx_g3_15_2_1_4_Rarity);				// 선택한 아이템 분류
		SpecialControlHandler.Add("g3_35_0_1_5_Equip", Onxxx_g3_15_2_1_5_Equip);					// 선택한 아이덤 장착 가능 영웅
		SpecialControlHandler.Add("g3_35_0_1_6_0_0_0_Name", Onxxx_g3_15_2_1_6_1_1_Name);		// 주옵션 그룹 텍스트
		SpecialControlHandler.Add("g3_35_0_1_6_0_0_1_Value", Onxxx_g3_15_2_1_6_1_2_Value);		// 주옵션 그룹 수치

		SpecialControlHandler.Add("g3_35_0_2_1_Title", Onxxx_g3_15_2_2_1_Title);				// 타이틀 텍스트

		SpecialControlHandler.Add("g3_35_0_3_0_0_Label", Onxxx_g3_15_2_3_1_1_Label);			// 버튼1 텍스트
		SpecialControlHandler.Add("g3_35_0_3_1_0_Label", Onxxx_g3_15_2_3_2_1_Label);			// 버튼2 텍스트

		InitButtonHandler(); // 정적 UI 설정
	}

	// UIOpen이후 자기 id에 정보가 필요할시
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// a_KeyValue is taken as the item UID and a_KeyName as the equipment slot; both are stored
		// before forwarding to the base handler.
		m_ItemUID = a_KeyValue;
		m_SelectedItemSlot = a_KeyName;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	#endregion Init

	#region Accessor

	public long ItemUID
	{
		get { return m_ItemUID; }
	}
	#endregion Accessor

	#region Init_ButtonHandler
	// 버튼 핸들 정적 추가
	protected void InitButtonHandler()
	{
		// The handlers are passed by method name as strings, so these strings must match the
		// OnClick_ method names below exactly, or the buttons will do nothing when clicked.
		EventButtonAdder_ParamGameObject("g3_35_0_2_3_ExitBtn", "OnClick_g3_15_2_2_3_ExitBtn");

		EventButtonAdder_ParamGameObject("g3_35_0_3_0_Btn", "OnClick_g3_15_2_3_1_Btn");
		EventButtonAdder_ParamGameObject("g3_35_0_3_1_Btn", "OnClick_g3_15_2_3_2_Btn");
	}
	#endregion Init_ButtonHandler

	#region UpdateList
	/// <summary>
	/// Update the grid.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the ability grid is rebuilt here; other grids are left to the base implementation.
		if (a_GO.name == "g3_35_0_1_6_0_Abilities")
		{
			// Adds one row per entry of m_ViewMainStatList. Each row's KeyValue is its index in
			// that list, matching how the stat name and value handlers index the list. An empty
			// list produces an empty grid.
			a_GridBuilder.InitDataWithoutDelete(this);
			for (int i = 0; i < m_ViewMainStatList.Count; ++i)
			{
				LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
				data.KeyValue = i;
				a_GridBuilder.AddData(i, data);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
	}
	#endregion UpdateList

	#region Button_Handler

	/// <summary>
	/// 선택 UI 닫기
	/// </summary>
	void OnClick_g3_15_2_2_3_ExitBtn(GameObject a_GO)
	{
		// UI 리셋
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_33");
		// Before closing, tells the g3_33 UI to reset its selection, when that UI exists, so it
		// does not keep showing this item as selected.
		if(uiManager != null)
		{
			CSG3_33 csUiManager = (CSG3_33)uiManager;
			csUiManager.OnResetSelectUI();
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	// 착용! 서버에 착용 패킷 던지기
	void OnClick_g3_15_2_3_1_Btn(GameObject a_GO)
	{
		// Starts at 0 so that a missing g3_7 UI or an unselected commander skips the request.
		// Nothing is sent unless the UID is positive and CSPlayer knows the commander.
		long selectUID = 0;
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
		if (uiManager != null)
		{
			CSG3_7 csUiManager = (CSG3_7)uiManager;
			selectUID = csUiManager.SelectUID;

			if (selectUID > 0)
			{
				LanvoTra.PlayerData.Commander com = CSPlayer.Instance.GetCommander(selectUID);
				if (com != null)
				{
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(selectUID, m_ItemUID, m_SelectedItemSlot);
				}
			}
		}
	}

	/// <summary>
	/// 착용한 상태로 서버로 패킷 전송
	/// </summary>
	public void RequestEquipItemAlready()
	{
		// Sends a request for the item already in m_SelectedItemSlot before sending the equip
		// request. The equip packet is sent even when the commander or the slot item is not found,
		// but only if the g3_7 UI exists.
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
		if (uiManager != null)
		{
			CSG3_7 csUiManager = (CSG3_7)uiManager;
			long selectUID = csUiManager.SelectUID;

			LanvoTra.PlayerData.Commander com = CSPlayer.Instance.GetCommander(selectUID);
			if (com != null)
			{
				LanvoTra.PlayerData.ItemComponent itemInfo = com.GetItemBySlot(m_SelectedItemSlot);

				if (itemInfo != null)
				{
					// The request takes a list, so the single UID of the occupying item is wrapped
					// in a one-element list.
					List<long>uidAskList = new List<long>();
					uidAskList.Add(itemInfo.GetItemUID());
					
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(uidAskList);
				}
			}

			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(selectUID, m_ItemUID, m_SelectedItemSlot);
		}
	}

	void OnClick_g3_15_2_3_2_Btn(GameObject a_GO)	// 보석 장착하러 가기
	{
		// Opens the inventory on its jewel tab. If the g4_13 jewel list is already active, it is
		// pointed at this item's UID. This popup is deleted afterwards, whether or not the
		// inventory opened.
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
		if (uiManager != null)
		{
			CSG4_1 csUiManager = (CSG4_1)uiManager;
			csUiManager.OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.JEWEL, false);

			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13"))
			{
				UIManager2 uiJewelManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
				if (uiJewelManager != null)
				{
					CSG4_13 csUiJewelManager = (CSG4_13)uiJewelManager;
					csUiJewelManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
				}
			}
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
	}
	#endregion Button_Handler

	#region Special_Control_Function

	#region 아이템 기본 정보
	// 배경 등급 표시 이미지
	string Onxxx_g3_15_2_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// ImageName tells the caller that the returned string is a sprite name rather than display
		// text.
		a_ResultType = ScriptNameType.ImageName;
		string returnValue = string.Empty;
		// For UID 0 or less the empty string is returned, which leaves the control blank.
		if (a_KeyValue > 0)							// 0이면 초기값이다.
		{
			returnValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
		}
		return returnValue;
	}

	// 로비 인벤에서 선택된 아이템 아이콘 이미지
	string Onxxx_g3_15_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string returnValue = string.Empty;
		if (a_KeyValue > 0)							// 0이면 초기값이다.
		{
			returnValue = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
		}
		return returnValue;
	}

	// 선택한 아이템 이름 텍스트
	string Onxxx_g3_15_2_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string returnValue = string.Empty;
		if (a_KeyValue > 0)							// 0이면 초기값이다.
		{
			returnValue = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);

			// 아이템 강화 정보 붙이기 (예 : +1)
			long itemEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
			// Enchant level is appended only when positive; for example, a name "Sword" at level 3
			// becomes "Sword +3", while level 0 leaves the bare name.
			if (itemEnchant > 0)
			{
				returnValue += " +" + itemEnchant;
			}
		}
		return returnValue;
	}

	// 선택한 아이템 등급 & 타입 텍스트
	string Onxxx_g3_15_2_1_4_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder result = new System.Text.StringBuilder();

		if (a_KeyValue > 0)							// 0이면 초기값이다.
		{
			long itemTID = CSItemBasicInfo.Instance.GetItemTID(a_KeyValue);
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(a_KeyValue);
			long itemType = CSItemBasicInfo.Instance.GetItemType(a_KeyValue);

			// The text is the rarity color prefix, the type name, and then the localized grade in
			// square brackets. The closing "[-]" is the NGUI tag that ends the most recent color,
			// so only this text takes the rarity color.
			result.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
			result.Append(CSItemBasicInfo.Instance.GetItemTypeString(itemType));
			result.Append("[");
			result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemTID));	// 아이템 등급
			result.Append("]");
			result.Append("[-]");
		}

		return result.ToString();
	}

	// 선택한 아이템 장착 가능 영웅 이름 텍스트
	string Onxxx_g3_15_2_1_5_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder result = new System.Text.StringBuilder();

		if (a_KeyValue > 0)							// 0이면 초기값이다.
		{
			// The text stays empty when no champion is found, that is when the returned TID is 0
			// or less, so the label is blank rather than showing the prefix alone.
			long championTid = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(a_KeyValue);
			if (championTid > 0)
			{
				result.Append(CSUtils.GetLocalString("CSG3_15__1"));
				result.Append(CSCMDBasicInfo.Instance.GetCMDName(championTid));
			}
		}

		return result.ToString();
	}

	#endregion 아이템 기본 정보

	#region 아이템 주옵션 리스트
	string Onxxx_g3_15_2_1_6_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		// a_KeyValue here is the grid row index set in UpdateGridControls, not an item UID.
		if (m_ViewMainStatList != null)
		{
			// 0일 수 없다. 데이터 상 순서로 배치됨
			if (m_ViewMainStatList.Count > a_KeyValue)
			{
				// The stat label is wrapped in the ability color tags, with " :" separating it
				// from the value column.
				string statName = m_ViewMainStatList[(int)a_KeyValue];
				result = CSReadOnly.LBL_COLOR_HEX_ABILITY;
				result += CSItemBasicInfo.Instance.GetItemAbilityVariableName(statName);
				if (!string.IsNullOrEmpty(result))
				{
					result += " :";
				}
				result += CSReadOnly.LBL_COLOR_HEX_QUIT;
			}
		}

		return result;
	}

	string Onxxx_g3_15_2_1_6_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string result = string.Empty;

		if (m_ViewMainStatList != null)
		{
			// 0일 수 없다. 데이터 상 순서로 배치됨
			if (m_ViewMainStatList.Count > a_KeyValue)
			{
				// Normal view reads the stat from item data through the item's TID and current
				// enchant level. Only positive values are shown, so a stat this item lacks in the
				// list ends up as a blank cell.
				if (m_ViewType == ViewType.Normal)
				{
					string statName = m_ViewMainStatList[(int)a_KeyValue];
					long tid = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
					long enchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
					float resultValue = CSItemBasicInfo.Instance.GetItemAbilityResultValue(tid, enchant, statName);
					if (resultValue > 0f)
					{
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							// The "#,0.0" format gives one decimal and group separators; for
							// example, 1234.56 becomes "1,234.6" and 12.34 becomes "12.3",
							// followed by "%".
							result = resultValue.ToString("#,0.0");
							result += "%";
						}
						else
						{
							// Flat stats are cast to long, which truncates toward zero; for
							// example, 45.9 is shown as "45".
							result += (long)(resultValue);
						}
					}
					if (!string.IsNullOrEmpty(result))
					{
						sb.Append(CSReadOnly.LBL_COLOR_HEX_ABILITY);
						sb.Append(result);
						sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						result = string.Empty;
					}
				}
				else if (m_ViewType == ViewType.Compare)
				{
					// 0일 수 없다. 데이터 상 순서로 배치됨
					string statName = m_ViewMainStatList[(int)a_KeyValue];
					// 이전 값
					if (m_DicItemStat.ContainsKey(statName))
					{
						float prefValue = m_DicItemStat[statName];
						float resultValue = prefValue;
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							result = resultValue.ToString("#,0.0");
							result += "%";
						}
						else
						{
							result += (long)(prefValue);
						}
						sb.Append(result);
						result = string.Empty;
					}
					// 변경값
					if (m_DicEffect.ContainsKey(statName))
					{
						sb.Append(" ");
						float changeValue = (float)m_DicEffect[statName];
						if (changeValue != 0f)
						{
							if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
							{
								// F1 gives one decimal with a minus sign for negatives; positives
								// get their "+" added explicitly below. For example, 2.5 renders
								// as "+2.5" in green and -1.25 as "-1.3" in red, with "%" appended
								// for percent stats.
								result = string.Format("{0:F1}", changeValue);
							}
							else
							{
								result = ((long)changeValue).ToString();
							}
						}
						if (changeValue > 0)
						{
							sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
							sb.Append("+");
							sb.Append(result);
						}
						else if (changeValue < 0f)
						{
							sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
							sb.Append(result);
						}
						else
						{
							// For a change of exactly 0, result is still empty here, so only the
							// default color and closing tags are appended and nothing visible
							// follows the value.
							sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
						}

						if (changeValue != 0f && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							sb.Append("%");
						}
						sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						// The change entry is consumed once rendered, so a second call for the
						// same row before the next UpdateList shows only the item value.
						m_DicEffect.Remove(statName);
					}
				}
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Builds the same label as Onxxx_g3_15_2_1_6_1_1_Name: the ability color, the stat name, " :"
	/// and the closing tag.
	/// </summary>
	string Onxxx_g3_15_2_1_6_0_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (m_ViewMainStatList != null)
		{
			// 0일 수 없다. 데이터 상 순서로 배치됨
			if (m_ViewMainStatList.Count > a_KeyValue)
			{
				string statName = m_ViewMainStatList[(int)a_KeyValue];
				result = CSReadOnly.LBL_COLOR_HEX_ABILITY;
				result += CSItemBasicInfo.Instance.GetItemAbilityVariableName(statName);
				if (!string.IsNullOrEmpty(result))
				{
					result += " :";
				}
				result += CSReadOnly.LBL_COLOR_HEX_QUIT;
			}
		}

		return result;
	}

	string Onxxx_g3_15_2_1_6_0_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string result = string.Empty;

		if (m_ViewMainStatList != null)
		{
			// 0일 수 없다. 데이터 상 순서로 배치됨
			if (m_ViewMainStatList.Count > a_KeyValue)
			{
				if (m_ViewType == ViewType.Normal)
				{
					string statName = m_ViewMainStatList[(int)a_KeyValue];
					long tid = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
					long enchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
					float resultValue = CSItemBasicInfo.Instance.GetItemAbilityResultValue(tid, enchant, statName);
					if (resultValue > 0f)
					{
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							// Unlike the handler above, the float is concatenated with its default
							// ToString, so 12.34 appears as "12.34" rather than "12.3", and flat
							// values are not truncated.
							result += resultValue;
							result += "%";
						}
						else
						{
							result += resultValue;
						}
					}
					if (!string.IsNullOrEmpty(result))
					{
						sb.Append(CSReadOnly.LBL_COLOR_HEX_ABILITY);
						sb.Append(result);
						sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						result = string.Empty;
					}
				}
				else if (m_ViewType == ViewType.Compare)
				{
					// 0일 수 없다. 데이터 상 순서로 배치됨
					string statName = m_ViewMainStatList[(int)a_KeyValue];
					// 이전 값
					if (m_DicItemStat.ContainsKey(statName))
					{
						float prefValue = m_DicItemStat[statName];
						float resultValue = prefValue;
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							result = resultValue.ToString("#,0.0");
							result += "%";
						}
						else
						{
							// The previous flat value is also appended as a raw float here instead
							// of being truncated to long.
							result += prefValue;
						}
						sb.Append(result);
						result = string.Empty;
					}
					// 변경값
					if (m_DicEffect.ContainsKey(statName))
					{
						sb.Append(" ");
						float changeValue = (float)m_DicEffect[statName];
						if (changeValue != 0f)
						{
							if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
							{
								result = string.Format("{0:F1}", changeValue);
							}
							else
							{
								result = ((long)changeValue).ToString();
							}
						}
						if (changeValue > 0)
						{
							sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
							sb.Append("+");
							sb.Append(result);
						}
						else if(changeValue < 0f)
						{
							sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
							sb.Append(result);
						}
						else
						{
							sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
						}
						
						if (changeValue != 0f && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							sb.Append("%");
						}
						sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						m_DicEffect.Remove(statName);
					}
				}
			}
		}

		return sb.ToString();
	}
	#endregion 아이템 주옵션 리스트

	#region 타이틀 텍스트
	// 타이틀 텍스트
	string Onxxx_g3_15_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// The title and both button labels are fixed localized strings and ignore the key
		// arguments.
		return CSUtils.GetLocalString("CSG3_15__2");
	}
	#endregion 타이틀 텍스트

	#region 버튼 설정
	string Onxxx_g3_15_2_3_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_15__3");
	}

	string Onxxx_g3_15_2_3_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_15__4");
	}
	#endregion 버튼 설정
	#endregion Special_Control_Function

	#region 상단 아이템 리스트 생성
	void MakeEquipEffectDic()
	{
		// Every collection is cleared first, so each UpdateList starts from scratch. If the g3_34
		// UI is not found, all of them stay empty.
		m_DicEffect.Clear();
		m_DicGridValue.Clear();
		m_MainStatList.Clear();
		m_DicItemStat.Clear();
		CSG3_34 csUiManager = (CSG3_34)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_34");

		if(csUiManager != null)
		{
			long itemUIDBef = csUiManager.ItemUID;

			// 이미 장착한 아이템의 데이터를 수집한다.
			if (itemUIDBef > 0)
			{
				LanvoTra.PlayerData.ItemComponent itemBef = CSPlayer.Instance.GetItemByUID(itemUIDBef);
				if (itemBef != null)
				{
					SetEquipEffectData(itemBef);
				}
			}

			// 비교하는 아이템의 데이터
			long itemUIDNext = m_ItemUID;
			// When m_ItemUID still holds its initial value, the compared item is looked up only if
			// that value is positive.
			itemUIDNext = m_ItemUID;
			if (itemUIDNext > 0)
			{
				LanvoTra.PlayerData.ItemComponent itemNext = CSPlayer.Instance.GetItemByUID(itemUIDNext);
				if (itemNext != null)
				{
					SetEquipEffectCompareData(itemNext);
				}
			}
		}
	}

	// main 능력치 추출
	void SetEquipEffectData(LanvoTra.PlayerData.ItemComponent a_Item)
	{
		LanvoTra.PlayerData.ItemComponent item = a_Item;
		if (item != null)
		{
			long itemUid = item.GetItemUID();
			string mainStat1, mainStat2;
			// Each item has up to two base stats. An empty name means the slot is unused and is
			// skipped.
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUid, out mainStat1, out mainStat2);
			float mainStatVariable1, mainStatVariable2;
			long itemEnchant	 = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUid);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUid, itemEnchant, out mainStatVariable1, out mainStatVariable2);

			if (!string.IsNullOrEmpty(mainStat1))
			{
				if (m_DicEffect.ContainsKey(mainStat1))
				{
					// Values for the same stat name are summed, so two base slots naming the same
					// stat add together in m_DicEffect.
					float defValue = m_DicEffect[mainStat1] + mainStatVariable1;
					m_DicEffect[mainStat1] = defValue;
				}
				else
				{
					m_DicEffect.Add(mainStat1, mainStatVariable1);
				}
				
				// 리스트에 등록
				if (!m_MainStatList.Contains(mainStat1))
				{
					m_MainStatList.Add(mainStat1);
				}
			}

			if (!string.IsNullOrEmpty(mainStat2))
			{
				if (m_DicEffect.ContainsKey(mainStat2))
				{
					float defValue = m_DicEffect[mainStat2] + mainStatVariable2;
					m_DicEffect[mainStat2] = defValue;
				}
				else
				{
					m_DicEffect.Add(mainStat2, mainStatVariable2);
				}

				// 리스트에 등록
				if (!m_MainStatList.Contains(mainStat2))
				{
					m_MainStatList.Add(mainStat2);
				}
			}
		}
	}
	
	// 중첩없고, 이전값과 비교하여 변화량을 내보낸다.
	void SetEquipEffectCompareData(LanvoTra.PlayerData.ItemComponent a_Item)
	{
		LanvoTra.PlayerData.ItemComponent item = a_Item;
		if (item != null)
		{
			long itemUid = item.GetItemUID();
			string mainStat1, mainStat2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUid, out mainStat1, out mainStat2);
			float mainStatVariable1, mainStatVariable2;

			long itemEnchant	 = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUid);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUid, itemEnchant, out mainStatVariable1, out mainStatVariable2);

			// 이전값의 목록만 따로 수집
			List<string> listPrefStat = new List<string>();
			// The previous item's stat names are captured before this item adds its own, so the
			// final loop negates only those entries.
			IEnumerator akEnum = m_DicEffect.GetEnumerator();
			while(akEnum.MoveNext())
			{
				KeyValuePair<string, float> data = (KeyValuePair<string, float>)(akEnum.Current);
				listPrefStat.Add(data.Key);
			}

			if (!string.IsNullOrEmpty(mainStat1))
			{
				if (m_DicEffect.ContainsKey(mainStat1))
				{
					float defValue = 0f;
					// Stores previous minus new, and 0 when they are equal. The final loop flips
					// the sign, giving new minus previous; for example, previous ATK 100 and new
					// ATK 130 store -30, which becomes +30.
					if (m_DicEffect[mainStat1] != mainStatVariable1)
					{
						defValue = m_DicEffect[mainStat1] - mainStatVariable1;
					}
					m_DicEffect[mainStat1] = defValue;
				}
				else
				{
					m_DicEffect.Add(mainStat1, mainStatVariable1);
				}

				// 아이템 기본 수치의 데이터 별도로 추가
				if (m_DicItemStat.ContainsKey(mainStat1))
				{
					float defValue = 0f;
					if(m_DicItemStat[mainStat1] != mainStatVariable1)
					{
						defValue = m_DicItemStat[mainStat1] - mainStatVariable1;
					}

					m_DicItemStat[mainStat1] = defValue;
				}
				else
				{
					// m_DicItemStat is empty on entry, so this branch normally records the new
					// item's value. The subtracting branch runs only when both base slots name the
					// same stat.
					m_DicItemStat.Add(mainStat1, mainStatVariable1);
				}
				
				// 리스트에 등록
				if (!m_MainStatList.Contains(mainStat1))
				{
					m_MainStatList.Add(mainStat1);
				}
			}

			if (!string.IsNullOrEmpty(mainStat2))
			{
				if (m_DicEffect.ContainsKey(mainStat2))
				{
					float defValue = 0f;
					if (m_DicEffect[mainStat2] != mainStatVariable2)
					{
						defValue = m_DicEffect[mainStat2] - mainStatVariable2;
					}
					m_DicEffect[mainStat2] = defValue;
				}
				else
				{
					m_DicEffect.Add(mainStat2, mainStatVariable2);
				}

				// 아이템 기본 수치의 데이터 별도로 추가
				if (m_DicItemStat.ContainsKey(mainStat2))
				{
					float defValue = 0f;
					if(m_DicItemStat[mainStat2] != mainStatVariable2)
					{
						defValue = m_DicItemStat[mainStat2] - mainStatVariable2;
					}

					m_DicItemStat[mainStat2] = defValue;
				}
				else
				{
					m_DicItemStat.Add(mainStat2, mainStatVariable2);
				}

				// 리스트에 등록
				if (!m_MainStatList.Contains(mainStat2))
				{
					m_MainStatList.Add(mainStat2);
				}
			}
			
			// 이전값과 현재값이 존재할 수 있기 때문에, 이전값에 대해서만 음수화 시킨다.
			// 현재값이 음수이면, 좋지 않은 거다._(_ _;)_
			for(int i = 0; i < listPrefStat.Count; ++i)
			{
				if (m_DicEffect.ContainsKey(listPrefStat[i]))
				{
					m_DicEffect[listPrefStat[i]] = -m_DicEffect[listPrefStat[i]];
				}
			}
		}
	}
	#endregion 상단 아이템 리스트 생성

	#region 상단 아이템 리스트 생성
	/// <summary>
	/// Returns the item's non-empty base stat names in slot order, so the list has zero, one or two
	/// entries.
	/// </summary>
	List<string> GetMainStatNameList(long itemUID)
	{
		List<string> mainStatName = new List<string>();

		string mainStat1, mainStat2;
		CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out mainStat1, out mainStat2);
		if (!string.IsNullOrEmpty(mainStat1))
		{
			mainStatName.Add(mainStat1);
		}
		if (!string.IsNullOrEmpty(mainStat2))
		{
			mainStatName.Add(mainStat2);
		}

		return mainStatName;
	}

	// 아이템에 해당되는 리스트 제외하고 
	List<string> GetMainStatNameExceptList(long itemUID)
	{
		List<string> mainStatName = new List<string>();

		List<string> exceptName = GetMainStatNameList(itemUID);

		// Copies m_MainStatList so that removing this item's stats does not change the shared
		// list. Remove drops the first match, which is enough because the list has no duplicates.
		mainStatName = new List<string>(m_MainStatList);
		for (int i = 0; i < exceptName.Count; ++i)
		{
			mainStatName.Remove(exceptName[i]);
		}
		
		return mainStatName;
	}

	// 아이템에 해당되는 리스트 합치기
	List<string> GetMainStatNameFullList(long itemUID)
	{
		List<string> mainStatName = new List<string>();

		List<string> includeName = GetMainStatNameList(itemUID);
		List<string> exceptName = GetMainStatNameExceptList(itemUID);
		
		// 합치기
		mainStatName.AddRange(includeName);
		mainStatName.AddRange(exceptName);
		
		return mainStatName;
	}
	#endregion 상단 아이템 리스트 생성

	#region Update
	public void UpdateList()
	{
		// The dictionaries and lists must be rebuilt before the view type and row list are chosen,
		// because both read m_MainStatList.
		MakeEquipEffectDic();

		// Compare view is used only while the g3_34 UI is active; otherwise the grid lists this
		// item's stats first.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_34"))
		{
			m_ViewType = ViewType.Compare;
			m_ViewMainStatList = m_MainStatList;
		}
		else
		{
			m_ViewType = ViewType.Normal;
			m_ViewMainStatList = GetMainStatNameFullList(m_ItemUID);
		}

		// Rebuilding the grid calls UpdateGridControls, which creates one row per entry of
		// m_ViewMainStatList.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_35", "g3_35_0_1_6_0_Abilities", 0);
		GameObject goItemAbilityBackPanel = GetGameObject("g3_35_0_1_6_ScrollView");
		if(goItemAbilityBackPanel != null)
		{
			UIScrollView scrollView = goItemAbilityBackPanel.GetComponent<UIScrollView>();
			if (scrollView)
			{
				// Resets the scroll position after the rows change, so the list starts from the
				// top rather than keeping the previous offset.
				scrollView.ResetPosition();
			}
		}
	}
	#endregion Update
}
