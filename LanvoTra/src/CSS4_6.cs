/*
 * Fills an item tooltip from one item TID. Each named control gets a handler that returns an icon
 * name or a text, read from the Item table (or, for the name, from CSItemBasicInfo). The
 * background button closes the window. Every handler reads the TID from a_KeyValue, ignores its
 * other inputs and returns an empty string for a TID of 0 or below.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item tooltip by item TID (key value), as the reward lists open it: the item's icon, name, type,
/// rarity and description from the Item table; a touch on the background closes it.
/// </summary>
public class CSS4_6 : UIManager2
{
    /// <summary>
    /// The background button is bound by its method name given as a string, so renaming
    /// OnClick_s4_6_0_BG needs this string changed as well.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s4_6_1_1_Icon", Onxxx_s4_6_1_1_Icon);
        SpecialControlHandler.Add("s4_6_1_2_Name", Onxxx_s4_6_1_2_Name);
        SpecialControlHandler.Add("s4_6_1_3_Type", Onxxx_s4_6_1_3_Type);
        SpecialControlHandler.Add("s4_6_1_4_Rarity", Onxxx_s4_6_1_4_Rarity);
        SpecialControlHandler.Add("s4_6_1_5_Desc", Onxxx_s4_6_1_5_Desc);
        EventButtonAdder("s4_6_0_BG", "OnClick_s4_6_0_BG");
    }

    private void OnClick_s4_6_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

    /// <summary>
    /// Only this handler sets ImageName, so its result is the ITEM_ICON cell; a TID of 0 gives
    /// string.Empty without any table read.
    /// </summary>
    private string Onxxx_s4_6_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return a_KeyValue > 0 ? CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", a_KeyValue) : string.Empty;
    }

    private string Onxxx_s4_6_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return a_KeyValue > 0 ? CSItemBasicInfo.Instance.GetItemName_TID(a_KeyValue) : string.Empty;
    }

    private string Onxxx_s4_6_1_3_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Type, rarity and description each read one Item column through GetKoreanName.
        return a_KeyValue > 0 ? CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", a_KeyValue) : string.Empty;
    }

    private string Onxxx_s4_6_1_4_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return a_KeyValue > 0 ? CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", a_KeyValue) : string.Empty;
    }

    private string Onxxx_s4_6_1_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return a_KeyValue > 0 ? CSVDataParser.Instance.GetKoreanName("Item", "ITEM_DESC", a_KeyValue) : string.Empty;
    }
}
