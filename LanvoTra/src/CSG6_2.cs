/*
 * Runs the PvE battle-result screen. It registers per-control callbacks that fill labels, sprites
 * and bars from a BattleEnded_PVE record, which OnMsg2 takes from the g6_1 manager. It builds the
 * commander and drop grids and plays the result animations: stars, then the panels scaling in,
 * then coroutines that animate player and commander EXP. It also schedules the repeat-battle
 * timers, which StopRepeat cancels. For equipment, OnClickCmdEquipBtn fills the mEquip fields and
 * mDiffDic, RequestEquip sends those fields, and FinishEquip shows the stat changes and clears
 * them, so those three must run in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG6_2 : CSBattleEndedManager
{
	#region Attribute
	/// <summary>
	/// Delayed call that checks the repeat flow after the result animation. It is kept so
	/// StopRepeat can cancel it by uniqueId, and it stays null until OnOpenAct runs.
	/// </summary>
	private LTDescr mCallNextBattle;
	/// <summary>
	/// Delayed call at the 4-second mark of a repeat run. It is null unless OnUpdateRepeatUI ran
	/// with repeat on.
	/// </summary>
	private LTDescr mCallTempScene;
	/// <summary>
	/// Delayed call at the 5-second mark of a repeat run, which restarts the scenario battle. It is
	/// cancelled the same way as the other two.
	/// </summary>
	private LTDescr mCallBattleScene;
	/// <summary>
	/// Commander grid builder, saved when that grid is built so OnUpdateEXP can find each
	/// commander's row later. While it is null, OnUpdateEXP does nothing.
	/// </summary>
	private NGUIGridBuilder mCmdGridBuilder;
	/// <summary>
	/// World position of the equip button that was pressed. FinishEquip converts it into UI-camera
	/// space to place the floating stat text.
	/// </summary>
	private Vector3 mEquipBtnPos					= Vector3.zero;
	/// <summary>
	/// Maps each stat variable name to its new value minus its old value. OnClickCmdEquipBtn fills
	/// it and FinishEquip reads and clears it.
	/// </summary>
	private Dictionary<string, float> mDiffDic	= new Dictionary<string, float>();
	
	/// <summary>
	/// Cached UID of the first dropped equipment that no commander holds. Zero means no search has
	/// been done or the cache was reset, and then GetEquipItemUIDInDropList searches the drop list
	/// again.
	/// </summary>
	private long mDropEquipItemUID;
	/// <summary>
	/// Dropped item UID to equip, captured at click time and sent by RequestEquip.
	/// </summary>
	private long mEquipItemUID;
	/// <summary>
	/// Equipment slot position taken from the item type by CSItemBasicInfo.GetItemSlotPos.
	/// </summary>
	private long mEquipSlotPos;
	/// <summary>
	/// UID of the commander that receives the item. It is also used in FinishEquip to get the name
	/// shown on each floating line.
	/// </summary>
	private long mEquipCmdUID;

	// The prefab's star motion (three stars), kept here as the views carry no values.
	public Vector3[] starsBeginPos = { new Vector3(-200f, 200f, 0f), new Vector3(0f, 250f, 0f), new Vector3(200f, 200f, 0f) };
	/// <summary>
	/// Peak scale each star reaches during the pop before it settles into its slot.
	/// </summary>
	public Vector3[] starsScale = { new Vector3(2f, 2f, 1f), new Vector3(2f, 2f, 1f), new Vector3(2f, 2f, 1f) };
	/// <summary>
	/// Per-star start delays. ActClearStar adds them up, so with three stars they start at 0.2, 0.5
	/// and 0.8 seconds.
	/// </summary>
	public float[] starsElapsedTime = { 0.2f, 0.3f, 0.3f };
	/// <summary>
	/// Duration of the first scale-up of each star. It is also added to every later tween's delay.
	/// </summary>
	public float readyTime = 0.2f;
	/// <summary>
	/// Duration of each star's move into its slot and of its shrink back to the slot's scale.
	/// </summary>
	public float[] starsTime = { 0.3f, 0.3f, 0.3f };
	/// <summary>
	/// Peak scale of the punch applied to the slot when its star lands. The punch lasts impactTime.
	/// </summary>
	public Vector3 impactScale = new Vector3(1.2f, 1.2f, 1f);
	public float impactTime = 0.2f;
	
	/// <summary>
	/// Result of the finished battle, refreshed in OnMsg2. The callbacks and coroutines read it
	/// without a null check, so it must be set before the first UI update.
	/// </summary>
	BattleEnded_PVE m_battleResultInfo;
	#endregion
	#region System function
	/// <summary>
	/// Calls Release and then cancels LeanTween work on every child, including inactive ones. This
	/// stops the ping-pong loops started on rows and sprites so they do not outlive the objects.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();

		// Passing true includes inactive children, so tweens on hidden rows are cancelled too.
		Transform[] children = gameObject.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in children)
		{
			LeanTween.cancel(child.gameObject);
		}
	}
	#endregion
	
	#region UIManager
	/// <summary>
	/// Binds control names to callbacks. The base manager calls each one by name on refresh and
	/// applies the returned string according to the ScriptNameType it sets. None means the callback
	/// changed the control itself.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g6_2_1_0_Title", Onxxx_ResultTitleImage);
		SpecialControlHandler.Add("g6_2_1_1_Title", Onxxx_g6_2_1_1_Title);
		SpecialControlHandler.Add("g6_2_2_1_Title", Onxxx_g6_2_2_1_Title);
		SpecialControlHandler.Add("g6_2_2_3_1_1_Icon", Onxxx_g6_2_2_3_1_1_Icon);
		SpecialControlHandler.Add("g6_2_2_3_1_2_Amount", Onxxx_g6_2_2_3_1_2_Amount);
		SpecialControlHandler.Add("g6_2_2_3_1_3_Rarity", Onxxx_g6_2_2_3_1_3_Rarity);
		SpecialControlHandler.Add("g6_2_2_3_1_4_Grade", Onxxx_g6_2_2_3_1_4_Grade);
		
		SpecialControlHandler.Add("g6_2_2_3_1_5_Sprite", Onxxx_g6_2_2_3_1_5_Sprite);
		
		SpecialControlHandler.Add("g6_2_3_1_Title", Onxxx_g6_2_3_1_Title);
		SpecialControlHandler.Add("g6_2_3_3_1_1_Icon", Onxxx_g6_2_3_3_1_1_Icon);
		SpecialControlHandler.Add("g6_2_3_3_1_2_Level", Onxxx_g6_2_3_3_1_2_Level);
		SpecialControlHandler.Add("g6_2_3_3_1_3_EXP", Onxxx_g6_2_3_3_1_3_EXP);
		SpecialControlHandler.Add("g6_2_3_3_1_3_1_Value", Onxxx_g6_2_3_3_1_3_1_Value);
		SpecialControlHandler.Add("g6_2_3_3_3_4_PlusEXP", Onxxx_g6_2_3_3_3_4_PlusEXP);
		SpecialControlHandler.Add("g6_2_3_3_1_5_Enchant", Onxxx_g6_2_3_3_1_5_Enchant);
		SpecialControlHandler.Add("g6_2_3_3_1_6_Grade", Onxxx_g6_2_3_3_1_6_Grade);
		SpecialControlHandler.Add("g6_2_3_3_1_8_EquipInfo", Onxxx_g6_2_3_3_1_8_EquipInfo);
		SpecialControlHandler.Add("g6_2_3_3_1_8_0_0_Sprite", Onxxx_g6_2_3_3_1_8_0_0_Sprite);
		SpecialControlHandler.Add("g6_2_3_3_1_8_1_Sprite", Onxxx_g6_2_3_3_1_8_1_Sprite);
		SpecialControlHandler.Add("g6_2_3_3_1_8_2_Label", Onxxx_g6_2_3_3_1_8_2_Label);
		SpecialControlHandler.Add("g6_2_3_3_1_8_4_Label", Onxxx_g6_2_3_3_1_8_4_Label);
		
		SpecialControlHandler.Add("g6_2_4_1_2_Name", Onxxx_g6_2_4_1_2_Name);
		SpecialControlHandler.Add("g6_2_4_2_2_Name", Onxxx_g6_2_4_2_2_Name);
		SpecialControlHandler.Add("g6_2_4_3_2_Name", Onxxx_g6_2_4_3_2_Name);
		SpecialControlHandler.Add("g6_2_4_4_2_Name", Onxxx_g6_2_4_4_2_Name);
		
		SpecialControlHandler.Add("g6_2_5_Mask", Onxxx_g6_2_5_Mask);
		SpecialControlHandler.Add("g6_2_6_Window", Onxxx_g6_2_6_Window);
		SpecialControlHandler.Add("g6_2_6_0_Label", Onxxx_g6_2_6_0_Label);
		SpecialControlHandler.Add("g6_2_6_1_Label", Onxxx_g6_2_6_1_Label);
		SpecialControlHandler.Add("g6_2_6_3_Label", Onxxx_g6_2_6_3_Label);
		
		SpecialControlHandler.Add("g6_2_9_0_0_Sprite", Onxxx_g6_2_9_0_0_Sprite);
		SpecialControlHandler.Add("g6_2_9_1_NameLabel", Onxxx_g6_2_9_1_NameLabel);
		SpecialControlHandler.Add("g6_2_9_2_Exp", Onxxx_g6_2_9_2_Exp);
		SpecialControlHandler.Add("g6_2_9_2_2_Label", Onxxx_g6_2_9_2_2_Label);
		SpecialControlHandler.Add("g6_2_9_3_PlusValueLabel", Onxxx_g6_2_9_3_PlusValueLabel);
		SpecialControlHandler.Add("g6_2_9_4_0_Label", Onxxx_g6_2_9_4_0_Label);
		
		// Button
		InitButtonHandler();
	}
	
	/// <summary>
	/// Re-reads the battle result from the g6_1 manager before the base handling runs, so callbacks
	/// triggered by this message see the latest record. If g6_1 is not open, the previous record
	/// stays.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if (uiManager != null)
		{
			// The cast throws InvalidCastException if the g6_1 manager is not a CSG6_1 or its
			// result is not a BattleEnded_PVE.
			m_battleResultInfo = (BattleEnded_PVE)((CSG6_1) uiManager).GetBattleEnded();
		}
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}
	
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
		
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if (uiToggle != null)
			{
				if (uiToggle.value)
				{
					UIContents uiTrigger = a_GO.GetComponent<UIContents>();
					long keyValue = uiTrigger.GetKeyValue();
					
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the two grids by object name: commander rows keyed by commander UID, and drop rows
	/// keyed by their index in dropItemList.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name ==  "g6_2_3_3_Grid")
		{
			if (a_GridBuilder != null)
			{
				mCmdGridBuilder = a_GridBuilder;

				// Clears the old rows first, so a repeated update rebuilds the grid rather than
				// adding to it.
				a_GridBuilder.ClearAndDestroy(this);

				long leaderCount = 0;
				// Units on the player's side. Those with CMD type 1 become rows, each UID at most
				// once, and all others add to leaderCount.
				List<long> uidList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
				List<long> sortedList = new List<long>();
				int sortedCount = 0;
				
				for (int i = 0; i < uidList.Count; i++)
				{
					long type = CSCMDBasicInfo.Instance.GetCMDType(uidList[i]);
					if (type == 1)
					{
						if (!sortedList.Contains(uidList[i]))
						{
							sortedList.Add(uidList[i]);
							sortedCount++;
						}
					}
					else
					{
						leaderCount++;
					}
				}
				// Reorders the rows by EXP outcome. Any UID that is not positive or that
				// GetCommander cannot resolve is left out here.
				sortedList = OnUpdatePositionCommander(sortedList);
				
				for (int i = 0; i < sortedList.Count; i++)
				{
					SortingData2 Info = new SortingData2 ();
					// Both fields carry the commander UID, and the row callbacks receive it as
					// keyValue.
					Info.KeyValue = sortedList[i];
					Info.par1 = sortedList[i];
					
					a_GridBuilder.AddData(i, Info);
				}
				
				a_GridBuilder.ReMakeTable(this, false);

				// Centres the grid by moving it left half a cell for each unit beyond the first,
				// leaders excluded. With 4 units, 1 leader and a cell width of 100, the offset is
				// (4-1-1)*100/2 = 100, so x becomes -100.
				float offsetX = 0.0f;
				if ((uidList.Count - 1 - leaderCount) > 0)
				{
					offsetX = ((uidList.Count - 1 - leaderCount) * a_GridBuilder._OneWidth / 2.0f);
				}
				a_GO.transform.localPosition = new Vector3(-offsetX, a_GO.transform.localPosition.y, a_GO.transform.localPosition.z);
			}
		}
		else if (a_GO.name == "g6_2_2_3_Grid")
		{
			if (a_GridBuilder != null)
			{
				a_GridBuilder.ClearAndDestroy(this);

				List<DropItemData> dropItemList = m_battleResultInfo.dropItemList;
				if (dropItemList == null)
				{
					// A missing drop list is treated as empty, so the grid ends up cleared instead
					// of the code throwing.
					dropItemList = new List<DropItemData>();
				}

				// ----------------------------------------------------------
				// 전투 승리시 획득할수 있는 아이템/재화들
				for (int i = 0; i < dropItemList.Count; i++)
				{
					SortingData2 Info = new SortingData2 ();
					// The key is the list index, which is how every drop callback and
					// OnPressSelectUI find the DropItemData again.
					Info.KeyValue = i;
					
					a_GridBuilder.AddData (i, Info);
				}
				
				a_GridBuilder.ReMakeTable (this, false);

				UIGrid grid = a_GO.GetComponent<UIGrid>();
				// Asks the UIGrid to re-lay out the rebuilt cells.
				grid.repositionNow = true;
			}
		}
	}

	/// <summary>
	/// Returns the commander UIDs ordered by a rank: 1 if the level went up, 2 if only EXP changed,
	/// 3 if nothing changed. Each entry is [uid, rank], and CSSortingController orders them with
	/// the flags passed to OnSortingData. A null input returns an empty list.
	/// </summary>
	private List<long> OnUpdatePositionCommander(List<long> a_UIDList)
	{
		List<long> ret = new List<long>();
		if (a_UIDList != null)
		{
			CSSortingController sort = new CSSortingController();
			List<object> sortData = new List<object>();
			
			long currentLvl = 0;
			long currentExp = 0;
			long oldLvl = 0;
			long oldExp = 0;
			for (int i = 0; i < a_UIDList.Count; i++)
			{
				long uid = a_UIDList[i];
				if (uid > 0)
				{
					Commander commander = CSPlayer.Instance.GetCommander(uid);
					if (commander != null)
					{
						sortData.Clear();
						sortData.Add(uid);
						
						currentLvl = commander.GetVarValue((int)ENUM_COMMANDERINFO.VAR_LEVEL);
						currentExp = commander.GetVarValue((int)ENUM_COMMANDERINFO.VAR_EXP);
						// Old level and EXP are the values stored before the battle, so comparing
						// them with the commander's live values gives the rank.
						oldLvl = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(uid, ENUMLIST.CMD_VAR_LEVEL);
						oldExp = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(uid, ENUMLIST.CMD_VAR_EXP);
						
						long plusCurrValue = 0;
						if (currentLvl > oldLvl)
						{
							plusCurrValue = 1;
						}
						else if (currentExp != oldExp)
						{
							plusCurrValue = 2;
						}
						else
						{
							plusCurrValue = 3;
						}
						sortData.Add(plusCurrValue);
						
						sort.AddSortingData<CSSortingData>(sortData);
					}
				}
			}
			
			sort.OnSortingData(true, false);
			ret = sort.GetKeyList();
		}
		return ret;
	}
	#endregion
	
	#region Act
	/// <summary>
	/// Starts the result sequence. It first checks the nation quest, then plays the stars. After
	/// starTime it scales in the panels and starts the commander EXP bars, runs the player EXP
	/// coroutine, and schedules the repeat check.
	/// </summary>
	public override void OnOpenAct()
	{
		//	획득한 재료가 있다는 팝업을 띄움
		// - 지휘관 퀘스트 획득 유효성 체크를 전투 완료시점으로 변경
		long nationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
		// 완료하지 않은 국가별 마지막 퀘스트
		long questTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(nationTID);
		// A quest-success type of 2 on the nation's current quest posts the reward-possible
		// textbox, passing the nation TID.
		if (questTID > 0)
		{
			QuestIng questInfo = CSPlayer.Instance.GetPlayerNation().GetQuestIng(questTID);
			if (questInfo != null)
			{
				long Var = 0;
				questInfo.GetData((long)QuestData.ENUM_VAR_TYPE.VAR_QUEST_SUCESSTYPE, out Var);
				if (Var == 2)
				{
					List<long> parlist = new List<long>();
					parlist.Add(nationTID);
					MsgSystem2.Instance.OnMessage("TEXTBOX_REWARD_POSSIBLE", 0, 0, null, parlist);
				}
			}
		}

		float totalTime = 0.0f;
		float starTime = 0.0f;
		float centerTime = 0.3f;
		float bottomTime = 0.3f;
		
		// Star animation time, used as the delay before the panels appear and as the duration of
		// the player EXP animation.
		starTime = ActClearStar();
		long getPlayerExp = m_battleResultInfo.playerExp;
		long myAID = CSPlayer.Instance.GetMyAID();
		long oldLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);
		long plusLevel = oldLevel;
		long nowPlayerExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)USER_INHERIT_INFO.EXP);
		long needExp = nowPlayerExp;
		long oldPlayerExp = nowPlayerExp;
		// If current EXP is below the EXP gained, the gain crossed at least one level. The loop
		// walks down the PExp table to find the pre-battle level. For example, with a level of 10,
		// current EXP 30, gain 100 and a level-9 requirement of 120: plus = 70, 120-70 = 50 >= 0,
		// so plusLevel = 9. If no level fits, plusLevel stays at the current level.
		if (nowPlayerExp - getPlayerExp < 0)
		{
			long plus = getPlayerExp - nowPlayerExp;
			for (long i = (oldLevel - 1); i > 0; i--)
			{
				long reqEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
				oldPlayerExp = reqEXP - plus;
				if (oldPlayerExp >= 0)
				{
					plusLevel = i;
					break;
				}
				plus = -oldPlayerExp;
			}
			needExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", plusLevel);
		}
		else
		{
			oldPlayerExp = -nowPlayerExp - getPlayerExp;
		}
		
		if (getPlayerExp > 0)
		{
			// Shows the player EXP strip when EXP was gained, except when no level was crossed and
			// the level is 90 or more.
			if (!(plusLevel == oldLevel && oldLevel >= 90))
			{
				GameObject goPlayerExp = GetGameObject("g6_2_9_PlayerExp");
				if (goPlayerExp)
				{
					goPlayerExp.SetActive(true);
					// Refreshes the strip's children first so their callbacks set the pre-battle
					// values before the coroutine animates them.
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g6_2_9_PlayerExp");
					StartCoroutine(OnUpdatePlayerEXP(starTime));
				}
			}
		}
		
		Transform center = GetUIGameObject("g6_2_2_CenterUI");
		Transform bottom = GetUIGameObject("g6_2_3_BottomUI");
		// The panels start collapsed to zero height so the later scale to Vector3.one makes them
		// grow open.
		center.localScale = new Vector3(2.0f, 0.0f, 0.0f);
		bottom.localScale = new Vector3(2.0f, 0.0f, 0.0f);

		// totalTime is 0 when the lambda runs, so the centre panel scales at once and the bottom
		// panel follows 0.3 seconds later. The commander EXP coroutines start at the same moment
		// as the centre panel.
		LeanTween.delayedCall(gameObject, starTime, ()=>{
			LeanTween.scale(center.gameObject, Vector3.one, centerTime).setDelay(totalTime);
			totalTime += centerTime;
			LeanTween.scale(bottom.gameObject, Vector3.one, bottomTime).setDelay(totalTime);
			totalTime += bottomTime;
			OnUpdateEXP();
			totalTime += starTime;
			
		});

		// After the result animations (the stars, then the center and bottom panels), the repeat
		// flow is checked to decide whether another battle starts automatically.
		mCallNextBattle = LeanTween.delayedCall(starTime + centerTime + bottomTime, ()=>{
			// IsRepeat is read when the timer fires, not when it is scheduled, so stopping the
			// repeat during the animation is respected. The delay starTime+0.6 is when the bottom
			// panel finishes scaling.
			bool isRepeat = CSBattleObjectMgr.Instance.IsRepeat;
			OnUpdateRepeatUI(isRepeat);
		});

	}

	/// <summary>
	/// Animates one star per cleared condition. For star i it uses child i of the empty-star holder
	/// and that child's second child as the star. The star starts at starsBeginPos[i], pops to
	/// starsScale[i], then moves to the slot centre and shrinks to the slot's scale. More than
	/// three stars, or fewer holder children than stars, go past the arrays or children.
	/// </summary>
	private float ActClearStar()
	{
		long clearStarCount = m_battleResultInfo.wincon_starCount;
		float totalTime = 0.0f;
		float maxTime = 0.0f;

		Transform background = GetUIGameObject("g6_2_7_0_EmptyStars");
		int nMaxStarNum = background.childCount;
		
		for (int i = 0; i < clearStarCount; i++)
		{
			Transform empty = background.GetChild(i);
			Transform star = empty.GetChild(1);
			
			Vector3 beginPos = starsBeginPos[i];
			Vector3 endPos = Vector3.zero;
			Vector3 scale = starsScale[i];
			Vector3 defScale = empty.localScale;
			float animTime = starsTime[i];
			float delayTime = starsElapsedTime[i];
			// Delays accumulate, so each star starts after the ones before it.
			maxTime += delayTime;
			// Only the last star adds its own durations to the total. With three stars the result
			// is 0.8 + 0.3 + 0.2 + 0.2 = 1.5 seconds, and with no stars it is 0.
			if (i == (clearStarCount - 1))
			{
				totalTime += animTime;
				totalTime += readyTime;
				totalTime += impactTime;
			}
			
			star.localPosition = beginPos;
			LeanTween.scale(star.gameObject, scale, readyTime).setDelay(maxTime).setEase(LeanTweenType.easeInExpo);
			LeanTween.scale(star.gameObject, defScale, animTime).setDelay(readyTime + maxTime).setEase(LeanTweenType.easeInExpo);
			// star and empty are declared inside the loop, so each completion lambda acts on its
			// own star and slot.
			LeanTween.moveLocal(star.gameObject, endPos, animTime).setDelay(readyTime + maxTime).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>{
				GameObject presentEffect = TSingleton<CSEffectManager>.Instance.OnPlay("FX_RankStar_01", Vector3.zero, star);
				LeanTween.scale(empty.gameObject, impactScale, impactTime).setEasePunch();
			});
		}
		
		totalTime += maxTime;
		return totalTime;
	}

	/// <summary>
	/// Only acts in repeat mode. Each of the two timers rechecks IsRepeat when it fires. If repeat
	/// was turned off in the meantime, both just turn the mask's collider off instead of moving on.
	/// </summary>
	private void OnUpdateRepeatUI(bool a_IsRepeat)
	{
		if (a_IsRepeat)
		{
			// At 4 seconds, a run that is still repeating changes to the TEMP scene.
			mCallTempScene = LeanTween.delayedCall(4.0f, () =>{
				bool isRepeat = CSBattleObjectMgr.Instance.IsRepeat;
				if (isRepeat)
				{
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
				}
				else
				{
					GameObject mask = GetGameObject("g6_2_5_Mask");
					if (mask != null)
					{
						TSingleton<CSUtilManager>.Instance.SetBoxColliderState(mask, false);
					}
				}
			});
			
			// At 5 seconds, a run that is still repeating requests the same nation and troops
			// scenario again and resets the battle camera.
			mCallBattleScene = LeanTween.delayedCall(5.0f, () =>{
				bool isRepeat = CSBattleObjectMgr.Instance.IsRepeat;
				if (isRepeat)
				{
					// After Battle Continue - RequestScenario
					long _NowNationTID = CSBattleObjectMgr.Instance.NationTID;
					long _NowTroopsTID = CSBattleObjectMgr.Instance.TroopsTID;
					
					CSBattleObjectMgr.Instance.GoToWarOnScenario(_NowNationTID, _NowTroopsTID, 0);

					BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();
				}
				else
				{
					GameObject mask = GetGameObject("g6_2_5_Mask");
					if (mask != null)
					{
						TSingleton<CSUtilManager>.Instance.SetBoxColliderState(mask, false);
					}
				}
			});
		}
	}
	#endregion
	
	#region Button Handler
	/// <summary>
	/// Buttons are bound to handler method names as strings, so renaming these methods needs the
	/// strings changed with them.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g6_2_4_1_WorldMap", "OnClick_g6_2_4_1_WorldMap");
		EventButtonAdder_ParamGameObject("g6_2_4_2_Temple", "OnClick_g6_2_4_2_Temple");
		EventButtonAdder_ParamGameObject("g6_2_4_3_Replay", "OnClick_g6_2_4_3_Replay");
		EventButtonAdder_ParamGameObject("g6_2_4_4_Next", "OnClick_g6_2_4_4_Next");
		
		EventButtonAdder("g6_2_6_2_0_close", "OnClickCloseBtn");

		EventButtonAdder("g6_2_6_4_Collider", "OnClick_g6_2_6_4_Collider");

		EventButtonAdder_ParamGameObject("g6_2_3_3_1_8_3_Btn", "OnClickCmdEquipBtn");
	}
	
	/// <summary>
	/// Leaves for the world map only outside repeat mode. In repeat mode the delayed calls decide
	/// what comes next.
	/// </summary>
	protected override void OnExitBattle()
	{
		if (!CSBattleObjectMgr.Instance.IsRepeat)
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
		}
	}

	void OnClick_g6_2_4_1_WorldMap(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
	}

	void OnClick_g6_2_4_2_Temple(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}
	
	void OnClick_g6_2_4_3_Replay(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Win);
	}
	
	/// <summary>
	/// Chooses where "Next" goes. With no next-nation entries, a negative next-troops TID shows the
	/// closed message and any other value opens the next squad. With one entry it opens the next
	/// squad. With several, it opens the next squad unless the current troops is flagged as the
	/// last position, in which case it opens the g10_20 troop list.
	/// </summary>
	void OnClick_g6_2_4_4_Next(GameObject a_GO)
	{
		long recentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
		long recentNationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
		List<long> troopsList = TSingleton<CSUtilManager>.Instance.GetNextNationList(recentNationTID);
		if (troopsList.Count <= 0)
		{
			long closeNationTID = TSingleton<CSUtilManager>.Instance.GetOpenNextTroopsTID();
			if (closeNationTID < 0)
			{
				MsgSystem2.Instance.OnMessage("SYS_TROOP_CLOSE", 0L, 0L, null, null, null);
			}
			else
			{
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
			}
		}
		else if (troopsList.Count == 1)
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
		}
		else
		{
			long endTroopsCond = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_IS_LAST_POS", recentTroopsTID);
			if (endTroopsCond == 0)
			{
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
			}
			else
			{
				CSG10_20 troopsList_Window = (CSG10_20) TSingleton<UIPrefabManager>.Instance.UIOpen("g10_20", true, false);
				troopsList_Window.InitUI(recentNationTID, 1);
				
				UIPanel ownerPanel = GetComponent<UIPanel>();
				if (ownerPanel)
				{
					UIPanel childPanel = troopsList_Window.GetComponent<UIPanel>();
					if (childPanel)
					{
						// The list panel takes this panel's sorting order, while tooltips opened
						// in OnPressSelectUI use one above it.
						childPanel.sortingOrder = ownerPanel.sortingOrder;
					}
				}
			}
		}
	}

	void OnClick_g6_2_6_4_Collider()
	{
		// Queues a centred white text for 4 seconds and plays the queue straight away.
		TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("CSG6_2__9"), Vector3.zero, Color.white, 4.0f, 0.0f, 170.0f, 24, 0L);
		TSingleton<CSTextQueue>.Instance.PlayQueue();
	}

	void OnClickCloseBtn()
	{
		StopRepeat();
	}
	
	/// <summary>
	/// Ends repeat mode. It zeroes the remaining count, hides the mask and window, stops the dots
	/// coroutine and cancels the pending delayed calls. StopCoroutine by name only stops coroutines
	/// started with the string form, which is how ContinueCoroutine is started.
	/// </summary>
	void StopRepeat()
	{
		CSBattleObjectMgr.Instance.RepeatRemain = 0;
		CSBattleObjectMgr.Instance.IsRepeat = false;

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0L, 0L, "g6_2_5_Mask");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0L, 0L, "g6_2_6_Window");
		StopCoroutine("ContinueCoroutine");

		// Each handle is null until its call has been scheduled, so the checks allow stopping
		// before OnOpenAct or outside repeat mode.
		if (mCallNextBattle != null)
		{
			LeanTween.cancel(mCallNextBattle.uniqueId);
		}
		if (mCallTempScene != null)
		{
			LeanTween.cancel(mCallTempScene.uniqueId);
		}
		if (mCallBattleScene != null)
		{
			LeanTween.cancel(mCallBattleScene.uniqueId);
		}
	}

	/// <summary>
	/// The button's UIContents key is the commander UID. It only proceeds when dropped equipment
	/// exists, the commander can use it, and its base ability beats what the commander wears. It
	/// then caches everything RequestEquip and FinishEquip need, posts the equip message, and
	/// builds mDiffDic.
	/// </summary>
	void OnClickCmdEquipBtn(GameObject a_GO)
	{
		UIContents output = a_GO.GetComponent<UIContents>();
		if (output != null)
		{
			long contentsUID = output.GetKeyValue();
			if (contentsUID > 0)
			{
				long dropEquipItemUID = GetEquipItemUIDInDropList();
				if (dropEquipItemUID > 0)
				{
					bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(contentsUID, dropEquipItemUID);
					if (isRecommendableItem)
					{
						long equipItemUID = 0;
						ItemComponent nowEquip = null;
						long itemType = CSItemBasicInfo.Instance.GetItemType(dropEquipItemUID);
						Commander commander = CSPlayer.Instance.GetCommander(contentsUID);
						if (commander != null)
						{
							nowEquip = commander.GetItemByType(itemType);
							if (nowEquip != null)
							{
								equipItemUID = nowEquip.GetItemUID();
							}
						}

						// equipItemUID stays 0 when nothing of that type is worn or the commander
						// is missing, so the drop is compared with an empty slot.
						float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(equipItemUID, dropEquipItemUID);
						if (diffValue > 0.0f)
						{
							// 미리 계산해놓았다가 장착 성공 콜백에 그대로 사용
							mEquipCmdUID = contentsUID;
							mEquipItemUID = dropEquipItemUID;
							mEquipSlotPos = CSItemBasicInfo.Instance.GetItemSlotPos((ItemType)itemType);
							mEquipBtnPos = a_GO.transform.position;

							long itemTID = CSItemBasicInfo.Instance.GetItemTID(dropEquipItemUID);
							List<long> parlist = new List<long>();
							parlist.Add(contentsUID);
							parlist.Add(itemTID);
							MsgSystem2.Instance.OnMessage("SYS_ITEM_EQUIP", 0, 0, null, parlist);

							// 현재 아이템은 초기화
							mDropEquipItemUID = 0;
							
							// Prev
							Dictionary<string, float> allPrev = new Dictionary<string, float>();
							Dictionary<string, float> allCurr = new Dictionary<string, float>();
							// Totals the worn item's stats at its current enchant level. The base
							// ability can give two named values, plus effect slots 1 to 4 give
							// more, and values under the same name are added together.
							if (equipItemUID > 0)
							{
								// Base Value
								long oldEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(equipItemUID);
								CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(equipItemUID, out string oldBasicName, out string oldBasicNameUID);
								CSItemBasicInfo.Instance.GetItemBaseAbilityValue(equipItemUID, oldEnchant, out float oldValue, out float oldValueUID);
								if (!string.IsNullOrEmpty(oldBasicName))
								{
									if (allPrev.ContainsKey(oldBasicName))
									{
										float value = allPrev[oldBasicName];
										allPrev[oldBasicName] = value + oldValue;
									}
									else
									{
										allPrev[oldBasicName] = oldValue;
									}
								}

								if (!string.IsNullOrEmpty(oldBasicNameUID))
								{
									if (allPrev.ContainsKey(oldBasicNameUID))
									{
										float value = allPrev[oldBasicNameUID];
										allPrev[oldBasicNameUID] = value + oldValueUID;
									}
									else
									{
										allPrev[oldBasicNameUID] = oldValueUID;
									}
								}

								// Plus Value
								for (int i = 1; i <= 4; i++)
								{
									string oldPlusName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(nowEquip, i);
									float OldPlusValue = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(nowEquip, oldEnchant, i);
									if (!string.IsNullOrEmpty(oldPlusName))
									{
										if (allPrev.ContainsKey(oldPlusName))
										{
											float value = allPrev[oldPlusName];
											allPrev[oldPlusName] = value + OldPlusValue;
										}
										else
										{
											allPrev[oldPlusName] = OldPlusValue;
										}
									}
								}
							}
							
							// Curr
							if (dropEquipItemUID > 0)
							{
								long newEnchant = 0;
								// Base Value
								CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(dropEquipItemUID, out string newBasicName, out string newBasicNameUID);
								CSItemBasicInfo.Instance.GetItemBaseAbilityValue(dropEquipItemUID, newEnchant, out float newValue, out float newValueUID);
								if (!string.IsNullOrEmpty(newBasicName))
								{
									if (allCurr.ContainsKey(newBasicName))
									{
										float value = allCurr[newBasicName];
										allCurr[newBasicName] = value + newValue;
									}
									else
									{
										allCurr[newBasicName] = newValue;
									}
								}
								
								if (!string.IsNullOrEmpty(newBasicNameUID))
								{
									if (allCurr.ContainsKey(newBasicNameUID))
									{
										float value = allCurr[newBasicNameUID];
										allCurr[newBasicNameUID] = value + newValueUID;
									}
									else
									{
										allCurr[newBasicNameUID] = newValueUID;
									}
								}

								// Plus Value
								ItemComponent newEquip = CSPlayer.Instance.GetItemByUID(dropEquipItemUID);
								for (int i = 1; i <= 4; i++)
								{
									string newPlusName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(newEquip, i);
									float newPlusValue = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(newEquip, newEnchant, i);
									if (!string.IsNullOrEmpty(newPlusName))
									{
										if (allCurr.ContainsKey(newPlusName))
										{
											float value = allCurr[newPlusName];
											allCurr[newPlusName] = value + newPlusValue;
										}
										else
										{
											allCurr[newPlusName] = newPlusValue;
										}
									}
								}
							}

							// Diff
							List<string> varNameList = new List<string>();
							varNameList.AddRange(allCurr.Keys);
							foreach (string varName in allPrev.Keys)
							{
								if (!varNameList.Contains(varName))
								{
									varNameList.Add(varName);
								}
							}
							for (int i = 0; i < varNameList.Count; i++)
							{
								string varName = varNameList[i];
								float oldValue = 0.0f;
								float newValue = 0.0f;

								if (allPrev.ContainsKey(varName))
								{
									oldValue = allPrev[varName];
								}
								if (allCurr.ContainsKey(varName))
								{
									newValue = allCurr[varName];
								}
								mDiffDic[varName] = newValue - oldValue;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the equip request with the values cached by OnClickCmdEquipBtn. After FinishEquip, or
	/// without an accepted click, all three are 0.
	/// </summary>
	public void RequestEquip()
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(mEquipCmdUID, mEquipItemUID, mEquipSlotPos);
	}

	/// <summary>
	/// Opens the s6_1 message clone and queues one floating line per entry in mDiffDic. Each line
	/// shows the commander name, the stat name and the coloured change. The cached equip data is
	/// reset afterwards even if the clone has no CSS6_1.
	/// </summary>
	public void FinishEquip()
	{
		// 장착 완료, 미리 계산한 결과를 메시지로 출력
		GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("s6_1");
		CSS6_1 s6_1 = go.GetComponent<CSS6_1>();
		if (s6_1 != null)
		{
			s6_1.Init();
			StringBuilder sb = new StringBuilder();
			string cmdInitialName = CSCMDBasicInfo.Instance.GetCMDName(mEquipCmdUID);
			foreach (string UID in mDiffDic.Keys)
			{
				float diffValue = mDiffDic[UID];
				// Converts the raw difference into its display value before formatting.
				diffValue = CSItemBasicInfo.Instance.GetItemAbilityValue(UID, diffValue);
				string varName = CSItemBasicInfo.Instance.GetItemAbilityVariableName(UID);
				
				sb.Length = 0;
				sb.Append(cmdInitialName);
				sb.Append(" : ");
				sb.Append(varName);
				sb.Append(" ");
				// Positive changes are green with a "+" sign, negative ones red (the minus comes
				// from the number itself), and zero uses the default colour.
				if (diffValue > 0.0f)
				{
					sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
					sb.Append("+");
				}
				else if (diffValue < 0.0f)
				{
					sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
				}
				else
				{
					sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
				}
				
				// 퍼센트?
				if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(UID))
				{
					// Percent stats use "#,0.0", so 2.5 shows as "2.5%" and 1234.56 as "1,234.6%".
					sb.Append(diffValue.ToString("#,0.0"));
					sb.Append("%");
				}
				else
				{
					sb.Append(diffValue);
				}
				
				sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				
				MsgData tmData = new MsgData();
				// Converts the button's world position into UI-camera local space, shifts it by
				// (-60, 30), and lets the line rise 100 units over 2.6 seconds.
				tmData.pos = TSingleton<CS2DAssetManager>.Instance.UICamera2D.transform.InverseTransformPoint(mEquipBtnPos) + new Vector3(-60f, 30f, 0f);
				tmData.move = new Vector3(0.0f, 100.0f, 0.0f);
				tmData.time = 2.6f;
				tmData.fadeTime = 0.3f;
				tmData.delay = 0.0f;
				tmData.text = sb.ToString();
				s6_1.AddMsg(tmData);
			}
			
			s6_1.PlayQueue();
		}
		// 데이터 초기화
		mEquipCmdUID = 0;
		mEquipItemUID = 0;
		mEquipSlotPos = 0;
		mEquipBtnPos = Vector3.zero;
		mDiffDic.Clear();
	}
	#endregion
	
	#region CallBack
	// UpperBar
	string Onxxx_ResultTitleImage (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retSTR = string.Empty;
		
		retSTR = "LOCALIZE_BattleResult_1005";
		
		return retSTR;
	}
	
	string Onxxx_g6_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retStr = CSUtils.GetLocalString("CSG6_2__1");
		
		return retStr;
	}
	
	string Onxxx_g6_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = CSUtils.GetLocalString("CSG6_2__2");
		
		return ret;
	}
	
	/// <summary>
	/// Drop icon chosen by drop type. Money (type 3) maps tid 20, 50 and 200 to fixed icons and
	/// leaves any other tid empty. Items (type 2) and commanders (type 1) look up their icon by
	/// TID. The press and release tooltip events are registered again with the row index each time.
	/// </summary>
	string Onxxx_g6_2_2_3_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string retSTR = string.Empty;

		if (m_battleResultInfo.dropItemList != null)
		{
			if (m_battleResultInfo.dropItemList.Count > a_KeyValue)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[(int)a_KeyValue];
				if (getInfo.type == 3) // money
				{
					if (getInfo.tid == 20)
					{
						retSTR = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MT_GOLD);
					}
					else if (getInfo.tid == 50)
					{
						retSTR = CSReadOnly.DEF_NAME_UI_1411;
					}
					else if (getInfo.tid == 200)
					{
						retSTR = CSReadOnly.DEF_NAME_UI_1437;
					}
				}
				else if (getInfo.type == 2) // item
				{
					retSTR = CSItemBasicInfo.Instance.GetItemIconName_TID(getInfo.tid);
				}
				else if (getInfo.type == 1) // cmd
				{
					retSTR = CSCMDBasicInfo.Instance.GetCMDIconName_TID(getInfo.tid);
				}
				// Removing the old events first keeps refreshes from stacking duplicate tooltip
				// handlers.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}
		
		return retSTR;
	}

	string Onxxx_g6_2_2_3_1_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string retSTR = string.Empty;
		
		if (m_battleResultInfo.dropItemList != null)
		{
			if (m_battleResultInfo.dropItemList.Count > a_KeyValue)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[(int)a_KeyValue];
				
				// Group-separated with no decimals, so 12345 shows as "12,345".
				retSTR = string.Format("{0:N0}", getInfo.amount);
			}
		}
		
		return retSTR;
	}
	
	string Onxxx_g6_2_2_3_1_3_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string retSTR = string.Empty;
		
		if (m_battleResultInfo.dropItemList != null)
		{
			if (m_battleResultInfo.dropItemList.Count > a_KeyValue)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[(int)a_KeyValue];
				// Only items get a rarity background, and other drop types return an empty name.
				if (getInfo.type == 2L) // item
				{
					retSTR = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(getInfo.tid);
				}
			}
		}
		
		return retSTR;
	}

	/// <summary>
	/// Hides every child sprite, then shows the first `grade` of them with the grade sprite and
	/// re-lays out the grid. It runs only while the object is active, and needs at least `grade`
	/// sprites.
	/// </summary>
	string Onxxx_g6_2_2_3_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_GO.activeInHierarchy)
		{
			var retSTRs = a_GO.GetComponentsInChildren<UISprite>(true);
			if (retSTRs != null)
			{
				for (int i = 0; i < retSTRs.Length; i++)
				{
					retSTRs[i].gameObject.SetActive(false);
				}
				
				long grade = 0;
				if (m_battleResultInfo.dropItemList != null)
				{
					if (m_battleResultInfo.dropItemList.Count > a_KeyValue)
					{
						DropItemData getInfo = m_battleResultInfo.dropItemList[(int)a_KeyValue];
						if (getInfo.type == 2) // item
						{
							grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(getInfo.tid);
						}
						else if (getInfo.type == 1) // cmd
						{
							grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(getInfo.tid);
						}
					}
				}
				
				UIGrid grid = a_GO.GetComponent<UIGrid>();
				if (grid != null)
				{
					for (int i = 0; i < grade; i++)
					{
						retSTRs[i].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(retSTRs[i].gameObject, "BattleResult_1026");
					}
					
					grid.repositionNow = true;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Pulses an arrow on a dropped equipment item that some type-1 unit can use and that beats
	/// what it wears. Tweens are cancelled and alpha set to 0 first, so a reused row loses any
	/// earlier pulse.
	/// </summary>
	string Onxxx_g6_2_2_3_1_5_Sprite(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string retSTR = string.Empty;

		LeanTween.cancel(a_GO);
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.0f);
		if (m_battleResultInfo.dropItemList != null)
		{
			if (m_battleResultInfo.dropItemList.Count > a_KeyValue)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[(int)a_KeyValue];
				if (getInfo.type == 2) // item
				{
					long itemType = CSItemBasicInfo.Instance.GetItemType_TID(getInfo.tid);
					bool isEquipType = CSItemBasicInfo.Instance.IsEquipType(itemType);
					if (isEquipType)
					{
						long commanderUID = 0;
						bool isRecommendableItem = false;
						float diffValue = 0.0f;

						List<long> uidList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
						// The loop stops at the first usable unit whose diff is positive.
						// Otherwise isRecommendableItem and commanderUID, which holds a worn
						// item's UID, keep whatever the last checked unit left.
						for (int i = 0; i < uidList.Count; i++)
						{
							long type = CSCMDBasicInfo.Instance.GetCMDType(uidList[i]);
							if (type == 1)
							{
								isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(uidList[i], getInfo.uid);
								if (isRecommendableItem)
								{
									Commander commander = CSPlayer.Instance.GetCommander(uidList[i]);
									if (commander != null)
									{
										ItemComponent nowEquip = commander.GetItemByType(itemType);
										if (nowEquip != null)
										{
											commanderUID = nowEquip.GetItemUID();
										}
										else
										{
											commanderUID = 0;
										}

										diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(commanderUID, getInfo.uid);
										if (diffValue > 0.0f)
										{
											break;
										}
									}
								}
							}
						}

						if (isRecommendableItem)
						{
							diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(commanderUID, getInfo.uid);
							if (diffValue > 0.0f)
							{
								// Alpha runs from 1 to 0 over 0.5 seconds and back, repeating
								// until the tween is cancelled.
								LeanTween.value(a_GO, 1.0f, 0.0f, 0.5f).setOnUpdate((float a_Value) =>{
									TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, a_Value);
								}).setLoopPingPong();
							}
						}
					}
				}
			}
		}
		return retSTR;
	}

	string Onxxx_g6_2_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retStr = CSUtils.GetLocalString("CSG6_2__3");
		
		return retStr;
	}
	
	string Onxxx_g6_2_3_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			retSTR = CSCMDBasicInfo.Instance.GetCMDIconName(keyValue);
		}
		return retSTR;
	}
	/// <summary>
	/// Shows the pre-battle level. OnUpdateEXPCoroutine later steps it up for each level gained.
	/// </summary>
	string Onxxx_g6_2_3_3_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long oldLvl = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_LEVEL);
			retSTR = "Lv " + oldLvl.ToString();
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_1_3_EXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UIProgressBar pg = cgo.GetComponent<UIProgressBar>();
			if (pg != null)
			{
				long oldEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_EXP);
				long oldMaxEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_EXP_REQ);
				// Pre-battle fraction of the level's requirement. A stored requirement of 0 gives
				// Infinity or NaN in float division rather than an exception.
				float oldEXPValue = oldEXP / (float)oldMaxEXP;
				pg.value = oldEXPValue;
			}
		}
		return string.Empty;
	}
	string Onxxx_g6_2_3_3_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		
		if (keyValue > 0)
		{
			long oldLvl = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_LEVEL);
			long maxLvl = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
			// Shows MAX when the stored level equals the current level and that level has reached
			// the commander's maximum. Otherwise the final text is the pre-battle percentage with
			// two decimals, so 45 of 200 shows "22.50%".
			if (oldLvl == maxLvl && maxLvl >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
			{
				retSTR = "MAX";
			}
			else
			{
				long oldEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_EXP);
				long oldMaxEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_EXP_REQ);
				float oldEXPValue = oldEXP / (float)oldMaxEXP;
				retSTR = string.Format("{0:N0} / {1:N0}", oldEXP, oldMaxEXP);
				retSTR = string.Format("{0:F2}%", oldEXPValue * 100.0f);
			}
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_3_4_PlusEXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long oldLvl = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, ENUMLIST.CMD_VAR_LEVEL);
			long maxLvl = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
			// A commander that was already at maximum shows "+0 Exp". Any other shows the battle's
			// commander EXP, for example "+1,200 Exp".
			if (oldLvl == maxLvl && maxLvl >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
			{
				retSTR = string.Format("+0 Exp");
			}
			else
			{
				retSTR = string.Format("+{0:N0} Exp", m_battleResultInfo.cmdExp);
			}
		}
		return retSTR;
	}
	
	string Onxxx_g6_2_3_3_1_5_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long enchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
			// An enchant level of 0 leaves the image name empty.
			if (enchant > 0)
			{
				retSTR = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchant);
			}
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UIGrid grid = cgo.GetComponent<UIGrid>();
			if (grid != null)
			{
				long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
				long awaking = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
				grid.cellWidth = 11.0f;
				string[] gradeSpriteStr = new []{"BattleResult_1026", "BattleResult_1026", "BattleResult_1027"};
				// Draws the grade with three sprite names at 15 by 15 and a spacing of 11, with
				// awakening passed in to decide which sprites are used.
				TSingleton<CSUtilManager>.Instance.SetUIGridSprite(cgo.transform, grade, grade, awaking, gradeSpriteStr, new Vector2(15.0f, 15.0f), 2, 11.0f);

				grid.repositionNow = true;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The equip hint is fully visible only when there is dropped equipment this commander can use
	/// and it beats the worn item. In every other case, including keyValue &lt;= 0, alpha is set to
	/// 0.
	/// </summary>
	string Onxxx_g6_2_3_3_1_8_EquipInfo(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		float alpha = 0.0f;
		if (keyValue > 0)
		{
			long dropEquipItemUID = GetEquipItemUIDInDropList();
			if (dropEquipItemUID > 0)
			{
				bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, dropEquipItemUID);
				if (isRecommendableItem)
				{
					long equipItemUID = 0;
					long itemType = CSItemBasicInfo.Instance.GetItemType(dropEquipItemUID);
					Commander commander = CSPlayer.Instance.GetCommander(keyValue);
					if (commander != null)
					{
						ItemComponent nowEquip = commander.GetItemByType(itemType);
						if (nowEquip != null)
						{
							equipItemUID = nowEquip.GetItemUID();
						}
					}

					float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(equipItemUID, dropEquipItemUID);
					if (diffValue > 0.0f)
					{
						alpha = 1.0f;
					}
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, alpha);
		return string.Empty;
	}
	
	/// <summary>
	/// Same test as the equip hint, and when it passes the sprite's alpha pulses in a 0.5-second
	/// ping-pong.
	/// </summary>
	string Onxxx_g6_2_3_3_1_8_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long dropEquipItemUID = GetEquipItemUIDInDropList();
			if (dropEquipItemUID > 0)
			{
				bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, dropEquipItemUID);
				if (isRecommendableItem)
				{
					long equipItemUID = 0;
					long itemType = CSItemBasicInfo.Instance.GetItemType(dropEquipItemUID);
					Commander commander = CSPlayer.Instance.GetCommander(keyValue);
					if (commander != null)
					{
						ItemComponent nowEquip = commander.GetItemByType(itemType);
						if (nowEquip != null)
						{
							equipItemUID = nowEquip.GetItemUID();
						}
					}
					float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(equipItemUID, dropEquipItemUID);
					if (diffValue > 0.0f)
					{
						LeanTween.value(cgo, 1.0f, 0.0f, 0.5f).setOnUpdate((float a_Value) =>{
							TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, a_Value);
						}).setLoopPingPong();
					}
				}
			}
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_1_8_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long dropEquipItemUID = GetEquipItemUIDInDropList();
			if (dropEquipItemUID > 0)
			{
				bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, dropEquipItemUID);
				if (isRecommendableItem)
				{
					long equipItemUID = 0;
					long itemType = CSItemBasicInfo.Instance.GetItemType(dropEquipItemUID);
					Commander commander = CSPlayer.Instance.GetCommander(keyValue);
					if (commander != null)
					{
						ItemComponent nowEquip = commander.GetItemByType(itemType);
						if (nowEquip != null)
						{
							equipItemUID = nowEquip.GetItemUID();
						}
					}
					float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(equipItemUID, dropEquipItemUID);
					if (diffValue > 0.0f)
					{
						// Bobs the sprite to local y 6 and back every 0.7 seconds.
						LeanTween.moveLocalY(cgo, 6.0f, 0.7f).setLoopPingPong();
					}
				}
			}
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_1_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		if (keyValue > 0)
		{
			long dropEquipItemUID = GetEquipItemUIDInDropList();
			if (dropEquipItemUID > 0)
			{
				bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, dropEquipItemUID);
				if (isRecommendableItem)
				{
					long equipItemUID = 0;
					long itemType = CSItemBasicInfo.Instance.GetItemType(dropEquipItemUID);
					Commander commander = CSPlayer.Instance.GetCommander(keyValue);
					if (commander != null)
					{
						ItemComponent nowEquip = commander.GetItemByType(itemType);
						if (nowEquip != null)
						{
							equipItemUID = nowEquip.GetItemUID();
						}
					}
					float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(equipItemUID, dropEquipItemUID);
					if (diffValue > 0.0f)
					{
						// The diff is truncated toward zero, so 12.7 shows as "+12".
						retSTR = "+" + ((long)(diffValue)).ToString();
					}
				}
			}
		}
		return retSTR;
	}
	string Onxxx_g6_2_3_3_1_8_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		
		retSTR = CSUtils.GetLocalString("CSG6_2__8");
		
		return retSTR;
	}

	string Onxxx_g6_2_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_2__4");
	}
	
	string Onxxx_g6_2_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_2__5");
	}
	
	string Onxxx_g6_2_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_2__6");
	}
	
	string Onxxx_g6_2_4_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_2__7");
	}
	
	string Onxxx_g6_2_5_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		// The mask's collider is on only while repeating and off otherwise.
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
		}
		
		return string.Empty;
	}
	
	string Onxxx_g6_2_6_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		// The repeat window hides itself outside repeat mode, and nothing shows it again here.
		if (!CSBattleObjectMgr.Instance.IsRepeat)
		{
			cgo.SetActive(false);
		}
		
		return null;
	}
	
	string Onxxx_g6_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retSTR = string.Empty;
		
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			retSTR = CSUtils.GetLocalString("CSG10_13__1");
		}
		
		
		return retSTR;
	}
	
	string Onxxx_g6_2_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder sb = new StringBuilder();
		
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			// Current run number. With MaxRepeat 5 and RepeatRemain 3 it is 5-3+1 = 3, followed by
			// a localised suffix.
			long curCount = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
			sb.Append(curCount);
			sb.Append(CSUtils.GetLocalString("CSG10_13__5"));
		}
		
		return sb.ToString();
	}
	
	string Onxxx_g6_2_6_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			// Stopping before starting keeps only one dots loop running on the label.
			StopCoroutine("ContinueCoroutine");
			StartCoroutine("ContinueCoroutine", cgo);
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Every 0.2 seconds the label shows 0, 1, 2 or 3 dots, then goes back to 0. It keeps going
	/// until StopCoroutine("ContinueCoroutine") is called, as StopRepeat does.
	/// </summary>
	private IEnumerator ContinueCoroutine(GameObject a_GO)
	{
		long curCount = 0;
		long maxCount = 3;
		
		UILabel label = a_GO.GetComponent<UILabel>();
		if (label != null)
		{
			while (true)
			{
				if (a_GO != null && label != null)
				{
					yield return new WaitForSeconds(0.2f);
					
					label.text = string.Empty;
					if (curCount > 0)
					{
						for (int i = 0; i < curCount; i ++)
						{
							label.text += ".";
						}
					}
					if (curCount >= maxCount)
					{
						curCount = 0;
					}
					else
					{
						curCount ++;
					}
				}
			}
		}

		yield return null;
	}

	string Onxxx_g6_2_9_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retSTR = string.Empty;
		
		// Shows the player's leader commander icon in the player EXP strip.
		long leaderUID = CSPlayer.Instance.GetLeaderCommander();
		retSTR = CSCMDBasicInfo.Instance.GetCMDIconName(leaderUID);
		
		return retSTR;
	}
	
	string Onxxx_g6_2_9_1_NameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retSTR = string.Empty;
		
		long myAID = CSPlayer.Instance.GetMyAID();
		retSTR = CSUsersInfo.Instance.GetPlayerName(myAID);
		
		return retSTR;
	}

	/// <summary>
	/// Shows the pre-battle player level, found by the same walk down the PExp table as OnOpenAct.
	/// When no level was crossed it shows the level from CSUsersInfo.
	/// </summary>
	string Onxxx_g6_2_9_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retSTR = string.Empty;
		long getPlayerExp = m_battleResultInfo.playerExp;
		long myAID = CSPlayer.Instance.GetMyAID();
		long oldLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);
		long plusLevel = oldLevel;
		long nowPlayerExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)USER_INHERIT_INFO.EXP);
		long needExp = nowPlayerExp;
		long oldPlayerExp = nowPlayerExp;
		if (nowPlayerExp - getPlayerExp < 0)
		{
			long plus = getPlayerExp - nowPlayerExp;
			for (long i = (oldLevel - 1); i > 0; i--)
			{
				long reqEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
				oldPlayerExp = reqEXP - plus;
				if (oldPlayerExp >= 0)
				{
					plusLevel = i;
					break;
				}
				plus = -oldPlayerExp;
			}
			needExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", plusLevel);
		}
		else
		{
			oldPlayerExp = -nowPlayerExp - getPlayerExp;
		}
		
		retSTR = plusLevel.ToString();

		return retSTR;
	}
	/// <summary>
	/// Sets the bar to its pre-battle fraction. In the earlier example with 50 EXP left over and a
	/// level-9 requirement of 120, the fraction is 50/120, about 0.42. When no level was crossed,
	/// the fraction is current minus gained EXP over the current EXP.
	/// </summary>
	string Onxxx_g6_2_9_2_Exp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string retSTR = string.Empty;
		
		long getPlayerExp = m_battleResultInfo.playerExp;
		long myAID = CSPlayer.Instance.GetMyAID();
		long oldLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);
		long plusLevel = oldLevel;
		long nowPlayerExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)USER_INHERIT_INFO.EXP);
		long needExp = nowPlayerExp;
		long oldPlayerExp = nowPlayerExp;
		if (nowPlayerExp - getPlayerExp < 0)
		{
			long plus = getPlayerExp - nowPlayerExp;
			for (long i = (oldLevel - 1); i > 0; i--)
			{
				long reqEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
				oldPlayerExp = reqEXP - plus;
				if (oldPlayerExp >= 0)
				{
					plusLevel = i;
					break;
				}
				plus = -oldPlayerExp;
			}
			needExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", plusLevel);
		}
		else
		{
			oldPlayerExp = nowPlayerExp - getPlayerExp;
		}
		
		UIProgressBar pg = cgo.GetComponent<UIProgressBar>();
		if (pg != null)
		{
			float oldEXPValue = oldPlayerExp / (float)needExp;
			pg.value = oldEXPValue;
		}
		
		return null;
	}
	
	string Onxxx_g6_2_9_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		
		long getPlayerExp = m_battleResultInfo.playerExp;
		long myAID = CSPlayer.Instance.GetMyAID();
		long oldLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);
		long plusLevel = oldLevel;
		long nowPlayerExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)USER_INHERIT_INFO.EXP);
		long needExp = nowPlayerExp;
		long oldPlayerExp = nowPlayerExp;

		if (nowPlayerExp - getPlayerExp < 0)
		{
			long plus = getPlayerExp - nowPlayerExp;
			for (long i = (oldLevel - 1); i > 0; i--)
			{
				long reqEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
				oldPlayerExp = reqEXP - plus;
				if (oldPlayerExp >= 0)
				{
					plusLevel = i;
					break;
				}
				plus = -oldPlayerExp;
			}
			needExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", plusLevel);
		}
		else
		{
			oldPlayerExp = nowPlayerExp - getPlayerExp;
		}
		// Same MAX rule as OnOpenAct: no level crossed and level 90 or more.
		if (plusLevel == oldLevel && oldLevel >= 90)
		{
			// Max
			retSTR = "MAX";
		}
		else
		{
			float oldEXPValue = oldPlayerExp / (float)needExp;
			// The "P1" format multiplies by 100 with one decimal, so 0.4167 shows about 41.7, and
			// the culture decides where the percent sign goes.
			retSTR = string.Format("{0:P1}", oldEXPValue);
		}
		
		return retSTR;
	}
	string Onxxx_g6_2_9_3_PlusValueLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retSTR = string.Empty;
		// Starts at "+0 Exp" because OnUpdatePlayerEXP counts it up.
		retSTR = string.Format("+0 Exp");
		
		return retSTR;
	}
	/// <summary>
	/// Animates the player EXP strip. nowLevel becomes the pre-battle level and plusLevel the
	/// number of levels gained. The gained EXP counts up on the label while the bar fills in
	/// segments.
	/// </summary>
	private IEnumerator OnUpdatePlayerEXP(float a_Time)
	{
		GameObject parent = GetGameObject("g6_2_9_PlayerExp");
		UILabel LBLLevel = GetGameObject("g6_2_9_4_0_Label").GetComponent<UILabel>();
		UIProgressBar PBEXP = GetGameObject("g6_2_9_2_Exp").GetComponent<UIProgressBar>();
		UILabel LBLValue = GetGameObject("g6_2_9_2_2_Label").GetComponent<UILabel>();
		UILabel plusValueLabel = GetGameObject("g6_2_9_3_PlusValueLabel").GetComponent<UILabel>();
		
		float time = a_Time;
		bool isChange = true;
		
		long getPlayerExp = m_battleResultInfo.playerExp;
		long myAID = CSPlayer.Instance.GetMyAID();
		long oldLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);
		long nowLevel = oldLevel;
		long plusLevel = 0;
		long nowPlayerExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)USER_INHERIT_INFO.EXP);
		long needExp = nowPlayerExp;
		long oldPlayerExp = nowPlayerExp;
		long newPlayerExp = 0;
		if (nowPlayerExp - getPlayerExp < 0)
		{
			long plus = getPlayerExp - nowPlayerExp;
			for (long i = (oldLevel - 1); i > 0; i--)
			{
				long reqEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
				oldPlayerExp = reqEXP - plus;
				if (oldPlayerExp >= 0)
				{
					nowLevel = i;
					break;
				}
				plus = -oldPlayerExp;
			}
			needExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", nowLevel);
		}
		else
		{
			oldPlayerExp = nowPlayerExp - getPlayerExp;
		}
		// Levels gained: the level from CSUsersInfo minus the reconstructed pre-battle level. In
		// the earlier example that is 10 - 9 = 1.
		plusLevel = oldLevel - nowLevel;
		newPlayerExp = nowPlayerExp;
		
		if (oldLevel == plusLevel && nowPlayerExp == oldPlayerExp)
		{
			isChange = false;
		}
		
		if (isChange)
		{
			// Total
			long times = System.Math.Max(1, plusLevel);
			// The count-up lasts (a_Time + 0.1) times at least one, so 1.5 seconds and 2 levels
			// gives 3.2 seconds.
			float interval = (a_Time + 0.1f) * times;
			LeanTween.value(plusValueLabel.gameObject, 0.0f, getPlayerExp, interval).setOnUpdate((float a_Value) =>
			{
				plusValueLabel.text = string.Format("+{0:N0} Exp", a_Value);
			});

			// 한개의 시간 - Animation and Sound
			if (plusLevel > 0)
			{
				List<GameObject> effectList = new List<GameObject>();
				long rqstOldEXP = needExp;
				float startEXP = oldPlayerExp / (float)rqstOldEXP;
				float endedEXP = 1.0f;
				// Uses plusLevel + 1 segments, each lasting time/(plusLevel+1). The first runs
				// from the old fraction to full, the middle ones from empty to full, and the last
				// from empty to current EXP over the current level's requirement. Each segment
				// ends with a level-up effect, and the level label goes up after every segment
				// that ends below the current level.
				float timeInterval = time / (plusLevel + 1);
				for (int i = 0; i <= plusLevel; i++)
				{
					if ((nowLevel + i) == oldLevel)
					{
						rqstOldEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", oldLevel);
						endedEXP = newPlayerExp / (float)rqstOldEXP;
					}
					LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval).setOnUpdate((float a_Value) =>
                    {
                        PBEXP.value = a_Value;
                        LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
                    });
					// Waits 0.1 seconds longer than the tween so each segment finishes before the
					// next one starts.
					yield return new WaitForSeconds(timeInterval + 0.1f);
					
					GameObject levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, parent.transform);
					effectList.Add(levelupFX);
					
					if ((nowLevel + i) < oldLevel)
					{
						long onLevel = nowLevel + i + 1;
						LBLLevel.text = onLevel.ToString();
					}
					
					startEXP = 0.0f;
					endedEXP = 1.0f;
				}
				
				// All the effects gathered along the way are destroyed together once the last
				// segment ends.
				foreach (GameObject effect in effectList)
				{
					NGUITools.Destroy(effect);
				}
				effectList.Clear();
			}
			else
			{
				// No level gained: a single tween from the old to the new fraction of the current
				// level's requirement.
				long rqstEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", oldLevel);
				float startEXP = oldPlayerExp / (float)rqstEXP;
				float endedEXP = newPlayerExp / (float)rqstEXP;
				LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time).setOnUpdate((float a_Value) =>
				{
					PBEXP.value = a_Value;
					LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
				});
				
				yield return new WaitForSeconds(a_Time);
			}
		}
		else
		{
			yield return new WaitForSeconds(a_Time);
		}
		
		yield return null;
	}
	private void OnUpdateEXP()
	{
		if (mCmdGridBuilder == null)
		{
			return;
		}
		
		List<long> uidList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
		// Commander bars animate for 3 seconds.
		OnUpdateEXP(mCmdGridBuilder, uidList, 3.0f); // second
	}
	
	/// <summary>
	/// Starts one coroutine for each unit whose row the grid builder finds. Units without a row,
	/// such as filtered leaders, start nothing.
	/// </summary>
	private void OnUpdateEXP(NGUIGridBuilder a_GridBuilder, List<long> a_ChampionList, float a_Time)
	{
		if (a_GridBuilder != null && a_ChampionList != null)
		{
			for (int i = 0; i < a_ChampionList.Count; i++)
			{
				GameObject go = a_GridBuilder.GetChildByKeyValue(a_ChampionList[i]);
				if (go != null)
				{
					StartCoroutine(OnUpdateEXPCoroutine(go, a_ChampionList[i], a_Time));
				}
			}
		}
	}
	/// <summary>
	/// Animates one commander row. If the commander is missing, every value stays 0, nothing counts
	/// as changed, and the coroutine just waits a_Time. A level-up shows the marker, posts
	/// skill-open messages, and fills the bar in plusLVL+1 segments like the player strip.
	/// </summary>
	private IEnumerator OnUpdateEXPCoroutine(GameObject a_ParentGO, long a_CMDUID, float a_Time)
	{
		if (a_ParentGO != null)
		{
			UILabel LBLLevel = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g6_2_3_3_1_2_Level");
			UIProgressBar PBEXP = UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g6_2_3_3_1_3_EXP");
			UILabel LBLValue = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g6_2_3_3_1_3_EXP/g6_2_3_3_1_3_1_Value");
			
			float time = a_Time;
			bool isChange = true;
			
			// 현재 레벨
			long currLVL = 0;
			long currEXP = 0;
			
			// 이전 레벨
			long prevLVL = 0;
			long prevEXP = 0;
			
			// 차이 레벨
			long plusLVL = 0;
			long plusEXP = 0;
			
			Commander cmd = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (cmd != null)
			{
				currLVL = cmd.GetVarValue((int)ENUM_COMMANDERINFO.VAR_LEVEL);
				currEXP = cmd.GetVarValue((int)ENUM_COMMANDERINFO.VAR_EXP);
				prevLVL = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, ENUMLIST.CMD_VAR_LEVEL);
				prevEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, ENUMLIST.CMD_VAR_EXP);
				plusLVL = currLVL - prevLVL;
				plusEXP = currEXP;
			}
			
			if (currLVL == prevLVL && currEXP == prevEXP)
			{
				isChange = false;
			}
			
			if (isChange)
			{
				if (plusLVL > 0)
				{
					// Animation and Sound - Level Up Text
					OnActLevelUp(a_ParentGO, a_CMDUID);
					
					// 스킬 해금 여부
					OnMessageSkillEnable(a_CMDUID);
					
					GameObject levelupFX = null;
					long rqstOldEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, ENUMLIST.CMD_VAR_EXP_REQ);
					float startEXP = prevEXP / (float)rqstOldEXP;
					float endedEXP = 1.0f;
					
					// Example: Lv 5 at 40/100 before and Lv 7 at 30/150 now, with 3 seconds. That
					// gives three 1-second segments: 0.4 to 1, 0 to 1, and 0 to 0.2. The label
					// reads Lv.6 and then Lv.7.
					float timeInterval = time / (plusLVL + 1);
					for (int i = 0; i <= plusLVL; i++)
					{
						if ((prevLVL + i) == currLVL)
						{
							rqstOldEXP = cmd.GetVarValue((int)ENUM_COMMANDERINFO.VAR_EXP_REQ);
							endedEXP = plusEXP / (float)rqstOldEXP;
						}

						// Only one level-up effect lives at a time, since the previous one is
						// destroyed before the next plays. The last one stays on the row.
						if (levelupFX)
						{
							NGUITools.Destroy(levelupFX);
						}
						
						// Animation and Sound - Level Up
						levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, a_ParentGO.transform);
						
						LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval).setOnUpdate((float a_Value) =>
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F2}%", a_Value * 100.0f);
                        });
						yield return new WaitForSeconds(timeInterval + 0.1f);
						
						if ((prevLVL + i) < currLVL)
						{
							long onLevel = prevLVL + i + 1;
							LBLLevel.text = "Lv." + onLevel.ToString();
						}
						startEXP = 0.0f;
						endedEXP = 1.0f;
					}
				}
				else
				{
					// Without a level-up, the old and new EXP are both measured against the
					// current requirement, so 40 to 70 of 100 tweens the bar from 0.4 to 0.7.
					long rqstEXP = cmd.GetVarValue((int)ENUM_COMMANDERINFO.VAR_EXP_REQ);
					float startEXP = prevEXP / (float)rqstEXP;
					float endedEXP = currEXP / (float)rqstEXP;
					LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time).setOnUpdate((float a_Value) =>
                    {
                        PBEXP.value = a_Value;
                        LBLValue.text = string.Format("{0:F2}%", a_Value * 100.0f);
                    });

					yield return new WaitForSeconds(a_Time);
				}
			}
			else
			{
				yield return new WaitForSeconds(a_Time);
			}
		}
		
		yield return null;
	}
	/// <summary>
	/// Switches the row's level-up marker to its sprite and bobs it to local y 60 and back every
	/// 0.5 seconds. Tweens on the row object itself are cancelled first.
	/// </summary>
	private void OnActLevelUp(GameObject a_ParentGO, long a_UID)
	{
		if (a_ParentGO != null)
		{
			Transform LVUp = UtilHelper.Find<Transform>(a_ParentGO.transform, "g6_2_3_3_1_7_LVUp");
			
			// Check Up Level
			if (LVUp != null)
			{
				TSingleton<CSUtilManager>.Instance.SetUISprite(LVUp.gameObject, "BattleResult_1032");
				
				LeanTween.cancel(a_ParentGO);
				LeanTween.moveLocalY(LVUp.gameObject, 60.0f, 0.5f).setLoopPingPong();
			}
		}
	}
	
	/// <summary>
	/// Posts one skill-open textbox for each index GetSkillOpenIndexList returns. Each carries the
	/// commander UID, the skill's open level and the skill TID.
	/// </summary>
	private void OnMessageSkillEnable(long a_CMDUID)
	{
		long cmdUID = a_CMDUID;
		if (cmdUID > 0)
		{
			List<long> skillOpenIDXList = CSCMDBasicInfo.Instance.GetSkillOpenIndexList(cmdUID);
			for (int i = 0; i < skillOpenIDXList.Count; i++)
			{
				long minOpenLV = CSCMDBasicInfo.Instance.GetSkillOpenLevel(cmdUID, (CSCMDBasicInfo.SkillIndexDef)skillOpenIDXList[i]);
				long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(cmdUID, skillOpenIDXList[i]);
				
				List<long> parameter = new List<long>();
				parameter.Add(cmdUID);
				parameter.Add(minOpenLV);
				parameter.Add(skillTID);
				MsgSystem2.Instance.OnMessage("TEXTBOX_CMD_SKILL_OPEN", 0, 0, null, parameter);
			}
		}
	}
	
	/// <summary>
	/// Opens a tooltip for the pressed drop row, using the row index as keyValue. Money opens s4_1
	/// with a description chosen by tid, items open s4_6 by TID, and commanders open s4_4 by TID.
	/// Whatever opens is sorted one above this panel.
	/// </summary>
	private void OnPressSelectUI(GameObject a_GO, long keyValue)
	{
		UIPanel ownerPanel = gameObject.GetComponent<UIPanel>();
		UIPanel childPanel = null;
		UIManager2 uiManager = null;
		if (m_battleResultInfo.dropItemList != null)
		{
			if (m_battleResultInfo.dropItemList.Count > keyValue)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[(int)keyValue];
				if (getInfo.type == 3) // money
				{
					uiManager = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if (uiManager != null)
					{
						// A money tid other than 20, 50 or 200 opens s4_1 with no text set.
						if (getInfo.tid == 20)
						{
							((CSS4_1)uiManager).SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.MT_GOLD));
						}
						else if (getInfo.tid == 50)
						{
							string strDesc1 = CSUtils.GetLocalString("CSG10_5__41");
							((CSS4_1)uiManager).SetText(strDesc1);
						}
						else if (getInfo.tid == 200)
						{
							string strDesc1 = CSUtils.GetLocalString("CSG10_5__42");
							((CSS4_1)uiManager).SetText(strDesc1);
						}
					}
				}
				else if (getInfo.type == 2) // item
				{
					uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, getInfo.tid, false);
				}
				else if (getInfo.type == 1) // cmd
				{
					uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, getInfo.tid, false);
				}
			}
		}
		
		if (uiManager != null)
		{
			childPanel = uiManager.GetComponent<UIPanel>();
			if (ownerPanel != null && childPanel != null)
			{
				childPanel.sortingOrder = ownerPanel.sortingOrder + 1;
			}
		}
	}
	
	/// <summary>
	/// Closes whichever of the three tooltips is open, since the release does not record which one
	/// the press opened.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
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
	
	#region Custom Method
	/// <summary>
	/// Gets the equip item UID in drop list.
	/// </summary>
	/// <returns>The equip item UID in drop list.</returns>
	private long GetEquipItemUIDInDropList()
	{
		long retValue = 0;
		retValue = mDropEquipItemUID;
		// A positive cache is returned without searching. Otherwise the first drop that is an
		// equip-type item with no holder (GetCmdIDbyItemEID_All <= 0) is cached and returned. If
		// nothing matches, 0 is returned and the cache stays 0, so every call searches again.
		if (mDropEquipItemUID <= 0 && m_battleResultInfo.dropItemList != null)
		{
			for (int i = 0; i < m_battleResultInfo.dropItemList.Count; i++)
			{
				DropItemData getInfo = m_battleResultInfo.dropItemList[i];
				if (getInfo.type == 2) // item
				{
					long itemType = CSItemBasicInfo.Instance.GetItemType_TID(getInfo.tid);
					bool isEquipType = CSItemBasicInfo.Instance.IsEquipType(itemType);
					if (isEquipType)
					{
						long cmdUID_All = CSPlayer.Instance.GetCmdIDbyItemEID_All(getInfo.uid);
						if (cmdUID_All <= 0)
						{
							mDropEquipItemUID = getInfo.uid;
							retValue = getInfo.uid;
							break;
						}
					}
				}
			}
		}
		return retValue;
	}

	/// <summary>
	/// Public switch for the mask's collider. OnUpdateRepeatUI's timers and Onxxx_g6_2_5_Mask set
	/// the same collider directly.
	/// </summary>
	public void OnUpdateMask(bool a_IsState)
	{
		GameObject go = GetGameObject("g6_2_5_Mask");
		if (go != null)
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(go, a_IsState);
		}
	}
	#endregion
}
