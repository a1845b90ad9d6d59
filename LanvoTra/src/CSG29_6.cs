/*
 * Drives a special-mission reward window with two parts: a header for the selected mission group
 * (banner, title, auto-gain notice, active period, claim button) and a grid with one row per
 * return entry of that group, each row holding up to four reward columns, a claimed mask and a
 * progress bar. OnMsg2 stores the incoming key value in m_SelectGID, and UpdateGridControls uses
 * it to fetch the group's TID list and fill the grid builder. Each row's TID goes in its sort data
 * par1, keyed by row index. The per-control handlers registered in InitUIManager later receive
 * that index as a_KeyValue, read the TID back, and resolve text, images and states from CSV tables
 * and the player's nation data. Reward icons register press and release tooltip events that open
 * and close detail windows. The claim button sends a gain request, and the charge button opens the
 * cash store.
 */
using LanvoTra.PlayerData;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LanvoTra;
using System.Text;

/// <summary>
/// @brief : 특수임무 습득 창
/// </summary>



public class CSG29_6 : UIManager2
{
	/// <summary>
	/// Builder captured on the first grid update and reused afterwards. It is null before that and
	/// again after a close message. Every row handler except OnPressSelectUI returns early or
	/// leaves the control untouched while it is null.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;
	/// <summary>
	/// Group ID of the mission being shown. It starts at DEF_INIT_VALUE and is overwritten by every
	/// OnMsg2 call, including the close message. The grid fill, the mask, the progress handlers and
	/// the claim request all read it.
	/// </summary>
	private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

	#region protected & public method

	/// <summary>
	/// @brief   : 리소스 해제
	/// 
	/// @date    : 2016.06.16
	/// @warning : 
	/// </summary>
	protected override void OnDestroy()
	{
		// Unity calls OnDestroy when the window object is destroyed. Release runs here so the
		// window's resources are freed at that point.
		Release();
	}

	/// <summary>
	/// @brief   : 일렉트론 UI 초기화
	/// 
	/// @date    : 2017.10.25
	/// @warning : 반드시 구현해야 됨!!!
	/// </summary>
	protected override void InitUIManager()
	{
		// Maps each control name in the window hierarchy to the handler that fills it. Names here
		// must match the GameObject names exactly, or the control is never filled. This first
		// block covers the header controls, which take their data from a_KeyValue rather than from
		// a grid row.
		SpecialControlHandler.Add("g29_6_1_1_0_BG", Onxxx_g29_6_1_1_0_BG);
		SpecialControlHandler.Add("g29_6_1_1_1_Title", Onxxx_g29_6_1_1_1_Title);
		SpecialControlHandler.Add("g29_6_1_1_2_GainBtn", Onxxx_g29_6_1_1_2_GainBtn);
		SpecialControlHandler.Add("g29_6_1_1_2_1_Name", Onxxx_g29_6_1_1_2_1_Name);
		SpecialControlHandler.Add("g29_6_1_1_3_Desc", Onxxx_g29_6_1_1_3_Desc);
		SpecialControlHandler.Add("g29_6_1_1_4_Date", Onxxx_g29_6_1_1_4_Date);
		SpecialControlHandler.Add("g29_6_1_1_5_1_Name", Onxxx_g29_6_1_1_5_1_Name);

		// Row controls from here on read their mission TID through m_GridBuilder, using a_KeyValue
		// as the row index.
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_2_Mask", Onxxx_g29_6_2_1_1_1_1_2_Mask);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_2_2_Label", Onxxx_g29_6_2_1_1_1_1_2_2_Label);

		SpecialControlHandler.Add("g29_6_2_1_1_1_1_3_Name", Onxxx_g29_6_2_1_1_1_1_3_Name);

