/*
 * Fills an equipment purchase popup from two sources: handlers registered against prefab control
 * names read either the shop offer found by KeyVar (discount image, price and its colour, payment
 * icon, option lines, description) or the Item table row given by keyValue (name, grade frame,
 * icon, grade sprites, type, abilities, innate passive). The exit button removes the popup by this
 * GameObject's name. The purchase button checks the equipment count against the hard cap and then
 * the player's own slot count. It either shows a notice or blocks input and sends a cash-buy
 * request carrying the button's key name. Closing the popup releases the base manager and switches
 * off the active toggle in group 1.
 */
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Text;

/// <summary>
/// Purchase popup for an equipment offer. KeyVar is the shop offer key and keyValue is the item
/// table ID. A keyValue of 0 or less leaves the item-specific controls empty.
/// </summary>
public class CSG9_3 : UIManager2
{
	protected override void OnDestroy()
	{
		// Base cleanup runs first. The toggle in group 1 is switched off only after it.
		Release();
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
	}
	protected override void InitUIManager()
	{
		// The handler returns a string, and its resultType says whether that string is label text
		// or a sprite name. A control whose name has no entry here is left as the prefab set it.
		SpecialControlHandler.Add("g9_3_1_1_1_Name", new ProcessSpecialControlFn(_SpecialControl_Index_0));
		SpecialControlHandler.Add("g9_3_1_2_1_1_1_Rarity", new ProcessSpecialControlFn(_SpecialControl_Index_1));
		SpecialControlHandler.Add("g9_3_1_2_1_1_Icon", new ProcessSpecialControlFn(_SpecialControl_Index_2));
		SpecialControlHandler.Add("g9_3_1_2_1_1_2_Discount", new ProcessSpecialControlFn(_SpecialControl_Index_3));
		SpecialControlHandler.Add("g9_3_1_2_1_2_Grid", new ProcessSpecialControlFn(_SpecialControl_Index_4));
		SpecialControlHandler.Add("g9_3_1_2_2_1_Type", new ProcessSpecialControlFn(_SpecialControl_Index_5));
		SpecialControlHandler.Add("g9_3_1_2_3_1_Ability", new ProcessSpecialControlFn(_SpecialControl_Index_6));
		SpecialControlHandler.Add("g9_3_1_2_3_2_Ability", new ProcessSpecialControlFn(_SpecialControl_Index_7));
		SpecialControlHandler.Add("g9_3_1_2_4_0_BG", new ProcessSpecialControlFn(_SpecialControl_Index_8));
		SpecialControlHandler.Add("g9_3_1_2_4_1_Icon", new ProcessSpecialControlFn(_SpecialControl_Index_9));
		SpecialControlHandler.Add("g9_3_1_2_4_2_Name", new ProcessSpecialControlFn(_SpecialControl_Index_10));
		SpecialControlHandler.Add("g9_3_1_2_5_1_Label", new ProcessSpecialControlFn(_SpecialControl_Index_11));
		// The payment currency icon is registered out of numeric order. Match each name to its
		// handler, not to its position in this list.
		SpecialControlHandler.Add("g9_3_1_2_3_1_1_Icon", new ProcessSpecialControlFn(_SpecialControl_Index_12));
		SpecialControlHandler.Add("g9_3_1_2_5_2_Label", new ProcessSpecialControlFn(_SpecialControl_Index_13));
		SpecialControlHandler.Add("g9_3_1_2_6_1_Option", new ProcessSpecialControlFn(_SpecialControl_Index_14));
		SpecialControlHandler.Add("g9_3_1_2_6_2_Option", new ProcessSpecialControlFn(_SpecialControl_Index_15));
		SpecialControlHandler.Add("g9_3_1_2_6_3_Option", new ProcessSpecialControlFn(_SpecialControl_Index_16));
		SpecialControlHandler.Add("g9_3_1_2_6_4_Option", new ProcessSpecialControlFn(_SpecialControl_Index_17));
		SpecialControlHandler.Add("g9_3_1_2_7_2_Label", new ProcessSpecialControlFn(_SpecialControl_Index_18));

		InitButtonHandler();
	}
	private void InitButtonHandler()
	{
		// The handler is given by its method name as a string, so this string and the method name
		// below must stay in step.
		EventButtonAdder("g9_3_1_1_2_ExitBtn", "OnClick_g9_3_1_1_2_ExitBtn");
		// This variant passes the clicked button's GameObject, which the purchase handler needs so
		// it can read the offer key from its UIContents.
		EventButtonAdder_ParamGameObject("g9_3_1_2_5_Purchase", "OnClick_g9_3_1_2_5_Purchase");
	}
//<SpecialControl>--------------------------------------------------------------------------------

	private string	_SpecialControl_Index_0 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// The builder stays empty when keyValue is 0 or less or the control has no UILabel. In
		// either case the label receives an empty string.
		StringBuilder sb = new StringBuilder();

