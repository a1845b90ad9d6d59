/*
 * Drives a special-mission screen: a header for one mission group, and a grid of its missions
 * where each row shows up to four reward slots (background, rarity frame, icon, amount), a
 * completion mask, a name and a state label. OnMsg2 records the selected group key in m_SelectGID.
 * UpdateGridControls then fills the grid with one row per mission TID of that group, and each row
 * handler maps its row key back to the mission TID through m_GridBuilder. Each handler returns a
 * string tagged by a_ResultType as image name, text or None, or changes its control directly and
 * returns empty. Pressing a reward slot opens a detail popup chosen by reward type, releasing
 * closes those popups, and the gain button sends a gain request for the selected group.
 */
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;

public class CSG29_2 : UIManager2
{
	/// <summary>
	/// Grid builder last handed to UpdateGridControls for the mission grid, null until then. Row
	/// handlers call GetSortData_Par1 on it to turn a row key into a mission TID. Every row handler
	/// that reads it returns an empty string and leaves its control unchanged while it is null.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	/// <summary>
	/// Selected mission group key, DEF_INIT_VALUE until the first OnMsg2 and overwritten by every
	/// later one. It selects the grid's mission list, the gain TID used by the click handler, and
	/// the group passed to the gain-condition and completion checks.
	/// </summary>
	private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// Binds each control name to the handler that fills it. The sixteen reward-slot controls
	/// (slots 1 to 4, each with BG, RarityBG, Icon and Amount) go to thin wrappers that share four
	/// Group_ methods. Button wiring runs after the table is built.
	/// </summary>
	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g29_2_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_0_BG));
		base.SpecialControlHandler.Add("g29_2_1_1_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_1_Title));
		base.SpecialControlHandler.Add("g29_2_1_1_2_GainBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_2_GainBtn));
		base.SpecialControlHandler.Add("g29_2_1_1_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_2_1_Name));
		base.SpecialControlHandler.Add("g29_2_1_1_3_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_3_Desc));
		base.SpecialControlHandler.Add("g29_2_1_1_4_Date", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_1_1_4_Date));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_2_Mask", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_2_Mask));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_2_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_2_2_Label));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_3_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_3_Name));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_1_0_BG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_1_RarityBG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_1_1_RarityBG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_1_2_Icon));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_3_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_1_3_Amount));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_2_0_BG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_1_RarityBG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_2_1_RarityBG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_2_2_Icon));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_3_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_2_3_Amount));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_3_0_BG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_1_RarityBG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_3_1_RarityBG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_3_2_Icon));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_3_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_3_3_Amount));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_4_0_BG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_1_RarityBG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_4_1_RarityBG));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_4_2_Icon));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_3_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_4_4_3_Amount));
		base.SpecialControlHandler.Add("g29_2_2_1_1_1_1_5_State", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g29_2_2_1_1_1_1_5_State));
		this.InitButtonHandler();
	}

	/// <summary>
	/// The message key value becomes the selected group before the base call, so any grid or
	/// control refresh reached through that call already reads the new group.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		this.m_SelectGID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		// Only the control named g29_2_2_1_1_1_Grid with a non-null builder rebuilds the mission
		// list. Every other control gets just the base update above.
		bool flag = a_GO.name == "g29_2_2_1_1_1_Grid" && a_GridBuilder != null;
		if (flag)
		{
			// If a builder was already held, InitDataWithoutDelete runs on it before the field is
			// switched. From then on, row handlers read only the new builder.
			bool flag2 = this.m_GridBuilder != null;
			if (flag2)
			{
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			this.m_GridBuilder = a_GridBuilder;
			// Each row's key is its list position and its par1 is the mission TID. For a list
			// {501, 502}, rows 0 and 1 hold 501 and 502, and a handler given a_KeyValue 1 gets 502
			// from GetSortData_Par1(1). An empty list adds no rows before AddMakeTable.
			List<long> specialMissionTIDList = this.GetSpecialMissionTIDList(this.m_SelectGID);
			for (int i = 0; i < specialMissionTIDList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
				sortingData.KeyValue = (long)i;
				sortingData.par1 = specialMissionTIDList[i];
				this.m_GridBuilder.AddData(i, sortingData);
			}
			this.m_GridBuilder.AddMakeTable(this, false);
		}
	}

	/// <summary>
	/// Deletes the g29_1 UI before the base back handling runs.
	/// </summary>
	public override void OnBackButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
		base.OnBackButton();
	}

	/// <summary>
	/// The second argument is the name of the private click method below, written as a string, so
	/// the string and the method name have to change together.
	/// </summary>
	protected void InitButtonHandler()
	{
		base.EventButtonAdder_ParamGameObject("g29_2_1_1_2_GainBtn", "OnClick_g29_2_1_1_2_GainBtn");
	}

	private void OnClick_g29_2_1_1_2_GainBtn(GameObject a_GO)
	{
		// Gain TID comes from the nation data for m_SelectGID. The request is sent only when it is
		// above DEF_INIT_VALUE, otherwise the click does nothing. The button's enabled state is
		// set separately, from the key value passed to its control handler.
		long specialMissionGainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(this.m_SelectGID);
		bool flag = specialMissionGainTID > CSReadOnly.DEF_INIT_VALUE;
		if (flag)
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(specialMissionGainTID);
		}
	}

	/// <summary>
	/// Header handlers treat a_KeyValue as a SpecialMission row ID and return an empty result for
	/// zero or negative keys. This one returns the banner background image name.
	/// </summary>
	private string Onxxx_g29_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		bool flag = a_KeyValue > 0L;
		if (flag)
		{
			result = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}
		return result;
	}

	private string Onxxx_g29_2_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = a_KeyValue > 0L;
		if (flag)
		{
			// Title text comes from the S_MISSION_INTRO column through GetKoreanName.
			result = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}
		return result;
	}

	/// <summary>
	/// Enables the button at alpha 1 when IsRewardExistGainTID holds for the key, and disables it
	/// at alpha 0 otherwise. For a key of zero or below, the button keeps its previous state. The
	/// result type is None, so only the state change matters.
	/// </summary>
	private string Onxxx_g29_2_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		bool flag = a_KeyValue > 0L;
		if (flag)
		{
			bool flag2 = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue);
			if (flag2)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
			}
		}
		return string.Empty;
	}

	private string Onxxx_g29_2_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG29_2__1");
	}

	/// <summary>
	/// Shows the localized note only when S_MISSION_AUTOGAIN equals exactly 1. Any other value, or
	/// a key of zero or below, leaves the description empty.
	/// </summary>
	private string Onxxx_g29_2_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = a_KeyValue > 0L;
		if (flag)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			bool flag2 = cSVIntData == 1L;
			if (flag2)
			{
				result = CSUtils.GetLocalString("CSG29_2__2");
			}
		}
		return result;
	}

	/// <summary>
	/// Only when S_MISSION_ACTIVETYPE is 1 are two global values read by fixed IDs and formatted as
	/// "first ~ second", each through GetTimeSTR_MM_dd_HH_mm. In every other case the builder stays
	/// empty and the label gets an empty string.
	/// </summary>
	private string Onxxx_g29_2_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = a_KeyValue > 0L;
		if (flag)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			bool flag2 = cSVIntData == 1L;
			if (flag2)
			{
				long varValue = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209L);
				long varValue2 = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211L);
				stringBuilder.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(varValue));
				stringBuilder.Append(" ~ ");
				stringBuilder.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(varValue2));
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Row mask: alpha 1 once IsRewardGainComplete reports the row's mission done for the selected
	/// group, alpha 0 otherwise. A row whose TID is not above DEF_INIT_VALUE keeps its current
	/// alpha. Here a_KeyValue is the row index set in UpdateGridControls, not a TID.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				bool flag3 = CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(this.m_SelectGID, sortData_Par);
				if (flag3)
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}
		return string.Empty;
	}

	private string Onxxx_g29_2_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Fixed localized text, the same on every row whatever its key.
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG29_2__3");
	}

	/// <summary>
	/// Mission name from SpecialMissionReturn, keyed by the row's mission TID rather than by the
	/// row index.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				result = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", sortData_Par);
			}
		}
		return result;
	}

	/// <summary>
	/// The four slot wrappers differ only in the slot number 1 to 4 passed as a_Index. The Group
	/// method casts that number to COLUMN_NUMBER for each reward lookup.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// For the three handled reward types, registers tooltip input events on the slot with a_Index
	/// as the slot parameter, then returns DEF_NAME_UI_1079 as the background. COMMANDER gets only
	/// a press event, while ITEM and RESOURCE get both press and release. Any other reward type
	/// yields an empty image name and no events.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					// The event name strings match the OnPressSelectUI and OnReleaseSelectUI
					// method names below.
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
				}
			}
		}
		return result;
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Only ITEM rewards get a grade-specific frame, looked up from this slot's reward TID.
	/// COMMANDER and RESOURCE reuse DEF_NAME_UI_1079, the same image the slot background uses.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
				{
					long itemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
					result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
					break;
				}
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
				}
			}
		}
		return result;
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// An icon needs both a mission TID and a slot reward TID above DEF_INIT_VALUE, so a slot with
	/// no reward shows no icon. The reward TID is read as a commander portrait key, as an item icon
	/// key, or, for RESOURCE, cast straight to MoneyType.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				long num = CSPlayer.Instance.GetPlayerNation().GetRewardTID(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				bool flag3 = num > CSReadOnly.DEF_INIT_VALUE;
				if (flag3)
				{
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", num);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", num);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)num);
						break;
					}
				}
			}
		}
		return result;
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_2_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Amounts of 1 or less give an empty label, so a single reward shows no number. Larger amounts
	/// use N0 grouping, so 12345 becomes "12,345" under a culture with comma separators. All three
	/// reward types format alike, and any other type gets an empty string.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par <= CSReadOnly.DEF_INIT_VALUE;
			if (!flag2)
			{
				long rewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				bool flag3 = rewardAmount <= 1L;
				if (!flag3)
				{
					string text = string.Format("{0:N0}", rewardAmount);
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						result = text;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						result = text;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						result = text;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Chooses between two localized strings. CSG29_2__4 is used while IsRewardGainCondition is
	/// false for the row. CSG29_2__5 is used when the condition holds but the reward is not yet
	/// complete. A completed row gets an empty label, and the mask handler sets its overlay to
	/// alpha 1 instead.
	/// </summary>
	private string Onxxx_g29_2_2_1_1_1_1_5_State(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = this.m_GridBuilder != null;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				bool flag3 = !CSPlayer.Instance.GetPlayerNation().IsRewardGainCondition(this.m_SelectGID, sortData_Par);
				if (flag3)
				{
					result = CSUtils.GetLocalString("CSG29_2__4");
				}
				else
				{
					bool flag4 = !CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(this.m_SelectGID, sortData_Par);
					if (flag4)
					{
						result = CSUtils.GetLocalString("CSG29_2__5");
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Mission TIDs for a group. Their order becomes the row order of the grid.
	/// </summary>
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	/// <summary>
	/// Press handler registered by name in Group_BG. It reads the row index from the pressed slot's
	/// UIContents key and maps it to a mission TID through m_GridBuilder, which UpdateGridControls
	/// must already have set. Keys not above DEF_BASE_VALUE open nothing.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		UIContents component = a_GO.GetComponent<UIContents>();
		long keyValue = component.GetKeyValue();
		bool flag = keyValue > CSReadOnly.DEF_BASE_VALUE;
		if (flag)
		{
			long sortData_Par = this.m_GridBuilder.GetSortData_Par1((int)keyValue);
			bool flag2 = sortData_Par > CSReadOnly.DEF_INIT_VALUE;
			if (flag2)
			{
				// The reward TID is read straight from the SpecialMissionReturn column for this
				// slot: slot 3 reads SR_MISSION_ITEM_3. A value not above DEF_INIT_VALUE opens no
				// popup.
				string s_columnName = "SR_MISSION_ITEM_" + a_Index.ToString();
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", s_columnName, sortData_Par);
				bool flag3 = cSVIntData > CSReadOnly.DEF_INIT_VALUE;
				if (flag3)
				{
					// Commanders and items open s4_4 or s4_6 with the TID as the value. Resources
					// open s4_1 and, when UIOpen returns an instance, set its text to the
					// description of the TID read as MoneyType.
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(sortData_Par, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0L, cSVIntData, false);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, cSVIntData, false);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					{
						CSS4_1 cSS4_ = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
						bool flag4 = cSS4_ != null;
						if (flag4)
						{
							cSS4_.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)cSVIntData));
						}
						break;
					}
					}
				}
			}
		}
	}

	/// <summary>
	/// Release handler: it ignores both arguments and closes whichever of s4_3, s4_4, s4_5, s4_6
	/// and s4_1 are open, checking each with IsUIManger first. This clears any popup a press
	/// opened, whichever slot it came from.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		bool flag = TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_3");
		if (flag)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_3");
		}
		bool flag2 = TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4");
		if (flag2)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}
		bool flag3 = TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5");
		if (flag3)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}
		bool flag4 = TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6");
		if (flag4)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
		bool flag5 = TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1");
		if (flag5)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}