		// Each of the four reward columns registers five parts (BG, RarityBG, Icon, Amount,
		// Grade). Each part forwards to a shared Group helper with its own column constant.
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_0_BG", Onxxx_g29_6_2_1_1_1_1_4_1_0_BG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_1_1_RarityBG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_1_2_Icon);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_1_3_Amount);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_1_4_Grade);

		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_0_BG", Onxxx_g29_6_2_1_1_1_1_4_2_0_BG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_2_1_RarityBG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_2_2_Icon);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_2_3_Amount);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_2_4_Grade);

		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_0_BG", Onxxx_g29_6_2_1_1_1_1_4_3_0_BG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_3_1_RarityBG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_3_2_Icon);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_3_3_Amount);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_3_4_Grade);

		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_0_BG", Onxxx_g29_6_2_1_1_1_1_4_4_0_BG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_4_1_RarityBG);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_4_2_Icon);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_4_3_Amount);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_4_4_Grade);

		// The progress bar and the progress text share one lookup, so they show the same current
		// value against the same target.
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_5_Prog", Onxxx_g29_6_2_1_1_1_1_5_Prog);
		SpecialControlHandler.Add("g29_6_2_1_1_1_1_5_1_Value", Onxxx_g29_6_2_1_1_1_1_5_1_Value);

		// Click handlers are bound after the control map. The charge button has a click handler
		// but no entry in the map above.
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// On close, the builder's data is cleared without deleting its objects and the reference
		// is dropped. The next grid update then captures a builder afresh and refills it.
		if (a_MessageID == UIMessage.MSG_CLOSE && m_GridBuilder != null)
		{
			m_GridBuilder.InitDataWithoutDelete(this);
			m_GridBuilder = null;
		}

