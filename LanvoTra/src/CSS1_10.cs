/*
 * Fills an item information popup: each provider takes an item UID in keyValue, looks the item up
 * in CSPlayer and reads its table row through CSVDataParser by template ID. Every provider returns
 * an empty string when keyValue is zero or negative or when no item has that UID. Providers return
 * either NGUI label text or, for the rarity background and the icon, a sprite name. OnOpenUI moves
 * the window for the context it opens in, and a background tap goes to the inherited OnBackButton.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSS1_10 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		//장비 이름
		SpecialControlHandler.Add("s1_10_1_0_1_1_Name", Onxxx_s1_5_1_1_2_1_Name);
		//장비 종류
		SpecialControlHandler.Add("s1_10_1_0_1_2_Type", Onxxx_s1_5_1_1_2_2_Type);
		//희귀도 백그라운드
		SpecialControlHandler.Add("s1_10_1_0_1_0_0_1_Rarity", Onxxx_s1_5_1_1_2_1_1_1_Rarity);
		//장비 아이콘
		SpecialControlHandler.Add("s1_10_1_0_1_0_0_2_Icon", Onxxx_s1_5_1_1_2_1_1_3_Icon);
		//강화 정보
		SpecialControlHandler.Add("s1_10_1_0_1_0_0_3_Enchant", Onxxx_s1_5_1_1_2_1_2_Enchant);
		SpecialControlHandler.Add("s1_10_1_0_2_0_Label", Onxxx_s1_5_1_1_3_0_Label);
		//Label에 연결된 value
		SpecialControlHandler.Add("s1_10_1_0_2_1_Value", Onxxx_s1_5_1_1_3_1_Value);
		//장비 아이템의 설명
		SpecialControlHandler.Add("s1_10_1_0_3_0_Desc", Onxxx_s1_5_1_1_4_0_Desc);

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("s1_10_0_BG", "OnBackButton");
	}

	/// <summary>
	/// Wraps the name in a rarity color: the GetItemRarityColorHEX result, then the name, then
	/// "[-]", which is NGUI's tag that ends the color.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		var strBuild = new StringBuilder();

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long nItemTID = item.GetItemTID();
				long nItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", nItemTID);
				string strItemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", item.GetItemTID());

				strBuild.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(nItemRarity));
				strBuild.Append(strItemName); //아이템 이름
				strBuild.Append("[-]");
			}
		}
		return strBuild.ToString();
	}

	/// <summary>
	/// The type is looked up by UID, but the rarity color and the rarity name are looked up by
	/// template ID. The result is color, type text, "[" + rarity name + "]", and then "[-]".
	/// </summary>
	string Onxxx_s1_5_1_1_2_2_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		var strBuild = new StringBuilder();

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long nItemTID = item.GetItemTID();
				long nItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", item.GetItemTID());
				long nItemType = CSItemBasicInfo.Instance.GetItemType(keyValue);

				strBuild.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(nItemRarity));
				strBuild.Append(CSItemBasicInfo.Instance.GetItemTypeString(nItemType));
				strBuild.Append("[");
				strBuild.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", nItemTID));
				strBuild.Append("]");
				strBuild.Append("[-]");
			}
		}
		return strBuild.ToString();
	}

	/// <summary>
	/// Returns a sprite name, not text, which is why resultType is ImageName.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		var strBuild = string.Empty;

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long nItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", item.GetItemTID());
				strBuild = CSItemBasicInfo.Instance.GetRarityBGString(nItemRarity);
			}
		}
		return strBuild;
	}

	/// <summary>
	/// Reads the icon sprite name from the Item table's ITEM_ICON column by template ID.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_1_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string strBuild = string.Empty;

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				strBuild = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", item.GetItemTID());
			}
		}
		return strBuild;
	}

	/// <summary>
	/// Shows the value in item data slot 6 only when it is positive. For example, 3 gives the color
	/// prefix, then "+3", then "[-]", while 0 leaves the label empty.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		var strBuild = new StringBuilder();

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long lVal = 0;
				item.GetData(6, out lVal);

				if (lVal > 0)
				{
					long nItemTID = item.GetItemTID();
					long nItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", nItemTID);
					string strItemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", item.GetItemTID());

					strBuild.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(nItemRarity));

					strBuild.Append("+" + lVal.ToString()); //강화치

					strBuild.Append("[-]"); //컬러 초기화
				}
			}
		}
		return strBuild.ToString();
	}

	/// <summary>
	/// Puts the main ability name first and adds the sub name on a second line only when it is not
	/// empty, so "A" and "B" give "A\nB" and "A" with no sub name gives "A".
	/// </summary>
	string Onxxx_s1_5_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string strBuild = string.Empty;

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long nItemTID = item.GetItemTID();
				string strAbilityMainText;
				string strAbilitySubText;
				CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(nItemTID, out strAbilityMainText, out strAbilitySubText);

				//어빌리티 표시 (주 + 보조) 형태
				strBuild = strAbilityMainText;
				if (!string.IsNullOrEmpty(strAbilitySubText))
				{
					strBuild = strBuild + "\n" + strAbilitySubText;
				}
			}
		}
		return strBuild;
	}

	/// <summary>
	/// The slot 6 value is passed along with the template ID, so the shown values depend on it.
	/// They are joined with the same optional second line as the label provider.
	/// </summary>
	string Onxxx_s1_5_1_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string strBuild = string.Empty;

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				long nItemTID = item.GetItemTID();
				string strAbilityMainValue;
				string strAbilitySubValue;
				long lVal = 0;
				item.GetData(6, out lVal);

				CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(nItemTID, lVal, out strAbilityMainValue, out strAbilitySubValue);
				//어빌리티 표시 (주 + 보조) 형태
				strBuild = strAbilityMainValue;
				if (!string.IsNullOrEmpty(strAbilitySubValue))
				{
					strBuild = strBuild + "\n" + strAbilitySubValue;
				}
			}
		}
		return strBuild;
	}

	/// <summary>
	/// The description is looked up by the item's UID, not by its template ID.
	/// </summary>
	string Onxxx_s1_5_1_1_4_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string strBuild = string.Empty;

		if (keyValue > 0)
		{
			ItemComponent item = CSPlayer.Instance.GetItemByUID(keyValue);
			if (item != null)
			{
				strBuild = CSItemBasicInfo.Instance.GetItemDesc(item.GetItemUID());
			}
		}

		return strBuild; //가져온 아이템의 장비 설명 str.
	}

	/// <summary>
	/// NONE puts the window at the local origin and USER_INFO shifts it to (55, 35, 0). Any other
	/// type leaves the window where it already was.
	/// </summary>
	public void OnOpenUI(CSEnum.ITEMINFO_WINDOW_TYPE a_Type)
	{
		Transform ItemInfoWindow = GetUIGameObject("s1_5_0_Window"); // 창의 부모. 팝업 창이므로 앵커를 이용해 가운데 있는 상태에서 옮김.

		if (ItemInfoWindow != null)
		{
			switch (a_Type)
			{
				case CSEnum.ITEMINFO_WINDOW_TYPE.NONE:
					ItemInfoWindow.localPosition = Vector3.zero;
					break;
				case CSEnum.ITEMINFO_WINDOW_TYPE.USER_INFO:
					ItemInfoWindow.localPosition = new Vector3(55.0f, 35.0f, 0.0f);
					break;
			}
		}
	}
}
