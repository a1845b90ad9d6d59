using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanvoTra;

/// <summary>
/// 일일던전 List - g27_1
/// </summary>
public class CSG27_1 : CSHUDController
{
	#region			UI Field
	
	private long mToday;
	
	private long mSelectDungeon;
	
	private long mSelectNation;
	private long mSelectLastTroop;
	
	private long mSelectTroop;
	private long mSelectTroopsCount;
	
	private long mDifficulty;
	
	private long mDropItemInfoID;
	
	private List<long> mDailyDungeonList = new List<long>();
	
	private Dictionary<long, List<long>> mSubListMap = new Dictionary<long, List<long>>();
	private Dictionary<long, List<long>> mTroopsListMap = new Dictionary<long, List<long>>();
	
	private List<UIToggle> mDailyToggleList = new List<UIToggle>();
	
	private List<CSItemBasicInfo.DropItem> mDropItemList = new List<CSItemBasicInfo.DropItem>();

	#endregion

	#region			Base

	protected override void OnDestroy()
	{
		Release();
	}

	#endregion
	
	#region			UI Override Methods

	public override void OnBackButton()
	{
		base.OnBackButton();
		// Returning from this screen opens g24_1.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true, false);
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();
		
		// This Method 는 여기에 선언하는 System.Action 타입 Handler Control 컨트롤의 명칭을 개체 초기화 하기 이전, 최초 한번만 호출 되는 Method입니다.
		
		// Callback이 등록되는 Control은 반드시 하이라키에 명시된 명칭을 기입해야 합니다.
		SpecialControlHandler.Add("g27_1_1_2_0_0_2_Label", Onxxx_g27_1_1_2_0_0_2_Label);
		SpecialControlHandler.Add("g27_1_1_2_0_1_2_Label", Onxxx_g27_1_1_2_0_1_2_Label);
		SpecialControlHandler.Add("g27_1_1_2_0_2_2_Label", Onxxx_g27_1_1_2_0_2_2_Label);
		SpecialControlHandler.Add("g27_1_1_1_Title", Onxxx_g27_1_1_1_Title);	
		
		// Top
		SpecialControlHandler.Add("g27_1_2_1_1_0_1_HelpText", Onxxx_g27_1_2_1_1_0_1_HelpText);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_Label", Onxxx_g27_1_2_1_1_0_2_0_Label);
		
		// Daily
		RegisterDailyHandler();
		
		// Top
		SpecialControlHandler.Add("g27_1_2_1_0_1_1_Label", Onxxx_g27_1_2_1_0_1_1_Label);
		SpecialControlHandler.Add("g27_1_2_1_0_1_2_Label", Onxxx_g27_1_2_1_0_1_2_Label);
		SpecialControlHandler.Add("g27_1_2_1_0_1_3_Label", Onxxx_g27_1_2_1_0_1_3_Label);		
		SpecialControlHandler.Add("g27_1_2_1_0_1_4_Label", Onxxx_g27_1_2_1_0_1_4_Label);
		SpecialControlHandler.Add("g27_1_2_1_0_1_5_Label", Onxxx_g27_1_2_1_0_1_5_Label);
		
		SpecialControlHandler.Add("g27_1_2_1_0_2_Label", Onxxx_g27_1_2_1_0_2_Label);
		
		SpecialControlHandler.Add("g27_1_2_1_0_3_1_Mode", Onxxx_g27_1_2_1_0_3_1_Mode);
		
		SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_1_Label", Onxxx_g27_1_2_1_2_1_0_0_1_Label);
		SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_2_Lock", Onxxx_g27_1_2_1_2_1_0_0_2_Lock);
		SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_2_2_Label", Onxxx_g27_1_2_1_2_1_0_0_2_2_Label);
			
		// Bot
		SpecialControlHandler.Add("g27_1_2_1_1_0_0_SubName", Onxxx_g27_1_2_1_1_0_0_SubName);
		// Drop
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_0_Label", Onxxx_g27_1_2_1_1_0_2_0_0_Label);		
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_0_BG", Onxxx_g27_1_2_1_1_0_2_0_1_0_0_BG);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_1_Rarity", Onxxx_g27_1_2_1_1_0_2_0_1_0_1_Rarity);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_2_Icon", Onxxx_g27_1_2_1_1_0_2_0_1_0_2_Icon);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_3_Grade", Onxxx_g27_1_2_1_1_0_2_0_1_0_3_Grade);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_4_Count", Onxxx_g27_1_2_1_1_0_2_0_1_0_4_Count);
		// Rare Drop
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_0_Label", Onxxx_g27_1_2_1_1_0_2_1_0_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_0_BG", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_0_BG);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_1_Rarity", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_1_Rarity);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_2_Icon", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_2_Icon);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_3_Grade", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_3_Grade);
		SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_4_Count", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_4_Count);
		
		// Troops
		SpecialControlHandler.Add("g27_1_2_1_1_1_1_0_0_1_Label", Onxxx_g27_1_2_1_1_1_1_0_0_1_Label);
		// Troops - intro		
		SpecialControlHandler.Add("g27_1_2_1_1_2_0_1_Portrait", Onxxx_g27_1_2_1_1_2_0_1_Portrait);
		SpecialControlHandler.Add("g27_1_2_1_1_2_0_2_Level", Onxxx_g27_1_2_1_1_2_0_2_Level);
		SpecialControlHandler.Add("g27_1_2_1_1_2_0_3_Name", Onxxx_g27_1_2_1_1_2_0_3_Name);
		SpecialControlHandler.Add("g27_1_2_1_1_2_1_Label", Onxxx_g22_2_2_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_2_2_Label", Onxxx_g22_2_3_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_2_3_Label", Onxxx_g22_2_4_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_2_4_Label", Onxxx_g22_2_5_Label);		
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_0_2_Icon", Onxxx_g22_2_6_0_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_1_2_Icon", Onxxx_g22_2_6_1_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_2_2_Icon", Onxxx_g22_2_6_2_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_3_2_Icon", Onxxx_g22_2_6_3_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_4_2_Icon", Onxxx_g22_2_6_4_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_5_2_Icon", Onxxx_g22_2_6_5_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_6_2_Icon", Onxxx_g22_2_6_6_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_7_2_Icon", Onxxx_g22_2_6_7_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_5_8_2_Icon", Onxxx_g22_2_6_8_2_Icon);	
		SpecialControlHandler.Add("g27_1_2_1_1_2_6_0_2_Icon", Onxxx_g22_2_7_0_2_Icon);
		
		// Btn
		SpecialControlHandler.Add("g27_1_2_1_1_3_1_StartBtn", Onxxx_g27_1_2_1_1_3_1_StartBtn);
		SpecialControlHandler.Add("g27_1_2_1_1_3_0_0_Label", Onxxx_g27_1_2_1_2_3_0_0_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_3_1_0_Label", Onxxx_g27_1_2_1_2_3_1_0_Label);
		
		SpecialControlHandler.Add("g27_1_2_1_1_3_1_1_Label", Onxxx_g27_1_2_1_1_3_1_1_Label);
		SpecialControlHandler.Add("g27_1_2_1_1_3_1_1_0_Label", Onxxx_g27_1_2_1_1_3_1_1_0_Label);

		InitButtonHandler();
		InitToggleHandler();
	}

	protected void InitButtonHandler()
	{
		// This Method Button 타입의 Control 한해서만 컨트롤 개체 명칭에 종속된 Callback 함수 등록 Method 입니다.
		EventButtonAdder("g27_1_2_1_0_3_0_BG", "OnClickModeBtn");
		EventButtonAdder("g27_1_2_1_1_3_0_SetBtn", "OnClickSetBtn");
		
		// Start
		EventButtonAdder("g27_1_2_1_1_3_1_StartBtn", "OnClickStartBtn");
	}
	
	protected void InitToggleHandler()
	{
		// Daily
		Transform trnDailyGrid = GetUIGameObject("g27_1_2_0_0_Grid");
		if(trnDailyGrid == null)
		{
			return;
		}
		
		UIToggle[] uiToggleList = trnDailyGrid.GetComponentsInChildren<UIToggle>();
		// Toggles are collected in hierarchy order, which fixes the weekday each one maps to.
		if(uiToggleList != null)
		{
			for(int i = 0; i < uiToggleList.Length; ++i)
			{
				mDailyToggleList.Add(uiToggleList[i]);
				
				// The param passed to OnChangeDaily is the toggle's position plus one, so child
				// order under the grid decides which weekday each toggle selects. Example: the
				// third toggle selects day 3.
				EventToggleAdder(uiToggleList[i].name, "OnChangeDaily", i+1);
			}
		}
	}
	
	/// <summary>
	/// 컨텐츠 그리드/테이블 컨트롤 관련 갱신 메소드
	/// </summary>
	/// <param name="a_GO">Grid Game Object Handle</param>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		if(a_GO != null)
		{			
			if(a_GO.name == "g27_1_2_1_2_1_0_SubList")
			{
				a_GridBuilder.ClearAndDestroy(this);
				
				if(mSelectDungeon <= 0)
				{
					return;
				}
				
				// Throws if the selected day has no entry in mSubListMap; OnChangeDaily passes
				// toggle indices 1 to 7 unchecked.
				List<long> nationList = mSubListMap[mSelectDungeon];
				if(nationList == null || nationList.Count == 0)
				{// 리스트 갯수 확인
					// An empty list still refreshes the troop grid with key 0, so its branch
					// clears the troop info instead of keeping the old nation's troops.
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_1_1_1_0_TroopsList", 0);
					return;
				}
				
				List<long> newNationList = new List<long>();
				
				// 리스트 마지막으로 접근 했던 컨텐츠 확인
				long lastKeyValue = PlayerPrefsInfo.Instance.GetDDunLastNation(mSelectDungeon);
				int findIdx = 0;
				int selectIdx = 0;				
				for(int i = 0; i < nationList.Count; ++i)
				{
					long classMode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationList[i]);
					// Only nations whose NAT_MODE_CLASS equals the current difficulty are listed.
					// Example: mode 1 keeps just the class-1 nations of that day.
					if(classMode == mDifficulty)
					{
						newNationList.Add(nationList[i]);
						
						if(lastKeyValue > 0)
						{
							if(lastKeyValue == nationList[i])
							{
								findIdx = selectIdx;
							}
						}
						else
						{
							if(TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationList[i]))
							{
								findIdx = selectIdx;
							}
						}
						
						++selectIdx;
					}
				}
							
				if(newNationList.Count == 0)
				{// 리스트 갯수 확인
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_1_1_1_0_TroopsList", 0);
					return;
				}

				for (int i = 0; i < newNationList.Count; ++i)
				{
					long dailyDungeonGameType = newNationList[i];
					// Entries that are not positive are skipped, but the slot index i is still
					// used, so the grid index can run ahead of the number of rows added.
					if(dailyDungeonGameType <= 0)
					{
						continue;
					}

					SortingData2 sortData = new SortingData2();
					sortData.KeyValue = dailyDungeonGameType;
					a_GridBuilder.AddData(i, sortData);
				}

				a_GridBuilder.ReMakeTable(this);
				
				// findIdx defaults to 0, so when no saved or openable nation matches, the first
				// row is selected.
				GameObject targetGo = a_GridBuilder.GetChild(findIdx);
				UIToggle uiToggle = targetGo.GetComponentInChildren<UIToggle>();
				uiToggle.value = true;
				
				// Setting the toggle by code does not run the grid toggle logic here, so it is
				// called directly. That refreshes the top, info, drops and troops for the
				// preselected nation.
				ToggleEventHandlerOnlyGrid(0, uiToggle.gameObject);
			}
			// 첫 대열 갱신 시 정렬 시점 (첫 칸짜리 인포 같이 갱신하기 위해)
			else if(a_GO.name == "g27_1_2_1_1_1_1_0_TroopsList")
			{
				a_GridBuilder.ClearAndDestroy(this);
				
				long selectNation = a_KeyValue;
				if(selectNation <= 0)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_2_1_1_2_TroopsInfo");
					return;
				}
				
				// Throws if the nation has no entry in mTroopsListMap; only nations with NAT_TYPE
				// 4 get one.
				List<long> troopsList = mTroopsListMap[selectNation];
				if(troopsList == null || troopsList.Count == 0)
				{// 리스트 갯수 확인
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_2_1_1_2_TroopsInfo");
					return;
				}
				
				// A nation that cannot be opened yet shows no troops, and the troop info is
				// cleared with key 0.
				if(!TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(selectNation))
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_2_1_1_2_TroopsInfo");
					return;
				}
				
				for (int i = 0; i < troopsList.Count; ++i)
				{
					long id = troopsList[i];
					if(id <= 0)
					{
						continue;
					}

					SortingData2 sortData = new SortingData2();
					sortData.KeyValue = id;
					a_GridBuilder.AddData(i, sortData);
				}

				a_GridBuilder.ReMakeTable(this);
				
				UIToggle uiToggle = a_GridBuilder.GetComponentInChildren<UIToggle>();
				uiToggle.value = true;
				
				ToggleEventHandlerOnlyGrid(0, uiToggle.gameObject);
			}
			// 드롭 테이블 생성
			else if(a_GO.name == "g27_1_2_1_1_0_2_0_1_Grid")
			{
				// Unlike the other grids, this one is not destroyed first; rows are appended with
				// AddMakeTable instead of ReMakeTable.
				a_GridBuilder.InitDataWithoutDelete(this);
				
				// Must run before the rows are built: the fixed-drop handlers read
				// mSelectLastTroop for each slot.
				long lastTroopID = GetLastTroopID(mSelectNation);
				mSelectLastTroop = lastTroopID;
				
				// Exactly three fixed-drop slots, keyed 1 to 3, to match the TPOS_DROPITEM_1 to _3
				// columns.
				for (int i = 0; i < 3; ++i)
				{
					SortingData2 sortData = new SortingData2();
					sortData.KeyValue = i+1;
					a_GridBuilder.AddData(i, sortData);
				}

				a_GridBuilder.AddMakeTable(this);
			}
			// 랜덤 드롭 테이블 생성
			else if(a_GO.name == "g27_1_2_1_1_0_2_1_2_0_Grid")
			{
				a_GridBuilder.ClearAndDestroy(this);
				
				mDropItemList.Clear();
				// Replaced with a new list each refresh. Rows are keyed by list index, which the
				// random-drop handlers read back as keyValue.
				mDropItemList = GetDropItemList();
				for (int i = 0; i < mDropItemList.Count; ++i)
				{
					SortingData2 sortData = new SortingData2();
					sortData.KeyValue = i;
					a_GridBuilder.AddData(i, sortData);
				}

				a_GridBuilder.ReMakeTable(this);
			}
			
			// 그리드 리셋
			UIScrollView scrollView = a_GO.GetComponentInParent<UIScrollView>();
			if(scrollView != null)
			{
				scrollView.ResetPosition();
			}
		}
	}
	
	private List<CSItemBasicInfo.DropItem> GetDropItemList()
	{
		List<CSItemBasicInfo.DropItem> dropItemList = new List<CSItemBasicInfo.DropItem>();
		
		long lastTroopID = mSelectLastTroop;
		// GetLastTroopID returns -1 for an empty list and 0 when no troop is marked last; both
		// give an empty drop list here.
		if(lastTroopID > 0)
		{
			long dropItemInfoID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM", lastTroopID);
			
			dropItemList.AddRange(CSItemBasicInfo.Instance.GetDropItemList(dropItemInfoID));
		}
		
		return dropItemList;
	}
	
	/// <summary>
	/// Grid용 컨트롤 Toggle에 적용하는 메서드
	/// </summary>
	/// <param name="a_Param">Grid Update Msg로 받아서 사용한 int 파라메타 값</param>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);
		
		if(a_go != null)
		{
			UIToggle uiToggle = a_go.GetComponent<UIToggle>();
			if((uiToggle != null) && (uiToggle.value == true))
			{
				// 부 리스트
				if(uiToggle.group == 2)
				{
					UIContents contents = uiToggle.GetComponent<UIContents>();
					long keyValue = contents.GetKeyValue();
					mSelectNation = keyValue;
					
					// The choice is saved per weekday, so the next visit to that day preselects
					// the same nation.
					PlayerPrefsInfo.Instance.SetDDunLastNation(mSelectDungeon, mSelectNation);
					
					// 드랍 정보 갱신
					InitDropItemInfoID();
					
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, keyValue, "g27_1_2_1_0_Top");
					
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, keyValue, "g27_1_2_1_1_0_Info");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g27_1_2_1_1_3_1_StartBtn");
					
					// Both drop grids refresh before the troop list. That grid read mSelectNation
					// through GetLastTroopID, and the order must stay so.
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_1_0_2_0_1_Grid", 0);
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_1_0_2_1_2_0_Grid", 0);
					
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_1_1_1_0_TroopsList", keyValue);
				}
				// 대열 리스트
				else if(uiToggle.group == 3)
				{
					UIContents contents = uiToggle.GetComponent<UIContents>();
					long keyValue = contents.GetKeyValue();
					
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, keyValue, "g27_1_2_1_1_2_TroopsInfo");
				}
			}
		}
	}
	
	/// <summary>
	/// 일일던전 daily 토글
	/// </summary>
	private void OnChangeDaily(int param, GameObject go)
	{
		if(go != null)
		{
			UIToggle uiToggle = go.GetComponent<UIToggle>();
			if((uiToggle != null) && (uiToggle.value == true))
			{
				mSelectDungeon = param;
				
				// Each weekday remembers its own difficulty, so switching days can switch the mode
				// filter too.
				mDifficulty = PlayerPrefsInfo.Instance.GetDDunLastMode(mSelectDungeon);
				
				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_2_1_0_SubList", 0);
				
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_2_1_0_Top");
			}
		}
	}
	
	private void OnClickSetBtn()
	{
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
		if(ui != null)
		{
			((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			// 30 is the squad slot this screen edits and battles with; it must match squadTID in
			// EnterBattle.
			long mainSquadTID = 30;
			long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(mainSquadTID);
			((CSG3_1)ui).OnUpdateUI(mainSquadTID, squadTID);
			((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
		}
	}
	
	private void OnClickStartBtn()
	{
		if(mTroopsListMap.ContainsKey(mSelectNation))
		{
			List<long> troopsList = mTroopsListMap[mSelectNation];
			if(troopsList == null || troopsList.Count == 0)
			{
				return;
			}
			
			// The battle starts at the first troop of the nation's list, and the list length
			// becomes the battle's phase count.
			long firstTroopID = troopsList[0];
			
			mSelectTroop = firstTroopID;
			mSelectTroopsCount = troopsList.Count;
			
			// ..요구사항 체크
			long remainEnter = GetRemainEnterCount(mToday);
			
			bool isToday = true;
			long price = 0;
			// A day other than today always costs TPOS_BYFORCE_PRICE of the first troop. Today
			// costs nothing while entries remain, and TPOS_EXCESS_PRICE once they reach zero.
			if(mToday != mSelectDungeon)
			{// 오늘 하는게 아님
				isToday = false;
				price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BYFORCE_PRICE", firstTroopID);
			}
			else
			{// 오늘 하는 것인데 다이아..
				if(remainEnter <= 0)
				{
					price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_EXCESS_PRICE", firstTroopID);
				}
			}
			
			long myGold = CSPlayer.Instance.GetMyGold();
			// When the price exceeds the player's gold nothing happens: no message and no battle.
			if(price <= myGold)
			{
				// Only today with entries left reaches EnterBattle. The other two cases only show
				// a message that carries the price.
				if(!isToday)
				{// 오늘이 아닌건 패스
					MsgSystem2.Instance.OnMessage("SYS_DUNGEON_NOT_TODAY", 0, price);
				}
				else
				{
					if(remainEnter <= 0)
					{// 횟수 초과
						MsgSystem2.Instance.OnMessage("SYS_DUNGEON_COUNT_OVER", 0, price);
					}
					else
					{
						EnterBattle();
					}
				}
			}
		}
	}
	
	private void OnClickModeBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g27_2", true, false);
	}

	#endregion
	
	#region			UI Special InvokeMethod
		
	/// <summary>
	/// .Top - MyGold
	/// </summary>
	/// <param name="keyValue">UI id</param>
	private string	Onxxx_g27_1_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long gold = CSPlayer.Instance.GetMyGold();
		return string.Format("{0:N0}", gold);
	}
	
	/// <summary>
	/// .Top - MySilver
	/// </summary>
	/// <param name="keyValue">UI id</param>
	private string	Onxxx_g27_1_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long silver = CSPlayer.Instance.GetMySilver();
		return string.Format("{0:N0}", silver);
	}
	/// <summary>
	/// 군령력
	/// </summary>
	/// <param name="keyValue">UI id</param>
	private string	Onxxx_g27_1_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSPlayer.Instance.GetString_AllOrder();
	}
	
	/// <summary>
	/// 제목
	/// </summary>
	/// <param name="keyValue">UI id</param>
	private string	Onxxx_g27_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
	
		return CSUtils.GetLocalString("CSG27_1__1");
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_1_0_1_HelpText(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__2");
	}
	
	/// <summary>
	/// 고정편성 num 표기
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__3");
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		if(mSelectDungeon > 0)
		{
			// The selected weekday is shown in brackets. Example: day 1 shows its local day name
			// inside [ ].
			str = "[" + GetDayName(mSelectDungeon) + "]";
		}
		
		return str;
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="a_GO">연결 오퍼젝트</param>
	/// <param name="a_KeyName">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="a_KeyValue">UI id</param>
	/// <param name="a_ResultType">명칭 타입</param>
	/// <param name="a_Par">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_0_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		if(mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
		{
			long troopsID = mTroopsListMap[mSelectNation][0];
			if(troopsID > 0)
			{
				str = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE", troopsID);
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="a_GO">연결 오퍼젝트</param>
	/// <param name="a_KeyName">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="a_KeyValue">UI id</param>
	/// <param name="a_ResultType">명칭 타입</param>
	/// <param name="a_Par">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_0_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	private string Onxxx_g27_1_2_1_0_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	private string Onxxx_g27_1_2_1_0_1_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	private string Onxxx_g27_1_2_1_0_1_5_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="a_GO">연결 오퍼젝트</param>
	/// <param name="a_KeyName">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="a_KeyValue">UI id</param>
	/// <param name="a_ResultType">명칭 타입</param>
	/// <param name="a_Par">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_0_1_Group_Label(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		if(mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
		{
			long troopsID = mTroopsListMap[mSelectNation][0];
			if(troopsID > 0)
			{
				// The positions for SUB1 and SUB2 depend on whether SUB3 is empty: y 0 without it
				// and y 12 with it. The labels themselves show sub 1, 3, 2 and 4 in that order.
				if(a_Index == 1 || a_Index == 2)
				{
					string subAdvice = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE_SUB3", troopsID);
					if(CSVDataParser.Instance.IsEmptyData(subAdvice))
					{
						a_GO.transform.localPosition = new Vector3(a_GO.transform.localPosition.x, 0, a_GO.transform.localPosition.z);
					}
					else
					{
						a_GO.transform.localPosition = new Vector3(a_GO.transform.localPosition.x, 12, a_GO.transform.localPosition.z);
					}
				}
				
				// The column name is built from the index. Example: index 3 reads
				// TPOS_ADVICE_SUB3.
				string subAdviceBig = "TPOS_ADVICE_SUB" + a_Index;
				
				string subStr = CSVDataParser.Instance.GetKoreanName("TroopsPosition", subAdviceBig, troopsID);
				if(!CSVDataParser.Instance.IsEmptyData(subStr))
				{
					str = subStr;
				}
			}
		}
		
		return str;
	}
	
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG27_1__4");
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_0_3_1_Mode(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(mSelectDungeon > 0)
		{
			long mode = mDifficulty;
			if(mode == 0)
			{
				str = CSUtils.GetLocalString("CSG27_1__5");
			}
			else if(mode == 1)
			{
				str = CSUtils.GetLocalString("CSG27_1__6");
			}
			else if(mode == 2)
			{
				str = CSUtils.GetLocalString("CSG27_1__7");
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// .Top
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_2_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG27_1__8");
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_3_1_StartBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		UIButton uiButton = cgo.GetComponent<UIButton>();
		if(uiButton != null)
		{
			// The start button is enabled only while the selected nation can be opened.
			bool isOpen = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(mSelectNation);
			uiButton.isEnabled = isOpen;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_2_3_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		str = CSUtils.GetLocalString("CSG27_1__9");
		
		long remainEnter = GetRemainEnterCount(mToday);
		// The free-entry label shows only when today is selected and entries remain.
		if(remainEnter > 0 && mToday == mSelectDungeon)
		{
			cgo.SetActive(true);
		}
		else
		{
			cgo.SetActive(false);
		}
		
		
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_1_3_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		str = CSUtils.GetLocalString("CSG27_1__10");
		
		// The price label shows on any other day, and on today only when exactly zero entries
		// remain.
		if(mToday == mSelectDungeon)
		{
			long remainEnter = GetRemainEnterCount(mToday);
			if(remainEnter == 0)
			{
				cgo.SetActive(true);
			}
			else
			{
				cgo.SetActive(false);
			}
		}
		else
		{
			cgo.SetActive(true);
		}
		
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_1_3_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
		{
			long troopsID = mTroopsListMap[mSelectNation][0];
			if(troopsID > 0)
			{
				// This label counts remaining entries for the selected day, but OnClickStartBtn
				// counts them for today. Both take the else branch only when the two days are
				// equal, so the shown price matches the price checked.
				long remainEnter = GetRemainEnterCount(mSelectDungeon);
				long price = 0;
				
				if(mToday != mSelectDungeon)
				{
					price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BYFORCE_PRICE", troopsID);
				}
				else
				{
					if(remainEnter <= 0)
					{
						price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_EXCESS_PRICE", troopsID);
					}
				}
				
				str = CSUtils.Instance.GetString_Currency(price);
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// .Top - Daily
	/// </summary>
	private void RegisterDailyHandler()
	{
		Transform trnDailyGrid = GetUIGameObject("g27_1_2_0_0_Grid");
		if(trnDailyGrid == null)
		{
			return;
		}
		
		int daily = trnDailyGrid.childCount;
		for(int j=0; j < daily; ++j)
		{
			Transform trnDaily = trnDailyGrid.GetChild(j);
			int child = trnDaily.childCount;
			for(int i=0; i < child; ++i)
			{
				Transform trnChild = trnDaily.GetChild(i);
				// Handlers are bound by substring of each child's name. The checks run in order,
				// so a name containing both "Name" and "Day" binds to the name handler.
				if(trnChild.name.Contains("Name"))
				{
					SpecialControlHandler.Add(trnChild.name, Onxxx_g27_DailyName);
				}
				else if(trnChild.name.Contains("Day"))
				{
					SpecialControlHandler.Add(trnChild.name, Onxxx_g27_DailyDay);
				}
				else if(trnChild.name.Contains("Time"))
				{
					SpecialControlHandler.Add(trnChild.name, Onxxx_g27_DailyTime);
				}
				else if(trnChild.name.Contains("Count"))
				{
					SpecialControlHandler.Add(trnChild.name, Onxxx_g27_DailyCount);
				}
				else if(trnChild.name.Contains("TodayDeco"))
				{
					SpecialControlHandler.Add(trnChild.name, Onxxx_g27_DailyTodayDeco);
				}
			}
		}
	}
	
	/// <summary>
	/// 오늘 일일던전 데코 표시
	/// </summary>
	private void UpdateDailyUI()
	{
		Transform trnDailyGrid = GetUIGameObject("g27_1_2_0_0_Grid");
		if(trnDailyGrid == null)
		{
			return;
		}
		
		int daily = trnDailyGrid.childCount;
		for(int j=0; j < daily; ++j)
		{
			Transform trnDaily = trnDailyGrid.GetChild(j);
			// Each day's cell is refreshed with key j+1, so the handlers bound above receive the
			// weekday number as keyValue.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, j+1, trnDaily.name);
		}
	}

	/// <summary>
	/// .bg
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_DailyBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return string.Empty;
	}

	/// <summary>
	/// GetDailyDungeonSubList
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_DailyName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		// The day's label uses the name of the first nation in its list.
		if(keyValue > 0 && mSubListMap.ContainsKey(keyValue) && mSubListMap[keyValue].Count > 0)
		{
			long startTID = mSubListMap[keyValue][0];
			
			str = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_STRING", startTID);
		}
		
		return str;
	}
	
	/// <summary>
	/// .Day
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_DailyDay(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		str = GetDayName(keyValue);
		
		return str;
	}
	
	/// <summary>
	/// .Time
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_DailyTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return "00:00~24:00";
	}
	
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_DailyCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		// The count shows only on today's entry, and only when today is the selected day.
		if(keyValue > 0 && keyValue == mToday)
		{// 오늘꺼만
			// The daily cap of 3 is repeated in GetRemainEnterCount and GetRemainAllEnterCount;
			// all copies must change together.
			long dailyMax = 3;
			long remainEnter = GetRemainEnterCount(mSelectDungeon);
			if(mToday == mSelectDungeon)
			{// 선택된 일자
				if(remainEnter > 0)
				{
					sb.Append("[");
					sb.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
					sb.Append("]");
					
					sb.Append(CSUtils.GetLocalString("CSG27_1__11"));
				}
				else
				{
					sb.Append("[");
					sb.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
					sb.Append("]");
				}

				sb.Append("(");
				sb.Append(remainEnter.ToString());
				sb.Append("/");
				sb.Append(dailyMax);
				// The [-] closes the colour tag opened above.
				sb.Append(")[-]");
			}
		}
		
		return sb.ToString();
	}
	
	private string Onxxx_g27_DailyTodayDeco(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		if(keyValue > 0 && keyValue == mToday)
		{// 오늘꺼만
			str = "UI_1071";
		}
		
		return str;
	}

	/// <summary>
	/// subList Name + 추가 내용
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_2_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		if(keyValue > 0)
		{
			bool isOpen = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
			if(isOpen)
			{
				// Nation name
				sb.Append(CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue));
				LanvoTra.PlayerData.Nation player = CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
				if(player != null)
				{
					// When var 303 is not 1, a grey second line is added under the nation name.
					long var = player.GetVarValue(303);
					if(var != 1)
					{
						sb.Append("\n");
						sb.Append("[9E9E9EFF]");
						sb.Append(CSUtils.GetLocalString("CSG27_1__27"));
						sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					}
				}
			}
		}
		
		return sb.ToString();
	}
	

	/// <summary>
	/// 잠금 보이기
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_2_1_0_0_2_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string str = string.Empty;
		
		// The lock shows by default and hides only for a positive key whose nation is openable.
		cgo.SetActive(true);
		
		if(keyValue > 0)
		{
			bool isOpen = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
			if(isOpen)
			{
				cgo.SetActive(false);
			}
		}

		return str;
	}
	
	/// <summary>
	/// 도전할 수 없어요!!
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_2_1_0_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		if(keyValue > 0)
		{
			// The unlock hint shows only when the nation names a required nation (NAT_REQ_SPAWN)
			// and is still locked.
			long priorityNation = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN", keyValue);
			if(priorityNation > 0)
			{
				bool isOpen = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
				if(isOpen == false)
				{
					// Nation name
					sb.Append(CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", priorityNation));
					sb.Append("\n");
					
					sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
					sb.Append(TSingleton<CSUtilManager>.Instance.GetNationMode(priorityNation));
					sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					
					sb.Append(CSUtils.GetLocalString("CSG27_1__12"));
				}
			}
		}
	
		return sb.ToString();
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_0_SubName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(keyValue > 0)
		{
			str = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);
		}
		
		return str;
	}

	/// <summary>
	/// 아이콘
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string iconName = string.Empty;
		
		if(mDropItemInfoID > 0)
		{
			long id = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_1", mDropItemInfoID);
			iconName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", id);
		}
		
		return iconName;
	}
	
	/// <summary>
	/// count
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_0_0_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(mDropItemInfoID > 0)
		{
			str = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_COUNT_1", mDropItemInfoID).ToString();
		}
		
		return str;
	}
	
	/// <summary>
	/// 아이콘
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string iconName = string.Empty;
		
		if(mDropItemInfoID > 0)
		{
			long id = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_2", mDropItemInfoID);
			iconName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", id);
		}
		
		return iconName;
	}
	
	/// <summary>
	/// count
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_0_1_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(mDropItemInfoID > 0)
		{
			str = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_COUNT_2", mDropItemInfoID).ToString();
		}
		
		return str;
	}
	
	/// <summary>
	/// drop
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		str = CSUtils.GetLocalString("CSG27_1__13");
		
		return str;
	}
	
	/// <summary>
	/// icon bg
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string str = string.Empty;
		
		// keyValue is the slot number 1 to 3 from the fixed-drop grid, so the column becomes
		// TPOS_DROPITEM_1 to _3.
		long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + keyValue, mSelectLastTroop);
		if(itemTID > 0)
		{
			// The old tooltip event is removed first, so a refresh does not stack click handlers
			// on the same object.
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, cgo, "OnClickFixedItem", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
		}
		
		return str;
	}
	
	/// <summary>
	/// 아이템 등급
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_1_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + keyValue, mSelectLastTroop);
		if(itemTID > 0)
		{
			str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
		}

		return str;
	}
	
	/// <summary>
	/// 아이콘
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_1_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + keyValue, mSelectLastTroop);
		if(itemTID > 0)
		{
			str = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
		}
		
		return str;
	}
	
	/// <summary>
	/// 아이템 등급
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_1_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string str = string.Empty;
		
		long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + keyValue, mSelectLastTroop);
		if(itemTID > 0)
		{
			UIGrid trnGrid = cgo.GetComponent<UIGrid>();
			if(trnGrid != null)
			{
				long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
				trnGrid.cellWidth = 12f;
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade);
				trnGrid.repositionNow = true;
			}
		}
		else
		{
			// An empty slot has its grade sprites removed, so a previous item's stars do not
			// remain.
			TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
		}
		
		return str;
	}
	
	/// <summary>
	/// 겟수 표시 - 따른 별도 집계 필요할 수도 있음
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_0_1_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + keyValue, mSelectLastTroop);
		if(itemTID > 0)
		{
			long count = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_COUNT_" + keyValue, mSelectLastTroop);
			if(count > 0)
			{
				str = CSUtils.Instance.GetString_Currency(count);
			}
		}

		return str;
	}
	
	/// <summary>
	/// 랜덤 고정 보상
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		str = CSUtils.GetLocalString("CSG27_1__14");
		
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string str = string.Empty;
		
		// keyValue is an index into mDropItemList; anything past its end leaves the slot empty.
		if(mDropItemList.Count > keyValue)
		{
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnClickSelectUI", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
		}

		return str;
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		if(mDropItemList.Count > keyValue)
		{
			CSItemBasicInfo.DropItem dropData = mDropItemList[(int)keyValue];
			
			if(dropData.m_MoneyType == (LanvoTra.MoneyType)80)
			{
				str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(dropData.TID);
			}
		}
			
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		if(mDropItemList.Count > keyValue)
		{
			CSItemBasicInfo.DropItem dropData = mDropItemList[(int)keyValue];
			str = CSItemBasicInfo.Instance.GetDropElementIconName(dropData);
		}
			
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string str = string.Empty;
		
		if(mDropItemList.Count > keyValue)
		{
			CSItemBasicInfo.DropItem dropData = mDropItemList[(int)keyValue];
			
			long grade = 0;
			long tid = dropData.TID;
			// Items with a TID take their grade from the Item table; drops without one fall back
			// to the drop's own grade.
			if(tid > 0)
			{
				grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", tid);
			}
			else
			{
				grade = (int)dropData.grade;
			}
			
			UIGrid trnGrid = cgo.GetComponent<UIGrid>();
			if(trnGrid != null)
			{
				trnGrid.cellWidth = 12f;
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade);
				trnGrid.repositionNow = true;
			}
		}

		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(mDropItemList.Count > keyValue)
		{
			CSItemBasicInfo.DropItem dropData = mDropItemList[(int)keyValue];
			
			long count = dropData.count;
			if(count > 0)
			{
				str = CSUtils.Instance.GetString_Currency(count);
			}
		}
			
		return str;
	}
	
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_1_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(keyValue > 0)
		{
			long num = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NUM", keyValue);
			
			str = num + CSUtils.GetLocalString("CSG27_1__15");//스테이지
		}
			

		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g27_1_2_1_1_2_0_1_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		if(keyValue > 0)
		{
			long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
			if(cmdTID > 0)
			{
				str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTID);
			}
		}

		return str;
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_1_2_0_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;
		
		if(keyValue > 0)
		{
			long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
			if(cmdTID > 0)
			{
				str = CSCMDBasicInfo.Instance.GetCMDName_BYTID(cmdTID);
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g27_1_2_1_1_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string str = string.Empty;

		if(keyValue > 0)
		{
			str = "Lv. " + CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", keyValue);
		}
		
		return str;
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__16");
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__17");
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__18");
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG27_1__19");
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string Onxxx_g22_2_6_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 6, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_6_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 7, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_7_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 8, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_6_8_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 9, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// .Bot
	/// </summary>
	/// <param name="cgo">연결 오퍼젝트</param>
	/// <param name="KeyVar">그리드 등에서 돌릴때 주로 사용</param>
	/// <param name="keyValue">UI id</param>
	/// <param name="resultType">명칭 타입</param>
	/// <param name="xxxPar">리스트에 육각형 함수와 같이 여러나오는 것들을 위해 만듬</param>
	/// <returns>관련된 명칭 문자열</returns>
	private string	Onxxx_g22_2_7_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_TroopsIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string str = string.Empty;
		
		if(keyValue > 0)
		{
			// The column name is built from the slot number. Example: slot 4 reads TPOS_CORD_4.
			// The ten icon handlers pass slots 1 to 10.
			string cord = "TPOS_CORD_" + index;
			long tid = CSVDataParser.Instance.GetIntData("TroopsPosition", cord, keyValue);
			if(tid > 0)
			{
				long mosID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", tid);
				str = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosID);
			}
		}
		
		return str;
	}

	#endregion		UI Special InvokeMethod
	

	
	#region			Method

	/// <summary>
	/// 서버에서 리스트 갱신 받을 때마다 호출
	/// </summary>
	public void InitDailyDungeon()
	{
		// The three collections are replaced outright by the data manager's results, not merged,
		// so any earlier contents are dropped.
		mDailyDungeonList = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonList();
		mSubListMap = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonSubList();
		mTroopsListMap = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonTroopsList();
		
		// Must run after the maps are loaded: selecting today reads mSubListMap while the sub list
		// is rebuilt.
		InitDailySelect();
		
		UpdateDailyUI();

		//서브 타이틀
		string title = CSUtils.GetLocalString("CSG27_1__1");
		SetTitle(title);

		//HUD 상단바
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
	
	/// <summary>
	/// Rebuilds the weekday-to-nation map from the Nation table: every nation with NAT_TYPE 4 is
	/// filed under its NAT_INIT_TYPE, and its troop list is taken from TroopsPosition rows whose
	/// TPOS_NAT matches.
	/// </summary>
	private void InitSubList()
	{
		for(int i=0; i<mDailyDungeonList.Count; ++i)
		{
			long tid = mDailyDungeonList[i];
			if(mSubListMap.ContainsKey(tid))
			{
				mSubListMap[tid].Clear();
			}
			else
			{
				mSubListMap[tid] = new List<long>();
			}
		}
		
		List<long> troopsList = new List<long>();
		
		// The sub lists are emptied above and refilled here, so repeated calls do not add
		// duplicate nations.
		List<string> nationList = CSVDataParser.Instance.GetCSVTable("Nation").GetKeyList();
		for(int i=0; i<nationList.Count; ++i)
		{
			// Convert.ToInt64 throws on a key that is not an integer, so every Nation key must be
			// numeric.
			long tid = System.Convert.ToInt64(nationList[i]);
			
			long initType = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INIT_TYPE", tid);
			long natType = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", tid);
			long classMode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", tid);
			
			if(natType == 4)
			{
				// Throws if a type-4 nation's NAT_INIT_TYPE has no entry, because only days in
				// mDailyDungeonList get a list above.
				mSubListMap[initType].Add(tid);
				
				// The key is passed as the raw table string, not the converted long.
				List<long> troops = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", nationList[i]);
				mTroopsListMap[tid] = troops;
			}
		}
	}
	
	/// <summary>
	/// 일일던전 오늘 날짜 토글 체크
	/// </summary>
	private void InitDailySelect()
	{
		DateTime serverTime = TSingleton<CSTimeManager>.Instance.ServerTime;
		// DayOfWeek numbers Sunday as 0, so it is remapped to 7 below; weekdays then run 1
		// (Monday) to 7 (Sunday) and match the daily toggle order, where toggle i carries param
		// i+1.
		int today = (int)serverTime.DayOfWeek;
		if(today == 0)
		{// 서버는 일요일이 0임
			today = 7;
		}
		
		mToday = today;
		
		// Indexes the toggle list with today-1, so the daily grid must hold at least seven
		// UIToggle children in weekday order, or this throws.
		mDailyToggleList[today-1].value = true;
		// The toggle's value is set first so OnChangeDaily sees value == true; it ignores toggles
		// that are off.
		OnChangeDaily(today, mDailyToggleList[today-1].gameObject);
	}

	/// <summary>
	/// 날짜이름 받기
	/// </summary>
	private string GetDayName(long index)
	{
		string str = string.Empty;
		
		if(index == 1)
		{
			str = CSUtils.GetLocalString("CSG27_1__20");
		}
		else if(index == 2)
		{
			str = CSUtils.GetLocalString("CSG27_1__21");
		}
		else if(index == 3)
		{
			str = CSUtils.GetLocalString("CSG27_1__22");
		}
		else if(index == 4)
		{
			str = CSUtils.GetLocalString("CSG27_1__23");
		}
		else if(index == 5)
		{
			str = CSUtils.GetLocalString("CSG27_1__24");
		}
		else if(index == 6)
		{
			str = CSUtils.GetLocalString("CSG27_1__25");
		}
		else if(index == 7)
		{
			str = CSUtils.GetLocalString("CSG27_1__26");
		}
		
		return str;
	}
	
	/// <summary>
	/// 특정 변수에 드랍정보 ID를 찾아 넣는다.
	/// </summary>
	private void InitDropItemInfoID()
	{
		// Zero means no nation is selected, so the drop info is left as it was.
		if(mSelectNation == 0)
			return;
		
		if(mTroopsListMap.ContainsKey(mSelectNation))
		{
			List<long> troopsList = mTroopsListMap[mSelectNation];
			if(troopsList == null || troopsList.Count == 0)
			{
				return;
			}
			
			long lastPosTID = 0;
			for(int i=0; i<troopsList.Count; ++i)
			{
				// Picks the first troop whose TPOS_IS_LAST_POS is 1. If none is marked,
				// mDropItemInfoID keeps its previous value.
				long isLastPositon = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_IS_LAST_POS", troopsList[i]);
				if(isLastPositon == 1)
				{
					lastPosTID = troopsList[i];
					break;
				}
			}
			
			if(lastPosTID > 0)
			{
				mDropItemInfoID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM", lastPosTID);
			}
		}
	}
	
	private List<long> GetFixedDropItemList(long troopsID)
	{
		List<long> dropItemList = new List<long>();
		
		// Reads TPOS_DROPITEM_1 to _3 in order and keeps zeros, so the result always holds three
		// entries.
		for(int i=0; i<3; ++i)
		{
			long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + (i+1), troopsID);
			dropItemList.Add(itemTID);
		}
		
		return dropItemList;
	}
	
	/// <summary>
	/// 해당 국가의 가장 마지막 대열 ID를 리턴한다.
	/// </summary>
	private long GetLastTroopID(long nationID)
	{
		// Throws if nationID has no entry in the map. Returns -1 for an empty list and 0 when no
		// troop is flagged last.
		List<long> troopsList = mTroopsListMap[nationID];
		if(troopsList == null || troopsList.Count <= 0)
		{
			return -1;
		}
		
		long lastPosTID = 0;
		for(int i=0; i<troopsList.Count; ++i)
		{
			long isLastPositon = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_IS_LAST_POS", troopsList[i]);
			if(isLastPositon == 1)
			{
				lastPosTID = troopsList[i];
				break;
			}
		}
		
		return lastPosTID;
	}
	
	/// <summary>
	/// 총 남은 횟수를 리턴
	/// </summary>
	private long GetRemainAllEnterCount()
	{
		long dailyMax = 3;
		
		long removeEnterCount = 0;
		for(int i=0; i<mDailyDungeonList.Count; ++i)
		{
			long day = mDailyDungeonList[i];
			removeEnterCount += GetRemainEnterCount(day);
		}
		
		// Here the per-day remainders are summed and subtracted from the cap. Example: remainders
		// of 3, 3 and 0 sum to 6, and Max(3 - 6, 0) gives 0.
		long remainEnter = System.Math.Max((dailyMax - removeEnterCount), 0);
		
		return remainEnter;
	}
	
	/// <summary>
	/// 일일 던전 최대 횟수 체크
	/// </summary>
	private long GetRemainEnterCount(long day)
	{
		// Valid days are 1 to 8; anything else returns -1 and bypasses the indexer below, which
		// throws for a day with no list.
		if(day < 1 || day > 8)
		{
			return -1;
		}
		
		long dailyMax = 3;
				
		long removeEnterCount = 0;
		
		// Throws KeyNotFoundException if the day has no entry in mSubListMap.
		List<long> subList = mSubListMap[day];
		for(int j=0; j<subList.Count; ++j)
		{
			LanvoTra.PlayerData.Nation player = CSPlayer.Instance.myPlayerInfoManager.GetNation(subList[j]);
			if(player != null)
			{
				// Adds var 305 of each nation in the day's list, and that sum is subtracted from
				// the cap. Example: counts 1 and 1 against a cap of 3 leave 1.
				removeEnterCount += player.GetVarValue(305);
			}
		}
		
		// Clamped at zero, so more counted entries than the cap never give a negative remainder.
		long remainEnter = System.Math.Max((dailyMax - removeEnterCount), 0);
		
		return remainEnter;
	}
	
	/// <summary>
	/// 일일던전 현재 모드 가져오기
	/// </summary>
	public long GetCurrentDungeonMode()
	{
		if(mSelectDungeon <= 0)
		{
			return -1;
		}
		
		long mode = -1;
		
		// 가장 최근에 클리어한 레벨 리턴
		// 클리어한게 없음 일반 리턴
		if(mSubListMap.ContainsKey(mSelectDungeon))
		{
			List<long> sublist = mSubListMap[mSelectDungeon];
			for(int i=0; i<sublist.Count; ++i)
			{
				long tid = sublist[i];
				// Stops at the first nation that cannot be opened, because each day's stages
				// unlock in a chain. The result is the class of the last openable nation in list
				// order, or -1 if none.
				if(TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(tid))
				{
					mode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", tid);
				}
				else
				{// 각 일자별 단계는 연결고리 잇으므로 못찾으면, 중단
					break;
				}
			}
		}
		
		return mode;
	}
	
	/// <summary>
	/// 다른 일일던전 모드로 변경
	/// </summary>
	public void ChangeMode(long mode)
	{
		mDifficulty = mode;
		// The mode is saved under the selected day only, and the sub list is rebuilt so the filter
		// takes effect.
		PlayerPrefsInfo.Instance.SetDDunLastMode(mSelectDungeon, mode);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_2_1_0_Top");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1", "g27_1_2_1_2_1_0_SubList", 0);
	}
	
	/// <summary>
	/// TimeGetCommander 이벤트 호출 되면 업데이트
	/// </summary>
	public void OnReceiveTime()
	{
		DateTime serverTime = TSingleton<CSTimeManager>.Instance.ServerTime;
		// The selected day is read before mToday changes, so a day change can be told apart from a
		// refresh of the same day.
		int curToday = (int)mSelectDungeon;
		int today = (int)serverTime.DayOfWeek;
		if(today == 0)
		{// 서버는 일요일이 0임
			today = 7;
		}
		
		mToday = today;
		
		// Only a refresh of the same day reselects and redraws. When the day has changed, the
		// current selection stays.
		if(curToday == today)
		{
			mDailyToggleList[today-1].value = true;
			OnChangeDaily(today, mDailyToggleList[today-1].gameObject);
		}
		else
		{
			UIToggle preToggle = mDailyToggleList[curToday-1];
			UIToggle toggle = mDailyToggleList[today-1];
		}
	}
	
	public void EnterBattle()
	{
		// A zero count, troop or nation means no selection has been made yet, so no battle starts.
		if(mSelectTroopsCount == 0 ||
			mSelectTroop == 0 ||
			mSelectNation == 0)
		{
			return;
		}
		
		// Squad 30 is the same squad OnClickSetBtn opens for editing, so the formation check runs
		// on the squad the player just set up.
		long squadTID = 30;
		bool isReady = TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(squadTID, 0);
		
		if(isReady)
		{
			OnCheckSquadFormationStateConfirm();
		}
	}
	
	public void OnCheckSquadFormationStateConfirm()
	{
		// The battle runs every troop of the nation in sequence, starting at phase 0 and
		// continuing from one troop to the next.
		CSBattleObjectMgr.Instance.MaxPhase = mSelectTroopsCount;
		CSBattleObjectMgr.Instance.CurrentPhase = 0;
		CSBattleObjectMgr.Instance.IsContinuous = true;
		
		// g12 포메이션으로 넘기기
		CSBattleObjectMgr.Instance.GoToWarOnScenario(mSelectNation, mSelectTroop, 0);
	}
	
	public void OnClickFixedItem(GameObject go, long itemTID)
	{
		if(itemTID > 0)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID, false);
		}
	}
	
	public void OnClickSelectUI(GameObject a_GO, long a_Index)
	{
		// Only the lower bound is checked here. The upper bound rests on the handler above, which
		// registers the event only for indices inside mDropItemList.
		if(a_Index >= 0)
		{
			CSItemBasicInfo.DropItem dropData = mDropItemList[(int)a_Index];
			long itemTID = dropData.TID;
			LanvoTra.ItemType item_type = dropData.m_ItemSubType;
			long itemGrade = (int)dropData.grade;
			
			// Items with a TID open the item detail view. Drops without one show a text tip chosen
			// by money type, and other types show nothing.
			if(itemTID > 0)
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID, false);
			}
			else
			{
				switch(dropData.m_MoneyType)
				{
				case (LanvoTra.MoneyType)80:
				{
					string toolTip = CSItemBasicInfo.Instance.GetRandomDropToolTip(itemGrade, (int)item_type);
					
					CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if(s4_1 != null)
					{
						s4_1.SetText(toolTip);
					}
					
					break;
				}
				case (LanvoTra.MoneyType)20:
				{
					CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if(s4_1 != null)
					{
						s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)20));
					}
					
					break;
				}
				case (LanvoTra.MoneyType)10:
				{
					CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if(s4_1 != null)
					{
						s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)10));
					}
					
					break;
				}
				case (LanvoTra.MoneyType)40:
				{
					CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if(s4_1 != null)
					{
						s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)40));
					}
					
					break;
				}
				}
			}
		}
	}

	#endregion		Method

}
