/*
 * Runs a screen with three switchable tables for the ManToMan mode (rankings, attack history,
 * defense history) and a side panel of the player's own values, an attack button, a repeat toggle
 * and a countdown. InitUIManager maps control names to callbacks; each returns the text or sprite
 * name a control shows and is given that row's key in keyValue. Tab toggles set mCurrentTab, and
 * RefreshGrid then shows the matching header and scroll child and fills its reuse grid with ids
 * from CSRankManager. InitUI must run after the screen opens: it selects the Rank tab, sets the
 * title and HUD, and starts a half-second loop that redraws the countdown widgets. Several
 * handlers and the attack button split the state the same way, using two global time values
 * checked with IsRestTime.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG49_1 : UIManager2
{
	/// <summary>
	/// Each value is used in two ways: as the int parameter of its tab toggle, and as the child
	/// index RefreshGrid activates under both the column group and the scroll view. The order Rank,
	/// AttackHistory, DefenseHistory must therefore match the order of those children in the
	/// hierarchy.
	/// </summary>
	public enum TableType : int
	{
		Rank = 0,
		AttackHistory,
		DefenseHistory
	}
	
	/// <summary>
	/// Starts as Rank, the enum's zero value. It is written only by OnChangeTab and read by both
	/// public refresh methods, so it decides which table a later refresh rebuilds.
	/// </summary>
	private TableType mCurrentTab;

	public CSG49_1() {
	} // public CSG49_1()

	protected override void OnDestroy()
	{
		// Releases this manager first, then clears the GuildManager's guild list when the screen
		// is destroyed.
		Release();

		LanvoTra.PlayerData.GuildManager.Instance.ResetList_Guild();
	} // protected override void OnDestroy()

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Each key is a control name and each callback returns the string that control shows, with
		// resultType saying whether it is text, a sprite name or nothing. Each tab has two
		// controls, and both are bound to the same label callback, so they always show the same
		// text.
		SpecialControlHandler.Add("g49_1_1_0_0_0_0_Name", new ProcessSpecialControlFn(Onxxx_TabLabel0));
		SpecialControlHandler.Add("g49_1_1_0_0_1_Name", new ProcessSpecialControlFn(Onxxx_TabLabel0));
		SpecialControlHandler.Add("g49_1_1_0_1_0_0_Name", new ProcessSpecialControlFn(Onxxx_TabLabel1));
		SpecialControlHandler.Add("g49_1_1_0_1_1_Name", new ProcessSpecialControlFn(Onxxx_TabLabel1));
		SpecialControlHandler.Add("g49_1_1_0_2_0_0_Name", new ProcessSpecialControlFn(Onxxx_TabLabel2));
		SpecialControlHandler.Add("g49_1_1_0_2_1_Name", new ProcessSpecialControlFn(Onxxx_TabLabel2));
		SpecialControlHandler.Add("g49_1_1_1_3_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_3_Label));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_0_Rank", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_0_Rank));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_1_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_1_Name));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_2_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_2_Level));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_3_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_3_Point));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_4_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_4_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_1_0_1_5_Info", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_0_1_5_Info));
		// From here on, row callbacks for the three grids are bound. In these callbacks keyValue
		// is the row's key: a user id for the rank rows and a history id for the attack and
		// defense rows.
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_0_BG", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_0_BG));
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_1_Rank", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_1_Rank));
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_2_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_2_Name));
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_3_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_3_Level));
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_4_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_4_Point));
		SpecialControlHandler.Add("g49_1_1_1_2_0_0_5_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_0_0_5_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_0_Result", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_0_Result));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_1_Name));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_2_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_2_Level));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_3_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_3_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_4_Time", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_4_Time));
		SpecialControlHandler.Add("g49_1_1_1_1_1_1_5_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_1_1_5_Point));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_0_BG", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_0_BG));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_1_Result", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_1_Result));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_2_PowerIcon", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_2_PowerIcon));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_3_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_3_Name));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_4_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_4_Level));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_5_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_5_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_6_Time", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_6_Time));
		SpecialControlHandler.Add("g49_1_1_1_2_1_0_7_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_1_0_7_Point));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_0_Result", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_0_Result));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_1_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_1_Name));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_2_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_2_Level));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_3_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_3_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_4_Time", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_4_Time));
		SpecialControlHandler.Add("g49_1_1_1_1_2_1_5_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_1_2_1_5_Point));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_0_BG", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_0_BG));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_1_Result", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_1_Result));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_2_PowerIcon", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_2_PowerIcon));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_3_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_3_Name));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_4_Level", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_4_Level));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_5_DefensePower", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_5_DefensePower));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_6_Time", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_6_Time));
		SpecialControlHandler.Add("g49_1_1_1_2_2_0_7_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_1_2_2_0_7_Point));
		// The remaining bindings cover the side panel: own values, the reward and attack labels,
		// the countdown widgets and the repeat toggle.
		SpecialControlHandler.Add("g49_1_1_2_0_0_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_0_0_Label));
		SpecialControlHandler.Add("g49_1_1_2_1_1_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_1_Name));
		SpecialControlHandler.Add("g49_1_1_2_1_3_0_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_3_0_Name));
		SpecialControlHandler.Add("g49_1_1_2_1_4_PowerIcon", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_4_PowerIcon));
		SpecialControlHandler.Add("g49_1_1_2_1_5_0_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_5_0_Name));
		SpecialControlHandler.Add("g49_1_1_2_1_5_1_Value", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_5_1_Value));
		SpecialControlHandler.Add("g49_1_1_2_1_6_0_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_6_0_Name));
		SpecialControlHandler.Add("g49_1_1_2_1_6_1_Value", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_1_6_1_Value));
		SpecialControlHandler.Add("g49_1_1_2_2_1_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_2_1_Name));
		SpecialControlHandler.Add("g49_1_1_2_2_3_1_Value", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_2_3_1_Value));
		SpecialControlHandler.Add("g49_1_1_2_2_3_2_Point", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_2_3_2_Point));
		SpecialControlHandler.Add("g49_1_1_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_3_0_Label));
		SpecialControlHandler.Add("g49_1_1_2_4_ResetTime", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_4_ResetTime));
		SpecialControlHandler.Add("g49_1_1_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_4_0_Label));
		SpecialControlHandler.Add("g49_1_1_2_4_1_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_4_1_Label));
		SpecialControlHandler.Add("g49_1_1_2_4_2_RemainSlider", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_4_2_RemainSlider));
		SpecialControlHandler.Add("g49_1_1_2_4_2_1_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_4_2_1_Label));
		SpecialControlHandler.Add("g49_1_1_2_6_0_RepeatToggle", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_6_0_RepeatToggle));
		SpecialControlHandler.Add("g49_1_1_2_6_0_0_Name", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_6_0_0_Name));
		SpecialControlHandler.Add("g49_1_1_2_7_Label", new ProcessSpecialControlFn(Onxxx_g49_1_1_2_7_Label));

		// Buttons and toggles are bound after the text callbacks. Their handlers are given by
		// method name as a string, so these strings must keep matching the private methods below.
		InitButtonHandler();
		InitToggleHandler();
	} // protected override void InitUIManager()

	private void InitButtonHandler()
	{
		// This variant passes the clicked GameObject to the handler, which reads the row's key
		// from it.
		EventButtonAdder_ParamGameObject("g49_1_1_1_2_0_0_6_InfoBtn", "OnClickUserInfoBtn");

		EventButtonAdder("g49_1_1_2_1_3_ChangeBtn", "OnClickSquadChangeBtn");
		EventButtonAdder("g49_1_1_2_2_2_RewardBtn", "OnClickRewardInfoBtn");
		EventButtonAdder("g49_1_1_2_3_AttackBtn", "OnClickRequestAttack");
	}

	protected void InitToggleHandler()
	{
		// The toggle parameter is the TableType cast to int; OnChangeTab casts it back to pick the
		// tab.
		EventToggleAdder("g49_1_1_0_0_Ranking", "OnChangeTab", (int)TableType.Rank);
		EventToggleAdder("g49_1_1_0_1_AttackHistory", "OnChangeTab", (int)TableType.AttackHistory);
		EventToggleAdder("g49_1_1_0_2_DefenseHistory", "OnChangeTab", (int)TableType.DefenseHistory);
		// OnChangeRepeatToggle ignores the parameter 0 and reads only the toggle's value.
		EventToggleAdder("g49_1_1_2_6_0_RepeatToggle", "OnChangeRepeatToggle", 0);
	}

	private void OnClickUserInfoBtn(GameObject go)
	{
		// The clicked button must carry a UIContents component; without one the click does
		// nothing.
		UIContents slot = go.GetComponent<UIContents>();
		if(slot == null)
		{
			return;
		}
		// The key stored on the row is passed on as the user id for the scout request.
		long userAid = slot.GetKeyValue();

		CSGameConnector.Instance.RequestScoutUserInfo(userAid);
	}

	#region Squad Change
	private void OnClickSquadChangeBtn()
	{
		// Opens the g3_1 screen. Nothing happens if the opened object is not a CSG3_1.
		CSG3_1 pNextUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false) as CSG3_1;
		if(pNextUI != null)
		{
			// The screen is first opened with window type NONE, then given its data, and only then
			// switched to the SQUAD window, so the squad view opens with the nation and squad
			// already set.
			pNextUI.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

			// The fixed nation TID 20 is used both to look up the player's current squad and as
			// the nation passed to the next screen.
			long nationTID = 20;
			long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(nationTID);
			pNextUI.OnUpdateUI(nationTID, squadTID);
			pNextUI.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
		}
	}
	#endregion
	#region Reward Info
	private void OnClickRewardInfoBtn()
	{
		// Opens the g49_2 screen and calls its InitUI only when the cast succeeds.
		CSG49_2 pNextUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g49_2", true, false) as CSG49_2;
		if(pNextUI != null)
		{
			pNextUI.InitUI();
		}
	}

	#endregion
	#region Request Attack
	private void OnClickRequestAttack()
	{
		// These two global values are passed to IsRestTime here and formatted as times by the
		// countdown handlers below. The same pair and the same checks appear in every countdown
		// callback.
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
				
		// There are three outcomes. If the start time is in rest, a message is shown. If only the
		// end time is in rest, the order count is checked. If neither is in rest, the same message
		// is shown. An attack is sent only in the second case.
		if(startRest == true)
		{
			MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0, 0, null, null, null);
			return;
		}
		if(startRest == false)
		{
			if(endRest == true)
			{
				// One order is needed per attack. For example, with 3 orders the request is sent;
				// with 0 orders the lack-of-orders message is shown instead.
				long CONST_COST_MANTOMANORDER = 1;
				long manToManOrderCnt = CSPlayer.Instance.GetMyManToManOrder();
				if(manToManOrderCnt >= CONST_COST_MANTOMANORDER)
				{
					
					// The loading effect is started before the request packet is sent.
					TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN();
				}
				else
				{
					MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_MANTOMANORDER", 0, 0, null, null, null);
				}
			}
			else
			{
				MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0, 0, null, null, null);
			}
			return;
		}
	}

	#endregion

	private void OnChangeTab(int a_Param, GameObject a_GO)
	{
		// A toggle that is being turned off also arrives here. Only a call whose toggle value is
		// true changes mCurrentTab and rebuilds the grid, so a single refresh follows each tab
		// switch.
		if(a_GO != null)
		{
			UIToggle tog = a_GO.GetComponent<UIToggle>();
			
			if(tog != null && tog.value)
			{
				mCurrentTab = (TableType)a_Param;
				RefreshGrid();
			}
		}
	}

	private void OnChangeRepeatToggle(int a_Param, GameObject a_GO)
	{
		if(a_GO != null)
		{
			UIToggle tog = a_GO.GetComponent<UIToggle>();
			if(tog != null)
			{
				// The battle manager's repeat flag follows the toggle state directly, whatever the
				// order count.
				CSBattleObjectMgr.Instance.IsRepeat = tog.value;
				
				if(tog.value)
				{
					// The repeat count is the number of orders divided by the cost of one attack.
					// For example, 7 orders at cost 1 give RepeatRemain and MaxRepeat of 7. With 0
					// orders, IsRepeat is still set but both counts are 0.
					long requireManToManOrder = 1;
					long manToManOrderCnt = CSPlayer.Instance.GetMyManToManOrder();
					long repeatCnt = manToManOrderCnt / requireManToManOrder;
					CSBattleObjectMgr.Instance.RepeatRemain = repeatCnt;
					CSBattleObjectMgr.Instance.MaxRepeat = repeatCnt;
				}
				else
				{
					// Turning repeat off clears both counters so that no earlier count stays in
					// place.
					CSBattleObjectMgr.Instance.RepeatRemain = 0;
					CSBattleObjectMgr.Instance.MaxRepeat = 0;
				}
			}
		}
	}

	#region CallBack Functions
	/// <summary>
	/// The static label callbacks ignore all their arguments and return a fixed localized string,
	/// so they render the same on every refresh.
	/// </summary>
	private string Onxxx_TabLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__2");
		return resultStr;
	}
	private string Onxxx_TabLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__3");
		return resultStr;
	}
	private string Onxxx_TabLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__4");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__28");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_0_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__6");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__7");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__8");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_3_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__9");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_4_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__10");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_0_1_5_Info(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__11");
		return resultStr;
	}
	/// <summary>
	/// Returns the row background sprite only for rows with a positive key and an odd KeyVar;
	/// otherwise it returns an empty name. For example, KeyVar 3 gets the sprite and KeyVar 2 does
	/// not. A negative KeyVar gives -1 under C#'s %, so it gets no sprite either.
	/// </summary>
	private string Onxxx_g49_1_1_1_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		if(keyValue > 0 && KeyVar % 2 == 1)
		{
			resultStr = "SingleCombat_1009";
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_0_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// The rank text is the rank's Order followed by a localized suffix. For example, Order 5
		// gives "5" plus that suffix.
		StringBuilder resultStr = new StringBuilder();

		if (keyValue > 0)
		{
			CSRankManager.ManToManRank_INFO rankInfo = CSRankManager.Instance.GetManToManRankInfo(keyValue);
			// If the rank manager has no entry for this user, the text stays empty but the label
			// colour is still set.
			if(rankInfo != null)
			{
				resultStr.Append (rankInfo.Order);
				resultStr.Append (CSUtils.GetLocalString("CSG49_1__5"));
			}
		}

		// The colour is applied whatever keyValue is, so the player's own row is highlighted in
		// every column of the rank table.
		SetLabelColorMine(keyValue, cgo);
		return resultStr.ToString();
	}
	
	private string Onxxx_g49_1_1_1_2_0_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			// A non-positive key leaves the name empty; the colour step below still runs.
			resultStr = CSUsersInfo.Instance.GetPlayerName(keyValue);
		}

		SetLabelColorMine(keyValue, cgo);
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_0_0_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		if (keyValue > 0)
		{
			// Appending to the empty string turns the level value into text.
			resultStr += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
		}

		SetLabelColorMine(keyValue, cgo);
		return resultStr;
	}

	private string Onxxx_g49_1_1_1_2_0_0_4_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		if (keyValue > 0)
		{
			// The same rank entry supplies both the Order used in the rank column and the Point
			// shown here, formatted by GetString_Currency.
			CSRankManager.ManToManRank_INFO rankInfo = CSRankManager.Instance.GetManToManRankInfo(keyValue);
			if(rankInfo != null)
			{
				long rankPoint = rankInfo.Point;
				resultStr = CSUtils.Instance.GetString_Currency(rankPoint);
			}
		}

		SetLabelColorMine(keyValue, cgo);
		return resultStr;
	}

	private string Onxxx_g49_1_1_1_2_0_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			// The value comes from player data id 10141 of the row's user. The own-player panel
			// reads the same id in Onxxx_g49_1_1_2_1_6_1_Value.
			long defensePower = CSPlayer.Instance.GetPlayerInfo(keyValue).GetPlayerData(0, 10141);
			resultStr = CSUtils.Instance.GetString_Currency(defensePower);
		}

		SetLabelColorMine(keyValue, cgo);
		return resultStr;
	}

	/// <summary>
	/// The attack and defense history headers use the same six localized keys, CSG49_1__12 to
	/// CSG49_1__17.
	/// </summary>
	private string Onxxx_g49_1_1_1_1_1_1_0_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__12");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__13");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_1_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__14");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_1_1_3_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__15");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_1_1_4_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__16");
		return resultStr;
	}
	private string Onxxx_g49_1_1_1_1_1_1_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__17");
		return resultStr;
	}
	/// <summary>
	/// Same background rule as the rank rows: a positive key and an odd KeyVar.
	/// </summary>
	private string Onxxx_g49_1_1_1_2_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		if(keyValue > 0 && KeyVar % 2 == 1)
		{
			resultStr = "SingleCombat_1009";
		}
		return resultStr;
	}
	#region ATTACK
	private string Onxxx_g49_1_1_1_2_1_0_1_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;

		
		if(keyValue > 0)
		{
			// History entries are looked up by the row's history id in the attack records.
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManAttackInfo(keyValue);
			if(historyInfo != null)
			{
				// Win 0 maps to sprite 1022 and Win 1 to sprite 1021. Any other Win value returns
				// no sprite. The defense result callback uses the same pair the other way round.
				if(historyInfo.Win == 0)
				{
					resultStr = "SingleCombat_1022";
				}
				else if(historyInfo.Win == 1)
				{
					resultStr = "SingleCombat_1021";
				}
			}
		}

		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_2_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			// The power icon is the sprite name CSUtilManager picks for the user's last max power.
			long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(keyValue);
			resultStr = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			resultStr += CSUsersInfo.Instance.GetPlayerName(keyValue);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		if (keyValue > 0)
		{
			resultStr += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			long defensePower = CSPlayer.Instance.GetPlayerInfo(keyValue).GetPlayerData(0, 10141);
			resultStr = CSUtils.Instance.GetString_Currency(defensePower);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_6_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManAttackInfo(keyValue);
			if(historyInfo != null)
			{	
				long timeTicks = historyInfo.Time;
				
				// The stored Time is formatted as month, day, hour, minute and second.
				resultStr = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(timeTicks);
			}
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_1_0_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManAttackInfo(keyValue);
			if(historyInfo != null)
			{	
				// GainPoint is shown as stored. Only the win case adds a "+" sign, so a loss shows
				// whatever sign the stored value has.
				long point = historyInfo.GainPoint;
				if(historyInfo.Win == 0)
				{
					// For Win 0 the point is wrapped in the first colour code with no sign. For
					// Win 1 it gets the second colour code and a "+", so GainPoint 15 becomes
					// "+15" in that colour. Any other Win value shows nothing.
					resultStr += "[D91C1CFF]" + point + "[-]";
				}
				else if(historyInfo.Win == 1)
				{
					resultStr += "[14DD22FF]" + "+" + point + "[-]";
				}
			}
		}

		return resultStr;
	}
	
	/// <summary>
	/// The defense-table header repeats the attack-table header keys.
	/// </summary>
	private string Onxxx_g49_1_1_1_1_2_1_0_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__12");
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_1_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__13");
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_1_2_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__14");
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_1_2_1_3_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__15");
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_1_2_1_4_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__16");
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_1_2_1_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__17");
		return resultStr;
	}
	#endregion

	#region DEFENSE
	private string Onxxx_g49_1_1_1_2_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		if(keyValue > 0 && KeyVar % 2 == 1)
		{
			resultStr = "SingleCombat_1009";
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_1_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;

		
		if(keyValue > 0)
		{
			// Same callback shape as the attack result, but it reads the defense records.
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManDefenseInfo(keyValue);
			if(historyInfo != null)
			{
				// The mapping is reversed from the attack table: Win 0 gives sprite 1021 and Win 1
				// gives sprite 1022.
				if(historyInfo.Win == 0)
				{
					resultStr = "SingleCombat_1021";
				}
				else if(historyInfo.Win == 1)
				{
					resultStr = "SingleCombat_1022";
				}
			}
		}

		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_2_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(keyValue);
			resultStr = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			resultStr += CSUsersInfo.Instance.GetPlayerName(keyValue);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		if (keyValue > 0)
		{
			resultStr += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			long defensePower = CSPlayer.Instance.GetPlayerInfo(keyValue).GetPlayerData(0, 10141);
			resultStr = CSUtils.Instance.GetString_Currency(defensePower);
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_6_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManDefenseInfo(keyValue);
			if(historyInfo != null)
			{	
				long timeTicks = historyInfo.Time;
				
				resultStr = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(timeTicks);
			}
		}
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_1_2_2_0_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		if (keyValue > 0)
		{
			CSRankManager.ManToManHistory_INFO historyInfo = CSRankManager.Instance.GetManToManDefenseInfo(keyValue);
			if(historyInfo != null)
			{	
				// The colours are swapped compared with the attack table: Win 0 gets the "+" and
				// the colour the attack table uses for a win, and Win 1 gets the other colour with
				// no sign.
				long point = historyInfo.GainPoint;
				if(historyInfo.Win == 0)
				{
					resultStr += "[14DD22FF]" + "+" + point + "[-]";
				}
				else if(historyInfo.Win == 1)
				{
					resultStr += "[D91C1CFF]" + point + "[-]";
				}
			}
		}

		return resultStr;
	}

	#endregion

	private string Onxxx_g49_1_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__27");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__25");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__24");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_4_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;

		// Passes 0 instead of a row key, in the same way the other own-value callbacks pass 0 to
		// GetPlayerInfo.
		long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(0);
		resultStr = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
		UISpriteAnimation sa = cgo.GetComponent<UISpriteAnimation>();
		if(sa)
		{
			// When the control also has a sprite animation, its frame prefix becomes the power
			// sprite name plus "_" and it plays at 5 frames per second. The animation therefore
			// needs frames named with that prefix.
			sa.namePrefix = resultStr + "_";
			sa.framesPerSecond = 5;
			sa.Play();
		}
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__18");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		// Reads player data id 10142 for player 0. A negative value leaves the label empty.
		// Otherwise N0 adds group separators and no decimals, so 1234567 shows as 1,234,567 in a
		// culture that uses commas.
		long value = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10142);
		if(value >= 0)
		{
			resultStr = string.Format("{0:N0}", value);
		}
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__19");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_1_6_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		// Same formatting as the previous value, but reads data id 10141.
		long value = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10141);
		if(value >= 0)
		{
			resultStr = string.Format("{0:N0}", value);
		}
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__26");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_2_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		// Only a positive rank gets the localized suffix. A rank of 0 or below shows "-", so rank
		// 12 reads "12" plus the suffix and rank 0 reads "-".
		long defenseRank = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10157);
		if(defenseRank > 0)
		{
			resultStr = defenseRank + CSUtils.GetLocalString("CSG49_1__5");
		}
		else
		{
			resultStr = "-";
		}

		return resultStr;
	}
	private string Onxxx_g49_1_1_2_2_3_2_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		long powerPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10156);
		// The check is >= 0 here, unlike the rank check above, so a point value of 0 still shows
		// "0" with its suffix. Only a negative value shows "-".
		if(powerPoint >= 0)
		{
			resultStr = powerPoint + CSUtils.GetLocalString("CSG49_1__21");
		}
		else
		{
			resultStr = "-";
		}

		return resultStr;
	}

	private string Onxxx_g49_1_1_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__20");
		return resultStr;
	}
	/// <summary>
	/// This callback returns no text; it only sets the widget's alpha. The widget is fully visible,
	/// alpha 1, when the start time is in rest, or when only the end time is. When neither is in
	/// rest the alpha stays 0 and the widget is hidden.
	/// </summary>
	private string Onxxx_g49_1_1_2_4_ResetTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		float val = 0.0f;

		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		
		if(startRest == true)
		{
			val = 1.0f;
		}
		else if(startRest == false)
		{
			if(endRest == true)
			{
				val = 1.0f;
			}
		}

		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha (cgo, val);
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		
		// Shows key CSG49_1__23 while the start time is in rest and CSG49_1__22 when only the end
		// time is; otherwise the label stays empty.
		if(startRest == true)
		{
			resultStr = CSUtils.GetLocalString("CSG49_1__23");
		}
		else if(startRest == false)
		{
			if(endRest == true)
			{
				resultStr = CSUtils.GetLocalString("CSG49_1__22");
			}
		}
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;

		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		
		// Shows the formatted start time or end time, chosen by the same two-way rest test;
		// otherwise the label stays empty.
		if(startRest == true)
		{
			resultStr = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(startTime);
		}
		else if(startRest == false)
		{
			if(endRest == true)
			{
				resultStr = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(endTime);
			}
		}
		
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_4_2_RemainSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// resultType None signals that the slider is driven here and not by a returned string.
		resultType = ScriptNameType.None;
		string resultStr = string.Empty;
		
		UISlider slider = cgo.GetComponent<UISlider>();
		
		if(slider)
		{
			long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
			long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
			
			bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
			bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);

			// When neither time is in rest, both values stay 0 and GetRestTimeRate is called with
			// (0, 0).
			long startCountDown = 0;
			long endCountDown = 0;
			
			// The start case pairs the start time with DEF_MANTOMAN_START_RESET_TIME. The end case
			// pairs the end time with DEF_MANTOMAN_END_RESET_TIME.
			if(startRest == true)
			{
				startCountDown = startTime;
				endCountDown = CSReadOnly.DEF_MANTOMAN_START_RESET_TIME;
			}
			else if(startRest == false)
			{
				if(endRest == true)
				{
					startCountDown = endTime;
					endCountDown = CSReadOnly.DEF_MANTOMAN_END_RESET_TIME;
				}
			}
			
			float percent = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(startCountDown, endCountDown);
			// A rate of 0 or less leaves the slider at whatever value it last had, instead of
			// setting it to zero.
			if(percent > 0f)
			{
				slider.value = percent;
			}
		}
		
		return resultStr;
	}
	
	private string Onxxx_g49_1_1_2_4_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		
		// destTime is the start time or the end time from the same rest test, and GetRestTimeSTR
		// formats the time remaining to it. In the third case the label stays empty.
		long destTime = 0;
		if(startRest == true)
		{
			destTime = startTime;
            resultStr = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(destTime);
        }
		else if(startRest == false)
		{
			if(endRest == true)
			{		
				destTime = endTime;
				resultStr = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(destTime);
			}
		}
		
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_6_0_RepeatToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string resultStr = string.Empty;
		
		// Every time this control's callback runs, it turns the repeat toggle off through
		// CSUtilManager with zero delays.
		TSingleton<CSUtilManager>.Instance.ToggleOff (cgo, 0.0f, 0.0f);
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_6_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
			
		resultStr = CSUtils.GetLocalString("CSG49_1__30");
		return resultStr;
	}
	private string Onxxx_g49_1_1_2_7_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);
		
		bool startRest = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool endRest = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		
		// The two rest cases leave the label empty. Key CSG49_1__29 appears only when neither time
		// is in rest, the same case in which the countdown widget is hidden.
		if(startRest == true)
		{
		
		}
		else if(startRest == false)
		{
			if(endRest == true)
			{
				
			}
			else
			{
				resultStr = CSUtils.GetLocalString("CSG49_1__29");
			}
		}
		return resultStr;
	}
	#endregion

	/// <summary>
	/// Loops until Unity stops the coroutine, which happens on StopCoroutine or when the behaviour
	/// is destroyed or its object deactivated. Every half second it calls RefreshChildren on the
	/// reset-time object and the 2_7 label. InitUI starts it by name, so renaming this method
	/// breaks both StartCoroutine and StopCoroutine.
	/// </summary>
	private IEnumerator UpdateRemainTime()
	{
		GameObject timeObj = GetGameObject("g49_1_1_2_4_ResetTime");
		GameObject labelObj = GetGameObject("g49_1_1_2_7_Label");
		
		// One WaitForSeconds is reused so that the loop does not allocate a new one on every pass.
		var sec = new WaitForSeconds(0.5f);
		while (true)
		{
			RefreshChildren(timeObj);
			RefreshChildren(labelObj);
			yield return sec;
		}
	}

	private void SetLabelColorMine(long userAID, GameObject labelObj)
	{
		// Does nothing if the control has no UILabel.
		UILabel temp = labelObj.GetComponent<UILabel>();
		if(temp)
		{
			string hexColor = string.Empty;
			// The player's own AID gets COLOR_HEX_GREEN_BRIGHT and every other id gets
			// COLOR_HEX_BLACK.
			if (CSPlayer.Instance.GetMyAID() == userAID)
			{
				hexColor = CSReadOnly.COLOR_HEX_GREEN_BRIGHT;
			}
			else
			{
				hexColor = CSReadOnly.COLOR_HEX_BLACK;
			}
			
			Color temp2;
			// ColorUtility expects a leading "#", so it is added to the stored hex value.
			ColorUtility.TryParseHtmlString("#" + hexColor, out temp2);
			temp.color = temp2;
			// The outline is switched off only when the parsed colour equals Color.black, so
			// COLOR_HEX_BLACK must parse to opaque black. Any other colour gets an outline.
			if(temp.color == Color.black)
			{
				temp.effectStyle = UILabel.Effect.None;
			}
			else
			{
				temp.effectStyle = UILabel.Effect.Outline;
			}
		}
	}

	private void UpdateRankList()
	{
		GameObject go = GetGameObject("g49_1_1_1_2_0_RankGrid");
		if (go == null)
		{
			return;
		}

		UIReuseGrid grid = go.GetComponent<UIReuseGrid>();
		if (grid == null)
		{
			return;
		}
		// The grid is initialised once, on first use, and then cleared on every rebuild so that
		// old rows do not remain.
		if (!grid.IsInit())
		{
			grid.InitData(null);
		}
		grid.ClearItem ();

		List<long> rankList = CSRankManager.Instance.GetManToManRankList();
		if (rankList != null)
		{
			// One item is added per id, with the id as its key and its list position as its param.
			// For example, the list [501, 77] gives (key 501, param 0) and (key 77, param 1).
			for (int i = 0; i < rankList.Count; ++i)
			{
				UIReuseContentsData rd = new UIReuseContentsData();
				rd.SetKeyValue(rankList[i]);
				rd.SetParam(i);
				grid.AddItem(rd);
			}
			// Cell data is redrawn once, after all items are added, and only when a list exists. A
			// null list leaves the grid cleared and empty.
			grid.UpdateAllCellData();
		}

		// The scroll position is reset on every rebuild, including when the list is null.
		UIReuseScrollView temp = grid.GetComponentInParent<UIReuseScrollView>();
		if(temp)
		{
			temp.ResetPosition();
		}
	}

	private void UpdateAttackList()
	{
		GameObject go = GetGameObject("g49_1_1_1_2_1_AttackGrid");
		if (go == null)
		{
			return;
		}
		
		UIReuseGrid grid = go.GetComponent<UIReuseGrid>();
		if (grid == null)
		{
			return;
		}
		if (!grid.IsInit())
		{
			grid.InitData(null);
		}
		grid.ClearItem ();
		
		// Same rebuild steps as UpdateRankList, but the keys are attack history ids, which the
		// attack row callbacks look up with GetManToManAttackInfo.
		List<long> rankList = CSRankManager.Instance.GetManToManAttackList();
		if (rankList != null)
		{
			for (int i = 0; i < rankList.Count; ++i)
			{
				UIReuseContentsData rd = new UIReuseContentsData();
				rd.SetKeyValue(rankList[i]);
				rd.SetParam(i);
				grid.AddItem(rd);
			}
			grid.UpdateAllCellData();
		}
		
		UIReuseScrollView temp = grid.GetComponentInParent<UIReuseScrollView>();
		if(temp)
		{
			temp.ResetPosition();
		}
	}
	
	private void UpdateDefenseList()
	{
		GameObject go = GetGameObject("g49_1_1_1_2_2_DefenseGrid");
		if (go == null)
		{
			return;
		}
		
		UIReuseGrid grid = go.GetComponent<UIReuseGrid>();
		if (grid == null)
		{
			return;
		}
		if (!grid.IsInit())
		{
			grid.InitData(null);
		}
		grid.ClearItem ();

		// Same rebuild steps, with the defense history ids that the defense row callbacks look up
		// with GetManToManDefenseInfo.
		List<long> rankList = CSRankManager.Instance.GetManToManDefenseList();
		if (rankList != null)
		{
			for (int i = 0; i < rankList.Count; ++i)
			{
				UIReuseContentsData rd = new UIReuseContentsData();
				rd.SetKeyValue(rankList[i]);
				rd.SetParam(i);
				grid.AddItem(rd);
			}
			grid.UpdateAllCellData();
		}
		
		UIReuseScrollView temp = grid.GetComponentInParent<UIReuseScrollView>();
		if(temp)
		{
			temp.ResetPosition();
		}
	}

	private void RefreshGrid(TableType type)
	{
		// Every child of both containers is deactivated first, so that only the selected tab's
		// header and scroll area stay visible.
		Transform thead = GetUIGameObject("g49_1_1_1_1_ColumnGroup");
		Transform tscroll = GetUIGameObject("g49_1_1_1_2_ScrollView");
		UIPanel panel = tscroll.GetComponent<UIPanel>();
		
		int childCount = thead.childCount;
		for (int i = 0; i < childCount; ++i)
		{
			GameObject go = thead.GetChild(i).gameObject;
			go.SetActive(false);
		}
		
		childCount = tscroll.childCount;
		for (int i = 0; i < childCount; ++i)
		{
			GameObject go = tscroll.GetChild(i).gameObject;
			go.SetActive(false);
		}
		
		// The tab value is used directly as a child index, so both containers must have a child at
		// positions 0, 1 and 2 in TableType order.
		Transform head = thead.GetChild((int)type);
		if (head == null)
		{
			return;
		}
		
		Transform scroll = tscroll.GetChild((int)type);
		if (scroll == null)
		{
			return;
		}
		
		GameObject goHead = head.gameObject;
		GameObject goScroll = scroll.gameObject;
		
		goHead.SetActive(true);
		goScroll.SetActive(true);
		
		// Only the selected table's grid is rebuilt; the hidden ones keep their old items until
		// they are selected again.
		if (type == TableType.Rank)
		{
			UpdateRankList();
		}
		else if (type == TableType.AttackHistory)
		{
			UpdateAttackList();
		}
		else if (type == TableType.DefenseHistory)
		{
			UpdateDefenseList();
		}
	}

	/// <summary>
	/// Rebuilds whichever tab mCurrentTab holds. UpdateGrid below does the same.
	/// </summary>
	public void RefreshGrid()
	{
		RefreshGrid(mCurrentTab);
	}

	public void UpdateGrid()
	{
		RefreshGrid(mCurrentTab);
	}

	public void InitUI()
	{
		string TypeString = string.Empty;
		
		{
			GameObject togGO = GetGameObject("g49_1_1_0_0_Ranking");
			// OnChangeTab acts only when the toggle's value is true, so the Ranking toggle is
			// switched on before the call. The call then selects and fills the Rank tab directly.
			TSingleton<CSUtilManager>.Instance.ToggleOn(togGO, 0.0f, 0.0f);
			OnChangeTab((int)TableType.Rank, togGO);
		}

		TypeString = CSUtils.GetLocalString("CSG49_1__1");

		SetTitle(TypeString);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.ManToMan);
		// Stopping by name first means a second call to InitUI leaves one countdown loop running,
		// not two.
		StopCoroutine("UpdateRemainTime");
		StartCoroutine("UpdateRemainTime");
	} // public void InitUI()

} // public class CSG49_1 : UIManager2
