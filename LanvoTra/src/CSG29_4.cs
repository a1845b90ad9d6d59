/*
 * Drives a UI screen for one special mission group, whose id arrives through OnMsg2 and is kept in
 * m_SelectGID. InitUIManager maps control names to Onxxx_ handlers, each returning an image name,
 * a text or an empty string. Header handlers use the key value they receive as the group id. Grid
 * row handlers get a row index, which UpdateGridControls maps to a mission TID through the grid's
 * sort data. Icon handlers register press and release callbacks that open and close detail popups.
 * The gain button either sends a gain request or starts a purchase, depending on whether the
 * group's reward is active.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG29_4 : UIManager2
{
	/// <summary>
	/// The grid most recently passed to UpdateGridControls; every row handler reads mission TIDs
	/// from it by row index and returns an empty result while it is null.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	/// <summary>
	/// Group id from the last OnMsg2. The click handler, the name label and the row mask read it
	/// rather than their own arguments.
	/// </summary>
	private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Each key is a control name, and the handler computes that control's content when it is
		// drawn. Controls with no entry here get no content from this class.
		SpecialControlHandler.Add("g29_4_1_1_0_BG", Onxxx_g29_4_1_1_0_BG);
		SpecialControlHandler.Add("g29_4_1_1_1_Title", Onxxx_g29_4_1_1_1_Title);
		SpecialControlHandler.Add("g29_4_1_1_2_GainBtn", Onxxx_g29_4_1_1_2_GainBtn);
		SpecialControlHandler.Add("g29_4_1_1_2_1_Name", Onxxx_g29_4_1_1_2_1_Name);
		SpecialControlHandler.Add("g29_4_1_1_3_Desc", Onxxx_g29_4_1_1_3_Desc);
		SpecialControlHandler.Add("g29_4_1_1_4_Date", Onxxx_g29_4_1_1_4_Date);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_1_1_Name", Onxxx_g29_4_2_1_1_1_1_0_1_1_Name);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_0_RarityBG", Onxxx_g29_4_2_1_1_1_1_0_2_0_RarityBG);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_1_Icon", Onxxx_g29_4_2_1_1_1_1_0_2_1_Icon);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_2_Amount", Onxxx_g29_4_2_1_1_1_1_0_2_2_Amount);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_0_RarityBG", Onxxx_g29_4_2_1_1_1_1_0_3_0_RarityBG);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_1_Icon", Onxxx_g29_4_2_1_1_1_1_0_3_1_Icon);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_2_Amount", Onxxx_g29_4_2_1_1_1_1_0_3_2_Amount);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_4_Mask", Onxxx_g29_4_2_1_1_1_1_0_4_Mask);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_4_2_Label", Onxxx_g29_4_2_1_1_1_1_0_4_2_Label);

		// Runs after the content handlers are registered, so the gain button also gets its click
		// handler.
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Stored before the base call so later handlers already see the new group id.
		m_SelectGID = a_KeyValue;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		// The base update runs first. Only the mission grid gets the row setup below, and other
		// controls pass through unchanged.
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g29_4_2_1_1_1_Grid")
		{
			if (a_GridBuilder != null)
			{
				// The previous grid is reset before its reference is replaced, so stale rows from
				// an earlier group are not left behind.
				if (m_GridBuilder != null)
					m_GridBuilder.InitDataWithoutDelete(this);

				m_GridBuilder = a_GridBuilder;

				// A null list leaves the grid empty and skips the table build.
				List<long> cTIDList = GetSpecialMissionTIDList(m_SelectGID);

				if (cTIDList != null)
				{
					// Each row's KeyValue is its index and par1 is the mission TID. For a list
					// [501, 502], row 0 maps to 501 and row 1 maps to 502. The row handlers read
					// these back through GetSortData_Par1.
					for (int i = 0; i < cTIDList.Count; i++)
					{
						LanvoTra.SortingData2 cData = new LanvoTra.SortingData2();
						cData.KeyValue = i;
						cData.par1 = cTIDList[i];
						m_GridBuilder.AddData(i, cData);
					}

					// Builds the table only after all rows are added, so it sees the whole list.
					m_GridBuilder.AddMakeTable(this, false);
				}
			}
		}
	}

	public override void OnBackButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

		base.OnBackButton();
	}

	//!< on button ------------------------------------
	protected void InitButtonHandler()
	{
		// The handler is bound by its method name as a string, so renaming
		// OnClick_g29_4_1_1_2_GainBtn means updating this string too.
		EventButtonAdder_ParamGameObject("g29_4_1_1_2_GainBtn", "OnClick_g29_4_1_1_2_GainBtn");
	}

	/// <summary>
	/// An active reward sends a gain request for the group's gain TID. Any other state starts a
	/// purchase. This matches the button label, which shows a price only in the inactive case.
	/// </summary>
	private void OnClick_g29_4_1_1_2_GainBtn(GameObject a_GO)
	{
		//! : check gain state.
		if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(m_SelectGID))
		{
			// The request is sent only when a gain TID above DEF_INIT_VALUE exists. Otherwise the
			// click does nothing.
			long lTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				//! : send message
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(lTID);
            }
		}
		else
		{
			// The billing TID stays 0 unless m_SelectGID equals 300, in which case 104 is used.
			// The same pair is repeated in the name label handler, so the two must change
			// together.
			long lBillTID = 0;
			if (m_SelectGID == 300)		
				lBillTID = 104;
			
			TSingleton<SGBillingManager>.Instance.PurchaseStart(lBillTID);
		}
	}

	//!< ui function ----------------------------
	//! : string ----------------------------
	private string Onxxx_g29_4_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		// A key value of 0 or below leaves the banner image name empty.
		if (a_KeyValue > 0)
		{
			strResult = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return strResult;
	}

	private string Onxxx_g29_4_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (a_KeyValue > 0)
		{
			// The title is the localized intro text for the group id. It stays empty when the key
			// value is not positive.
			strResult = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}

		return strResult;
	}
	
	/// <summary>
	/// Sets only the button's state and returns no content. With a gain TID present the button is
	/// enabled. With the reward active and no gain TID it is disabled. With neither it is enabled
	/// again, which allows the purchase path.
	/// </summary>
	private string Onxxx_g29_4_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// The label depends on state. With a gain TID present it is a fixed localized string. With the
	/// reward inactive it is the billing name plus a price, and only for group 300 when the price
	/// is above 0. With the reward active and no gain TID it is empty.
	/// </summary>
	private string Onxxx_g29_4_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;
		
		if (a_KeyValue > 0)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				strResult = CSUtils.GetLocalString("CSG29_4__1");
			}
			else
			{
				if (!CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{
					long lBillTID = 0;
					
					if (m_SelectGID == 300)
					{
						lBillTID = 104;

						string strText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", lBillTID);

						long lPrice = CSPlayer.Instance.GetPriceOnBilling(lBillTID);
						if (lPrice > 0)
						{
							// Joins the billing text and the currency-formatted price with one
							// space.
							strResult = strText + " " + CSUtils.Instance.GetString_Currency(lPrice);
						}
					}
				}
			}
		}

		return strResult;
	}
	
	private string Onxxx_g29_4_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (a_KeyValue > 0)
		{
			// Shows the fixed description only when the group's autogain value is exactly 1. Any
			// other value gives an empty text.
			long lAutogain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			if (lAutogain == 1)
			{
				strResult = CSUtils.GetLocalString("CSG29_4__3");
			}
		}

		return strResult;
	}

	private string Onxxx_g29_4_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder cSB = new StringBuilder();
		
		if (a_KeyValue > 0)
		{
			// The date range is built only when the active type is 1. Otherwise the empty builder
			// gives an empty string.
			long lActiveType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			if (lActiveType == 1)
			{
				long lStartTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209);
				long lEndTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211);

				// Both values come from the global variable table and use the same MM_dd_HH_mm
				// format, giving "start ~ end".
				cSB.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(lStartTime));
				cSB.Append(" ~ ");
				cSB.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(lEndTime));
			}
		}

		return cSB.ToString();
	}
	
	private string Onxxx_g29_4_1_1_5_Price(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		//! : init control
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, null);

		if (a_KeyValue > 0)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				// non work
			}
			else
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{
					// non work
				}
				else
				{
					strResult = "UI_1746";
				}
			}
		}

		return strResult;
	}





	private string Onxxx_g29_4_2_1_1_1_1_0_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(lTID))
				{
					strResult = CSReadOnly.DEF_NAME_UI_1553;
				}
				else
				{
					strResult = CSReadOnly.DEF_NAME_UI_1554;
				}
			}
		}

		return strResult;
	}
	
	/// <summary>
	/// Each row handler below casts its key value to int as a row index and reads the mission TID
	/// for that row. Any TID not above DEF_INIT_VALUE gives an empty result.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				string strName = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", lTID);
				// A name the parser reports as empty data is left out, so the label stays blank
				// instead of showing it.
				if (!CSVDataParser.Instance.IsEmptyData(strName))
				{
					strResult = strName;
				}
			}
		}

		return strResult;
	}

	/// <summary>
	/// The background for reward column 1. Commander and resource rewards share DEF_NAME_UI_1079.
	/// Item rewards use the grade background of their item TID. Other types stay empty.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_2_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
				switch (lType)
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						{
							strResult = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							long lItemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
							strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(lItemTID);
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						{
							strResult = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;
				}
			}
		}

		return strResult;
	}
	
	/// <summary>
	/// The icon for reward column 1. Nothing is set up unless the reward TID is above
	/// DEF_INIT_VALUE, so an empty slot gets neither an image nor tooltip events.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lIndex = CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1;
				long lRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(lTID, lIndex);
				if (lRewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
					switch (lType)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								// The event names must match OnPressSelectUI and OnReleaseSelectUI
								// below, which then receive this reward TID as their TID argument.
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								strResult = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", lRewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								strResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", lRewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								// For resource rewards the reward TID is cast to MoneyType, so the
								// TID itself is the resource kind.
								strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)lRewardTID);
							}
							break;
					}
				}
			}
		}

		return strResult;
	}

	/// <summary>
	/// Column 1 amounts show only when above 1. An amount of 1 or less leaves the label empty.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_2_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lIndex = CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1;
				
				long lAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(lTID, lIndex);
				if (lAmount > 1)
				{
					// N0 gives whole numbers with group separators, so 1500 becomes "1,500" in a
					// culture that uses commas. All three known types show the same text, and any
					// other type leaves it empty.
					string strText = string.Format("{0:N0}", lAmount);

					var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
					switch (lType)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								strResult = strText;
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								strResult = strText;
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								strResult = strText;
							}
							break;
					}
				}
			}
		}

		return strResult;
	}





	/// <summary>
	/// Same choice as the column 1 background, but it reads reward column 2.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_3_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
				switch (lType)
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						{
							strResult = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							long lItemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
							strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(lItemTID);
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						{
							strResult = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;
				}
			}
		}

		return strResult;
	}
	
	private string Onxxx_g29_4_2_1_1_1_1_0_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lIndex = CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2;
				long lRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(lTID, lIndex);
				// Same as the column 1 icon, but it reads column 2.
				if (lRewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// Uses column 2 for the type too, so a slot whose two columns hold different
					// kinds still gets the right icon source.
					var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
					switch (lType)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								strResult = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", lRewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								strResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", lRewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(lRewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)lRewardTID);
							}
							break;
					}
				}
			}
		}

		return strResult;
	}

	/// <summary>
	/// Same rule as the column 1 amount, applied to column 2: empty at 1 or less, otherwise N0
	/// formatted.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_3_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				var lIndex = CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2;
				
				long lAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(lTID, lIndex);
				if (lAmount > 1)
				{
					string strText = string.Format("{0:N0}", lAmount);

					var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
					switch (lType)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								strResult = strText;
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								strResult = strText;
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								strResult = strText;
							}
							break;
					}
				}
			}
		}

		return strResult;
	}





	/// <summary>
	/// Only sets alpha and returns no content. The mask is shown at alpha 1 when the row's reward
	/// is complete for the current group, and hidden at alpha 0 otherwise.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_4_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, lTID))
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}

		return strResult;
	}
	
	/// <summary>
	/// Shows the same localized text on every row whose mission TID is valid. Rows with no TID stay
	/// blank.
	/// </summary>
	private string Onxxx_g29_4_2_1_1_1_1_0_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		if (m_GridBuilder != null)
		{
			long lTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (lTID > CSReadOnly.DEF_INIT_VALUE)
			{
				strResult = CSUtils.GetLocalString("CSG29_4__4");
			}
		}

		return strResult;
	}

	/// <summary>
	/// Returns the mission TIDs for a group, and may return null. UpdateGridControls checks for
	/// null before filling the grid.
	/// </summary>
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	//! : to touch
	public void OnPressSelectUI(GameObject a_GO, long a_TID)
	{
		// The pressed icon's UIContents key value is the same row index the row handlers use.
		UIContents cContents = a_GO.GetComponent<UIContents>();
		long lKeyValue = cContents.GetKeyValue();

		if (lKeyValue > CSReadOnly.DEF_BASE_VALUE)
		{
			// Maps the row back to its mission TID. The reward type for the popup is read for this
			// mission, not for a_TID.
			long lRewardGID = m_GridBuilder.GetSortData_Par1((int)lKeyValue);
			if (lRewardGID > CSReadOnly.DEF_INIT_VALUE)
			{
				// a_TID is the reward TID the icon handler passed when it registered this event.
				long lRewardTID = a_TID;
				if (lRewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// The type is read from the column of the pressed icon.
					var lColumn = a_GO.name == "g29_4_2_1_1_1_1_0_3_1_Icon" ? CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2 : CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1;
					var lType = CSPlayer.Instance.GetPlayerNation().GetRewardType(lRewardGID, lColumn);
					switch (lType)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								// Commander rewards open s4_4 and item rewards open s4_6, both
								// with the reward TID as the value. Resource rewards open s4_1 and
								// fill it with a description.
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, lRewardTID, false);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, lRewardTID, false);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								CSS4_1 cOpen = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
								if (cOpen != null)
								{
									cOpen.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)lRewardTID));
								}
							}
							break;
					}
				}
			}
		}
	}

	//! : off touch
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Closes every detail popup that is open, whatever the pressed icon opened, so one release
		// clears any leftover popup.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}