		// The name is wrapped in a grade colour code and closed with "[-]" to end the colour. The
		// label check only controls whether any text is built.
		if (keyValue > 0)
		{
			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				long tableEggGrade		= CSVDataParser.Instance.GetCSVIntData ("Item", "ITEM_RARITY", keyValue);
				long itemCurrGrade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(keyValue);

				// The colour comes from the item's current grade. The rarity value read just above
				// is never used.
				sb.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemCurrGrade));
				// The text comes from the ITEM_STRING column of row keyValue, placed between the
				// colour code and its closing tag.
				sb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", keyValue));
				sb.Append("[-]");
			}
		}

		return sb.ToString();
	}

	private string	_SpecialControl_Index_1 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconBGStr = string.Empty;
		if (keyValue > 0)
		{
			// The grade background sprite is chosen from the item table ID alone. The offer is not
			// consulted.
			iconBGStr = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(keyValue);
		}

		return iconBGStr;
	}

	private string	_SpecialControl_Index_2 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconStr = string.Empty;
		if (keyValue > 0)
		{
			// The sprite name is read straight from the ITEM_ICON column of row keyValue.
			iconStr = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", keyValue);
		}

		return iconStr;
	}

	private string	_SpecialControl_Index_3 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		// The discount badge belongs to the offer, not the item, so this handler uses KeyVar. It
		// returns null when there is no offer.
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (shopItem != null)
		{
			return shopItem.GetImg_DisCount();
		}

		return null;
	}

	private string	_SpecialControl_Index_4 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The returned string carries no content. The work is done directly on the grid component.
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			UIGrid cacheGrid = cgo.GetComponent<UIGrid>();
			if (cacheGrid != null)
			{
				long itemTableGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", keyValue);
				long itemCurrAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);

				// Fixes the grid spacing before the grade sprites are added. repositionNow makes
				// the grid lay them out again on its next update.
				cacheGrid.cellWidth = 10;
				// The table grade is passed in both grade positions, together with the current
				// awakening from the command info, at a sprite size of 14 by 14.
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, itemTableGrade, itemTableGrade, itemCurrAwake, new Vector2(14, 14));
				cacheGrid.repositionNow = true;
			}
		}

		return string.Empty;
	}

	private string _SpecialControl_Index_5(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder sb = new StringBuilder();

		if (keyValue > 0)
		{
			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				long tableEggGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", keyValue);
				long itemCurrGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(keyValue);

				sb.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemCurrGrade));
				// Uses the same colour wrapping as the name handler, but the text comes from the
				// ITEM_STRTYPE column.
				sb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", keyValue));
				sb.Append("[-]");
			}
		}

		return sb.ToString();
	}

	private string	_SpecialControl_Index_6 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string Ability1st = string.Empty;
		if (keyValue > 0)
		{
			string Ability2nd;
			// One lookup returns both ability strings. This handler shows the first, and the next
			// handler calls it again to show the second.
			CSItemBasicInfo.Instance.GetStringNameOfTableItemPower(keyValue, 0, out Ability1st, out Ability2nd);
		}

		return Ability1st;
	}

	private string _SpecialControl_Index_7(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string Ability2nd = string.Empty;
		if (keyValue > 0)
		{
			string Ability1st;
			// Repeats the lookup with the same arguments as the previous handler, so the two
			// labels show the first and second strings of one result.
			CSItemBasicInfo.Instance.GetStringNameOfTableItemPower(keyValue, 0, out Ability1st, out Ability2nd);
		}

		return Ability2nd;
	}

	private string	_SpecialControl_Index_8 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retVal = "";

		if (keyValue > 0)
		{
			// A positive ITEM_GET_PS value means the item has an innate passive. The background,
			// icon and name controls all test it in the same way, so they appear or stay empty
			// together.
			long innateTID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);
			if (innateTID > 0)
			{
				// The sprite is a fixed constant. Only whether it appears depends on the item.
				retVal = CSReadOnly.DEF_NAME_UI_1403;
			}
		}

		return retVal;
	}

	private string _SpecialControl_Index_9(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retVal = "";

		if (keyValue > 0)
		{
			long innateTID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);
			if (innateTID > 0)
			{
				// The passive ID is a row in Skill_Passive, not in Item.
				retVal = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", innateTID);
			}
		}

		return retVal;
	}

	private string _SpecialControl_Index_10(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retVal = string.Empty;

		if (keyValue > 0)
		{
			long innateTID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);
			if (innateTID > 0)
			{
				// The label is a fixed localised string, not the passive's own name.
				retVal = CSUtils.GetLocalString("CSG9_3__1");
			}
		}

		return retVal;
	}

	private string	_SpecialControl_Index_11 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long price = 0;
		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// A price of 1500 in a currency the player holds 1200 of takes the red branch. Holding
			// 1500 or more takes the white one.
			price = shopItem.GetProductPrice();

			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				MoneyType moneyType = shopItem.GetProductPayMentType();
				long myMoney = CSPlayer.Instance.GetMoneyByType(moneyType);

				// Turns the price red when the player holds less than the price in the offer's
				// payment currency. The colour is set again on every refresh, so it goes back to
				// white once the player can afford it.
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

	private string	_SpecialControl_Index_12 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Shows the icon of the currency the offer is paid in, from the same payment type used
			// for the price colour check.
			return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(shopItem.GetProductPayMentType());
		}

		return null;
	}

	private string	_SpecialControl_Index_13 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// A fixed localised string. KeyVar and keyValue are ignored.
		return CSUtils.GetLocalString("CSG9_3__2");
	}

	private string	_SpecialControl_Index_14 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string optionStr = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Option slots are numbered 1 to 4. An empty option also hides the matching
			// decoration; it is never turned back on here.
			optionStr = shopItem.GetOptionType(1);
			if (string.IsNullOrEmpty(optionStr))
			{
				// Decoration Deco1 pairs with option slot 1, and Deco2 to Deco4 pair with slots 2
				// to 4 in the next handlers. A missing decoration object is skipped.
				Transform deco = GetUIGameObject("g9_3_1_2_6_5_Deco1");
				if (deco != null)
				{
					deco.gameObject.SetActive(false);
				}
			}
		}

		return optionStr;
	}

	private string	_SpecialControl_Index_15 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string optionStr = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Same pattern for slot 2 and its decoration Deco2.
			optionStr = shopItem.GetOptionType(2);
			if (string.IsNullOrEmpty(optionStr))
			{
				Transform deco = GetUIGameObject("g9_3_1_2_6_5_Deco2");
				if (deco != null)
				{
					deco.gameObject.SetActive(false);
				}
			}
		}

		return optionStr;
	}

	private string _SpecialControl_Index_16(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string optionStr = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Same pattern for slot 3 and its decoration Deco3.
			optionStr = shopItem.GetOptionType(3);
			if (string.IsNullOrEmpty(optionStr))
			{
				Transform deco = GetUIGameObject("g9_3_1_2_6_5_Deco3");
				if (deco != null)
				{
					deco.gameObject.SetActive(false);
				}
			}
		}

		return optionStr;
	}

	private string _SpecialControl_Index_17(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string optionStr = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// Same pattern for slot 4 and its decoration Deco4.
			optionStr = shopItem.GetOptionType(4);
			if (string.IsNullOrEmpty(optionStr))
			{
				Transform deco = GetUIGameObject("g9_3_1_2_6_5_Deco4");
				if (deco != null)
				{
					deco.gameObject.SetActive(false);
				}
			}
		}

		return optionStr;
	}

	private string	_SpecialControl_Index_18 (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string desc = string.Empty;

		CSNikeShopItem shopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (shopItem != null)
		{
			// A missing offer leaves the description empty, even when keyValue is valid.
			long productID	= shopItem.GetProductID();
			// The description is looked up from the offer's product ID, not from keyValue.
			desc	= CSItemBasicInfo.Instance.GetItemDesc_TID(productID);
		}

		return desc;
	}

