/*
 * Fills the controls of a shop item popup from the shop item each control's key names, and sends
 * the purchase request for that item. InitUIManager maps control names to callbacks and binds the
 * exit and purchase buttons. Each callback looks the item up through GetNikeShopItem(KeyVar) and
 * returns a string, setting resultType to mark it as text or as an image name. The purchase
 * handler blocks input, checks inventory room for non-material items, then either sends a cash-buy
 * packet or unblocks input again.
 */
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;
using System;

public class CSG9_2 : UIManager2
{
	protected override void OnDestroy()
	{
		// Releases this manager first, then switches off whatever toggle GetActiveToggle(1)
		// returns.
		Release();
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
	}
	protected override void InitUIManager()
	{
		// Every callback below shares one signature and reports through resultType whether its
		// returned string is label text or an image name.
		SpecialControlHandler.Add("g9_2_1_1_1_Name", new ProcessSpecialControlFn(_SpecialControl_Index_0));
		SpecialControlHandler.Add("g9_2_1_2_1_1_4_Icon", new ProcessSpecialControlFn(_SpecialControl_Index_1));
		SpecialControlHandler.Add("g9_2_1_2_1_1_1_Rarity", new ProcessSpecialControlFn(_SpecialControl_Index_2));
		SpecialControlHandler.Add("g9_2_1_2_1_1_2_Discount", new ProcessSpecialControlFn(_SpecialControl_Index_3));
		SpecialControlHandler.Add("g9_2_1_2_1_2_Label", new ProcessSpecialControlFn(_SpecialControl_Index_4));
		SpecialControlHandler.Add("g9_2_1_2_1_2_1_Label", new ProcessSpecialControlFn(_SpecialControl_Index_5));
		SpecialControlHandler.Add("g9_2_1_2_3_1_2_Label", new ProcessSpecialControlFn(_SpecialControl_Index_6));
		SpecialControlHandler.Add("g9_2_1_2_3_1_1_Icon", new ProcessSpecialControlFn(_SpecialControl_Index_7));
		SpecialControlHandler.Add("g9_2_1_2_3_2_Label", new ProcessSpecialControlFn(_SpecialControl_Index_8));

		InitButtonHandler();
	}
	private void InitButtonHandler()
	{
		// The second argument of each call matches the name of a handler method in the
		// EventButtonHandler region.
		EventButtonAdder("g9_2_1_1_2_ExitBtn", "OnClick_g9_2_1_1_2_ExitBtn");
		EventButtonAdder_ParamGameObject("g9_2_1_2_3_Purchase", "OnClick_g9_2_1_2_3_Purchase");
	}
//<SpecialControl>--------------------------------------------------------------------------------