		// Assigned before base.OnMsg2 runs, so anything the base call refreshes already sees the
		// new group ID.
		m_SelectGID = a_KeyValue;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		// The base update runs first. Only the grid named g29_6_2_1_1_1_Grid is handled here, and
		// only when a builder is supplied.
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g29_6_2_1_1_1_Grid" && a_GridBuilder != null)
		{
			// The first builder passed in is kept. On later updates the kept builder is cleared
			// and refilled, and the incoming builder is not adopted.
			if (m_GridBuilder != null)
			{
				m_GridBuilder.InitDataWithoutDelete(this);
			}
			else
			{
				m_GridBuilder = a_GridBuilder;
			}

			// The TID list is fetched with the current m_SelectGID. If OnMsg2 has not yet set a
			// group, the lookup uses DEF_INIT_VALUE.
			List<long> tidList = this.GetSpecialMissionTIDList(m_SelectGID);

			for (int i = 0; i < tidList.Count; i++)
			{
				SortingData2 sortData = new SortingData2();
				// The row key is the list index and par1 holds the TID. For example, a list [501,
				// 502] gives row 0 with par1 501 and row 1 with par1 502. Row handlers later cast
				// a_KeyValue to int to get this index back.
				sortData.KeyValue = i;
				sortData.par1 = tidList[i];

				m_GridBuilder.AddData(i, sortData);
			}

			// Builds the table from the rows just added. An empty list adds no rows, but the table
			// is still built.
			m_GridBuilder.AddMakeTable(this, false);
		}
	}

	public override void OnBackButton()
	{
		// The g29_1 prefab is deleted before the base back handling runs, so both windows go away
		// together.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

		base.OnBackButton();
	}

	#endregion

	#region protected method

	/// <summary>
	/// @brief   : 버튼 이벤트 핸들러 초기화
	/// 
	/// @date    : 2017.10.25
	/// @warning :
	/// </summary>
	protected void InitButtonHandler()
	{
		// 받기 버튼
		EventButtonAdder_ParamGameObject("g29_6_1_1_2_GainBtn", "OnClick_g29_6_1_1_2_GainBtn");

		// 충전 버튼
		EventButtonAdder_ParamGameObject("g29_6_1_1_5_Charge", "OnClick_g29_6_1_1_5_Charge");
	}

	#endregion
	#region IEvent handler

	/// <summary>
	/// @brief   : 보상 받기 버튼
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private void OnClick_g29_6_1_1_2_GainBtn(GameObject a_GO)
	{
		// The claim TID is resolved from the player's nation data for the selected group. The
		// request is sent only when that TID is above DEF_INIT_VALUE; otherwise the click does
		// nothing.
		long gainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);

		if (gainTID > CSReadOnly.DEF_INIT_VALUE)
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(gainTID);
		}
	}

	/// <summary>
	/// @brief   : 충전버튼
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private void OnClick_g29_6_1_1_5_Charge(GameObject a_GO)
	{
		// Opens the cash store with the default list.
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, false);
	}

	#endregion

	/// <summary>
	/// @brief   : 배너 배경
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Header banner image. It is read from the SpecialMission table column S_MISSION_BANNER_BG
		// using a_KeyValue as the row key. A key of zero or less leaves the name empty.
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			result = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return result;
	}

	/// <summary>
	/// @brief   : 타이틀
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			// Title text from S_MISSION_INTRO for the same row key, returned as a string name. A
			// key of zero or less gives an empty string.
			result = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}

		return result;
	}

	/// <summary>
	/// @brief   : 보상 받기 버튼
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			// When the nation data reports a reward for this key, the button is enabled at full
			// alpha; otherwise it is disabled at alpha 0. For a key of zero or less the button
			// state is left as it was.
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				// 활성화
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				// 비활성화
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// @brief   : 보상받기 버튼 텍스트
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Fixed localized label for the claim button, independent of any key.
		a_ResultType = ScriptNameType.StringName;

		// 보상 받기
		return CSUtils.GetLocalString("CSG29_6__1");
	}

	/// <summary>
	/// @brief   : 잡다한 설명
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			// The auto-gain notice appears only when S_MISSION_AUTOGAIN is exactly 1. Any other
			// value, or a key of zero or less, yields an empty description.
			long isAutoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);

			if (isAutoGain == 1)
			{
				// 미션을 완료 후 자동으로 보상을 받을 수 있습니다.
				result = CSUtils.GetLocalString("CSG29_6__2");
			}
		}

		return result;
	}

	/// <summary>
	/// @brief   : 기간 표시
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		StringBuilder result = new StringBuilder();

		if (a_KeyValue > 0)
		{
			long activeType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);

			// The period is shown only when S_MISSION_ACTIVETYPE is 1. Start and end times come
			// from the global variables under keys 12209 and 12211, not from the mission table.
			// Any other active type returns an empty string.
			if (activeType == 1)
			{
				// 특정 기간으로 설정
				long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209);
				long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211);

				// Builds five lines: start date, start time, " ~ ", end date, and end time. The
				// last line uses Append so no trailing newline is added.
				result.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_M_dd(startTime));
				result.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HH_mm(startTime));
				result.AppendLine(" ~ ");
				result.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_M_dd(endTime));
				result.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HH_mm(endTime));
			}
		}

		return result.ToString();
	}

	/// <summary>
	/// @brief   : 도달 보상 진행도 텍스트(좌)
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_1_1_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		// 달성 보상
		return CSUtils.GetLocalString("CSG29_6__4");
	}

	#region g29_6_2_1_1_1_1_
	/// <summary>
	/// @brief   : 획득 여부에 대한 마스크
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Claimed mask for a grid row. The row's TID comes from par1 at index a_KeyValue. The
		// widget is fully visible once the nation data marks the reward for the selected group and
		// this TID as complete, and invisible otherwise. With no builder or no valid TID, the
		// alpha is left unchanged.
		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, returnTID))
				{
					// 한 번 지급 했음
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					// 아직 보상을 지급하지 않음
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// @brief   : 획득이라는 단서
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		// 획득
		return CSUtils.GetLocalString("CSG29_6__3");
	}

	/// <summary>
	/// @brief   : 타이틀
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The row title comes from the SpecialMissionReturn table column SR_MISSION_STR
				// for the row's TID. It stays empty if there is no builder or no valid TID.
				result = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", returnTID);
			}
		}

		return result;
	}

	/// <summary>
	/// @brief   : 보상 아이템 그룹 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Column wrappers like this one only fix which reward column the shared helper reads.
		// COL_1 to COL_4 are passed as a long and cast back to COLUMN_NUMBER inside the helper.
		return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 그룹 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 그룹 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 그룹 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}



	/// <summary>
	/// @brief   : 보상 아이템 그룹 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Item-group background for one reward column. Each of the three reward types maps to
		// DEF_NAME_UI_1079. Any other type, a missing builder or an invalid TID leaves the image
		// name empty.
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// @brief   : 보상 아이템 희귀도 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 희귀도 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 희귀도 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 희귀도 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 희귀도 배경
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// Rarity background. Commander and resource rewards use DEF_NAME_UI_1079. An item
				// reward instead looks up its reward TID and uses that item's grade background
				// name.
				switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index);

							result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(rewardTID);
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;
				}
			}
		}


		return result;
	}

	/// <summary>
	/// @brief   : 보상 아이템 관련 아이콘
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 관련 아이콘
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 관련 아이콘
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 관련 아이콘
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 아이템 관련 아이콘
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The icon is produced only when the column has a reward TID above DEF_INIT_VALUE,
				// so an empty column shows no image and gets no tooltip events.
				long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index);

				if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								// Press and release handlers are registered by method name, with
								// the column constant as the event index. OnPressSelectUI receives
								// that index as a_Index to choose the table column.
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

								// A commander reward shows the CMD_PORTRAIT_MR image for its TID.
								// An item reward shows ITEM_ICON, and a resource reward treats the
								// reward TID as a MoneyType and takes that money type's icon.
								result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", rewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

								result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", rewardTID);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

								result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)rewardTID);
							}
							break;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// @brief   : 보상 개수
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 개수
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 개수
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 개수
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}


	/// <summary>
	/// @brief   : 보상 개수
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The amount label stays empty unless the amount is above 1. A single reward or an
				// empty column therefore shows no number.
				long rewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index);

				if (rewardAmount > 1)
				{
					// Uses N0 formatting, so 12345 becomes "12,345" under a culture that uses
					// comma grouping. All three reward types use the same string; any other type
					// leaves the label empty.
					string rewardStr = string.Format("{0:N0}", rewardAmount);

					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							result = rewardStr;
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							result = rewardStr;
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							result = rewardStr;
							break;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// @brief   : 보상 등급
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 등급
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_2_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 등급
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_3_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 등급
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_4_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.COL_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// @brief   : 보상 등급
	/// 
	/// @date    : 2018.04.26
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Grade stars are drawn only while the column object is active in the hierarchy. An
		// inactive object is left exactly as it was.
		if (a_GO.activeInHierarchy)
		{
			// Inactive children are included so that stars hidden by a previous refresh can be
			// found and reused.
			UISprite[] childSprites = a_GO.GetComponentsInChildren<UISprite>(true);

			if (childSprites != null)
			{
				// 전부 off로 초기화
				for (int i = 0; i < childSprites.Length; i++)
				{
					// Every star is switched off first, so a row reused for a lower grade keeps no
					// stars from its earlier content.
					childSprites[i].gameObject.SetActive(false);
				}

				if (m_GridBuilder != null)
				{
					// 커스텀 데이터 받아오기
					long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

					if (returnTID > CSReadOnly.DEF_INIT_VALUE)
					{
						long currGrade = 0;
						long maxGrade = 0;

						// Only commander rewards set a grade. Items and resources keep currGrade
						// at 0, so all stars stay off.
						long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index);

						if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
						{
							switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
							{
								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
									currGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardTID);
									// maxGrade is taken from GetCMDCurrAwakenTID and is used only
									// to decide how many of the shown stars get the first sprite.
									maxGrade = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(rewardTID);
									break;

								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
									break;

								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
									break;
							}
						}

						UIGrid uiGrid = a_GO.GetComponent<UIGrid>();

						if (uiGrid != null)
						{
							// Shows currGrade stars in child order. For example, currGrade 5 and
							// maxGrade 3 give the first three stars DEF_NAME_UI_1309 and the next
							// two DEF_NAME_UI_1308, and the remaining children stay off.
							for (int i = 0; i < currGrade; ++i)
							{
								childSprites[i].gameObject.SetActive(true);

								if (maxGrade > i)
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(childSprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
								}
								else
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(childSprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
								}
							}

							// The UIGrid lays out the visible stars again on its next update.
							// Without a UIGrid on the object, no stars are shown after the reset.
							uiGrid.repositionNow = true;
						}
					}
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// @brief   : 진행도
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_5_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// Progress uses the mission record of the selected group. The current value is
				// read from it under key 10705, and the target is SR_MISSION_AMOUNT for this row's
				// TID.
				SMission sMission = CSPlayer.Instance.GetPlayerNation().GetSMission(m_SelectGID);

				long currVarValue;

				if (sMission != null && sMission.GetData(10705, out currVarValue))
				{
					long finalVarValue = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", returnTID);

					// A target of zero or less skips the update, which avoids a division by zero
					// and leaves the bar unchanged.
					if (finalVarValue > 0)
					{
						// The ratio is computed in float. For example, a current value of 30
						// against a target of 120 gives 0.25.
						float progBarPer = (float)currVarValue / (float)finalVarValue;

						UIProgressBar uiProgressBar = a_GO.GetComponent<UIProgressBar>();

						if (uiProgressBar != null)
						{
							uiProgressBar.value = progBarPer;
							// Forces the bar to redraw with the new value right away.
							uiProgressBar.ForceUpdate();
						}
					}
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// @brief   : 진행값
	/// 
	/// @date    : 2018.04.25
	/// @warning :
	/// </summary>
	private string Onxxx_g29_6_2_1_1_1_1_5_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				SMission sMission = CSPlayer.Instance.GetPlayerNation().GetSMission(m_SelectGID);

				long currVarValue;

				// Same lookup and guards as the progress bar, so the text appears only when the
				// bar is also updated.
				if (sMission != null && sMission.GetData(10705, out currVarValue))
				{
					long finalVarValue = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", returnTID);

					if (finalVarValue > 0)
					{
						// Both numbers use N0 grouping. For example, 1500 and 3000 become
						// "1,500/3,000" under a culture that groups with commas.
						result = string.Format("{0:N0}/{1:N0}", currVarValue, finalVarValue);
					}
				}
			}
		}

		return result;
	}
	#endregion

	#region Get Table Data

	/// <summary>
	/// @brief   : 특수임무 블럭 TID 얻어오기
	/// 
	/// @date    : 2018.04.25
	/// @warning : GID에 해당하는 테이블을 찾기
	/// </summary>
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		// Returns the TID list held by the dictionary data manager for the given group ID.
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	#endregion

	#region Event Handler

	/// <summary>
	/// @brief   : 장군 펼치기
	/// 
	/// @date    : 2018.03.28
	/// @warning :
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		// Called for press events registered in Group_Icon. The row index comes from the
		// UIContents key on the pressed object, and a_Index is the column constant used at
		// registration.
		UIContents go = a_GO.GetComponent<UIContents>();

		long kk = go.GetKeyValue();

		// Only row indices above DEF_BASE_VALUE are handled.
		if (kk > CSReadOnly.DEF_BASE_VALUE)
		{
			// 커스텀 데이터 받아오기
			long returnTID = m_GridBuilder.GetSortData_Par1((int)kk);

			if (returnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The table column name is built from the column index. For example, an index of 2
				// gives SR_MISSION_ITEM_2, and the reward TID is read directly from that column of
				// SpecialMissionReturn.
				string itemKey = "SR_MISSION_ITEM_" + a_Index.ToString();

				long rewardTID = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", itemKey, returnTID);

				if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// The same column index selects the reward type, which decides which detail
					// window opens.
					switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(returnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)(int)a_Index))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								// A commander reward opens s4_4 and an item reward opens s4_6,
								// each given the reward TID.
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardTID, false);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardTID, false);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								// A resource reward opens s4_1 and sets its text to the
								// description of the resource that the reward TID names as a
								// MoneyType.
								CSS4_1 ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);

								if (ui != null)
								{
									ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)rewardTID));
								}
							}
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// @brief   : 장군 숨기기
	/// 
	/// @date    : 2018.03.28
	/// @warning :
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// 상세 정보 UI를 닫기
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			// Release handler registered alongside the press handler. It closes each of the s4_4,
			// s4_5, s4_6 and s4_1 windows that is currently open, whichever one the press opened,
			// and a_GO and a_Index are not read.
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

	#endregion
}
