/*
 * Fills the item detail panel that CSG25_2 opens for one item. Every content handler treats
 * keyValue as the item's unique ID, looks the item up with GetItemByUID, and returns empty text or
 * clears its control when the ID is zero or less or no item is found. Name, type and enchant text
 * are wrapped in a grade colour tag that "[-]" closes. Ability and sub-stat text is built from the
 * enchant level stored on the item. Closing the panel through the back button or destroying it
 * switches off the selected row in CSG25_2, and OnOpenUI places the window according to where it
 * was opened from.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG25_3 : UIManager2
{
    protected override void OnDestroy()
    {
        // Fetches the list panel only to reset its selected row; if g25_2 is no longer open, only
        // this panel's own Release runs.
        CSG25_2 pCSG25_2 = (CSG25_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_2");
        if (pCSG25_2 != null)
        {
            pCSG25_2.ResetToggle();
        }
        Release();
    }
    public override void OnBackButton()
    {
        // Deletes this panel by its own game object name, which leads to OnDestroy and the toggle
        // reset in g25_2.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }


    protected override void InitUIManager()
    {
        base.InitUIManager();
        // Each key must match a control name in the g25_3 prefab for that control to be filled by
        // the handler given here.
        SpecialControlHandler.Add("g25_3_0_0_2_1_Name", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_1_Name));
        SpecialControlHandler.Add("g25_3_0_0_2_2_Type", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_2_Type));
        SpecialControlHandler.Add("g25_3_0_0_2_3_Equip", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_3_Equip));
        SpecialControlHandler.Add("g25_3_0_0_2_0_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_0_1_Rarity));
        SpecialControlHandler.Add("g25_3_0_0_2_0_0_3_Icon", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_0_3_Icon));
        SpecialControlHandler.Add("g25_3_0_0_2_0_1_Grade", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_1_Grade));
        SpecialControlHandler.Add("g25_3_0_0_2_0_2_Enchant", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_2_Enchant));
        SpecialControlHandler.Add("g25_3_0_0_3_0_Label", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_0_Label));
        SpecialControlHandler.Add("g25_3_0_0_3_1_Value", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_1_Value));
        SpecialControlHandler.Add("g25_3_0_0_3_4_SubStatLabel", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_4_SubStatLabel));
        SpecialControlHandler.Add("g25_3_0_0_3_5_SubStatValue", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_5_SubStatValue));
        SpecialControlHandler.Add("g25_3_0_0_4_0_Desc", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_4_0_Desc));

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The close button is bound by the method name string "OnBackButton", so this string must
        // be kept in step if that method is renamed.
        EventButtonAdder("g25_3_0_0_0_CloseBtn", "OnBackButton");
    }

    string Onxxx_g25_3_0_0_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder SB = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                long TID = pItem.GetItemTID();
                
                long RarityGID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", TID);
                // The colour comes from a grade looked up by template ID, so items sharing a
                // template get the same name colour.
                long Grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);

                string sItemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", pItem.GetItemTID());

                // Output has the form colour tag, name, "[-]", which NGUI labels read as coloured
                // text followed by a return to the previous colour.
                SB.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(Grade));
                SB.Append(sItemName);
                SB.Append("[-]");
            }
        }

        return SB.ToString();
    }

    string Onxxx_g25_3_0_0_2_2_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder SB = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                long TID = pItem.GetItemTID();
                
                long RarityGID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", pItem.GetItemTID());
                long Grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);

                // Unlike the grade, the item type is looked up by the unique ID in keyValue.
                long nItemType = CSItemBasicInfo.Instance.GetItemType(keyValue);

                SB.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(Grade));
                SB.Append(CSItemBasicInfo.Instance.GetItemTypeString(nItemType));
                SB.Append("[-]");
            }
        }

        return SB.ToString();
    }

    string Onxxx_g25_3_0_0_2_3_Equip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Equip = string.Empty;

        if (keyValue > 0)
        {
            // The commander owning this item is looked up from the item's unique ID, and its name
            // is added after a localized prefix.
            long cmdID = CSPlayer.Instance.GetCmdIDbyItemEID_All(keyValue);
            Equip = CSUtils.GetLocalString("CSG25_3__1") + CSCMDBasicInfo.Instance.GetCMDName(cmdID);
        }        

        return Equip;
    }

    string Onxxx_g25_3_0_0_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string Grade = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                // The rarity background depends only on the template ID, read here straight from
                // the item.
                Grade = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(pItem.GetItemTID());                
            }
        }

        return Grade;
    }

    string Onxxx_g25_3_0_0_2_0_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string Icon = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                Icon = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", pItem.GetItemTID());
            }
        }

        return Icon;
    }

    string Onxxx_g25_3_0_0_2_0_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            // Stars are drawn only when the control has a UIGrid; without one, or without the
            // item, any existing stars stay as they are.
            UIGrid pUIGrid = cgo.GetComponent<UIGrid>();
            if (pUIGrid != null)
            {
                LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
                if (pItem != null)
                {
                    long Grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(pItem.GetItemTID());
                    long Awaken = CSItemBasicInfo.Instance.GetItemAwakening_TID(pItem.GetItemTID());
                    // The grade is passed for both grade arguments, with awakening read by
                    // template ID like the grade.
                    TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, Grade, Grade, Awaken, new Vector2(10, 10), 7);
                    // Makes the NGUI grid lay out the new sprites again on its next update.
                    pUIGrid.repositionNow = true;
                }
            }
        }
        else
        {
            // With no item ID the star sprites are removed, so an empty panel shows no leftover
            // grade.
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }
        
        return string.Empty;
    }

    string Onxxx_g25_3_0_0_2_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder SB = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                long enchant = 0;
                // The value read with key 6 is used as the enchant level, the same key the ability
                // and sub-stat handlers read.
                pItem.GetData(6, out enchant);

                // Only a positive enchant level produces text; for example level 5 yields the
                // grade colour tag, then "+5", then "[-]".
                if (enchant > 0)
                {
                    long TID = pItem.GetItemTID();

                    long RarityGID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", TID);
                    long Grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);

                    string sItemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", pItem.GetItemTID());

                    SB.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(Grade));
                    SB.Append("+"+enchant.ToString());
                    SB.Append("[-]");
                }                
            }
        }

        return SB.ToString();
    }

    string Onxxx_g25_3_0_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Ability = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                // Only eLabel gets an initial value; Label is set by the out parameter of the call
                // below.
                string Label, eLabel = string.Empty;
                long TID = pItem.GetItemTID();
                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(TID, out Label, out eLabel);

                Ability = Label;
                // The second line is added only when a second ability name exists, so one ability
                // gives one line and two give "Label\neLabel".
                if (!string.IsNullOrEmpty(eLabel))
                {
                    Ability = Ability + "\n" + eLabel;
                }
            }
        }

        return Ability;
    }


    string Onxxx_g25_3_0_0_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Amount = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                string Value, eValue = string.Empty;
                long TID = pItem.GetItemTID();
                long nEnchantLv = 0;
                // The enchant level is passed to the ability lookup, so the value shown reflects
                // the item's current enchant.
                pItem.GetData(6, out nEnchantLv);
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(TID, nEnchantLv, out Value, out eValue);

                Amount = Value;
                if (!string.IsNullOrEmpty(eValue))
                {
                    Amount = Amount + "\n" + eValue;
                }
            }
        }

        return Amount;
    }

    /// <summary>
    /// Returns only the second ability name from the same lookup, or an empty string when there is
    /// none.
    /// </summary>
    string Onxxx_g25_3_0_0_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Ability = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                string Label, eLabel = string.Empty;
                long TID = pItem.GetItemTID();
                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(TID, out Label, out eLabel);

                Ability = eLabel;
            }
        }

        return Ability;
    }

    /// <summary>
    /// Returns only the second ability value at the item's enchant level, without the first value.
    /// </summary>
    string Onxxx_g25_3_0_0_3_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Amount = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                string Value, eValue = string.Empty;
                long TID = pItem.GetItemTID();
                long nEnchantLv = 0;
                pItem.GetData(6, out nEnchantLv);
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(TID, nEnchantLv, out Value, out eValue);
                
                Amount = eValue;
            }
        }

        return Amount;
    }


    string Onxxx_g25_3_0_0_3_4_SubStatLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Contents = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                // Checks effect indexes 1 to 4.
                for (int i = 1; i < 5; ++i)
                {
                    string Label = CSItemBasicInfo.Instance.GetItemPlusEffectName(pItem, i);
                    Contents += Label;

                    // A newline follows each non-empty name except at index 4, so names "A", "",
                    // "B", "C" give "A\nB\nC" with no blank line for the empty slot.
                    if (i != 5 - 1 && !string.IsNullOrEmpty(Label))
                    {
                        Contents += "\n";
                    }
                }
            }
        }

        UILabel pUIlabel = cgo.GetComponent<UILabel>();
        if (pUIlabel != null)
        {
            if (string.IsNullOrEmpty(Contents))
            {
                // With no sub-stat text the label is shrunk to font size 1; otherwise it uses size
                // 16.
                pUIlabel.fontSize = 1;
            }
            else
            {
                pUIlabel.fontSize = 16;
            }
        }

        return Contents;
    }

    string Onxxx_g25_3_0_0_3_5_SubStatValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Contents = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                long nEnchantLv = 0;
                pItem.GetData(6, out nEnchantLv);

                for (int i = 1; i < 5; ++i)
                {
                    // The amount depends on the enchant level, for the same indexes 1 to 4 that
                    // the sub-stat label handler uses.
                    float amount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(pItem, nEnchantLv, i);
                    if(amount != 0)
                    {
                        string variableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(pItem, i);
                        // The raw amount is converted through the effect's variable name, and the
                        // zero checks below test this converted value.
                        amount = CSItemBasicInfo.Instance.GetItemAbilityValue(variableName, amount);
                        // "#,0.0" always shows one decimal with group separators, so 1234.56 gives
                        // "1,234.6", and a percent variable with 12.5 gives "12.5%".
                        Contents += amount.ToString("#,0.0");
                        if(CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(variableName))
                        {
                            Contents += "%";
                        }
                    }

                    // A newline follows each non-zero amount except at index 4, which keeps these
                    // lines aligned with the sub-stat names when the same indexes are empty.
                    if (i != 5 - 1 && amount!= 0)
                    {
                        Contents += "\n";
                    }
                }
            }
        }

        UILabel pUIlabel = cgo.GetComponent<UILabel>();
        if (pUIlabel != null)
        {
            // Same font size rule as the sub-stat label, so both columns shrink together when the
            // item has no sub-stats.
            if (string.IsNullOrEmpty(Contents))
            {
                pUIlabel.fontSize = 1;
            }
            else
            {
                pUIlabel.fontSize = 16;
            }
        }

        return Contents;
    }


    string Onxxx_g25_3_0_0_4_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Effect = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent pItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (pItem != null)
            {
                // The description is looked up by the item's unique ID, which equals keyValue
                // here, rather than by its template ID.
                Effect = CSItemBasicInfo.Instance.GetItemDesc(pItem.GetItemUID());
            }
        }
        
        return Effect;
    }

    /// <summary>
    /// NONE centres the window at the origin and USER_INFO offsets it by a fixed amount; other
    /// window types leave its position unchanged, and nothing happens if the window control is not
    /// found.
    /// </summary>
    public void OnOpenUI(CSEnum.ITEMINFO_WINDOW_TYPE a_Type)
    {
        Transform tWnd = GetUIGameObject("g25_3_0_Window");
        if (null != tWnd)
        {
            switch (a_Type)
            {
                case CSEnum.ITEMINFO_WINDOW_TYPE.NONE:
                    {
                        tWnd.localPosition = new Vector3(0f, 0f, 0f);
                    }
                    break;

                case CSEnum.ITEMINFO_WINDOW_TYPE.USER_INFO:
                    {
                        tWnd.localPosition = new Vector3(55f, 35f, 0f);
                    }
                    break;
            }
        }
    }
}