#region EventButtonHandler

	private	void	OnClick_g9_3_1_1_2_ExitBtn (GameObject a_GO)
	{
		// The popup is removed by this GameObject's name, so that name must match the one the
		// prefab manager knows it by.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private	void	OnClick_g9_3_1_2_5_Purchase (GameObject a_GO)
	{
		// Unlike CSG9_2, every offer here goes through the slot check, with no exception for
		// materials or money.
		UIContents contents = a_GO.GetComponent<UIContents>();
		// Logs the key name and key value of the clicked button at warning level.
		Debug.LogWarning("<color=aqua> Clicked. " + contents.GetKeyname() + " " + contents.GetKeyValue() + " </color>");

		// Only equipment UIDs are counted. For example, with 100 slots and a higher cap, a count
		// of 100 shows the expand offer and a count of 99 sends the purchase.
		long curItemCount	= CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;
		long playerItemSlotCount	= CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (uint)CSPlayerOption.ITEM_SLOT_COUNT);
		long maxItemSlotCount		= CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;
		// The cap is tested first, so when the count is at or above both limits, only the cap
		// notice appears.
		if (curItemCount >= maxItemSlotCount)
		{
			MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX");
		}
		else if (curItemCount >= playerItemSlotCount)
		{
			long priceValue			= CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
			long expandSlotCount	= CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;

			List<long> data = new List<long>();
			data.Add(priceValue);
			data.Add(expandSlotCount);

			// The dialog data holds the price first and the expansion unit second.
			MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, data);
		}
		else
		{
			// Input is blocked only on the sending path, so the notice paths leave input enabled.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

			//SND_ Purchase Request
			byte[] Buffer = new byte[VarParser.PACKETSIZE_64];
			// The buffer is sized for one 64-bit value. Length then reports only the bytes the
			// variant encoding actually used.
			COutputBuffer sendStream = new COutputBuffer(Buffer);
			sendStream.WriteVariant64(contents.GetKeyname());
			// The request carries only the offer key from the button. Input stays blocked after
			// sending.
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PACKET_C_HDR_CASHBUY_REQ, sendStream.Length(), Buffer);
		}
	}

#endregion
}
