/*
 * Drives a roulette-style reward wheel whose slots come from the LuckyTempleSlot table and the
 * player's lucky temple items. InitUI records the smallest slot ratio, rebuilds the slot grid and
 * starts the free-spin countdown. UpdateGridControls lays the slots out evenly around a circle,
 * and the per-control handlers fill each slot's art, name, amount, grade stars and tooltip. A
 * launch click either spins for free once the cooldown ends or asks to spend gold. OnUpdateConfirm
 * locks input and requests the spin, and the server's answer is expected to reach Launch, which
 * animates the wheel onto the winning slot and reports completion. A one-second timer started from
 * OnMsg2 keeps polling whether the slot list should be re-requested.
 */
using LanvoTra;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG16_1 : UIManager2
{
	/// <summary>
	/// Smallest distinct L_SLOT_RATIO, set in InitUI. It stays 0 until then, so the icon handler's
	/// highlight test depends on InitUI running before the grid draws.
	/// </summary>
	private long mMinProbValue;
	/// <summary>
	/// Firework effect spawned when a spin lands on one of the two lowest-ratio slots. Launch and
	/// OnDestroy destroy it so that only one effect exists at a time.
	/// </summary>
	private GameObject m_HighGradeFX;
	private GameObject _freeObj;
	private UILabel _label_Timer;
	private UIButton _launchBtn;
	/// <summary>
	/// Set once the slot list has been requested, so the one-second timer sends the request only
	/// once per cooldown. It is cleared again whenever a cooldown or a locked button is seen.
	/// </summary>
	private bool _isReqList;
	private bool _isUpdate;
	private bool _isStop;
	/// <summary>
	/// Mirrors the launch button's enabled state. False from OnUpdateConfirm until the grid is
	/// refreshed again.
	/// </summary>
	private bool _isEnable_Btn = true;
	/// <summary>
	/// Zero-based slot index of the current spin result. It is also the child index inside the item
	/// grid.
	/// </summary>
	private int _index_Result;
	/// <summary>
	/// Slot the wheel rested on after the previous spin, used as the start angle of the next spin.
	/// </summary>
	private int _prev_Result;

	protected override void OnDestroy()
	{
		// Stops the timer and the firework sound, closes the item tooltip popup, restores the
		// previous background music and drops the leftover effect.
		Release();
		_label_Timer = null;
		CancelInvoke("OnTimerEvent");
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
		TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
		TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
		NGUITools.Destroy(m_HighGradeFX);
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g16_1_1_0_Title", Onxxx_g15_1_1_1_Name);
		SpecialControlHandler.Add("g16_1_2_1_1_0_0_0_BG", Onxxx_g15_1_2_1_1_0_BG);
		SpecialControlHandler.Add("g16_1_2_1_1_0_0_1_Icon", Onxxx_g15_1_2_1_1_2_Icon);
		SpecialControlHandler.Add("g16_1_2_1_1_0_0_2_Amount", Onxxx_g15_1_2_1_1_4_Amount);
		SpecialControlHandler.Add("g16_1_2_1_1_0_0_3_Label", Onxxx_g15_1_2_1_1_3_Name);
		SpecialControlHandler.Add("g16_1_2_1_1_0_0_5_Grade", Onxxx_g16_1_2_1_1_0_0_5_Grade);
		SpecialControlHandler.Add("g16_1_2_2_0_0_Free", Onxxx_g16_1_2_2_0_0_Free);
		SpecialControlHandler.Add("g16_1_2_2_0_1_Forced", Onxxx_g16_1_2_2_0_1_Forced);
		SpecialControlHandler.Add("g16_1_2_2_0_0_0_Label", Onxxx_g16_1_2_2_0_0_0_Label);
		SpecialControlHandler.Add("g16_1_2_2_0_1_0_Label", Onxxx_g16_1_2_2_0_1_0_Label);
		SpecialControlHandler.Add("g16_1_2_2_0_1_1_Label", Onxxx_g16_1_2_2_0_1_1_Label);
		SpecialControlHandler.Add("g16_1_2_2_0_1_3_Label", Onxxx_g16_1_3_1_Time);
		InitButtonHandler();
		Set_Mask();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
		// Every incoming message tries to start the timer, but the IsInvoking check keeps a single
		// once-per-second OnTimerEvent running. OnDestroy cancels it.
		if (!IsInvoking("OnTimerEvent"))
		{
			InvokeRepeating("OnTimerEvent", 0f, 1f);
		}
	}

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
		if (a_GO != null)
		{
			UIToggle uIToggle = a_GO.GetComponent<UIToggle>();
			if (uIToggle != null && uIToggle.value)
			{
				a_GO.GetComponent<UIContents>().GetKeyValue();
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GridBuilder != null)
		{
			// Any grid refresh closes an open item tooltip popup first.
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
			if (a_GridBuilder.name == "g16_1_2_1_1_ItemList")
			{
				List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
				a_GridBuilder.InitDataWithoutDelete(this);
				// Adds one row per LuckyTempleSlot key, with KeyValue i + 1. The slot handlers
				// below turn it back into item index keyValue - 1 and use it directly as the CSV
				// row key.
				for (int i = 0; i < columnKeyList.Count; i++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = i + 1;
					a_GridBuilder.AddData((long)i, sortingData);
				}
				a_GridBuilder.AddMakeTable(this);
				int childCount = a_GridBuilder.GetChildCount();
				// Each child is turned by 360 / count degrees times its index. With 8 slots, child
				// 3 sits at 135°, which lets Launch bring slot n to the top by rotating the whole
				// list by -45 × n.
				float num = 360f / (float)childCount;
				for (int j = 0; j < childCount; j++)
				{
					Transform child = a_GridBuilder.GetChild(j).transform;
					child.localEulerAngles = new Vector3(0f, 0f, num * (float)j);
				}
			}
		}
		// Re-enables the launch button and input after a grid refresh, ending the lock set by
		// OnUpdateConfirm.
		Set_IsEnable_Btn(true);
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g16_1_2_2_0_Btn", "OnClick_LaunchBtn");
		EventButtonAdder("g16_1_3_2_InfoBtn", "OnClick_InfoBtn");
	}

	/// <summary>
	/// Caches the timer label and launch button once during InitUIManager. Update_Mask writes to
	/// _label_Timer without a null check, so it relies on this lookup having succeeded.
	/// </summary>
	private void Set_Mask()
	{
		GameObject gameObject = GetGameObject("g16_1_3_1_Time");
		if (gameObject != null)
		{
			_label_Timer = gameObject.GetComponent<UILabel>();
		}
		GameObject gameObject2 = GetGameObject("g16_1_2_2_0_Btn");
		if ((bool)gameObject2)
		{
			_launchBtn = gameObject2.GetComponent<UIButton>();
		}
	}

	/// <summary>
	/// Called every second by OnTimerEvent. While the button is locked or a cooldown is running, it
	/// shows the remaining time and clears _isReqList. The first tick with the button enabled and
	/// the time used up re-requests the slot list once.
	/// </summary>
	public void Update_Mask()
	{
		long maxCount = GetMaxCount();
		long playerData = CSPlayer.Instance.GetPlayerData(0L, 10129L);
		double remainSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(playerData);
		if (!_isEnable_Btn || remainSeconds != 0.0)
		{
			_isReqList = false;
			DateTime dateTime = default(DateTime);
			// Adds the remaining seconds to DateTime's zero value so the localized format string
			// can print them as a clock time. For example, 3725 seconds becomes 01:02:05.
			DateTime time = dateTime.AddSeconds(remainSeconds);
			_label_Timer.text = string.Format(CSUtils.GetLocalString("CSG15_1__1"), time);
		}
		if (_isEnable_Btn && !_isReqList && remainSeconds <= 0.0)
		{
			CSGameConnector.Instance.Reqeust_LuckyTempleList();
			_isReqList = true;
		}
	}

	/// <summary>
	/// Spins the wheel onto slot a_slotNumber over six seconds with cubic ease-out. It hides the
	/// foreground of the slot it started on and shows the winning slot's foreground when the spin
	/// stops.
	/// </summary>
	public void Launch(int a_slotNumber)
	{
		TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
		NGUITools.Destroy(m_HighGradeFX);
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10004");
		_index_Result = a_slotNumber;
		Transform itemsTrans = GetUIGameObject("g16_1_2_1_1_ItemList");
		NGUIGridBuilder component = itemsTrans.GetComponent<NGUIGridBuilder>();
		int prev_Result = _prev_Result;
		int index_Result = _index_Result;
		GameObject child = component.GetChild(prev_Result);
		GameObject child2 = component.GetChild(index_Result);
		Transform transform = UtilHelper.Find<Transform>(child.transform, "g16_1_2_1_1_0_0_GameObject/g16_1_2_1_1_0_0_4_FG");
		Transform destFGObj = UtilHelper.Find<Transform>(child2.transform, "g16_1_2_1_1_0_0_GameObject/g16_1_2_1_1_0_0_4_FG");
		int num = 0;
		int num2 = -6;
		if (component != null)
		{
			num = component.GetChildCount();
		}
		// Worked example with 8 slots, previous result 2 and new result 5: the step is -45, from
		// is -90 and to is 360 × -6 - 225 = -2385. The wheel makes six extra full turns and stops
		// with slot 5 at angle 0.
		float num3 = -360f / num;
		float from = num3 * (float)prev_Result;
		float to = 360 * num2 + num3 * (float)index_Result;
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(transform.gameObject, 0f);
		LeanTween.value(itemsTrans.gameObject, delegate(float value)
		{
			if (itemsTrans != null)
			{
				itemsTrans.localEulerAngles = new Vector3(0f, 0f, value);
			}
		}, from, to, 6f).setEase(LeanTweenType.easeOutCubic).setOnComplete((System.Action)delegate
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(destFGObj.gameObject, 1f);
			CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);
			_prev_Result = _index_Result;
			List<long> probabilityList = GetProbabilityList();
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", _index_Result + 1);
			long num4 = 0L;
			long num5 = 0L;
			// Reads the smallest and second-smallest distinct ratios from the sorted list. If the
			// list has too few entries both stay 0, and only a slot whose ratio is 0 then triggers
			// the firework.
			if (probabilityList.Count > 2)
			{
				num4 = probabilityList[0];
				num5 = probabilityList[1];
			}
			// A result in one of the two rarest ratio groups plays the firework sound and effect.
			if (num4 == cSVIntData || num5 == cSVIntData)
			{
				TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
				m_HighGradeFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);
			}
		});
	}

	/// <summary>
	/// Besides toggling the button, this blocks or unblocks all UI input and restarts the free-spin
	/// countdown coroutine. Restarting means a second call never leaves two countdowns updating the
	/// label.
	/// </summary>
	public void Set_IsEnable_Btn(bool flag)
	{
		_isEnable_Btn = flag;
		GameObject gameObject = GetGameObject("g16_1_2_2_0_Btn");
		if ((bool)gameObject)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(gameObject, flag);
		}
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(!flag);
		StopCoroutine("UpdateRemainTimeForFree");
		StartCoroutine("UpdateRemainTimeForFree");
	}

	/// <summary>
	/// Tooltip click target for item slots, registered by the BG handler. It opens the item detail
	/// popup for the product ID when the ID is positive.
	/// </summary>
	public void OnClickSelectItem(GameObject a_GO, long keyValue)
	{
		if (keyValue > 0)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, keyValue);
		}
	}

	/// <summary>
	/// Tooltip click target for money slots. It casts the product ID to MoneyType to fetch a
	/// description for the popup.
	/// </summary>
	public void OnClickSelectMoney(GameObject a_GO, long keyValue)
	{
		if (keyValue > 0)
		{
			CSS4_1 cSS = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
			if (cSS != null)
			{
				string text = string.Empty;
				text = TSingleton<CSUIManagerUtils>.Instance.GetMoneyDesc((MoneyType)keyValue);
				cSS.SetText(text);
			}
		}
	}

	/// <summary>
	/// Locks the button and input before sending the spin request, so the spin cannot be requested
	/// twice while waiting. The lock lasts until the next UpdateGridControls.
	/// </summary>
	public void OnUpdateConfirm()
	{
		Set_IsEnable_Btn(false);
		CSGameConnector.Instance.Reqeust_LucyTemple_Launch();
	}

	/// <summary>
	/// Chooses how a click is handled. A finished cooldown spins at once. Otherwise too little gold
	/// shows an error, and enough gold shows a confirmation notice naming the button and the
	/// GetCost price.
	/// </summary>
	private void OnClick_LaunchBtn(GameObject a_GO)
	{
		if (_isUpdate)
		{
			return;
		}
		bool flag = IsFree();
		if (flag)
		{
			OnUpdateConfirm();
			return;
		}
		bool flag2 = IsBuyable();
		if (!flag2)
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
			return;
		}
		long cost = GetCost();
		TSingleton<CSNoticeWrapper>.Instance.OnMessage(base.gameObject.name, a_GO.name, "SYS_CONSUM_GOLDMIX", 0L, cost);
	}

	private void OnClick_InfoBtn()
	{
		CSG16_2 cSG = (CSG16_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g16_2");
		if (cSG != null)
		{
			cSG.InitUI();
		}
	}

	private string Onxxx_g15_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG15_1__2");
	}

	/// <summary>
	/// Returns the slot's background sprite from the CSV row keyValue. It also rebinds the tooltip
	/// click on this control to the item or money popup, matching the slot's item type.
	/// </summary>
	private string Onxxx_g15_1_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			result = CSVDataParser.Instance.GetCSVData("LuckyTempleSlot", "L_SLOT_BG", keyValue);
			PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
			if (luckyTempleItem != null)
			{
				switch (luckyTempleItem.GetItemType())
				{
				case NikeShopItemType.ITEM:
				{
					long productID2 = luckyTempleItem.GetProductID();
					// Removing the old event first keeps reused grid cells from gaining a second
					// click handler on every refresh.
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(productID2, cgo, "OnClickSelectItem", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
					break;
				}
				case NikeShopItemType.MONEY:
				{
					long productID = luckyTempleItem.GetProductID();
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(productID, cgo, "OnClickSelectMoney", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
					break;
				}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the grade background sprite for item slots. Money slots and keyValue 0 yield an
	/// empty name.
	/// </summary>
	private string Onxxx_g15_1_2_1_1_1_IconBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
			if (luckyTempleItem != null)
			{
				NikeShopItemType itemType = luckyTempleItem.GetItemType();
				if (itemType == NikeShopItemType.ITEM)
				{
					long productID = luckyTempleItem.GetProductID();
					result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(productID);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the item icon or the large money icon. It also toggles a highlight effect on the
	/// slot whose ratio equals mMinProbValue.
	/// </summary>
	private string Onxxx_g15_1_2_1_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
			if (luckyTempleItem != null)
			{
				NikeShopItemType itemType = luckyTempleItem.GetItemType();
				switch (itemType)
				{
				case NikeShopItemType.ITEM:
				{
					long productID2 = luckyTempleItem.GetProductID();
					result = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", productID2);
					break;
				}
				case NikeShopItemType.MONEY:
				{
					long productID = luckyTempleItem.GetProductID();
					result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyBigIconString((MoneyType)productID);
					break;
				}
				}
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", keyValue);
				if (cSVIntData == mMinProbValue)
				{
					// Reuses an already spawned effect, the control's first child, instead of
					// spawning a new one on each refresh. Other slots just hide that child.
					if (cgo.transform.childCount > 0)
					{
						Transform child = cgo.transform.GetChild(0);
						child.gameObject.SetActive(true);
					}
					else
					{
						GameObject gameObject = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_LoginCheck_03", new Vector3(0f, 0f, 0f), cgo.transform);
						if ((bool)gameObject)
						{
							gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
						}
					}
				}
				else if (cgo.transform.childCount > 0)
				{
					Transform child2 = cgo.transform.GetChild(0);
					child2.gameObject.SetActive(false);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the slot's display name: the item's name column for items, or the currency name for
	/// money.
	/// </summary>
	private string Onxxx_g15_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
			if (luckyTempleItem != null)
			{
				NikeShopItemType itemType = luckyTempleItem.GetItemType();
				switch (itemType)
				{
				case NikeShopItemType.ITEM:
				{
					long productID2 = luckyTempleItem.GetProductID();
					result = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", productID2);
					break;
				}
				case NikeShopItemType.MONEY:
				{
					long productID = luckyTempleItem.GetProductID();
					result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)productID);
					break;
				}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Both item and money slots show the product amount in currency format. An amount of 0 or
	/// less, or keyValue 0, shows nothing.
	/// </summary>
	private string Onxxx_g15_1_2_1_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long num = 0L;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
			if (luckyTempleItem != null)
			{
				switch (luckyTempleItem.GetItemType())
				{
				case NikeShopItemType.ITEM:
				{
					long productID = luckyTempleItem.GetProductID();
					ItemType itemType = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", productID);
					num = luckyTempleItem.GetProductAmount();
					break;
				}
				case NikeShopItemType.MONEY:
					num = luckyTempleItem.GetProductAmount();
					break;
				}
			}
		}
		if (num > 0)
		{
			return CSUtils.Instance.GetString_Currency(num);
		}
		return string.Empty;
	}

	/// <summary>
	/// Hides every star sprite under the control, then shows the first N, where N is the current
	/// grade of a gettable spirit item. For example, grade 3 lights sprites 0 to 2 and the UIGrid
	/// re-lays them out. Other items and money show no stars.
	/// </summary>
	private string Onxxx_g16_1_2_1_1_0_0_5_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		if (keyValue > 0 && cgo.activeInHierarchy)
		{
			UISprite[] componentsInChildren = cgo.GetComponentsInChildren<UISprite>(true);
			if (componentsInChildren != null)
			{
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					componentsInChildren[i].gameObject.SetActive(false);
				}
				long num = 0L;
				int index = (int)(keyValue - 1);
				PlayerData.CSLuckyTempleItem luckyTempleItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(index);
				if (luckyTempleItem != null)
				{
					NikeShopItemType itemType = luckyTempleItem.GetItemType();
					if (itemType == NikeShopItemType.ITEM)
					{
						long productID = luckyTempleItem.GetProductID();
						ItemType itemType2 = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", productID);
						if (CSItemBasicInfo.Instance.IsGettableSpirit(productID))
						{
							num = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(productID);
						}
					}
				}
				UIGrid component = cgo.GetComponent<UIGrid>();
				if (component != null)
				{
					for (int j = 0; j < num; j++)
					{
						componentsInChildren[j].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(componentsInChildren[j].gameObject, "Common_1033");
					}
					component.repositionNow = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Shows this control only while a free spin is available. The Forced handler below does the
	/// opposite, so exactly one of the two is visible.
	/// </summary>
	private string Onxxx_g16_1_2_2_0_0_Free(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		bool flag = IsFree();
		if (flag)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
		}
		return result;
	}

	private string Onxxx_g16_1_2_2_0_1_Forced(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		bool flag = IsFree();
		if (flag)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
		}
		return result;
	}

	private string Onxxx_g16_1_2_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG15_1__8");
		return result;
	}

	private string Onxxx_g16_1_2_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG15_1__9");
		return result;
	}

	/// <summary>
	/// Shows the spin cost. When the player's gold is below the cost, an NGUI colour tag is put in
	/// front so the price is drawn in a warning colour.
	/// </summary>
	private string Onxxx_g16_1_2_2_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		long cost = GetCost();
		if (!IsBuyable())
		{
			text += "[FF2563]";
		}
		text += CSUtils.Instance.GetString_Currency(cost);
		return text;
	}

	/// <summary>
	/// Shows the free-spin countdown text. It is blank while a free spin is already available.
	/// </summary>
	private string Onxxx_g16_1_3_1_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		bool flag = IsFree();
		if (cgo != null && !flag)
		{
			double remainSecFreeLuckyShop = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
			TimeSpan time = TimeSpan.FromSeconds(remainSecFreeLuckyShop);
			result = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(time, 0);
		}
		return result;
	}

	/// <summary>
	/// Refreshes the launch button's children, then rewrites the countdown label every half second
	/// until the free cooldown reaches 0. At that point it clears the label and refreshes the
	/// button again, so the free and paid parts can switch.
	/// </summary>
	private IEnumerator UpdateRemainTimeForFree()
	{
		GameObject btnObj = GetGameObject("g16_1_2_2_0_Btn");
		RefreshChildren(btnObj);
		GameObject labelObj = GetGameObject("g16_1_2_2_0_1_3_Label");
		UILabel label = labelObj.GetComponent<UILabel>();
		double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
		WaitForSeconds wait = new WaitForSeconds(0.5f);
		while (remainSec > 0.0)
		{
			remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
			TimeSpan time = TimeSpan.FromSeconds(remainSec);
			label.text = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(time, 0);
			yield return wait;
		}
		label.text = string.Empty;
		RefreshChildren(btnObj);
		yield return null;
	}

	private void OnTimerEvent()
	{
		Update_Mask();
	}

	private long GetMaxCount()
	{
		return 5L;
	}

	/// <summary>
	/// Returns the distinct L_SLOT_RATIO values in ascending order. For example, ratios 500, 100,
	/// 500 and 20 give [20, 100, 500].
	/// </summary>
	private List<long> GetProbabilityList()
	{
		List<long> list = new List<long>();
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
		for (int i = 0; i < columnKeyList.Count; i++)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", columnKeyList[i]);
			if (!list.Contains(cSVIntData))
			{
				list.Add(cSVIntData);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// A free spin is available once the remaining free-shop cooldown is 0 or negative.
	/// </summary>
	private bool IsFree()
	{
		bool result = false;
		double remainSecFreeLuckyShop = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
		if (remainSecFreeLuckyShop <= 0.0)
		{
			result = true;
		}
		return result;
	}

	private bool IsBuyable()
	{
		long myGold = CSPlayer.Instance.GetMyGold();
		long cost = GetCost();
		if (myGold < cost)
		{
			return false;
		}
		return true;
	}

	public long GetCost()
	{
		return 50L;
	}

	/// <summary>
	/// Sets mMinProbValue, the first entry of the sorted distinct ratios, before asking for the
	/// slot grid update. That lets the icon handler pick the rarest slot when the cells are drawn.
	/// </summary>
	public void InitUI()
	{
		List<long> list = new List<long>();
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
		for (int i = 0; i < columnKeyList.Count; i++)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", columnKeyList[i]);
			if (!list.Contains(cSVIntData))
			{
				list.Add(cSVIntData);
			}
		}
		list.Sort();
		if (list.Count > 0)
		{
			mMinProbValue = list[0];
		}
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g16_1", "g16_1_2_1_1_ItemList");
		StopCoroutine("UpdateRemainTimeForFree");
		StartCoroutine("UpdateRemainTimeForFree");
		string localString = CSUtils.GetLocalString("CSG15_1__2");
		SetTitle(localString);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M09");
	}
}
