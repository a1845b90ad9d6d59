/*
 * Fills the controls of a shop-item detail view and handles its exit and purchase buttons.
 * InitUIManager binds each named control to a provider method, then wires the two buttons. Each
 * provider looks up the item for KeyVar through the player's nation. It reports through resultType
 * whether its return value is display text or an image name. Item entries draw names, icons,
 * grades and descriptions from item data, token entries use money helpers, and other types or
 * missing items mostly give an empty string. Purchase blocks input and sends a request packet
 * built from the clicked control's key name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG9_5 : UIManager2
{
    protected override void OnDestroy()
	{
		// Release runs first, then the toggle that UIToggle reports as active for 1 is switched
		// off through the utility manager.
		Release();
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
	}

	protected override void InitUIManager()
	{
		// Each entry pairs a control name with the method that supplies its content; the button
		// bindings are added only after all of these.
		SpecialControlHandler.Add("g9_5_1_1_1_Name", Onxxx_g9_5_1_1_1_Name);
		SpecialControlHandler.Add("g9_5_1_2_1_1_Icon", Onxxx_g9_5_1_2_1_1_Icon);
		SpecialControlHandler.Add("g9_5_1_2_1_1_1_Rarity", Onxxx_g9_5_1_2_1_1_1_Rarity);
		SpecialControlHandler.Add("g9_5_1_2_1_1_2_Discount", Onxxx_g9_5_1_2_1_1_2_Discount);
		SpecialControlHandler.Add("g9_5_1_2_1_2_Label", Onxxx_g9_5_1_2_1_2_Label);
		SpecialControlHandler.Add("g9_5_1_2_1_2_1_Label", Onxxx_g9_5_1_2_1_2_1_Label);
		SpecialControlHandler.Add("g9_5_1_2_3_1_Label", Onxxx_g9_5_1_2_3_1_Label);
		SpecialControlHandler.Add("g9_5_1_2_3_1_1_Icon", Onxxx_g9_5_1_2_3_1_1_Icon);
		SpecialControlHandler.Add("g9_5_1_2_3_2_Label", Onxxx_g9_5_1_2_3_2_Label);
		SpecialControlHandler.Add("g9_5_1_2_4_2_Label", Onxxx_g9_5_1_2_4_2_Label);
		InitButtonHandler();
	}

	private void InitButtonHandler()
	{
		// 0. 닫기 버튼.
		EventButtonAdder("g9_5_1_1_2_ExitBtn", "OnClick_g9_5_1_1_2_ExitBtn");
		// This uses the ParamGameObject variant because the purchase handler reads UIContents from
		// the clicked object.
		EventButtonAdder_ParamGameObject("g9_5_1_2_3_Purchase", "OnClick_g9_5_1_2_3_Purchase");
	}

	#region SpecialControlHandler

	private string Onxxx_g9_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		// A null lookup leaves resultStr empty, so the name control shows nothing.
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			//2:item, 3:token
			LanvoTra.NikeShopItemType type = cItem.GetItemType();
			switch (type)
			{
				case LanvoTra.NikeShopItemType.Item:
					long itemID = cItem.GetProductID();
					resultStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemID);
					break;
				case LanvoTra.NikeShopItemType.Token:
					long tokenType = cItem.GetProductID();
					// For tokens the product ID holds a money type code, cast through int to
					// MoneyType before the name lookup.
					resultStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)(int)tokenType);
					break;
				default:
					break;
			}
		}

		return resultStr;
	}

	private string Onxxx_g9_5_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			//2:item, 3:token
			LanvoTra.NikeShopItemType type = cItem.GetItemType();
			switch (type)
			{
				case LanvoTra.NikeShopItemType.Item:
					long itemID = cItem.GetProductID();
                    resultStr = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
					break;
				case LanvoTra.NikeShopItemType.Token:
					long tokenType = cItem.GetProductID();
					// As with the name, a token's product ID is read as a MoneyType to pick its
					// currency icon.
					resultStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)(int)tokenType);
					break;
				default:
					break;
			}
		}

		return resultStr;
	}

	// 등급별 배경 이미지.
	private string Onxxx_g9_5_1_2_1_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultStr = string.Empty;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			//2:item, 3:token
			LanvoTra.NikeShopItemType type = cItem.GetItemType();
			switch (type)
			{
				case LanvoTra.NikeShopItemType.Item:
					long itemID = cItem.GetProductID();
					// Only items get a grade background; tokens fall to default and return an
					// empty image name.
					resultStr = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemID);
					break;
				default:
					break;
			}
		}

		return resultStr;
	}

	// 이미지 할인율의 경우, null이면 출력하지 않도록 아웃라인에 설정되어 있음.
	private string Onxxx_g9_5_1_2_1_1_2_Discount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			// The discount image name is passed through unchanged, and a missing item gives null
			// rather than an empty string.
			return cItem.GetImg_DisCount();
		}
		return null;
	}


	 // 상단 수량 표시.
	private string Onxxx_g9_5_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long resultStr = 0;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			// A missing item leaves the amount at 0, so the label still shows a formatted zero.
			resultStr = cItem.GetProductAmount();
		}

        return CSUtils.Instance.GetString_Currency(resultStr);
	}

	private string Onxxx_g9_5_1_2_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// This label is always blank, whatever the item.
		return string.Empty;
	}

	// 하단 Purchase 가격.
	private string Onxxx_g9_5_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long resultStr = 0;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			resultStr = cItem.GetProductPrice();

			// The colour changes only when the control carries a UILabel; otherwise just the price
			// text is returned.
			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				LanvoTra.MoneyType payType = cItem.GetProductPayMentType();
				// The balance is read in the item's payment currency. For example, a price of 500
				// with a balance of 499 turns the label red, while a balance of exactly 500 keeps
				// it white.
				long currentMoney = CSPlayer.Instance.GetMoneyByType(payType);
				// 돈 모자랄 시 빨간색 출력.
				if (currentMoney < resultStr)
				{
					label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
				}
				else
				{
					label.color = Color.white;
				}
			}
		}
        return CSUtils.Instance.GetString_Currency(resultStr);
	}

	// 하단 Purchase 아이콘.
	private string Onxxx_g9_5_1_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (cItem != null)
		{
			// The icon follows the payment currency, not the product, so it matches the price
			// shown beside it.
			return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(cItem.GetProductPayMentType());
		}
		return null;
	}

	private string Onxxx_g9_5_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// This is a fixed localized string that does not depend on the item.
		return CSUtils.GetLocalString("CSG9_5__1");
	}

	private string Onxxx_g9_5_1_2_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultStr = string.Empty;
		LanvoTra.PlayerData.CSNikeShopItem cItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (cItem != null)
		{
			//2:item, 3:token
			LanvoTra.NikeShopItemType type = cItem.GetItemType();
			switch (type)
			{
				case LanvoTra.NikeShopItemType.Item:
					long itemID = cItem.GetProductID();
					// Items take their description from item info and tokens from the money
					// helper; other types stay empty.
					resultStr = CSItemBasicInfo.Instance.GetItemDesc_TID(itemID);
					break;
				case LanvoTra.NikeShopItemType.Token:
					long tokenType = cItem.GetProductID();
					resultStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyDesc((LanvoTra.MoneyType)(int)tokenType);
					break;
				default:
					break;
			}
		}

		return resultStr;
	}

	#endregion

	#region UIButtonEventHandler

	// 닫기 버튼.
	private void OnClick_g9_5_1_1_2_ExitBtn(GameObject a_GO)
	{
		// The view is closed by asking the prefab manager to delete the entry matching this
		// GameObject's name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnClick_g9_5_1_2_3_Purchase(GameObject a_GO)
	{
		// Input is blocked before the request goes out, and this class never turns it back on.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		UIContents cComp = a_GO.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked. " + cComp.GetKeyname() + " " + cComp.GetKeyValue() + " </color>");

        // The buffer has a fixed PACKETSIZE_64 capacity, but only outputStream.Length() bytes of
        // it are sent.
        byte[] bytes = new byte[(int)LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outputStream = new DralaTec.COutputBuffer(bytes);
		// The request body is only the clicked control's key name, written as a 64-bit variant.
		outputStream.WriteVariant64(cComp.GetKeyname());
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.NikeRequestPurchaseItemReq, outputStream.Length(), bytes);
	}
	#endregion
}
