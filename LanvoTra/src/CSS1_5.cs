/*
 * Fills an item detail popup from one item UID. InitUIManager maps each control name to a handler,
 * and each handler gets the control's GameObject plus a key value that it treats as the item UID.
 * Most handlers look the item up through CSPlayer.GetItemByUID, read static columns through
 * CSVDataParser and derived values through CSItemBasicInfo. Each returns display text or a sprite
 * name, and marks which one it is through resultType. A non-positive UID or a missing item yields
 * an empty string, and the grade handler also clears its star sprites in that case. Clicking the
 * background removes the popup, and OnOpenUI places the window for the caller's context.
 */
using UnityEngine;
using System.Collections.Generic;

#region CSS1_5 
public class CSS1_5 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Base setup runs first, then each control name is mapped to the handler that produces its
    /// content. The keys ending in Grade and Enchant point at handlers whose names carry different
    /// numbers, so match handlers by the string key, not by the method name.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

       
        SpecialControlHandler.Add("s1_5_1_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_Name));

        SpecialControlHandler.Add("s1_5_1_1_2_2_Type", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_2_Type));

		SpecialControlHandler.Add("s1_5_1_1_2_1_1_1_Rarity", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_1_1_Rarity));

		SpecialControlHandler.Add("s1_5_1_1_2_1_1_3_Icon", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_1_3_Icon));

		SpecialControlHandler.Add("s1_5_1_1_2_1_2_Grade", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_1_Grade));

		SpecialControlHandler.Add("s1_5_1_1_2_1_3_Enchant", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_2_Enchant));

		SpecialControlHandler.Add("s1_5_1_1_2_1_4_Amount", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_2_1_4_Amount));

		SpecialControlHandler.Add("s1_5_1_1_3_0_Label", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_3_0_Label));

		SpecialControlHandler.Add("s1_5_1_1_3_1_Value", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_3_1_Value));

		SpecialControlHandler.Add("s1_5_1_1_3_4_SubStatLabel", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_3_4_SubStatLabel));

		SpecialControlHandler.Add("s1_5_1_1_3_5_SubStatValue", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_3_5_SubStatValue));

		SpecialControlHandler.Add("s1_5_1_1_4_0_Desc", new ProcessSpecialControlFn(Onxxx_s1_5_1_1_4_0_Desc));



        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s1_5_0_BG", "OnClick_s1_5_0_BG");
    }
 

    /// <summary>
    /// Closes the popup by asking UIPrefabManager to delete the UI registered under this object's
    /// name.
    /// </summary>
    void OnClick_s1_5_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }


	/// <summary>
	/// Builds the item name wrapped in its grade colour: first the colour prefix from
	/// GetItemGradeColorHEX, then the name read by GetKoreanName from the ITEM_STRING column, then
	/// NGUI's [-], which ends that colour. With no item the StringBuilder stays empty and an empty
	/// string is returned.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				long item_TID = itemComponent.GetItemTID();
				long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", item_TID);
				long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(item_TID);
				string item_name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemComponent.GetItemTID());

				strBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade));
				strBuilder.Append(item_name);
				strBuilder.Append("[-]");
			}
		}
		
		return strBuilder.ToString();
	}


	/// <summary>
	/// Wraps the item type string in the same grade colour as the name. The type is looked up from
	/// the UID, while the grade comes from the template ID.
	/// </summary>
	string Onxxx_s1_5_1_1_2_2_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				long equip_TID = itemComponent.GetItemTID();
				long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemComponent.GetItemTID());
				long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(equip_TID);
				long equip_type = CSItemBasicInfo.Instance.GetItemType(keyValue);

				strBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade));
				strBuilder.Append(CSItemBasicInfo.Instance.GetItemTypeString(equip_type));
				strBuilder.Append("[-]");
			}
		}
		
		return strBuilder.ToString();
	}


	/// <summary>
	/// Returns the grade background sprite name for the item's template ID, and resultType marks it
	/// as an image name.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string res = string.Empty;
		
		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				res = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemComponent.GetItemTID());
			}
		}

		return res;
	}


	/// <summary>
	/// Returns the ITEM_ICON column of the item's template row as the sprite name.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_1_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string res = string.Empty;
		
		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				res = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemComponent.GetItemTID());
			}
		}

		return res;
	}


    /// <summary>
    /// Draws grade stars into this control's UIGrid instead of returning text, so resultType is
    /// None and the result is always empty. If there is no UIGrid or no item is found, nothing
    /// changes. A non-positive UID removes any existing star sprites.
    /// </summary>
    string Onxxx_s1_5_1_1_2_1_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIGrid iconStar = cgo.GetComponent<UIGrid>();
            if (iconStar != null)
            {
                LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
                if (itemComponent != null)
                {
                    long grade = CSItemBasicInfo.Instance.GetItemCurrGrade(keyValue);

                    long awakening = CSItemBasicInfo.Instance.GetItemAwakening(keyValue);

                    // Cells are placed 10 units apart while each star sprite is 14 by 14. Setting
                    // repositionNow makes NGUI re-arrange the grid after the sprites are set.
                    iconStar.cellWidth = 10f;
                    TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade, awakening, new Vector2(14f, 14f), 7, -1);
                    iconStar.repositionNow = true;
                }
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }

        return string.Empty;
    }


	/// <summary>
	/// Shows the enchant level from the item's FIN_ITEM_ENC_LEVEL field as '+N' in the grade
	/// colour. For example, level 7 gives the colour prefix, '+7', then [-]. A level of 0 or below
	/// leaves the label empty.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				long enc = 0;
				itemComponent.GetData((int)LanvoTra.ENUMLIST.FIN_ITEM_ENC_LEVEL, out enc);
				
				if (enc > 0)
				{
					long item_TID = itemComponent.GetItemTID();
					long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", item_TID);
					long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(item_TID);
					string item_name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemComponent.GetItemTID());
	
					strBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade));
                    strBuilder.Append("+"+enc.ToString());
					strBuilder.Append("[-]");
				}
			}
		}
	
		return strBuilder.ToString();
	}

	/// <summary>
	/// Only material-type items show a count. The type and amount are read straight from the UID
	/// without looking up the ItemComponent, and GetString_Currency formats the amount. Any other
	/// type returns an empty string.
	/// </summary>
	string Onxxx_s1_5_1_1_2_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string res = string.Empty;
		if (keyValue > 0)
		{
			long item_type = CSItemBasicInfo.Instance.GetItemType(keyValue);
			if (CSItemBasicInfo.Instance.IsMaterialType(item_type))
			{
				long amount = CSItemBasicInfo.Instance.GetItemAmount(keyValue);
				res = CSUtils.Instance.GetString_Currency(amount);
			}
		}

		return res;
	}

	/// <summary>
	/// Returns the base ability name, with its description on a second line when the description is
	/// non-empty.
	/// </summary>
	string Onxxx_s1_5_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string res = string.Empty;
		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				long item_TID = itemComponent.GetItemTID();
				string name  ,desc;
				CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(item_TID, out name, out desc);
				res = name;
				if (!string.IsNullOrEmpty(desc))
				{
					res = res + "\n" + desc;
				}
			}
		}
				
		return res;
	}

	/// <summary>
	/// Works like the label, but the value is computed for the item's current enchant level, so the
	/// enchant has to be read before calling GetItemBaseAbilityValueByTID.
	/// </summary>
	string Onxxx_s1_5_1_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string res = string.Empty;
		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				long item_TID = itemComponent.GetItemTID();
				string name, desc;
				long enc = 0;
				itemComponent.GetData((int)LanvoTra.ENUMLIST.FIN_ITEM_ENC_LEVEL, out enc);
				CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(item_TID, enc, out name, out desc);
				res = name;
				if (!string.IsNullOrEmpty(desc))
				{
					res = res + "\n" + desc;
				}
			}
		}
		
		return res;
	}

	/// <summary>
	/// Joins the names of the four plus-effect slots, one per line. A newline follows each
	/// non-empty name except the one in slot 4. For example, names A, B and D in slots 1, 2 and 4
	/// give 'A\nB\nD'.
	/// </summary>
	string Onxxx_s1_5_1_1_3_4_SubStatLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string res = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if (itemComponent != null)
			{
                for (int i = 1; i <= 4; i++)
				{
					string desc = CSItemBasicInfo.Instance.GetItemPlusEffectName(itemComponent, i);
					res += desc;
					if (i != 4 && !string.IsNullOrEmpty(desc))
					{
						res += '\n';
					}
				}
			}
		}

		// An empty result shrinks the label to font size 1, and non-empty text uses 16. This runs
		// even when the UID is not positive.
		UILabel label = cgo.GetComponent<UILabel>();
		if (label != null)
		{
			if (string.IsNullOrEmpty(res))
			{
				label.fontSize = 1;
			}
			else
			{
				label.fontSize = 16;
			}
		}

		return res;
	}

	/// <summary>
	/// Builds the value column for the same four slots, reading each effect amount at the item's
	/// current enchant level. A slot whose amount is 0 adds neither text nor a newline, so line
	/// breaks follow the non-zero amounts.
	/// </summary>
	string Onxxx_s1_5_1_1_3_5_SubStatValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string res = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if (itemComponent != null)
			{
				long enc = 0;
				itemComponent.GetData((int)LanvoTra.ENUMLIST.FIN_ITEM_ENC_LEVEL, out enc);
                for (int i = 1; i <= 4; i++)
				{
                    float val = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemComponent, enc, i);
                    if (val != 0)
					{
						// The effect's property TID is stored in the item field whose enum name is
						// '_FIN_ITEM_PLUS_TYPE' plus the slot number; for example, slot 2 reads
						// _FIN_ITEM_PLUS_TYPE2.
						string effectType = "FIN_ITEM_PLUS_TYPE" + i.ToString();
						LanvoTra.ENUMLIST typeEnum = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + effectType);

						long effect_IPP_TID = 0;
						itemComponent.GetData((int)typeEnum, out effect_IPP_TID);
						if (effect_IPP_TID > 0)
						{		
							string effectEngName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", effect_IPP_TID);		
							// The property's IPP_ENGNAME decides the format. Percent abilities are
							// converted by GetItemAbilityValue and shown with one decimal and
							// digit grouping, so 1234.56 prints as 1,234.6% with comma grouping.
							// Other values are truncated to a whole number, so 12.9 becomes 12.
							if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(effectEngName))
							{
								float amount = CSItemBasicInfo.Instance.GetItemAbilityValue(effectEngName, val);
								res += amount.ToString("#,0.0") + "%";
							}
							else
							{
                                res += ((long)val).ToString();
							}
						}
					}

					if (i != 4 && val != 0)
					{
						res += '\n';
					}
				}
			}
		}
		
		// Uses the same font-size rule as the sub-stat label.
		UILabel label = cgo.GetComponent<UILabel>();
		if (label != null)
		{
			if (string.IsNullOrEmpty(res))
			{
				label.fontSize = 1;
			}
			else
			{
				label.fontSize = 16;
			}
		}

		return res;
	}

	/// <summary>
	/// Returns the item description, looked up by the component's own UID.
	/// </summary>
	string Onxxx_s1_5_1_1_4_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string res = string.Empty;
		if (keyValue > 0)
		{
            LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
			if ( null != itemComponent )
			{
				res = CSItemBasicInfo.Instance.GetItemDesc(itemComponent.GetItemUID());
			}
		}
		
		return res;
	}


    /// <summary>
    /// Positions the window for the context that opened it: NONE puts it at the origin and
    /// USER_INFO shifts it to (55, 35). Any other type leaves the position unchanged, and nothing
    /// happens if the window object is not found.
    /// </summary>
    public void OnOpenUI(CSEnum.ITEMINFO_WINDOW_TYPE a_Type)
    {
        Transform window = GetUIGameObject("s1_5_0_Window");
        if (window != null)
        {
            switch(a_Type)
            {
                case CSEnum.ITEMINFO_WINDOW_TYPE.NONE:
                    window.localPosition = Vector3.zero;
                    break;

                case CSEnum.ITEMINFO_WINDOW_TYPE.USER_INFO:
                    window.localPosition = new Vector3(55.0f, 35.0f, 0.0f);
                    break;
            }
        }
    }
}
#endregion