	private string	_SpecialControl_Index_0 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retLabelName = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (shopItem != null)
		{
			NikeShopItemType itemType = shopItem.GetItemType();
			// Item products take their name from the item string table and money products from the
			// money name of the product ID cast to MoneyType; other item types, or a missing item,
			// give an empty string.
			switch (itemType)
			{
				case NikeShopItemType.NS_ITEM:
					{
						long productID = shopItem.GetProductID();
						retLabelName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", productID);
					}
					break;
				case NikeShopItemType.NS_MONEY:
					{
						long productID = shopItem.GetProductID();
						retLabelName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)productID);
					}
					break;
			}
		}

		return retLabelName;
	}

	private string	_SpecialControl_Index_1 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string retIconName = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (shopItem != null)
		{
			NikeShopItemType itemType = shopItem.GetItemType();
			// Chosen the same way as the name: item icon from the item table, money icon from the
			// MoneyType of the product ID, empty otherwise.
			switch (itemType)
			{
				case NikeShopItemType.NS_ITEM:
					{
						long productID = shopItem.GetProductID();
						retIconName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", productID);
					}
					break;
				case NikeShopItemType.NS_MONEY:
					{
						long productID = shopItem.GetProductID();
						retIconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)productID);
					}
					break;
			}
		}

		return retIconName;
	}

	private string	_SpecialControl_Index_2 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retImageName = string.Empty;
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem == null)	{ return retImageName; }

		NikeShopItemType itemType = shopItem.GetItemType();
		// Only items have a grade background, so money products and missing items get an empty
		// image name.
		if (itemType != NikeShopItemType.NS_ITEM)
		{
			return retImageName;
		}

		long itemTID = shopItem.GetProductID();
		retImageName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);

		return retImageName;
	}

	private string	_SpecialControl_Index_3 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (shopItem != null)
		{
			// A missing item returns null here, not the empty string the name and icon callbacks
			// use.
			return shopItem.GetImg_DisCount();
		}

		return null;
	}

	private string	_SpecialControl_Index_4 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long count = 0;
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			count = shopItem.GetProductAmount();
		}

		// Amounts of 0 or 1 return null, so a single item or a missing item produces no amount
		// text; for example an amount of 10 is formatted as currency.
		if (count > 1)
		{
			return CSUtils.Instance.GetString_Currency(count);
		}

		return null;
	}

	private string	_SpecialControl_Index_5 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// Always empty, whatever the key.
		return string.Empty;
	}

	private string	_SpecialControl_Index_6 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long price = 0;
		// A missing item leaves price at 0, which is still formatted and returned, and the label
		// colour is not touched.
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			price = shopItem.GetProductPrice();

			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				MoneyType moneyType = shopItem.GetProductPayMentType();
				long myMoney = CSPlayer.Instance.GetMoneyByType(moneyType);

				// The player's balance is read in the item's payment currency; for example a price
				// of 500 against a balance of 300 turns the label red, and a balance of 500 or
				// more turns it white.
				if (myMoney < price)
				{
					label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
				}
				else
				{
					label.color = Color.white;
				}
			}
		}

		return CSUtils.Instance.GetString_Currency(price);
	}

	private string	_SpecialControl_Index_7 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Shows the currency used to pay, not the product's own icon.
			return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(shopItem.GetProductPayMentType());
		}

		return null;
	}

	private string	_SpecialControl_Index_8 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG9_2__1");
	}

#region EventButtonHandler

	private	void	OnClick_g9_2_1_1_2_ExitBtn (GameObject a_GO)
	{
		// Removes this popup by the name of its GameObject.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private	void	OnClick_g9_2_1_2_3_Purchase (GameObject a_GO)
	{
		// Input stays blocked after a packet is sent; it is unblocked in this method only when no
		// request goes out.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		UIContents contents = a_GO.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked. " + contents.GetKeyname() + " " + contents.GetKeyValue() + " </color>");

		bool isGo = false;

		// The contents key name serves both as the shop item key and as the packet payload.
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(contents.GetKeyname());

		if (shopItem != null)
		{
			NikeShopItemType itemType = shopItem.GetItemType();
			switch (itemType)
			{
			case NikeShopItemType.NS_ITEM:
			{
				long productID		= shopItem.GetProductID();
				ItemType iItemType	= (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", productID);
				// Material items skip the slot check entirely.
				if (CSItemBasicInfo.Instance.IsMaterialType(iItemType))
				{
					isGo = true;
				}
				else
				{
					// The equipped item count is checked against the fixed maximum first, then
					// against the player's own slot count; for example with 100 slots and 100
					// equipped items the slot expansion message is shown instead of buying.
					long curItemCount	= CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;
					long playerItemSlotCount	= CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (uint)CSPlayerOption.ITEM_SLOT_COUNT);
					long maxItemSlotCount		= CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;
					if (curItemCount >= maxItemSlotCount)
					{
						MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX");
					}
					else if (curItemCount >= playerItemSlotCount)
					{
						long priceValue			= CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
						long expandSlotCount	= CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;

						// Price goes first and the expansion unit second in the message data.
						List<long> data = new List<long>();
						data.Add(priceValue);
						data.Add(expandSlotCount);

						MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, data);
					}
					else
					{
						isGo = true;
					}
				}
			}
			break;
			// Money products need no slot check; any other item type leaves isGo false and input
			// is unblocked below.
			case NikeShopItemType.NS_MONEY:
				isGo = true;
				break;
			}
		}

		//SND_ Purchase Request
		if (isGo)
		{
			// The key name is written as a variant into a PACKETSIZE_64 buffer, and only the bytes
			// written are sent.
			byte[] Buffer = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer sendStream = new COutputBuffer(Buffer);
			sendStream.WriteVariant64(contents.GetKeyname());
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PACKET_C_HDR_CASHBUY_REQ, sendStream.Length(), Buffer);
		}
		else
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		}
	}

#endregion
}
