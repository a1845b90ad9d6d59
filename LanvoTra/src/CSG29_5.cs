/*
 * Drives a mission reward popup: one banner with a title, description and active period, four
 * reward slots, and a claim button. OnMsg2 stores the incoming key as the selected group and
 * resolves that group's first template key. Every slot handler reads the template key from the
 * field, so slots stay empty until a message has set it. Each slot registers five per-control
 * handlers, and each one forwards to a shared Group method with its column number. Reward icons
 * register press and release tooltip events that call back into OnPressSelectUI and
 * OnReleaseSelectUI.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
public class CSG29_5 : UIManager2
{
	/// <summary>
	/// Group key taken from the last OnMsg2 call; it starts at DEF_INIT_VALUE and is passed
	/// together with m_SelectTID to the claim condition check.
	/// </summary>
	private long m_SelectGID			= CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// Template key derived from m_SelectGID by GetSMTID. Every slot handler treats a value not
	/// greater than DEF_INIT_VALUE as no selection and returns an empty result.
	/// </summary>
	private long m_SelectTID			= CSReadOnly.DEF_INIT_VALUE;
	
	public CSG29_5() {}
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Each key is a control name paired with the handler that produces its image name or text,
		// or applies a side effect. The four slot groups (_1_ to _4_) register the same five
		// handler kinds, each bound to its own column.
		SpecialControlHandler.Add("g29_5_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g29_5_1_1_0_BG));
		SpecialControlHandler.Add("g29_5_1_1_2_GainBtn", new ProcessSpecialControlFn(Onxxx_g29_5_1_1_2_GainBtn));
		SpecialControlHandler.Add("g29_5_1_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g29_5_1_1_2_1_Name));
		SpecialControlHandler.Add("g29_5_1_1_3_Desc", new ProcessSpecialControlFn(Onxxx_g29_5_1_1_3_Desc));
		SpecialControlHandler.Add("g29_5_1_1_4_Date", new ProcessSpecialControlFn(Onxxx_g29_5_1_1_4_Date));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_BG));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_1_RarityBG));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_2_Icon));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_3_Amount));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_4_Name", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_4_Name));
		SpecialControlHandler.Add("g29_5_2_1_1_1_0_5_Grade", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_1_0_5_Grade));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_BG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_BG));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_1_RarityBG));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_2_Icon));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_3_Amount));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_4_Name", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_4_Name));
		SpecialControlHandler.Add("g29_5_2_1_1_2_0_5_Grade", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_2_0_5_Grade));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_BG));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_1_RarityBG));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_2_Icon));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_3_Amount));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_4_Name", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_4_Name));
		SpecialControlHandler.Add("g29_5_2_1_1_3_0_5_Grade", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_3_0_5_Grade));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_BG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_BG));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_1_RarityBG));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_2_Icon));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_3_Amount));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_4_Name", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_4_Name));
		SpecialControlHandler.Add("g29_5_2_1_1_4_0_5_Grade", new ProcessSpecialControlFn(Onxxx_g29_5_2_1_1_4_0_5_Grade));

		// The claim button's click listener is wired separately from the content handlers
		// registered above.
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Both fields are updated before the base call, so anything the base class does with this
		// message already sees the new group and template.
		m_SelectGID = a_KeyValue;
		// If the group key is zero or negative, or the group has no templates, this stays
		// DEF_INIT_VALUE and all four slots render empty.
		m_SelectTID = GetSMTID(a_KeyValue);

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void OnBackButton()
	{
		// Back also deletes the g29_1 UI before running the base class's own back handling.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
		base.OnBackButton();
	}

	//================================================================================
	// 버튼 핸들러
	//================================================================================
	protected void InitButtonHandler()
	{
		// The click handler is given by name as a string, so this string must keep matching the
		// private method below if it is renamed.
		EventButtonAdder_ParamGameObject("g29_5_1_1_2_GainBtn", "OnClick_g29_5_1_1_2_GainBtn");
	}

	private void OnClick_g29_5_1_1_2_GainBtn(GameObject a_GO)
	{
		// When the condition holds, a request is sent only if a template key is selected; with no
		// template nothing happens at all. When the condition fails, the cash store opens instead.
		if(CSPlayer.Instance.GetPlayerNation().IsRewardGainCondition(m_SelectGID, m_SelectTID) == true)
		{
			if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The request carries the template key, not the group key that was passed to the
				// condition check.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(m_SelectTID);
			}
		}
		else
		{
			// Any failed condition leads to the default list of the cash store, whatever the
			// reason for the failure.
			TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, false);
		}
	}

	//================================================================================
	// Group: Main
	//================================================================================
	private string Onxxx_g29_5_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Returns the banner background image name from the S_MISSION_BANNER_BG column of the
		// SpecialMission row for this control's key. A key of zero or less yields an empty image
		// name.
		a_ResultType = ScriptNameType.ImageName;

		string szText = string.Empty;
		if (a_KeyValue > 0)
		{
			szText = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return szText;
	}

	/// <summary>
	/// Registered so the button control has a handler; it returns no content (result type None,
	/// empty string).
	/// </summary>
	private string Onxxx_g29_5_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		return string.Empty;
	}

	private string Onxxx_g29_5_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string szText = string.Empty;
		if (a_KeyValue > 0)
		{
			// The title depends on whether the player already has a gain recorded for this key:
			// true gives CSG29_5__1, false gives CSG29_5__2. The key here is the control's own
			// a_KeyValue, not m_SelectTID.
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue) == true)
			{
				szText = CSUtils.GetLocalString("CSG29_5__1");
			}
			else
			{
				szText = CSUtils.GetLocalString("CSG29_5__2");
			}
		}

		return szText;
	}

	private string Onxxx_g29_5_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string szText = string.Empty;
		if (a_KeyValue > 0)
		{
			// The description is shown only when S_MISSION_AUTOGAIN is exactly 1; any other value,
			// including 0, leaves it empty.
			long autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			if (autoGain == 1)
			{
				szText = CSUtils.GetLocalString("CSG29_5__3");
			}
		}

		return szText;
	}

	private string Onxxx_g29_5_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// The builder stays empty unless the mission's active type is 1, so missions of other
		// types show no period.
		System.Text.StringBuilder szText = new System.Text.StringBuilder();
		if (a_KeyValue > 0)
		{
			long nActiveType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			if (nActiveType == 1)
			{
				// Start and end times come from global variables, not from the mission row, so
				// every mission with active type 1 shows the same period.
				long nStartTime = GlobalInfo.Instance.GetVarValue(12209L);
				long nEndTime = GlobalInfo.Instance.GetVarValue(12211L);
				
				// The result has the form "start ~ end", with each time formatted by
				// GetTimeSTR_MM_dd_HH_mm.
				szText.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(nStartTime));
				szText.Append(" ~ ");
				szText.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(nEndTime));
			}
		}

		return szText.ToString();
	}

	//================================================================================
	// Group: Content
	//================================================================================
	private string Onxxx_g29_5_2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The four wrappers of each control kind differ only in the column they pass: slot _1_
		// maps to NUMBER_1, through slot _4_ to NUMBER_4.
		return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// Slot background visibility: the alpha is 1 when the column's reward type is commander, item
	/// or resource, and 0 otherwise or when no template is selected. The string result is always
	/// empty and the result type is None, so the alpha is the handler's only effect.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_BG(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		string szText = string.Empty;
		float fAlpha = 0.0f;
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
			{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					fAlpha = 1.0f;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					fAlpha = 1.0f;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					fAlpha = 1.0f;
					break;
			}
		}

		// The alpha is applied even with no selection, so each call resets an unused slot to
		// invisible.
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, fAlpha);

		return szText;
	}


	private string Onxxx_g29_5_2_1_1_1_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Rarity frame image. Commander and resource rewards share DEF_NAME_UI_1079; an item uses the
	/// grade background looked up for its reward TID; any other type, or no selection, gives an
	/// empty name.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_RarityBG(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string szText = string.Empty;
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
			{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					szText = CSReadOnly.DEF_NAME_UI_1079;
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					long nItemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);
					szText = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(nItemTID);
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					szText = CSReadOnly.DEF_NAME_UI_1079;
					break;
			}
		}

		return szText;
	}

	private string Onxxx_g29_5_2_1_1_1_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Icon image for a slot, produced only when both the template key and the column's reward TID
	/// are above DEF_INIT_VALUE. Every recognised reward type also registers press and release
	/// tooltip events on the icon before its image name is chosen.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_Icon(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string szText = string.Empty;
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			long nRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);
			if (nRewardTID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						// The column number, cast to int, is the event index. OnPressSelectUI
						// receives it back as a_Index, uses it to build its lookup key, and casts
						// it back to a column.
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						// Commander icons use the CMD_PORTRAIT_MR column of the CommanderTID row
						// for the reward TID.
						szText = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", nRewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						szText = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", nRewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						// For resource rewards the reward TID is itself a MoneyType value, cast
						// directly to pick the currency icon.
						szText = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)nRewardTID);
						break;
				}
			}
		}

		return szText;
	}

	private string Onxxx_g29_5_2_1_1_1_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// A count is shown only when the amount is above 1, so a single reward shows no number. The
	/// amount is formatted with N0 group separators: for example, 12500 becomes "12,500" under a
	/// culture that uses commas. An unrecognised reward type stays empty whatever its amount.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_Amount(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string szText = string.Empty;
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			long nRewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(m_SelectTID, a_Index);
			if (nRewardAmount > 1)
			{
				string szCount = string.Format("{0:N0}", nRewardAmount);
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						szText = szCount;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						szText = szCount;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						szText = szCount;
						break;
				}
			}
		}

		return szText;
	}

	private string Onxxx_g29_5_2_1_1_1_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// The display name comes from a different source for each type: commander name by TID, the
	/// item's localised ITEM_STRING, or the currency name for a resource MoneyType.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_Name(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string szText = string.Empty;
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			long nRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);
			if (nRewardTID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						szText = CSCMDBasicInfo.Instance.GetCMDName_BYTID(nRewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						szText = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", nRewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						szText = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)nRewardTID);
						break;
				}
			}
		}
		return szText;
	}

	private string Onxxx_g29_5_2_1_1_1_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_2_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_3_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_5_2_1_1_4_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Grade stars. The method first hides every child sprite, then shows the first nGradeMax and
	/// gives the first nAwakeCur of them the DEF_NAME_UI_1309 sprite and the rest DEF_NAME_UI_1308.
	/// For example, grade 5 with awakening 2 sets sprites 0 and 1 to 1309 and sprites 2 to 4 to
	/// 1308, and leaves the others hidden. If a_GO is inactive in the hierarchy, nothing is
	/// changed.
	/// </summary>
	private string Onxxx_g29_5_2_1_1_Group_Grade(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;


		if(a_GO.activeInHierarchy == true)
		{
			// The true argument also collects inactive children, so stars hidden on an earlier
			// call are found again and can be reused.
			UISprite[] szSprite_List = a_GO.GetComponentsInChildren<UISprite>(true);
			if (szSprite_List != null)
			{
				for (int i = 0; i < szSprite_List.Length; ++i)
				{
					szSprite_List[i].gameObject.SetActive(false);
				}

				if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
				{
					long nGradeMax = 0;
					long nAwakeCur = 0;

					long nRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);
					if (nRewardTID > CSReadOnly.DEF_INIT_VALUE)
					{
						switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
						{
							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
								nGradeMax = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(nRewardTID);
								nAwakeCur = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(nRewardTID);
								break;

							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
								// Only equipment items get stars; other items and resources leave
								// nGradeMax at 0, so every star stays hidden.
								long nItemType = CSItemBasicInfo.Instance.GetItemType_TID(nRewardTID);
								if (CSItemBasicInfo.Instance.IsEquipType(nItemType) == true)
								{
									nGradeMax = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(nRewardTID);
									nAwakeCur = CSItemBasicInfo.Instance.GetItemAwakening_TID(nRewardTID);
								}
								break;
							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
								break;
						}
					}

					// Stars are re-shown only when a_GO carries a UIGrid. Setting repositionNow
					// asks that NGUI grid to lay out the now-active children again.
					UIGrid g = a_GO.GetComponent<UIGrid>();
					if (g != null)
					{
						for (int i = 0; i < nGradeMax; ++i)
						{
							szSprite_List[i].gameObject.SetActive(true);
							if (nAwakeCur > i)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(szSprite_List[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(szSprite_List[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						g.repositionNow = true;
					}
				}
			}
		}
		

		return string.Empty;
	}

	//================================================================================
	//
	// 데이터 핸들러
	//
	//================================================================================

	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		// Returns null when the group is not active; otherwise it returns the template list for
		// the group from the dictionary data.
		if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_GID) == false)
		{
			return null;
		}

		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	private long GetSMTID(long a_SMGID)
	{
		long SMTID = CSReadOnly.DEF_INIT_VALUE;
		if (a_SMGID > 0)
		{
			// Uses the first template of the group; the list must be non-null and longer than
			// DEF_INIT_VALUE entries. Otherwise, or when the group key is zero or less,
			// DEF_INIT_VALUE is returned.
			List<long> tidList = TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_SMGID);
			if (tidList != null && tidList.Count > CSReadOnly.DEF_INIT_VALUE)
			{
				SMTID = tidList[0];
			}
		}

		return SMTID;
	}

	//================================================================================
	//
	// 아이템 툴팁
	//
	//================================================================================
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		// The pressed object's UIContents key value must exceed DEF_BASE_VALUE before any tooltip
		// opens.
		UIContents ScriptName = a_GO.GetComponent<UIContents>();
		long entityGID = ScriptName.GetKeyValue();

		if(entityGID > CSReadOnly.DEF_BASE_VALUE)
		{
			long SMTID = m_SelectTID;
			if(SMTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// Builds the column name from the slot index (for example, index 3 gives
				// "SR_MISSION_ITEM_3") and reads that column from the SpecialMissionReturn row of
				// the selected template. This TID comes from that table, not from GetRewardTID as
				// used for the icon.
				string szReturnKey = "SR_MISSION_ITEM_" + a_Index.ToString();
				long rewardTID = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", szReturnKey, SMTID);
				if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// The type is chosen by casting the event index back to a column. Commanders
					// open s4_4 and items open s4_6, both given the reward TID. Resources open
					// s4_1 and set its text to the description of the reward's MoneyType.
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(SMTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardTID, false);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardTID, false);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
							if (ui != null)
							{
								ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)rewardTID));
							}
							break;
					}
				}
			}
		}
	}

	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Each tooltip UI is checked and closed independently, so a release closes whichever of
		// s4_4, s4_5, s4_6 or s4_1 is open, whichever one the press opened.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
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
}
