/*
 * Runs a shop screen that shows a grid of numbered slots, fills each slot's controls from the
 * player's shop data, and sends purchase, slot-unlock and paid-refresh requests to the server.
 * InitUIManager maps control names to handler methods and buttons to click methods.
 * UpdateGridControls rebuilds the grid with slot keys, and each handler looks up that slot with
 * GetNikeShopItem and returns a label text or sprite name. Refresh clicks and clicks on an empty
 * slot set m_ConfirmType and show a confirmation message, so the click must come before
 * OnUpdateConfirm, which sends the matching request. A one-second timer, started by the first
 * OnMsg2, redraws the countdown, and when it runs out the screen closes the product popups and
 * asks for a new list.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using DralaTec;

/// <summary>
/// Screen controller whose controls are filled by name-matched handlers and whose buttons are bound
/// by method-name strings, both registered with the UIManager2 base in InitUIManager.
/// </summary>
public class CSG9_1 : UIManager2
{
	/// <summary>
	/// Tears down in order: releases base resources, stops the repeating timer, clears the player's
	/// refreshed-shop flag, then has the alarm manager recompute with that flag already cleared.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();

		// Stops the one-second repeat started in OnMsg2, so OnTimerEvent no longer sends redraw
		// requests for this screen.
		CancelInvoke("OnTimerEvent");

		// Cleared before OnUpdateAlarms runs, so the alarm update reads the reset value.
		CSPlayer.Instance.IsRefreshedNike = false;
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	/// <summary>
	/// Records which click opened the pending confirmation so OnUpdateConfirm knows what to do.
	/// NONE does nothing, PRICE and LIST send the matching refresh packet, and SLOT runs
	/// OnOpenSlot.
	/// </summary>
	private enum CONFIRM_TYPE
	{
		NONE = 0,
		PRICE,
		LIST,
		SLOT,
	}
	/// <summary>
	/// Set by the two refresh buttons and by the slot-unlock branch of OnClick_BuyBtn. It is read
	/// only in OnUpdateConfirm.
	/// </summary>
	private CONFIRM_TYPE m_ConfirmType;


	/// <summary>
	/// Set in OnOpenSlot to the selected slot key minus 4, so unlocking slot 7 stores 3.
	/// InitUIManager resets it to 0.
	/// </summary>
	public int OpenSlotCount { get; set; }
	/// <summary>
	/// Grid key of the last empty slot clicked in OnClick_BuyBtn. OnOpenSlot reads it and does
	/// nothing while it is 0 or negative.
	/// </summary>
	private long m_SelectSlot;

	/// <summary>
	/// Records which paid refresh, price or list, was last chosen. It is public so code outside
	/// this class can read it.
	/// </summary>
	public enum REFRESH_TYPE
	{
		None = 0,
		Price,
		List,
	}
	/// <summary>
	/// Set together with m_ConfirmType by the refresh buttons and reset to None in InitUIManager.
	/// </summary>
	public REFRESH_TYPE RefreshType { get; set; }

	/// <summary>
	/// Registers one handler per control name and then the buttons. The string key must match the
	/// inspector name exactly, and it decides the mapping even where the handler's own name
	/// differs. For example, "g9_1_3_4_TimeName" is served by Onxxx_g9_1_1_1_TimeName.
	/// </summary>
	protected override void InitUIManager()
	{
		//// Add 문 inspector에 적힌 문자열과 정확하게 매칭
		////////////////////////////////////////////////
		// 상단 시간 정보
		SpecialControlHandler.Add("g9_1_2_0_1_Title", Onxxx_g9_1_2_0_1_Title);
		//"g9_1_3_4_TimeName"
		SpecialControlHandler.Add("g9_1_3_4_TimeName", Onxxx_g9_1_1_1_TimeName);
		//"g9_1_3_5_TimeValue"
		SpecialControlHandler.Add("g9_1_3_5_TimeValue", Onxxx_g9_1_1_2_TimeValue);
		//"g9_1_3_6_Desc"
		SpecialControlHandler.Add("g9_1_3_6_Desc", Onxxx_g9_1_3_6_Desc);
		//"g9_1_3_7_Desc"
		SpecialControlHandler.Add("g9_1_3_7_Desc", Onxxx_g9_1_3_7_Desc);
		////////////////////////////////////////////////
		// 리스트 정보
		//"g9_1_2_1_1_1_0_BG"
		SpecialControlHandler.Add("g9_1_2_1_1_1_0_BG", Onxxx_g9_1_2_1_1_1_0_BG);
		//"g9_1_2_1_1_1_1_Icon"
		SpecialControlHandler.Add("g9_1_2_1_1_1_1_Icon", Onxxx_g9_1_2_1_1_1_1_Icon);
		// The discount handler returns a sprite name. The price handler returns nothing; it only
		// switches the row's buy button on or off.
		SpecialControlHandler.Add("g9_1_2_1_1_1_2_Discount", Onxxx_g9_1_2_1_1_1_2_Discount);
		SpecialControlHandler.Add("g9_1_2_1_1_2_Price", Onxxx_g9_1_2_1_1_2_Price);
		//"g9_1_2_1_1_2_1_Icon"
		SpecialControlHandler.Add("g9_1_2_1_1_2_1_Icon", Onxxx_g9_1_2_1_1_2_1_Icon);
		//"g9_1_2_1_1_2_2_Label"
		SpecialControlHandler.Add("g9_1_2_1_1_2_2_Label", Onxxx_g9_1_2_1_1_2_2_Label);
		//"g9_1_2_1_1_0_LockIcon"
		SpecialControlHandler.Add("g9_1_2_1_1_0_LockIcon", Onxxx_g9_1_2_1_1_0_LockIcon);
		//"g9_1_2_1_1_3_Name"
		SpecialControlHandler.Add("g9_1_2_1_1_3_Name", Onxxx_g9_1_2_1_1_3_Name);
		//"g9_1_2_1_1_4_LVorVL"
		SpecialControlHandler.Add("g9_1_2_1_1_4_LVorVL", Onxxx_g9_1_2_1_1_4_LVorVL);
		//"g9_1_2_1_1_6_Grade"
		SpecialControlHandler.Add("g9_1_2_1_1_6_Grade", Onxxx_g9_1_2_1_1_6_Grade);
		//"g9_1_2_1_1_7_Mos"
		SpecialControlHandler.Add("g9_1_2_1_1_7_Mos", Onxxx_g9_1_2_1_1_7_Mos);
		//"g9_1_2_1_1_8_Mask"
		SpecialControlHandler.Add("g9_1_2_1_1_8_Mask", Onxxx_g9_1_2_1_1_8_Mask);
		////////////////////////////////////////////////
		// 하단 버튼 정보
		//"g9_1_2_1_1_9_1_Icon"
		SpecialControlHandler.Add("g9_1_2_1_1_9_1_Icon", Onxxx_g9_1_2_1_1_9_1_Icon);
		//"g9_1_2_1_1_10_Label"
		SpecialControlHandler.Add("g9_1_2_1_1_10_Label", Onxxx_g9_1_2_1_1_10_Label);
		//"g9_1_2_1_1_10_1_Label"
		SpecialControlHandler.Add("g9_1_2_1_1_10_1_Label", Onxxx_g9_1_2_1_1_10_1_Label);
		//"g9_1_2_1_1_11_Label"
		SpecialControlHandler.Add("g9_1_2_1_1_11_Label", Onxxx_g9_1_2_1_1_11_Label);

		////////////////////////////////////////////////
		// 중앙 시세변경 버튼 정보
		//"g9_1_3_1_1_Label"
		SpecialControlHandler.Add("g9_1_3_1_1_Label", Onxxx_g9_1_3_1_1_Label);
		//"g9_1_3_1_2_Label"
		SpecialControlHandler.Add("g9_1_3_1_2_Label", Onxxx_g9_1_3_1_2_Label);
		////////////////////////////////////////////////
		// 중앙 리스트 변경 버튼 정보
		//"g9_1_3_2_1_Label"
		SpecialControlHandler.Add("g9_1_3_2_1_Label", Onxxx_g9_1_3_2_1_Label);
		// "g9_1_3_2_2_Label"
		SpecialControlHandler.Add("g9_1_3_2_2_Label", Onxxx_g9_1_3_2_2_Label);
		//---------------------------
		InitButtonHandler();

		// Starts from a clean state each time the screen initialises: no slot opened in this
		// session and no refresh chosen.
		OpenSlotCount = 0;
		RefreshType = REFRESH_TYPE.None;
	}

	/// <summary>
	/// Lets the base class handle the message first, then makes sure the countdown timer is
	/// running.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

		// The IsInvoking check keeps repeated messages from stacking several one-second repeats,
		// which would send redraw requests several times a second.
		if (!IsInvoking("OnTimerEvent"))
		{
			// The first call comes one second after start, then one every second until
			// CancelInvoke in OnDestroy.
			InvokeRepeating("OnTimerEvent", 1.0f, 1.0f);		// 1초 마다 TimerEvent를 호출
		}
	}

	// 토글(Toggle) 이벤트의 경우에는
	// 별도로 처리해 준다.
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		// ExTapContents로서, List에 세팅된 객체이므로,
		// 주어진 UIContents를 넘겨받아서 처리하지만,
		// 기능만 그렇지 그리드로부터 가져오지는 않고
		// PrefabManager로부터 검색한다.
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		// 토글(Toggle)인 경우에는
		// 해당 기능이 끝나면 반드시
		// 원래 상태로 되돌아 오도록 한여 주어야 한다.
		if (a_GO != null)
		{
			// Reacts only when the toggle has just turned on, so switching off the previous toggle
			// opens nothing.
			UIToggle tg = a_GO.GetComponent<UIToggle>();
			if (tg != null && tg.value == true)
			{
				// The row's key name is the shop slot key. It is the same key the handlers and
				// OnClick_BuyBtn use with GetNikeShopItem.
				long listKey = a_GO.GetComponent<UIContents>().GetKeyname();

				PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(listKey);
				if (selectShopItem != null)
				{
					NikeShopItemType itemType = selectShopItem.GetItemType();
					// Chooses a detail popup by product type. Material items and MR products open
					// g9_5, other items open g9_3, and NS_ITEM and NS_MONEY open g9_2. A BOX
					// product, or any other type, opens nothing. Each popup receives the slot key
					// and the product ID.
					switch (itemType)
					{
						case NikeShopItemType.ITEM:
							{
								long itemID = selectShopItem.GetProductID();
								// The item's category comes from the ITEM_TYPE column of the Item
								// table, looked up by product ID and cast through int to ItemType.
								ItemType productType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
								if( CSItemBasicInfo.Instance.IsMaterialType(productType) == true)
								{
									TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_5", listKey, itemID, false);
								}
								else
								{
									TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_3", listKey, itemID, false);
								}
							}
							break;
						case NikeShopItemType.MR:
							{
								long cmdID = selectShopItem.GetProductID();
								TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_5", listKey, cmdID, false);
							}
							break;
						// The shop's own offers (an item or money) have their purchase popup g9_2.
						case NikeShopItemType.NS_ITEM:
						case NikeShopItemType.NS_MONEY:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_2", listKey, selectShopItem.GetProductID(), false);
							break;
					}
				}
			}
		}
	}


	// UpdateGridControls
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the slot list grid is rebuilt. Other grids get just the base update.
		if (a_GO.name == "g9_1_2_1_ItemList")
		{
			if (a_GridBuilder != null)
			{
				// Existing rows are destroyed first, so a rebuild never leaves duplicate rows.
				a_GridBuilder.ClearAndDestroy(this);
				long maxSlotCount = GetMaxSlotCount();
				// With GetMaxSlotCount returning 10, rows i = 0..9 get KeyValue 1..10. KeyValue
				// starts at 1 rather than 0, so it is never zero, and the handlers check for a
				// value above 0 before drawing anything.
				for (int i = 0; i < maxSlotCount; ++i)
				{
					SortingData2 sd = new SortingData2();
					sd.KeyValue = i + 1;
					sd.VarName = i;
					a_GridBuilder.AddData(i, sd);
				}
				// ReMakeTable builds the visible rows only after all the data is added.
				a_GridBuilder.ReMakeTable(this);
			}
		}
	}

	#region g9_1 OnClick Button Functions
	// 버튼은 매칭 패턴을 사용한다.
	// 별도의 루틴 없이 HandlerPool에 넌당하면 자동 기능이 작동하도록 매칭.
	protected void InitButtonHandler()
	{
		// The second argument is a method name given as a string, so renaming any OnClick method
		// without changing its string here silently unbinds that button.
		EventButtonAdder("g9_1_2_0_1_Close", "OnClick_g9_1_2_0_1_Close");
		EventButtonAdder_ParamGameObject("g9_1_3_1_Btn", "OnClick_g9_1_3_1_Btn");
		EventButtonAdder_ParamGameObject("g9_1_3_2_Btn", "OnClick_g9_1_3_2_Btn");

		{
			// Every row's price button goes to OnClick_BuyBtn. That method tells a purchase from a
			// slot unlock by whether the slot holds an item.
			EventButtonAdder_ParamGameObject("g9_1_2_1_1_2_Price", "OnClick_BuyBtn");
		}
	}

	private void OnClick_g9_1_2_0_1_Close()
	{
		// Deleting by this object's own name closes this screen, which in turn runs OnDestroy.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	private void OnClick_g9_1_3_1_Btn(GameObject a_GO)
	{
		// Both fields are set before the message is shown, because the confirm callback only reads
		// m_ConfirmType to pick the request.
		m_ConfirmType = CONFIRM_TYPE.PRICE;
		RefreshType = REFRESH_TYPE.Price;

		// The 30 shown in the confirmation is the same figure that Onxxx_g9_1_3_1_1_Label shows
		// and checks against GOLD_MIX funds, so the two must change together.
		long cost = 30;
		TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
															a_GO.name,
															"SYS_CONSUM_GOLDMIX", 0, cost, null, null, null);
	}
	private void OnClick_g9_1_3_2_Btn(GameObject a_GO)
	{
		// Same flow as the price refresh, but it leads OnUpdateConfirm to send the list refresh
		// packet.
		m_ConfirmType = CONFIRM_TYPE.LIST;
		RefreshType = REFRESH_TYPE.List;

		// The 50 here must match the cost shown and checked in Onxxx_g9_1_3_2_1_Label.
		long cost = 50;
		TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
															a_GO.name,
															"SYS_CONSUM_GOLDMIX", 0, cost, null, null, null);
	}

	/// <summary>
	/// The click goes ahead only for rows with a positive key value. A slot that holds an item goes
	/// to the purchase checks, and an empty slot may start an unlock confirmation.
	/// </summary>
	private void OnClick_BuyBtn(GameObject go)
	{
		UIContents gridContents = go.GetComponent<UIContents>();
		long gridKeyValue = gridContents.GetKeyValue();
		if (gridKeyValue > 0)
		{
			long listKey = go.GetComponent<UIContents>().GetKeyname();
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(listKey);
			if (selectShopItem != null)
			{
				// OnSelectedShopProduct repeats the item lookup and then does the capacity checks
				// before sending the buy packet.
				OnSelectedShopProduct(listKey);
			}
			else
			{
				// 슬롯 확장인가
				m_SelectSlot = listKey;
				
				// Player data key 10128 is compared with the slot key. Slots at or below it may be
				// unlocked here, and slots above it are ignored. For example, with a value of 6,
				// clicking empty slot 6 reads row 7 of the NikeShop table, while slot 7 does
				// nothing.
				long newShopMaxSlotValue = CSPlayer.Instance.GetPlayerData(0, 10128);
				if (listKey <= newShopMaxSlotValue)
				{
					// The unlock currency and price for slot K are read from NikeShop row K + 1.
					// OnOpenSlot and the price handlers use the same offset.
					long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", (long)listKey + 1);
					long openCost = GetSlotOpenPrice(listKey + 1);
					// A cost of 0 or less, or a currency other than the four handled, shows no
					// confirmation. m_SelectSlot has still been updated by then.
					if (openCost > 0)
					{
						// Each currency uses its own consume message ID with the same cost. Each
						// branch sets SLOT, so confirming runs OnOpenSlot.
						if ((MoneyType)(int)moneyType == MoneyType.SILVER)
						{
							m_ConfirmType = CONFIRM_TYPE.SLOT;

							TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
																				go.name,
																				"SYS_CONSUM_SILVER", 0, openCost, null, null, null);
						}
						else if ((MoneyType)(int)moneyType == MoneyType.GOLD)
						{
							m_ConfirmType = CONFIRM_TYPE.SLOT;

							TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
																				go.name,
																				"SYS_CONSUM_GOLD", 0, openCost, null, null, null);
						}
						else if ((MoneyType)(int)moneyType == MoneyType.SILVER_CHECK)
						{
							m_ConfirmType = CONFIRM_TYPE.SLOT;

							TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
																				go.name,
																				"SYS_CONSUM_SILVERCHECK", 0, openCost, null, null, null);
						}
						else if ((MoneyType)(int)moneyType == MoneyType.GOLD_MIX)
						{
							m_ConfirmType = CONFIRM_TYPE.SLOT;

							TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name,
																				go.name,
																				"SYS_CONSUM_GOLDMIX", 0, openCost, null, null, null);
						}
					}
				}
			}
		}
	}

	//---------------------------------------------------------
	// 메시지 박스 확인버튼 눌렀을 때 처리
	public void OnUpdateConfirm()
	{
		// Runs when the confirmation's OK is pressed. PRICE and LIST send a refresh packet and
		// turn input blocking on, while SLOT hands over to OnOpenSlot. Nothing in this class turns
		// blocking off again after the two refresh requests.
		switch (m_ConfirmType)
		{
			case CONFIRM_TYPE.NONE:
				break;
			case CONFIRM_TYPE.PRICE:
				{
					// Clears the player's notice flag for the price refresh before the request is
					// sent.
					CSPlayer.Instance._IsNoticeState_g9_1__1 = false;

					// Nothing is written into the buffer, so only the command ID and the empty
					// buffer's length are sent.
					byte[] buffer = new byte[VarParser.PACKETSIZE_64];
					COutputBuffer outputBuffer = new COutputBuffer(buffer);
					CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_NIKESHOP_REFRESH_DIRECT, outputBuffer.Length(), buffer);

					TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				}
				break;
			case CONFIRM_TYPE.LIST:
				{
					// Same as the price refresh, but clears the list notice flag and sends the
					// list refresh command.
					CSPlayer.Instance._IsNoticeState_g9_1__2 = false;

					byte[] buffer = new byte[VarParser.PACKETSIZE_64];
					COutputBuffer outputBuffer = new COutputBuffer(buffer);
					CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_NIKESHOP_LIST_DIRECT, outputBuffer.Length(), buffer);

					TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				}
				break;
			case CONFIRM_TYPE.SLOT:
				OnOpenSlot();
				break;
		}
	}
	//---------------------------------------------------------



	//--------------------------------------------------------
	#region Process Special Controls Functions
	// 스페셜기능은 일부 고유의 루틴을 활용하기 위해
	// 매칭 패턴이 작동하지 않도록 사용한다.
	// Inspector상에서 지정된 이름과 정확하게 일치해야 작동한다.

	//////////////////////////////////////////////////////////////////////
	// "g9_1_3_4_TimeName"
	private string Onxxx_g9_1_1_1_TimeName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Fixed localized caption for the countdown row.
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__1");
	}
	// "g9_1_3_5_TimeValue"
	private string Onxxx_g9_1_1_2_TimeValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Player data key 10125 holds the shop's refresh time, which GetRemainSeconds turns into
		// seconds left. A value of 0 or less leaves the label null.
		long shopRemainTime = CSPlayer.Instance.GetPlayerData(0, 10125);
		if (shopRemainTime > 0)
		{
			double remainSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(shopRemainTime);
			// While under one second remains, every one-second redraw closes the four product
			// popups and asks for a fresh list again. This repeats until the player data holds a
			// new time.
			if (remainSeconds < 1.0)
			{
				// UI 리소스 제거
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_2");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_3");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_4");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_5");

				// 완료되면, 다시 재갱신 메시지 보냄
				CSGameConnector.Instance.RequestNikeShopList();
			}
			
			// Adds the seconds to DateTime's zero value and prints the time of day. For example,
			// 3725 seconds prints as "01 : 02 : 05".
			System.DateTime shopRemainDateTime = new System.DateTime().AddSeconds(remainSeconds);
			return string.Format("{0:HH : mm : ss}", shopRemainDateTime);
		}
		return null;
	}
	// "g9_1_3_6_Desc"
	private string Onxxx_g9_1_3_6_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Fixed localized description text.
		return CSUtils.GetLocalString("CSG9_1__2");
	}
	// "g9_1_3_7_Desc"
	private string Onxxx_g9_1_3_7_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Second fixed localized description text.
		return CSUtils.GetLocalString("CSG9_1__10");
	}

	//////////////////////////////////////////////////////////
	//// UI 상단 타이틀 라인
	// "g9_1_2_0_1_Title"
	private string Onxxx_g9_1_2_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Fixed localized screen title.
		return CSUtils.GetLocalString("CSG9_1__3");
	}


	//////////////////////////////////////////////////////////
	//// 리스트 영역 관련 스페셜 기능
	// "g9_1_2_1_1_1_0_BG"
	private string Onxxx_g9_1_2_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Background sprite for the slot. BOX and MR products, and empty slots, use the fixed box
		// sprite. ITEM uses the grade background for the item's ID. A non-positive key value, or
		// another product type, gives an empty name.
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						iconName = "g3_box_5";
						break;
					case NikeShopItemType.ITEM:
						{
							long itemID = selectShopItem.GetProductID();
							iconName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemID);
						}
						break;
					case NikeShopItemType.MR:
						iconName = "g3_box_5";
						break;
				}
			}
			else
			{
				iconName = "g3_box_5";
			}
		}
		return iconName;
	}
	// "g9_1_2_1_1_1_1_Icon"
	private string Onxxx_g9_1_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The product ID is read in three ways. For BOX it is a Commander row for the portrait,
		// for ITEM it is an Item row for the icon, and for MR it is cast to MoneyType for the
		// currency icon.
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						{
							long boxID = selectShopItem.GetProductID();
							iconName = CSVDataParser.Instance.GetStringData("Commander", "CMD_PORTRAIT_MR", boxID);
						}
						break;
					case NikeShopItemType.ITEM:
						{
							long itemID = selectShopItem.GetProductID();
							iconName = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", itemID);
						}
						break;
					case NikeShopItemType.MR:
						{
							long cmdID = selectShopItem.GetProductID();
							iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)(int)cmdID);
						}
						break;
				}
			}
		}
		return iconName;
	}

	// "g9_1_2_1_1_1_2_Discount"
	private string Onxxx_g9_1_2_1_1_1_2_Discount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Sprite name for the discount badge, taken straight from the shop item. Empty when the
		// slot holds no item.
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				return selectShopItem.GetImg_DisCount();
			}
		}
		return string.Empty;
	}

	// "g9_1_2_1_1_2_Price"
	private string Onxxx_g9_1_2_1_1_2_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns no content, so resultType is None. Each call sets the button to enabled first,
		// so its final state depends only on the current data.
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UIButton btn = cgo.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = true;

				long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
				// Slots above the key 10128 value are locked. For example, with a value of 6, slot
				// 7's button is disabled while an empty slot 6 stays enabled so it can be
				// unlocked.
				if (lockKeyName < KeyVar)
				{
					// 해당 슬롯은 잠겨 있으므로, 막는다.
					btn.isEnabled = false;
				}
				else
				{
					PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
					if (selectShopItem != null)
					{
						long buyPossible = selectShopItem.GetBuyPossible();
						// A buy-possible value of 1 disables the button. The mask, select and
						// check-icon handlers use the same value to show that the slot is already
						// bought.
						if (buyPossible == 1)
						{
							btn.isEnabled = false;
						}
					}
				}
			}
		}
		return string.Empty;
	}

	// "g9_1_2_1_1_2_1_Icon"
	private string Onxxx_g9_1_2_1_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Currency icon next to the price. A slot with an item shows the item's payment type. An
		// empty slot equal to the key 10128 value shows the unlock currency from row K + 1. Other
		// empty slots show nothing.
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				MoneyType moneyType = selectShopItem.GetProductPayMentType();
				iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(moneyType);
			}
			else
			{
				long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
				if (lockKeyName == KeyVar)
				{
					// 해제할 수 있는 해당 슬롯 배경은 는다.
					long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", KeyVar + 1);
					iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)(int)moneyType);
				}
				else
				{
					// 해당 슬롯은 잠겨 있으므로, 가격을 표시하지 않는다.
				}
			}
		}
		return iconName;
	}
	// "g9_1_2_1_1_2_2_Label"
	private string Onxxx_g9_1_2_1_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Price text for the slot, with the same three cases as the currency icon. The label turns
		// bright red when the player has less of that currency than the price. For example, a
		// price of 500 against 300 held is red, and 500 against 500 is white.
		resultType = ScriptNameType.StringName;
		string strPrice = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				long productPrice = selectShopItem.GetProductPrice();
				UILabel price_label = cgo.GetComponent<UILabel>();
				if (price_label != null)
				{
					MoneyType paymentType = selectShopItem.GetProductPayMentType();
					long curMoney = CSPlayer.Instance.GetMoneyByType(paymentType);
					if (curMoney < productPrice)
					{
						price_label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
					}
					else
					{
						price_label.color = Color.white;
					}
				}
				// The number is formatted as currency only after the colour is set. A slot that
				// has an item but no UILabel still gets the text.
				strPrice = CSUtils.Instance.GetString_Currency(productPrice);
			}
			else
			{
				long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
				if (lockKeyName == KeyVar)
				{
					// 해제할 수 있는 해당 슬롯 배경은 는다.
					long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", KeyVar + 1);
					long productPrice = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_PRICE", KeyVar + 1);
					UILabel price_label = cgo.GetComponent<UILabel>();
					if (price_label != null)
					{
						long curMoney = CSPlayer.Instance.GetMoneyByType((MoneyType)(int)moneyType);
						if (curMoney < productPrice)
						{
							price_label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
						}
						else
						{
							price_label.color = Color.white;
						}
					}
					// The unlock price from NS_PRICE row K + 1 is the same figure GetSlotOpenPrice
					// returns to OnOpenSlot for that slot.
					strPrice = CSUtils.Instance.GetString_Currency(productPrice);
				}
				else
				{
					// 해당 슬롯은 잠겨 있으므로, 라벨을 표시하지 않는다.
				}
			}
		}
		return strPrice;
	}

	// "g9_1_2_1_1_0_LockBG"
	private string Onxxx_g9_1_2_1_1_0_LockBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Shows this object only for slots without an item, and leaves it untouched when the key
		// value is 0 or less.
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		return string.Empty;
	}
	// "g9_1_2_1_1_0_LockIcon"
	private string Onxxx_g9_1_2_1_1_0_LockIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Lock overlay for empty slots, hidden when the slot has an item. The slot equal to the
		// key 10128 value gets sprite Peddling_1011, and any other empty slot gets Peddling_1012.
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
				long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
				if (lockKeyName == KeyVar)
				{
					if (CSUtils.IsDebug() == true)
					{
						Debug.Log("Unlockable");
					}
					iconName = "Peddling_1011";
				}
				else
				{
					if (CSUtils.IsDebug() == true)
					{
						Debug.Log("Locked");
					}
					iconName = "Peddling_1012";
				}
			}
		}
		return iconName;
	}
	// "g9_1_2_1_1_3_Name"
	private string Onxxx_g9_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Display name chosen by product type. BOX uses the commander name for the ID, ITEM uses
		// the item name, and MR uses the currency name of the ID cast to MoneyType.
		resultType = ScriptNameType.StringName;
		string productName = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						{
							long boxID = selectShopItem.GetProductID();
							productName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(boxID);
						}
						break;
					case NikeShopItemType.ITEM:
						{
							long itemID = selectShopItem.GetProductID();
							productName = CSItemBasicInfo.Instance.GetItemName_TID(itemID);
						}
						break;
					case NikeShopItemType.MR:
						productName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)(int)selectShopItem.GetProductID());
						break;
				}
			}
		}
		return productName;
	}
	// "g9_1_2_1_1_4_LVorVL"
	private string Onxxx_g9_1_2_1_1_4_LVorVL(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Only BOX products show a level, and it is the fixed text "Lv 1". Other types, and empty
		// slots, give an empty string.
		resultType = ScriptNameType.StringName;
		string levelStr = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						{
							long productLimitLevel = 1;
							levelStr = "Lv " + productLimitLevel.ToString();
						}
						break;
					default:
						levelStr = string.Empty;
						break;
				}
			}
		}
		return levelStr;
	}

	// "g9_1_2_1_1_6_Grade"
	private string Onxxx_g9_1_2_1_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Draws rank sprites as children of a UIGrid. BOX products read grade and awakening from
		// the commander data, and ITEM products read them from the item data.
		resultType = ScriptNameType.None;
		if( keyValue > 0 )
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				long itemGrade = 0;
				long mightLevel = 0;
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						{
							long tid = selectShopItem.GetProductID();
							itemGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(tid);
							mightLevel = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(tid);
						}
						break;
					case NikeShopItemType.ITEM:
						{
							long tid = selectShopItem.GetProductID();
							itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);
							mightLevel = CSItemBasicInfo.Instance.GetItemAwakening_TID(tid);							
						}
						break;
				}

				// !!! 그리드를 사용하여 Child로 달린 스프라이트 데이터(계급)를 한번 클리어하고 다시 추가하는 형태로 제작함 !!!
				UIGrid gradeGrid = cgo.GetComponent<UIGrid>();
				// Sprites are cleared and rebuilt only when a grade above 0 is found. For MR
				// products, or without a UIGrid, the earlier children stay as they were.
				if (gradeGrid != null && itemGrade > 0)
				{
					TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
					gradeGrid.cellWidth = 12.0f;
					// The grade is passed twice, along with the awakening level, an 18 by 18
					// sprite size and the value 9. repositionNow then lays the new children out at
					// the 12-unit cell width set just above.
					TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, itemGrade, itemGrade, mightLevel, new Vector2(18.0f, 18.0f), 9);
					gradeGrid.repositionNow = true;
				}
			}
		}
		return string.Empty;
	}

	// "g9_1_2_1_1_7_Mos"
	private string Onxxx_g9_1_2_1_1_7_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Only BOX products get an icon. The commander's CMD_CUR_TMOS value selects the Mos row
		// whose MOS_ICON is returned.
		resultType = ScriptNameType.ImageName;
		string mosIcon = string.Empty;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.BOX:
						{
							long cmdID = selectShopItem.GetProductID();
							long MOSID = CSVDataParser.Instance.GetIntData("Commander", "CMD_CUR_TMOS", cmdID);
							mosIcon = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", MOSID);
						}
						break;
				}
			}
		}
		return mosIcon;
	}

	// "g9_1_2_1_1_8_Mask"
	private string Onxxx_g9_1_2_1_1_8_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The first child is the bought mask. It is hidden when buy-possible is 0 and shown for
		// any other value. An empty slot hides this whole object instead.
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				Transform maskItem = cgo.transform.GetChild(0);
				if (maskItem != null)
				{
 					GameObject maskObj = maskItem.gameObject;
					if (maskObj != null)
					{
						long buyPossible = selectShopItem.GetBuyPossible();
						if (buyPossible == 0)
						{
							maskObj.SetActive(false);
						}
						else
						{
							maskObj.SetActive(true);
						}
					}
				}
			}
			else
			{
				long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
				cgo.SetActive(false);
			}
		}
		return string.Empty;
	}


	// "g9_1_2_1_1_9_Select"
	private string Onxxx_g9_1_2_1_1_9_Select(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Writes the label directly rather than returning text. It shows the localized CSG9_1__4
		// only when buy-possible is 1, and is blank otherwise or for an empty slot.
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UILabel cgoLabel = cgo.GetComponentInChildren<UILabel>();
			if (cgoLabel != null)
			{
				PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				if (selectShopItem != null)
				{
					long buyPossible = selectShopItem.GetBuyPossible();
					if (buyPossible == 1)
					{
						cgoLabel.text = CSUtils.GetLocalString("CSG9_1__4");
					}
					else
					{
						cgoLabel.text = string.Empty;
					}
				}
				else
				{
					cgoLabel.text = string.Empty;
				}
			}
		}
		return string.Empty;
	}
	// "g9_1_2_1_1_9_0_Label"
	private string Onxxx_g9_1_2_1_1_9_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns the localized CSG9_1__5 only for a slot whose item has buy-possible 1.
		resultType = ScriptNameType.StringName;
		string moneyNameLabel = string.Empty;

		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				long buyPossible = selectShopItem.GetBuyPossible();
				if (buyPossible == 1)
				{
					moneyNameLabel = CSUtils.GetLocalString("CSG9_1__5");
				}
			}
		}
		return moneyNameLabel;
	}

	// "g9_1_2_1_1_9_1_Icon"
	private string Onxxx_g9_1_2_1_1_9_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Check sprite LOCALIZE_UI_1003 for slots whose item has buy-possible 1. Empty otherwise.
		resultType = ScriptNameType.ImageName;
		string checkIcon = string.Empty;

		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				long buyPossible = selectShopItem.GetBuyPossible();
				if (buyPossible == 1)
				{
					checkIcon = "LOCALIZE_UI_1003";
				}
			}
		}
		return checkIcon;
	}


	// "g9_1_2_1_1_10_Label"
	private string Onxxx_g9_1_2_1_1_10_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// An amount is shown only for material items and MR products. Other types, and amounts of
		// 0 or less, give an empty string.
		resultType = ScriptNameType.StringName;
		long productAmount = 0;

		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch(itemType)
				{
					case NikeShopItemType.ITEM:
						{
							long itemID = selectShopItem.GetProductID();
							ItemType productType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
							if (CSItemBasicInfo.Instance.IsMaterialType(productType) == true)
							{
								productAmount = selectShopItem.GetProductAmount();
							}
						}
						break;
					case NikeShopItemType.MR:
						productAmount = selectShopItem.GetProductAmount();
						break;
				}
			}
		}
		if(productAmount > 0)
		{
			return CSUtils.Instance.GetString_Currency(productAmount);
		}
		return string.Empty;
	}

	// "g9_1_2_1_1_10_1_Label"
	private string Onxxx_g9_1_2_1_1_10_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Every path through this handler returns an empty string, whatever the product type.
		resultType = ScriptNameType.StringName;
		string productAmountLabel = string.Empty;

		if (keyValue > 0)
		{
			PlayerData.CSNikeShopItem selectShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			if (selectShopItem != null)
			{
				NikeShopItemType itemType = selectShopItem.GetItemType();
				switch(itemType)
				{
					case NikeShopItemType.ITEM:
						{
							long itemID = selectShopItem.GetProductID();
							ItemType productType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
							if (CSItemBasicInfo.Instance.IsMaterialType(productType) == true)
							{
								productAmountLabel = string.Empty;
							}
						}
						break;
					case NikeShopItemType.MR:
						productAmountLabel = string.Empty;
						break;
				}
			}
		}
		return productAmountLabel;
	}

	// "g9_1_2_1_1_11_Label"
	private string Onxxx_g9_1_2_1_1_11_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Needs no item lookup and compares the slot key with key 10128 alone. Equal gives
		// CSG9_1__6, greater gives CSG9_1__7, and lower gives an empty string.
		resultType = ScriptNameType.StringName;
		string priceLabel = string.Empty;

		if (keyValue > 0)
		{
			long lockKeyName = CSPlayer.Instance.GetPlayerData(0, 10128);
			if (lockKeyName == KeyVar)
			{
				priceLabel = CSUtils.GetLocalString("CSG9_1__6");
			}
			else if (lockKeyName < KeyVar)
			{
				priceLabel = CSUtils.GetLocalString("CSG9_1__7");
			}
		}
		return priceLabel;
	}
	#endregion

	#region g9_1_3_Layout Function
	// "g9_1_3_1_1_Label"
	private string Onxxx_g9_1_3_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Cost label for the price refresh. It is red when GOLD_MIX funds are below 30, the same
		// cost OnClick_g9_1_3_1_Btn puts in its confirmation.
		resultType = ScriptNameType.StringName;

		long refreshCost = 30;
		long curCash = CSPlayer.Instance.GetMoneyByType(MoneyType.GOLD_MIX);

		UILabel costLabel = cgo.GetComponent<UILabel>();
		if (costLabel != null)
		{
			if (curCash < refreshCost)
			{
				costLabel.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
			}
			else
			{
				costLabel.color = Color.white;
			}
		}
		return CSUtils.Instance.GetString_Currency(refreshCost);
	}

	// "g9_1_3_1_2_Label"
	private string Onxxx_g9_1_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// "시세 변경"
		return CSUtils.GetLocalString("CSG9_1__8");
	}

	// "g9_1_3_2_1_Label"
	private string Onxxx_g9_1_3_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Cost label for the list refresh. It is red when GOLD_MIX funds are below 50, matching
		// OnClick_g9_1_3_2_Btn.
		resultType = ScriptNameType.StringName;

		long refreshCost = 50;
		long curCash = CSPlayer.Instance.GetMoneyByType(MoneyType.GOLD_MIX);

		UILabel costLabel = cgo.GetComponent<UILabel>();
		if (costLabel != null)
		{
			if (curCash < refreshCost)
			{
				costLabel.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
			}
			else
			{
				costLabel.color = Color.white;
			}
		}
		return CSUtils.Instance.GetString_Currency(refreshCost);
	}

	// "g9_1_3_2_2_Label"
	private string Onxxx_g9_1_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// "물품 변경"
		return CSUtils.GetLocalString("CSG9_1__9");
	}

	#endregion

	#endregion
	//--------------------------------------------------------

	void OnSelectedShopProduct(long a_slotNumber)
	{
		// Checks whether the player has room for the product before sending the buy request. It
		// only continues when the slot holds an item.
		PlayerData.CSNikeShopItem selectedShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(a_slotNumber);
		if (selectedShopItem != null)
		{
			bool msgSend = false;

			if( CSUtils.IsDebug() == true)
			{
				Debug.Log(a_slotNumber + " Slot Touch");
			}
			
			NikeShopItemType itemType = selectedShopItem.GetItemType();
			switch(itemType)
			{
				case NikeShopItemType.BOX:		// 객체
					{
						// 슬롯 정보를 넘겨 받아, 서버에 상품 구매 요청 메시지를 보내도록 한다.
						long currCmdSlot = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
						// The commander count is checked against the fixed maximum first, then
						// against the player's own capacity from key 10006. For example, 20
						// commanders with a capacity of 20 and a maximum of 50 show the
						// slot-extend offer with its price and unit.
						long extndableCmdSlot = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);
						long cmdMaxSlotValue = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;
						if (currCmdSlot >= cmdMaxSlotValue)
						{
							MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX", 0, 0, null, null, null);
						}
						else if (currCmdSlot >= extndableCmdSlot)
						{
							long expandPrice = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
							long expandUnit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;
							List<long> Params = new List<long>();
							Params.Add(expandPrice);
							Params.Add(expandUnit);
							MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0, null, Params, null);
						}
						else
						{
							msgSend = true;
						}
					}
					break;
				case NikeShopItemType.ITEM:		// 아이템
					{
						long itemID = selectedShopItem.GetProductID();
						ItemType productType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
						// Material items are bought without any inventory check. Other items are
						// checked against the equipment list count, the capacity from key 10005
						// and the fixed item maximum, in that order.
						if (CSItemBasicInfo.Instance.IsMaterialType(productType) == true)
						{
							msgSend = true;
						}
						else
						{
							long currItemSlot = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;
							long ExtndableItemSlot = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
							long itemMaxSlotValue = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;
							if (currItemSlot >= itemMaxSlotValue)
							{
								MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX", 0, 0, null, null, null);
							}
							else if (currItemSlot >= ExtndableItemSlot)
							{
								long expandPrice = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
								long expandUnit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;
								List<long> Params = new List<long>();
								Params.Add(expandPrice);
								Params.Add(expandUnit);
								MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, Params, null);
							}
							else
							{
								msgSend = true;
							}
						}
					}
					break;
				case NikeShopItemType.MR:		// 화폐
					{
						// MR products need no capacity check.
						msgSend = true;
					}
					break;
			}

			// Only the slot number is written, as a variant 64, so the server finds the product
			// from the slot. On any refusal, input blocking is turned off instead.
			if (msgSend == true)
			{
				byte[] buffer = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer outputBuffer = new COutputBuffer(buffer);
				outputBuffer.WriteVariant64(a_slotNumber);
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_NIKESHOP_BUY_REQ, outputBuffer.Length(), buffer);
			}
			else
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}
	}

	//상점 슬롯 오픈 비용을 CSV데이터에서 가져옴
	private long GetSlotOpenPrice(long a_SlotNumber)
	{
		// The NS_PRICE column of the given NikeShop row. The callers pass slot + 1.
		return CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_PRICE", a_SlotNumber);
	}

	private long GetMaxSlotCount()
	{
		long TSLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
		long addCount = TSLevel / 10;
		// Returns 10, the number of rows UpdateGridControls builds. The level value read above
		// does not change it.
		return 10;
	}

	private long GetReqLevel(long key)
	{
		// The level is twice the key. For example, key 4 gives 8.
		long reqLevel = key * 2;
		return reqLevel;
	}

	public void OnOpenSlot()
	{
		// Does nothing until OnClick_BuyBtn has stored a positive slot.
		if (m_SelectSlot > 0)
		{
			// Money type and cost are read again from row slot + 1, so a balance change since the
			// confirmation was shown is taken into account.
			long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", m_SelectSlot + 1);
			long curMoney = CSPlayer.Instance.GetMoneyByType((MoneyType)(int)moneyType);
			long openCost = GetSlotOpenPrice(m_SelectSlot + 1);
			if (curMoney >= openCost)
			{
				// The unlock request carries the slot key itself, not the + 1 row index used for
				// the price.
				CSGameConnector.Instance.RequestNikeShopUnlock(m_SelectSlot);
				// Slot 6 stores 2, and slot 9 stores 5.
				OpenSlotCount = (int)m_SelectSlot - 4;
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			}
			else
			{
				// When funds are short, a lack message matches the currency. A currency outside
				// these four gets no message, but input is unblocked in both cases.
				switch ((MoneyType)(int)moneyType)
				{
					case MoneyType.SILVER:
						MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
						break;
					case MoneyType.SILVER_CHECK:
						MsgSystem2.Instance.OnMessage("SYS_LACK_SILVERCHECK", 0, 0, null, null, null);
						break;
					case MoneyType.GOLD:
						MsgSystem2.Instance.OnMessage("SYS_LACK_GOLD", 0, 0, null, null, null);
						break;
					case MoneyType.GOLD_MIX:
						MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
						break;
				}
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}
	}

	void OnTimerEvent()
	{
		// Asks the prefab manager to update this screen's children, naming the countdown control.
		// Its registered handler, Onxxx_g9_1_1_2_TimeValue, then redraws the time and handles the
		// expiry.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_5_TimeValue");
	}

	public void OnResetUI()
	{
		// Switches off whichever toggle is active in toggle group 1.
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
	}
}
