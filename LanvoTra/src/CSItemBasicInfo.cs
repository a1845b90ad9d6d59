/*
 * Answers item questions for the client UI by reading rows of the Item, ItemPlusProperty,
 * ItemPlusType, ItemManagement, ItemEquipPosition, ItemDrop and CommanderTID tables through
 * CSVDataParser.Instance, and by reading the item components that CSPlayer.Instance returns for
 * owned items. Most lookups come in pairs: a UID form resolves the owned item to its TID through
 * GetItemTID and defers to a TID form, which returns 0, an empty string or false when the id is
 * not positive or not found. Item stats start in the Item row's property columns, are scaled by
 * GetStrengthenRateValue at the enchant level, and are turned into display text or percent values
 * by IsItemAbilityVariablePercent and GetItemAbilityValue. Cost formulas for strengthening and
 * improving, grade and rarity colors, sprite names, tooltips and the drop preview built by
 * GetDropItemList complete the class. The class caches no table data; its only shared state is the
 * Instance object and its public color fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;
public class CSItemBasicInfo
{
	#region Common
	private bool IsInit = false;
	/// <summary>
	/// Backing store for Instance; stays null until the first read of Instance.
	/// </summary>
	private static CSItemBasicInfo instance;

	public CSItemBasicInfo()
	{

	}

	/// <summary>
	/// Creates the shared object on the first read and returns that same object on every later
	/// read. The constructor is public, so code that calls new gets a separate object with its own
	/// copy of the color fields, and Instance does not see changes made to it.
	/// </summary>
	public static CSItemBasicInfo Instance
	{
		get
		{
			if (instance == null)
				instance = new CSItemBasicInfo();

			return instance;
		}
	}
	#endregion Common

	#region Grade Colors
	/// <summary>
	/// Seven tier colors, written as byte/255 so each channel is a float from 0 to 1, as
	/// UnityEngine.Color expects; GetItemGradeColorOld picks one of them by grade band. These are
	/// public instance fields, so a change made through Instance affects every later caller.
	/// </summary>
	public Color m_ItemColorOfGeneral = new Color(192.0f / 255.0f, 177.0f / 255.0f, 141.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfQuality = new Color(94.0f / 255.0f, 168.0f / 255.0f, 79.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfNamed = new Color(55.0f / 255.0f, 126.0f / 255.0f, 234.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfRare = new Color(248.0f / 255.0f, 179.0f / 255.0f, 58.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfLegend = new Color(224.0f / 255.0f, 48.0f / 255.0f, 61.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfSet = new Color(176.0f / 255.0f, 91.0f / 255.0f, 234.0f / 255.0f, 255.0f / 255.0f);
	public Color m_ItemColorOfMix = new Color(255.0f / 255.0f, 40.0f / 255.0f, 190.0f / 255.0f, 255.0f / 255.0f);

	/// <summary>
	/// One string per tier in a braced color-markup form, named to match the Color fields above.
	/// </summary>
	public string m_ItemHexColorOfGeneral = "{C C0B190FF}";
	public string m_ItemHexColorOfQuality = "{C 5EA84FFF}";
	public string m_ItemHexColorOfNamed = "{C 377EEAFF}";
	public string m_ItemHexColorOfRare = "{C F8B33AFF}";
	public string m_ItemHexColorOfLegend = "{C E0303DFF}";
	public string m_ItemHexColorOfSet = "{C B05BEAFF}";
	public string m_ItemHexColorOfMix = "{C FF28BEFF}";

	/// <summary>
	/// The same seven tiers as Unity rich-text opening tags; text that uses one of them needs a
	/// matching closing color tag.
	/// </summary>
	public string m_ItemHexColorOfGeneralByhtml = "<color=#c0b190ff>";
	public string m_ItemHexColorOfQualityByhtml = "<color=#5ea84fff>";
	public string m_ItemHexColorOfNamedByhtml = "<color=#377eeaff>";
	public string m_ItemHexColorOfRareByhtml = "<color=#f8b33aff>";
	public string m_ItemHexColorOfLegendByhtml = "<color=#e0303dff>";
	public string m_ItemHexColorOfSetByhtml = "<color=#b05beaff>";
	public string m_ItemHexColorOfMixByhtml = "<color=#ff28beff>";

	/// <summary>
	/// Maps a grade number onto the seven tier colors in bands of ten: up to 10 gives General, 11
	/// to 20 Quality, and so on up to 61 to 70 for Mix. Zero and negative grades fall into the
	/// first band, and anything above 70 also falls back to General, so 35 gives Rare and 71 gives
	/// General.
	/// </summary>
	public Color GetItemGradeColorOld(long gradeNum)
	{
		if (gradeNum <= 10)
		{
			return this.m_ItemColorOfGeneral;
		}
		else if (gradeNum <= 20)
		{
			return this.m_ItemColorOfQuality;
		}
		else if (gradeNum <= 30)
		{
			return this.m_ItemColorOfNamed;
		}
		else if (gradeNum <= 40)
		{
			return this.m_ItemColorOfRare;
		}
		else if (gradeNum <= 50)
		{
			return this.m_ItemColorOfLegend;
		}
		else if (gradeNum <= 60)
		{
			return this.m_ItemColorOfSet;
		}
		else if (gradeNum <= 70)
		{
			return this.m_ItemColorOfMix;
		}

		return this.m_ItemColorOfGeneral;
	}
    #endregion Gard Colors

    #region Item Type 및 Grade
    /// <summary>
    /// Accepts the six codes that IsEquipType accepts plus the seven codes that IsJewelItem
    /// accepts, so it is true exactly when either of those is true. Any other value, including the
    /// 0 read for an unknown item, gives false.
    /// </summary>
    public bool IsEquipable(long a_ItemType)
    {
        if (a_ItemType == 10
            || a_ItemType == 20
            || a_ItemType == 30
            || a_ItemType == 40
            || a_ItemType == 50
            || a_ItemType == 60

            || a_ItemType == 110
            || a_ItemType == 130
            || a_ItemType == 120
            || a_ItemType == 140
            || a_ItemType == 150
            || a_ItemType == 160
            || a_ItemType == 170
        )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts the six codes that IsItemType_Weapon through IsItemType_Accessory each test, so it
    /// agrees with IsExistEquipItemType for every input.
    /// </summary>
    public bool IsEquipType(long a_ItemType)
    {
        if (a_ItemType == 10
            || a_ItemType == 20
            || a_ItemType == 30
            || a_ItemType == 40
            || a_ItemType == 50
            || a_ItemType == 60
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts 1, 2 and 70; IsOverlapableType accepts these three plus 80, so every material type
    /// is also overlapable.
    /// </summary>
    public bool IsMaterialType(long a_ItemType)
    {
        if (a_ItemType == 1
            || a_ItemType == 2
            || a_ItemType == 70)
        {
            return true;
        }

        return false;
    }

    //특이 예외가 걸려 있어서 사용하지 말것
    public CSEnum.ITEM.USE_TYPE GetItemUseType(long a_ItemTID)
    {
        // Starts at NONE, so a non-positive TID, an unmatched detail type, or a random box without
        // a positive ITEM_RANDOMBOX entry all return NONE. The two specific TIDs are checked
        // before any table lookup, so they win even when their detail type would map to something
        // else.
        CSEnum.ITEM.USE_TYPE itemUseType = CSEnum.ITEM.USE_TYPE.NONE;
        if (a_ItemTID > 0)
        {
            if (a_ItemTID == 73024)
            {
                itemUseType = CSEnum.ITEM.USE_TYPE.USER_NAME;
            }
            else if (a_ItemTID == 73026)
            {
                itemUseType = CSEnum.ITEM.USE_TYPE.GUILD_NAME;
            }
            else
            {
                long detailType = GetItemDetailType_TID(a_ItemTID);
                if (detailType == 76)
                {
                    // Detail type 76 alone is not enough: the item's ITEM_RANDOMBOX column must
                    // also be positive, otherwise the result stays NONE. Detail type 77 needs no
                    // second check.
                    long randomBox = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RANDOMBOX", a_ItemTID);
                    if (randomBox > 0)
                    {
                        itemUseType = CSEnum.ITEM.USE_TYPE.RANDOM_BOX;
                    }
                }
                else if (detailType == 77)
                {
                    itemUseType = CSEnum.ITEM.USE_TYPE.GIFT_BOX;
                }
            }
        }
        return itemUseType;
    }

    /// <summary>
    /// True whenever GetItemUseType reports anything other than NONE, so this method inherits that
    /// method's special TID cases and its table lookups.
    /// </summary>
    public bool IsConsumeItem(long a_ItemTID)
    {
        bool isConsume = false;

        CSEnum.ITEM.USE_TYPE itemUseType = this.GetItemUseType(a_ItemTID);
        if (itemUseType != CSEnum.ITEM.USE_TYPE.NONE)
        {
            isConsume = true;
        }

        return isConsume;
    }

    /// <summary>
    /// Reads ITEM_TYPE for the TID and defers to IsOverlapableType.
    /// </summary>
    public bool IsOverlapableType_BYTID(long a_ItemTID)
    {
        long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", a_ItemTID);
        if (IsOverlapableType(itemType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for 1, 2, 70 and 80, which are the material codes from IsMaterialType plus 80.
    /// </summary>
    public bool IsOverlapableType(long a_ItemType)
    {
        if (a_ItemType == 1
            || a_ItemType == 2
            || a_ItemType == 70
            || a_ItemType == 80)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Casts the enum to its numeric code so that both overloads share one list of material codes.
    /// </summary>
    public bool IsMaterialType(LanvoTra.ItemType a_itemType)
    {
        return IsMaterialType((long)a_itemType);
    }
    #endregion Item Type 및 Grade


    /// <summary>
    /// Reads ITEM_GRADE for the TID and maps it through the ten-wide bands of GetItemGradeColorOld,
    /// not through the grade-to-rarity table that GetItemGradeColor uses.
    /// </summary>
    public Color GetItemColor(long OriginID)
    {
        long gradeNum = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", OriginID);
        return GetItemGradeColorOld(gradeNum);
    }

	/// <summary>
	/// Returns false for every item type.
	/// </summary>
	public bool isLockGemSlot(LanvoTra.ItemType itemType)
    {
		return false;
    }

    /// <summary>
    /// True when any one of the six single-code tests below matches, that is, for 10, 20, 30, 40,
    /// 50 or 60.
    /// </summary>
    public bool IsExistEquipItemType(long a_ItemType)
    {
        if (IsItemType_Weapon(a_ItemType) ||
            IsItemType_Armor(a_ItemType) ||
            IsItemType_Vehicle(a_ItemType) ||
            IsItemType_Cape(a_ItemType) ||
            IsItemType_Helmet(a_ItemType) ||
            IsItemType_Accessory(a_ItemType)
           )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each of the six IsItemType_ tests below matches exactly one code, in steps of ten from 10 to
    /// 60.
    /// </summary>
    public bool IsItemType_Weapon(long a_ItemType)
    {
        if (a_ItemType == 10)
        {
            return true;
        }

        return false;
    }

    public bool IsItemType_Armor(long a_ItemType)
    {
        if (a_ItemType == 20)
        {
            return true;
        }

        return false;
    }

    public bool IsItemType_Vehicle(long a_ItemType)
    {
        if (a_ItemType == 30)
        {
            return true;
        }

        return false;
    }
    
    public bool IsItemType_Cape(long a_ItemType)
    {
        if (a_ItemType == 40)
        {
            return true;
        }

        return false;
    }

    public bool IsItemType_Helmet(long a_ItemType)
    {
        if (a_ItemType == 50)
        {
            return true;
        }

        return false;
    }

    public bool IsItemType_Accessory(long a_ItemType)
    {
        if (a_ItemType == 60)
        {
            return true;
        }

        return false;
    }

    #region strengthen

    //강화 소모골드 공식 (CSItemInformationComponentBase에도 로직 있음)
    public int GetBasicValOfStrength(LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade)
    {
        // Starts at 5, and that value is kept only when the grade is not one of the listed cases;
        // in that case a debug build also logs the bad grade. The listed grades give the squares
        // 1, 4, 9, 16, 25 and 36, with Rare and Set sharing 16.
        int basic = 5;

        switch (itemGrade)
        {
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_General:
            {
                basic = 1;
            }
            break;
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Quality:
            {
                basic = 4;
            }
            break;
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Named:
            {
                basic = 9;
            }
            break;
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Rare:
		case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Set:
            {
                basic = 16;
            }
            break;
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend:
            {
                basic = 25;
            }
            break;
        case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix:
            {
                basic = 36;
            }
            break;
        default:
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("CriticalError 아이템 grade이 잘못 들어 갔음 " + itemGrade);
                }
            }
            break;
        }

        return basic;
    }

    //EnchangeLv에 0을 넣으면 현재 레벨에서 강화 할때
    //1을 넣으면 현재 레벨에서 2강을 만들기 위해서 요구되는값 + 
    public long GetACCReqSilverOnStrengthenItem(long EnchangeLv, LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade)
    {
        // Sums the per-step cost of every step from level 0 up to EnchangeLv - 1, which gives the
        // total paid to reach EnchangeLv from scratch. For a General item with EnchangeLv 2 that
        // is 60 + 60 = 120; a level of 0 or below skips the loop and gives 0.
        long acconStrengthenItem = 0;

        for (int i = 0; i < EnchangeLv; i++)
        {
            acconStrengthenItem = acconStrengthenItem + GetStrengthItemSilverValue(itemGrade, i);
        }
        
        return acconStrengthenItem;
    }

    /// <summary>
    /// Cost of one strengthening step from CurLevel to CurLevel + 1. It squares the target level
    /// and divides by 200 to get a slope, raises the slope to at least 0.48, takes 20 + level ×
    /// slope, multiplies by the grade's base value, truncates to int and then triples.
    /// </summary>
    public long GetStrengthItemSilverValue(LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade, long CurLevel)
    {
        float cur = CurLevel + 1;        

        int basic = GetBasicValOfStrength(itemGrade);
        
        // The 0.48 floor applies for targets 1 through 9 (9 × 9 / 200 = 0.405). From target 10
        // upward (10 × 10 / 200 = 0.5) the quadratic term takes over.
        float slop = ((cur * cur) / 200);
        if (slop < 0.48)
        {
            slop = 0.48f;
        }
        // The int cast truncates before the tripling. For Named (base value 9) at CurLevel 9,
        // target 10: (20 + 10 × 0.5) × 9 = 225, and 225 × 3 = 675. For General at CurLevel 0: (20
        // + 0.48) × 1 = 20.48, truncated to 20, and 20 × 3 = 60.
        int silver = (int)((20.0 + (cur * slop)) * basic) * 3;
        
        return silver;
    }
    #endregion

    #region Item Power

    /// <summary>
    /// 강화레벨에 따른 아이템 능력값을 가져온다.
    /// </summary>
    /// <param name="a_EnchantLV">강화 레벨 (CMD_BONEINT_...) 만약 a_ItemUID의 강화단계로 정보를 가져오고 싶으면 uid로 만든 Tid의 강화레벨을 넣으면 된다.</param>
    public bool GetStringNameOfTableItemPower(long a_ItemTID, long a_EnchantLV, out string FirstValue, out string SecondValue)
    {
        // Walks every ItemPlusProperty key in GetKeyList order. For each property whose Item
        // column is positive for this TID, it builds "<localized name> : <value>". The first
        // property that IsAddableEnhancedValue accepts goes into FirstValue; every other property
        // goes into SecondValue, joined with ", ". The return value is true only when the first
        // entry placed in SecondValue is itself an addable field. If a non-addable property comes
        // first, it goes to SecondValue and FirstValue stays empty until an addable one appears.
        long itemTID = a_ItemTID;
        long enchantLV = a_EnchantLV;

        FirstValue = string.Empty;
        SecondValue = string.Empty;

        // The table handle and its key list are fetched once and reused for every property in the
        // loop.
        LanvoTra.CSVStream ippTable = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");

        bool isData = false;
        bool isAdditional = false;
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        System.Text.StringBuilder valueMsg = new System.Text.StringBuilder();
        
        string strT1 = string.Empty;

        System.Collections.Generic.List<string> list = ippTable.GetKeyList();
        for (int i = 0, n = list.Count; i < n; ++i)
        {
            string tagkey = list[i];

            // Setting Length to 0 reuses one builder on each pass. str then holds the property's
            // Item column name, which also serves as the key for the percent check and the addable
            // check.
            str.Length = 0;
            str.Append(ippTable.GetStringData(tagkey, "IPP_ENGNAME"));

            long subitemValue = CSVDataParser.Instance.GetCSVIntData("Item", str.ToString(), itemTID);
            if (subitemValue > 0)
            {
                valueMsg.Length = 0;

                // The table key is parsed to a number so the localized IPP_KORNAME can be looked
                // up from the same row.
                long itemGIID = LanvoTra.CSVStream.GetInt(tagkey);
                
                valueMsg.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", itemGIID));
                valueMsg.Append(" ");

                // Only the five addable fields are scaled by the enchant rate here; other
                // properties show their unenchanted table value. With ITEM_ADD_IMPROVE 1.5 at
                // level 2, a value of 100 becomes 100 × 2.25 = 225, truncated to long.
                if (enchantLV > 0 && IsAddableEnhancedValue(str.ToString()))
                {
                    double EnchantLv_result = this.GetStrengthenRateValue(itemTID, enchantLV);
                    subitemValue = (long)(subitemValue * EnchantLv_result);
                }

                // Percent properties are shown after GetItemAbilityValue divides them, so a raw
                // ITEM_EQP_CRI value of 55 is shown as 5.5%.
                if (IsItemAbilityVariablePercent(str.ToString()))
                {
                    float ItemAbilityValue = GetItemAbilityValue(str.ToString(), subitemValue);
                    valueMsg.Append(": ");
                    valueMsg.Append(ItemAbilityValue);
                    valueMsg.Append("%");
                }
                else
                {
                    valueMsg.Append(": ");
                    valueMsg.Append(subitemValue);
                }



                // isData makes sure only the first addable property lands in FirstValue. The check
                // SecondValue == string.Empty finds the first entry for the second slot, because
                // every valueMsg contains at least ": ".
                if (isData == false && IsAddableEnhancedValue(str.ToString()))
                {
                    FirstValue = valueMsg.ToString();
                    isData = true;
                }
                else if (SecondValue == string.Empty)
                {
                    if (IsAddableEnhancedValue(str.ToString()))
                    {
                        isAdditional = true;
                    }

                    strT1 = str.ToString();
                    SecondValue = valueMsg.ToString();
                }
                else
                {
                    strT1 = str.ToString();
                    SecondValue = SecondValue + ", " + valueMsg.ToString();
                }
            }
        }

        list = null;
        ippTable = null;
        return isAdditional;
    }



    /// <summary>
    /// Same walk as GetStringNameOfTableItemPower, but for an owned item component. The TID and
    /// enchant level come from the component, every property is scaled when the level is positive,
    /// and the first two positive properties fill FirstValue and SecondValue. It returns true and
    /// stops as soon as it finds the second one; with fewer than two it returns false.
    /// </summary>
    public bool GetStringNameOfItemPower(LanvoTra.PlayerData.ItemComponent a_Item, out string FirstValue, out string SecondValue)
    {
        long a_ItemTID = 0;
        long a_EnchantLV = 0;
        a_Item.GetData((long)ItemEnum.ItemComponent_TID, out a_ItemTID);
        // Field 6 is the same field that GetItemCurEnchantLV reads as the enchant level.
        a_Item.GetData(6, out a_EnchantLV);

        FirstValue = string.Empty;
        SecondValue = string.Empty;

        LanvoTra.CSVStream ippTable = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");
        
        bool isData = false;
        bool isAdditional = false;
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        System.Text.StringBuilder valueMsg = new System.Text.StringBuilder();



        string strT1 = string.Empty;
        
        System.Collections.Generic.List<string> list = ippTable.GetKeyList();
        for (int i = 0, n = list.Count; i < n; ++i)
        {
            string tagkey = list[i];
            
            str.Length = 0;
            str.Append(ippTable.GetStringData(tagkey, "IPP_ENGNAME"));

            long subitemValue = CSVDataParser.Instance.GetCSVIntData("Item", str.ToString(), a_ItemTID);

            long TotalValue = 0;
            if (subitemValue > 0)
            {
                valueMsg.Length = 0;

                long itemGIID = LanvoTra.CSVStream.GetInt(tagkey);

                valueMsg.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", itemGIID));
                valueMsg.Append(" ");

                // Scaling applies to every property here, not only the addable ones. If
                // ITEM_ADD_IMPROVE is 0 or below, GetStrengthenRateValue returns 0 and every
                // enchanted value shown becomes 0.
                if (a_EnchantLV > 0)
                {
                    var EnchantLv_result = this.GetStrengthenRateValue(a_ItemTID, a_EnchantLV);                    
                    TotalValue = (long)(subitemValue * EnchantLv_result);

                    if (IsItemAbilityVariablePercent(str.ToString()))
                    {
                        float ItemAbilityValue = GetItemAbilityValue(str.ToString(), TotalValue);
                        valueMsg.Append(": ");
                        valueMsg.Append(ItemAbilityValue);
                        valueMsg.Append("%");
                    }
                    else
                    {
                        valueMsg.Append(": ");
                        valueMsg.Append(TotalValue);
                    }
                }
                else
                {
                    if (IsItemAbilityVariablePercent(str.ToString()))
                    {
                        float ItemAbilityValue = GetItemAbilityValue(str.ToString(), subitemValue);
                        valueMsg.Append(": ");
                        valueMsg.Append(ItemAbilityValue);
                        valueMsg.Append("%");
                    }
                    else
                    {
                        valueMsg.Append(": ");
                        valueMsg.Append(subitemValue);
                    }
                }

                // The loop returns right after the second property, so later properties are never
                // shown.
                if (isData == false)
                {
                    FirstValue = valueMsg.ToString();
                    isData = true;
                }
                else
                {
                    strT1 = str.ToString();
                    SecondValue = valueMsg.ToString();
                    isAdditional = true;
                    return isAdditional;
                }
            }
        }

        list = null;
        ippTable = null;
        return isAdditional;
    }
    
    /// <summary>
    /// Lists the five Item columns that get enchant scaling in GetStringNameOfTableItemPower. The
    /// match is exact and case-sensitive; any other name gives false.
    /// </summary>
    public bool IsAddableEnhancedValue(string FieldName)
    {
        if (FieldName == "ITEM_EQP_TATK")
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_TDEF")
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_PATK")
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_PDEF")
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_MAX_FORCE")
        {
            return true;
        }
                                                                                                                  
        return false;
    }

    /// <summary>
    /// Resolves the owned UID to its TID and returns that item's localized ITEM_STRTYPE. A
    /// non-positive or unowned UID gives an empty string, because GetItemTID then returns 0.
    /// </summary>
    public string GetItemStrTypeNameUID(long a_ItemUID)
    {
        string strTypeName = string.Empty;

        if (a_ItemUID > 0)
        {
            strTypeName = GetItemStrTypeNameTID(GetItemTID(a_ItemUID));
        }

        return strTypeName;
    }

    /// <summary>
    /// Localized ITEM_STRTYPE text from the TID's Item row; empty for a non-positive TID.
    /// </summary>
    public string GetItemStrTypeNameTID(long a_ItemTID)
    {
        string strTypeName = string.Empty;

        if (a_ItemTID > 0)
        {
            strTypeName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", a_ItemTID);
        }

        return strTypeName;
    }

    /// <summary>
    /// UID form of GetItemRarityBGNameTID; empty when the UID is not positive or not among the
    /// player's items.
    /// </summary>
    public string GetItemRarityBGNameUID(long a_ItemUID)
    {
        string rarityName = string.Empty;

        if (a_ItemUID > 0)
        {
            rarityName = GetItemRarityBGNameTID(GetItemTID(a_ItemUID));
        }

        return rarityName;
    }

    /// <summary>
    /// Reads ITEM_RARITY and maps it to a background sprite name through GetRarityBGString.
    /// </summary>
    public string GetItemRarityBGNameTID(long a_ItemTID)
    {
        string rarityName = string.Empty;

        if (a_ItemTID > 0)
        {
            long rarity = GetItemRarity_TID(a_ItemTID);

            rarityName = GetRarityBGString(rarity);
        }

        return rarityName;
    }

    /// <summary>
    /// Casts the raw rarity to RARITY_TYPE. NONE and values with no case return an empty string, so
    /// callers should treat an empty result as "no background".
    /// </summary>
    public string GetRarityBGString(long a_Rarity)
    {
        string rarityBGString = string.Empty;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NONE:              rarityBGString = string.Empty;              break;
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            rarityBGString = CSReadOnly.DEF_NAME_UI_1391;            break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              rarityBGString = CSReadOnly.DEF_NAME_UI_1392;              break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              rarityBGString = CSReadOnly.DEF_NAME_UI_1393;              break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              rarityBGString = CSReadOnly.DEF_NAME_UI_1394;              break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            rarityBGString = CSReadOnly.DEF_NAME_UI_1395;            break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              rarityBGString = CSReadOnly.DEF_NAME_UI_1396;              break;
        }

        return rarityBGString;
    }

    /// <summary>
    /// Covers the same rarity cases as GetRarityBGString, returned as Unity colors with full alpha;
    /// NONE and unknown values keep the white default.
    /// </summary>
    public Color GetItemRarityColor(long a_Rarity)
    {
        Color rarityColor = Color.white;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            rarityColor = new Color(0.7f, 0.7f, 0.7f, 1);        break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              rarityColor = new Color(0.5f, 0.7f, 1, 1);           break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              rarityColor = new Color(0, 0, 1, 1);                 break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              rarityColor = new Color(1, 1, 0, 1);                 break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            rarityColor = new Color(1, 0, 0, 1);                 break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              rarityColor = new Color(1, 0, 1, 1);                 break;
        }

        return rarityColor;
    }

    /// <summary>
    /// Bracketed color tags per rarity, in the same form that GetItemGradeColorHEX returns and that
    /// GetRandomDropToolTip closes with "[-]". NONE and unknown values give an empty string, so no
    /// tag is emitted.
    /// </summary>
    public string GetItemRarityColorHEX(long a_Rarity)
    {
        string rarityColor = string.Empty;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            rarityColor = "[B2B2B2FF]";         break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              rarityColor = "[80B2FFFF]";         break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              rarityColor = "[FFFF00FF]";         break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              rarityColor = "[B058EAFF]";         break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            rarityColor = "[FF0000FF]";         break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              rarityColor = "[FF00FFFF]";         break;
        }

        return rarityColor;
    }

    /// <summary>
    /// Localized rarity label from CSUtils.GetLocalString; NONE and unknown rarities give an empty
    /// string.
    /// </summary>
    public string GetItemRarityString(long rarity)
    {
        string strRarity = string.Empty;
        switch ((CSEnum.ITEM.RARITY_TYPE)rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            strRarity = CSUtils.GetLocalString("CSItemBasicInfo__1");        break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              strRarity = CSUtils.GetLocalString("CSItemBasicInfo__2");              break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              strRarity = CSUtils.GetLocalString("CSItemBasicInfo__3");              break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              strRarity = CSUtils.GetLocalString("CSItemBasicInfo__4");              break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            strRarity = CSUtils.GetLocalString("CSItemBasicInfo__5");            break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              strRarity = CSUtils.GetLocalString("CSItemBasicInfo__6");              break;
        }

        return strRarity;
    }
    
    /// <summary>
    /// UID form of GetItemStrRarityStringTID; empty for a non-positive or unowned UID.
    /// </summary>
    public string GetItemStrRarityStringUID(long a_ItemUID)
    {
        string strRarityString = string.Empty;

        if (a_ItemUID > 0)
        {
            strRarityString = this.GetItemStrRarityStringTID(this.GetItemTID(a_ItemUID));
        }

        return strRarityString;
    }

    /// <summary>
    /// Reads the localized ITEM_STR_RARITY text stored on the Item row. GetItemRarityString, by
    /// contrast, derives the label from the numeric rarity.
    /// </summary>
    public string GetItemStrRarityStringTID(long a_ItemTID)
    {
        string strRarityString = string.Empty;

        if (a_ItemTID > 0)
        {
            strRarityString = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", a_ItemTID);
        }

        return strRarityString;
    }

    /// <summary>
    /// UID form of GetItemGradeBGNameTID; empty for a non-positive or unowned UID.
    /// </summary>
    public string GetItemGradeBGNameUID(long a_ItemUID)
    {
        string gradeName = string.Empty;

        if (a_ItemUID > 0)
        {
            gradeName = GetItemGradeBGNameTID(GetItemTID(a_ItemUID));
        }

        return gradeName;
    }

    /// <summary>
    /// Reads ITEM_GRADE and converts it with GetGradeBGString, so the sprite follows the
    /// grade-to-rarity table rather than the item's own ITEM_RARITY column.
    /// </summary>
    public string GetItemGradeBGNameTID(long a_ItemTID)
    {
        string gradeName = string.Empty;

        if (a_ItemTID > 0)
        {
            long grade = GetItemCurrGrade_TID(a_ItemTID);

            gradeName = GetGradeBGString(grade);
        }

        return gradeName;
    }

    /// <summary>
    /// Converts the grade with GetItemRarityByGrade, then picks the same sprites as
    /// GetRarityBGString. Grades outside 1 to 6 map to NONE and give an empty string.
    /// </summary>
    public string GetGradeBGString(long a_Grade)
    {
        string gradeBGString = string.Empty;

        CSEnum.ITEM.RARITY_TYPE rarity = CSEnum.ITEM.RARITY_TYPE.NONE;

        rarity = GetItemRarityByGrade(a_Grade);

        switch (rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NONE:          gradeBGString = string.Empty;               break;
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:        gradeBGString = CSReadOnly.DEF_NAME_UI_1391;                 break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:          gradeBGString = CSReadOnly.DEF_NAME_UI_1392;                   break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:          gradeBGString = CSReadOnly.DEF_NAME_UI_1393;                   break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:          gradeBGString = CSReadOnly.DEF_NAME_UI_1394;                   break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:        gradeBGString = CSReadOnly.DEF_NAME_UI_1395;                 break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:          gradeBGString = CSReadOnly.DEF_NAME_UI_1396;                   break;
        }

        return gradeBGString;
    }

    /// <summary>
    /// Grade-based twin of GetItemRarityColor: the grade goes through GetItemRarityByGrade first.
    /// Grade 3 maps to HIGH and gives (0.5, 0.7, 1, 1); grades 0 and 7 stay white.
    /// </summary>
    public Color GetItemGradeColor(long a_Grade)
    {
        Color gradeColor = Color.white;

        CSEnum.ITEM.RARITY_TYPE rarity = CSEnum.ITEM.RARITY_TYPE.NONE;

        rarity = this.GetItemRarityByGrade(a_Grade);

        switch (rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            gradeColor = new Color(0.7f, 0.7f, 0.7f, 1);        break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              gradeColor = new Color(0.5f, 0.7f, 1, 1);         break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              gradeColor = new Color(0, 0, 1, 1);          break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              gradeColor = new Color(1, 1, 0, 1);           break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            gradeColor = new Color(1, 0, 0, 1);           break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              gradeColor = new Color(1, 0, 1, 1);           break;
        }

        return gradeColor;
    }

    /// <summary>
    /// Grade-based twin of GetItemRarityColorHEX. An unmapped grade gives an empty string, so
    /// GetRandomDropToolTip then writes the grade and the closing "[-]" with no opening tag.
    /// </summary>
    public string GetItemGradeColorHEX(long a_Grade)
    {
        string gradeColor = string.Empty;

        CSEnum.ITEM.RARITY_TYPE rarity = CSEnum.ITEM.RARITY_TYPE.NONE;

        rarity = GetItemRarityByGrade(a_Grade);

        switch (rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:        gradeColor = "[B2B2B2FF]";               break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:          gradeColor = "[80B2FFFF]";                 break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:          gradeColor = "[FFFF00FF]";                 break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:          gradeColor = "[B058EAFF]";                   break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:        gradeColor = "[FF0000FF]";                 break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:          gradeColor = "[FF00FFFF]";                   break;
        }

        return gradeColor;
    }

    /// <summary>
    /// Grades 1 and 2 both map to NORMAL, and grades 3 to 6 step through HIGH, RARE, HERO and
    /// LEGEND. Every other value, including 0, negatives and 7 or more, maps to NONE.
    /// </summary>
    public CSEnum.ITEM.RARITY_TYPE GetItemRarityByGrade(long a_Grade)
    {
        CSEnum.ITEM.RARITY_TYPE rarity = CSEnum.ITEM.RARITY_TYPE.NONE;

        if (a_Grade == 1 || a_Grade == 2)                                   rarity = CSEnum.ITEM.RARITY_TYPE.NORMAL;
        else if (a_Grade == 3)                                              rarity = CSEnum.ITEM.RARITY_TYPE.HIGH;
        else if (a_Grade == 4)                                              rarity = CSEnum.ITEM.RARITY_TYPE.RARE;
        else if (a_Grade == 5)                                              rarity = CSEnum.ITEM.RARITY_TYPE.HERO;
        else if (a_Grade == 6)                                              rarity = CSEnum.ITEM.RARITY_TYPE.LEGEND;
        
        return rarity;
    }

    /// <summary>
    /// Builds the tooltip from the grade number wrapped in its color tag and closed with "[-]",
    /// followed by localized string CSItemBasicInfo__7, the type name from GetItemTypeString,
    /// CSItemBasicInfo__8 and CSItemBasicInfo__9. The assembled string goes through
    /// Myevan.Korean.ReplaceJosa before it is returned.
    /// </summary>
    public string GetRandomDropToolTip(long grade, long type)
    {
        var strBuilder = new StringBuilder();

        string strItemType = GetItemTypeString(type);
        string strItemGrade = string.Empty;

        strBuilder.Append(this.GetItemGradeColorHEX(grade));
        strBuilder.Append(grade);
        strBuilder.Append("[-]");

        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__7"));
        strBuilder.Append(strItemType);
        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__8"));

        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__9"));

        return Myevan.Korean.ReplaceJosa(strBuilder.ToString());
    }
    
    /// <summary>
    /// Same layout as GetRandomDropToolTip, but it opens with localized string CSItemBasicInfo__34
    /// instead of a colored grade.
    /// </summary>
    public string GetChanceRandomDropToolTip(long rarity, long type)
    {
        var strBuilder = new StringBuilder();

        string strItemType = GetItemTypeString(type);
        string strItemGrade = string.Empty;
        
        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__34"));
        strBuilder.Append(strItemType);
        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__8"));

        strBuilder.Append(CSUtils.GetLocalString("CSItemBasicInfo__9"));

        return Myevan.Korean.ReplaceJosa(strBuilder.ToString());
    }

    /// <summary>
    /// Only the six equipment base types get a localized name. NONE, CONSUME, MATERIAL,
    /// CONSUMPTION, ALL and any value outside the enum return an empty string, which leaves that
    /// part of the tooltips above blank.
    /// </summary>
    public string GetItemTypeString(long type)
    {
        string strItemType = string.Empty;
        switch ((CSEnum.ITEM.BASE_TYPE)type)
        {
            case CSEnum.ITEM.BASE_TYPE.NONE:
                {

                }
                break;
            case CSEnum.ITEM.BASE_TYPE.CONSUME:
                {

                }
                break;
            case CSEnum.ITEM.BASE_TYPE.MATERIAL:
                {

                }
                break;
            case CSEnum.ITEM.BASE_TYPE.WEAPON:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__10");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.ARMOR:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__11");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.VEHICLE:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__12");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.CAPE:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__13");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.HELMET:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__14");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.ACCESSORY:
                {
                    strItemType = CSUtils.GetLocalString("CSItemBasicInfo__15");
                }
                break;
            case CSEnum.ITEM.BASE_TYPE.CONSUMPTION:
                {

                }
                break;
            case CSEnum.ITEM.BASE_TYPE.ALL:
                {

                }
                break;
        }
        return strItemType;
    }

    /// <summary>
    /// 두 아이템의  기본 능력치(보석 제외)의 차이 (diffItemUID 아이템의 능력치 - srcItemUID 아이템의 능력치)
    /// 비교되는 아이템이 없는 경우 값을 0 으로 한다.
    /// </summary>
    public float GetItemBaseAbilityDiffValue( long srcItemUID, long diffItemUID)
    {
        float DiffValue = 0;
        float srcValue = 0;
        float diffValue = 0;

        LanvoTra.PlayerData.ItemComponent srcItem = CSPlayer.Instance.GetItemByUID(srcItemUID);
        if (srcItem != null)
        {
            string First;
			string Second;
            float fv;
			float sv;

            Instance.GetItemBaseAbilityVariableNameUID(srcItemUID, out First, out Second);

            long EnchantLV = Instance.GetItemCurEnchantLV(srcItemUID);
            
            Instance.GetItemBaseAbilityValue(srcItemUID, EnchantLV, out fv, out sv);
            if (fv != 0)
                srcValue = fv;

            // Slots are 1-based. GetItemPlusEffectAmount multiplies by GetEnhancedRateValue, which
            // is 1.0 for every input, so the enchant level does not change these bonuses.
            for (int j = 1; j <= 4; ++j)
            {
                string PropertyName = Instance.GetItemPlusEffectVariableName(srcItem, j);
                float ItemAbilityValue = Instance.GetItemPlusEffectAmount(srcItem, EnchantLV, j);

                if (First == PropertyName)
                    srcValue += ItemAbilityValue;
            }

        }

        LanvoTra.PlayerData.ItemComponent diffItem = CSPlayer.Instance.GetItemByUID(diffItemUID);
        if (diffItem != null)
        {
            string First;
			string Second;
            Instance.GetItemBaseAbilityVariableNameUID(diffItemUID, out First, out Second);

            float fv, sv;
            long EnchantLV = Instance.GetItemCurEnchantLV(diffItemUID);
            Instance.GetItemBaseAbilityValue(diffItemUID, EnchantLV, out fv, out sv);
            if (fv != 0)
                diffValue = fv;

            for (int j = 1; j <= 4; ++j)
            {
                string PropertyName = Instance.GetItemPlusEffectVariableName(diffItem, j);
                float ItemAbilityValue = Instance.GetItemPlusEffectAmount(diffItem, EnchantLV, j);

                if (First == PropertyName)
                    diffValue += ItemAbilityValue;
            }

            // The difference is only computed inside this branch, which is why an absent compared
            // item leaves the result at 0.
            DiffValue = diffValue - srcValue;
            diffValue = 0;
        }

        return DiffValue;
    }


    /// <summary>
    /// Scans ItemPlusProperty keys in GetKeyList order and reports the numeric ids of the first two
    /// properties whose Item column is positive for this TID, returning as soon as it finds the
    /// second. Keys whose parsed id is not positive are skipped, and an output stays 0 when there
    /// are fewer matches. Every base-ability helper below relies on this order to decide which stat
    /// counts as first.
    /// </summary>
    public void GetItemBaseAbilityTID(long a_ItemTID, out long a_FirstTID, out long a_SecondTID)
    {
        a_FirstTID = 0;
        a_SecondTID = 0;

        bool isFirst = true;

        if (a_ItemTID > 0)
        {
            LanvoTra.CSVStream ippTable = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");
            if (ippTable != null)
            {
                List<string> keys = ippTable.GetKeyList();
                for (int i = 0 , n = keys.Count ; i < n ; ++i)
                {
                    string gi = keys[i];
                    long subitemValue = CSVDataParser.Instance.GetCSVIntData("Item", ippTable.GetStringData(gi, "IPP_ENGNAME"), a_ItemTID);
                    if (subitemValue > 0)
                    {
                        long itemGIID = LanvoTra.CSVStream.GetInt(gi);
                        if (itemGIID > 0)
                        {
                            if (isFirst == true)
                            {
                                a_FirstTID = itemGIID;
                                isFirst = false;
                            }
                            else
                            {
                                a_SecondTID = itemGIID;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// UID form: resolves the owned item's TID, then returns the two property column names.
    /// </summary>
    public void GetItemBaseAbilityVariableNameUID(long a_ItemUID, out string a_FirstValue, out string a_SecondValue)
    {
        long IPP_TID = GetItemTID(a_ItemUID);
        GetItemBaseAbilityVariableNameTID(IPP_TID, out a_FirstValue, out a_SecondValue);
    }

    /// <summary>
    /// Returns the IPP_ENGNAME column names, which are the same strings used as Item column names
    /// and as keys for IsItemAbilityVariablePercent. An id of 0 leaves its output empty.
    /// </summary>
    public void GetItemBaseAbilityVariableNameTID(long a_ItemTID, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long firstTID;
        long secondTID;
        GetItemBaseAbilityTID(a_ItemTID, out firstTID, out secondTID);

        if (firstTID > 0)
        {
            a_FirstValue = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", firstTID);
        }
        if (secondTID > 0)
        {
            a_SecondValue = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", secondTID);
        }
    }

    /// <summary>
    /// UID form of GetItemBaseAbilityNameByTID.
    /// </summary>
    public void GetItemBaseAbilityName(long a_ItemUID, out string a_FirstValue, out string a_SecondValue)
    {
        long IPP_TID = GetItemTID(a_ItemUID);
        GetItemBaseAbilityNameByTID(IPP_TID, out a_FirstValue, out a_SecondValue);
    }

    /// <summary>
    /// Uses the same two ids as GetItemBaseAbilityVariableNameTID, but returns the localized
    /// IPP_KORNAME display names.
    /// </summary>
    public void GetItemBaseAbilityNameByTID(long a_ItemTID, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long firstTID;
        long secondTID;
        GetItemBaseAbilityTID(a_ItemTID, out firstTID, out secondTID);

        if (firstTID > 0)
        {
            a_FirstValue = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", firstTID);
        }
        if (secondTID > 0)
        {
            a_SecondValue = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", secondTID);
        }
    }

    /// <summary>
    /// String form for an owned item. Each of the two base abilities is formatted by the private
    /// GetItemAbilityResultValue, so percent stats come back as text such as "5.5%". A non-positive
    /// or unowned UID leaves both outputs empty.
    /// </summary>
    public void GetItemBaseAbilityValue(long a_ItemUID, long a_EnchantLV, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long firstTID;
        long secondTID;
        long IPP_TID = GetItemTID(a_ItemUID);
        GetItemBaseAbilityTID(IPP_TID, out firstTID, out secondTID);
        
        if (IPP_TID > 0)
        {
            if (firstTID > 0)
            {
                a_FirstValue = GetItemAbilityResultValue(IPP_TID, a_EnchantLV, firstTID);
            }
            if (secondTID > 0)
            {
                a_SecondValue = GetItemAbilityResultValue(IPP_TID, a_EnchantLV, secondTID);
            }
        }
    }

    /// <summary>
    /// TID form of the string overload above; the same enchant level is applied to both abilities.
    /// </summary>
    public void GetItemBaseAbilityValueByTID(long a_ItemTID, long a_EnchantLV, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long firstTID;
        long secondTID;
        GetItemBaseAbilityTID(a_ItemTID, out firstTID, out secondTID);

        if (a_ItemTID > 0)
        {
            if (firstTID > 0)
            {
                a_FirstValue = GetItemAbilityResultValue(a_ItemTID, a_EnchantLV, firstTID);
            }
            if (secondTID > 0)
            {
                a_SecondValue = GetItemAbilityResultValue(a_ItemTID, a_EnchantLV, secondTID);
            }
        }
    }

    /// <summary>
    /// Float overload for an owned item; it resolves the TID and defers to GetItemBaseAbilityByTID,
    /// and it yields 0 for an unowned UID.
    /// </summary>
    public void GetItemBaseAbilityValue(long a_ItemUID, long a_EnchantLV, out float a_FirstValue, out float a_SecondValue )
    {
        a_FirstValue = 0.0f;
        a_SecondValue = 0.0f;

        long IPP_TID = GetItemTID(a_ItemUID);
        GetItemBaseAbilityByTID(IPP_TID, a_EnchantLV, out a_FirstValue, out a_SecondValue);
    }

    /// <summary>
    /// Float counterpart of GetItemBaseAbilityValueByTID. Each output is the value from
    /// GetItemAbilityResultValueFloat: scaled by the enchant level and, for percent stats, divided.
    /// </summary>
    public void GetItemBaseAbilityByTID(long a_ItemTID, long a_EnchantLV, out float a_FirstValue, out float a_SecondValue)
    {
        a_FirstValue = 0.0f;
        a_SecondValue = 0.0f;

        long firstTID;
        long secondTID;
        GetItemBaseAbilityTID(a_ItemTID, out firstTID, out secondTID);

        if (a_ItemTID > 0)
        {
            if (firstTID > 0)
            {
                a_FirstValue = GetItemAbilityResultValueFloat(a_ItemTID, a_EnchantLV, firstTID);
            }
            if (secondTID > 0)
            {
                a_SecondValue = GetItemAbilityResultValueFloat(a_ItemTID, a_EnchantLV, secondTID);
            }
        }
    }

    /// <summary>
    /// Reads the property's column on the item's row, scales it by the strengthen rate when the
    /// level is positive, and formats it. Percent stats go through GetItemAbilityValue and get a
    /// "%" suffix; other stats print the integer. A table value of 0 or below gives an empty
    /// string, which is how the outputs above stay empty.
    /// </summary>
    private string GetItemAbilityResultValue(long a_ItemTID, long a_EnchantLV, long a_IPPTID)
    {
        long IPPTID = a_IPPTID;
        
        System.Text.StringBuilder str = new System.Text.StringBuilder();

        if (a_ItemTID > 0 && IPPTID > 0)
        {
            string PropertyName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", IPPTID);
            long IPPValue = CSVDataParser.Instance.GetCSVIntData("Item", PropertyName, a_ItemTID);

            if (IPPValue > 0)
            {
                long EnchantLV = a_EnchantLV;
                if ( EnchantLV > 0 )
                {
                    double EnchantLVValue = GetStrengthenRateValue(a_ItemTID, EnchantLV);
                    // The scaled value is truncated to long before formatting: 55 × 1.5 = 82.5
                    // becomes 82, and a percent stat then shows 8.2%.
                    IPPValue = (long)(IPPValue * EnchantLVValue);
                }

                if (IsItemAbilityVariablePercent(PropertyName))
                {
                    float ItemAbilityValue = GetItemAbilityValue(PropertyName, (long)IPPValue);
                    str.Append(ItemAbilityValue);
                    str.Append("%");
                }
                else
                {
                    str.Append(IPPValue);
                }
            }
        }
        return str.ToString();
    }

    /// <summary>
    /// Float version of the method above. When the level is positive, the scaled value is truncated
    /// to a whole number but kept as a float; percent stats are then divided by
    /// GetItemAbilityValue. Returns 0 when the table value is not positive.
    /// </summary>
    private float GetItemAbilityResultValueFloat(long a_ItemTID, long a_EnchantLV, long a_IPPTID)
    {
        long IPPTID = a_IPPTID;

        float IPPValue = 0.0f;

        if (a_ItemTID > 0 && IPPTID > 0)
        {
            string PropertyName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", IPPTID);
            // The integer column is widened to float so that the scaling and the division can both
            // work on one variable.
            float TIPPValue = CSVDataParser.Instance.GetCSVIntData("Item", PropertyName, a_ItemTID);

            if (TIPPValue > 0.0f)
            {
                long EnchantLV = a_EnchantLV;
                if (EnchantLV > 0)
                {
                    double EnchantLVValue = GetStrengthenRateValue(a_ItemTID, EnchantLV);
                    TIPPValue = (long)(TIPPValue * EnchantLVValue);
                    IPPValue = TIPPValue;
                }

                if (IsItemAbilityVariablePercent(PropertyName))
                {
                    float ItemAbilityValue = GetItemAbilityValue(PropertyName, (float)TIPPValue);
                    IPPValue = ItemAbilityValue;
                }
                else
                {
                    IPPValue = TIPPValue;
                }
            }
        }
        return IPPValue;
    }


    //CSItemInformationComponentBase 에 있는 함수와 원본만 넘기면 중복
    public float GetItemAbilityResultValue(long a_ItemTID, long a_EnchantLV, string a_PropertyName)
    {
        // Public twin of GetItemAbilityResultValueFloat that takes the Item column name directly
        // instead of an ItemPlusProperty id, which skips the IPP_ENGNAME lookup. It truncates and
        // divides the same way.
        float IPPValue = 0.0f;

        if (a_ItemTID > 0 )
        {
            float TIPPValue = CSVDataParser.Instance.GetCSVIntData("Item", a_PropertyName, a_ItemTID);

            if (TIPPValue > 0.0f)
            {
                long EnchantLV = a_EnchantLV;
                if (EnchantLV > 0)
                {
                    double EnchantLVValue = GetStrengthenRateValue(a_ItemTID, EnchantLV);
                    TIPPValue = (long)(TIPPValue * EnchantLVValue);
                    IPPValue = TIPPValue;
                }

                if (IsItemAbilityVariablePercent(a_PropertyName))
                {
                    float ItemAbilityValue = GetItemAbilityValue(a_PropertyName, (float)TIPPValue);
                    IPPValue = ItemAbilityValue;
                }
                else
                {
                    IPPValue = TIPPValue;
                }
            }
        }
        return IPPValue;
    }

    /// <summary>
    /// String twin that keeps the fraction: the scaled value is not truncated, so 55 × 1.5 prints
    /// as 82.5 here, and 8.25% for a percent stat, where the other variants give 82 and 8.2%.
    /// </summary>
    public string GetItemAbilityResultValueStr(long a_ItemTID, long a_EnchantLV, string a_PropertyName)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();

        if (a_ItemTID > 0)
        {
            float TIPPValue = CSVDataParser.Instance.GetCSVIntData("Item", a_PropertyName, a_ItemTID);

            if (TIPPValue > 0.0f)
            {
                long EnchantLV = a_EnchantLV;
                if (EnchantLV > 0)
                {
                    double EnchantLVValue = GetStrengthenRateValue(a_ItemTID, EnchantLV);
                    TIPPValue = (float)(TIPPValue * EnchantLVValue);                    
                } 
                
                if (IsItemAbilityVariablePercent(a_PropertyName))
                {
                    float ItemAbilityValue = GetItemAbilityValue(a_PropertyName, (float)TIPPValue);
                    str.Append(ItemAbilityValue);
                    str.Append("%");
                }
                else
                {
                    str.Append(TIPPValue);
                }


            }
        }
        return str.ToString();
    }

    /// <summary>
    /// Maps a 1-based plus-effect slot to its property's Item column name. An empty result means
    /// the slot is unset or the index is not positive.
    /// </summary>
    public string GetItemPlusEffectVariableName(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        string name = string.Empty;

        long ippTID = GetItemPlusPropertyTID(a_Item, a_Index);

        if ( ippTID > 0 )
        {
            name = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", ippTID);
        }

        return name;
    }

    /// <summary>
    /// Same slot lookup, but returns the localized IPP_KORNAME.
    /// </summary>
    public string GetItemPlusEffectName(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        string name = string.Empty;

        long ippTID = GetItemPlusPropertyTID(a_Item, a_Index);

        if (ippTID > 0)
        {
            name = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", ippTID);
        }

        return name;
    }

    /// <summary>
    /// Searches slots 0 to 9 in order for the slot that holds the given property and returns -1
    /// when none does. Slot 0 always reads as empty, because GetItemPlusPropertyTID rejects index
    /// 0.
    /// </summary>
    public long GetItemPlusEffectIndex(LanvoTra.PlayerData.ItemComponent a_Item, string a_PropertyName)
    {
        long index = -1;

        for (int i = 0; i < 10; ++i)
        {
            string name = GetItemPlusEffectVariableName(a_Item, i);

            if (name == a_PropertyName)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Builds the enum name "_FIN_ITEM_PLUS_TYPE" + index (index 3 gives "_FIN_ITEM_PLUS_TYPE3"),
    /// converts it to an ENUMLIST id, and reads that variable from the component. Returns 0 for a
    /// null item, a non-positive index, a variable the component lacks, or a stored value of 0 or
    /// below.
    /// </summary>
    public long GetItemPlusPropertyTID(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        long itemType = 0;

        if (a_Item != null && a_Index > 0)
        {
            long index = a_Index;

            string strType = string.Concat("FIN_ITEM_PLUS_TYPE", index.ToString());
            LanvoTra.ENUMLIST typeID = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + strType);

            if (a_Item.IsHavingVar((int)typeID))
            {
                long plusType;
                a_Item.GetData((int)typeID, out plusType);
                if (plusType > 0)
                {
                    itemType = plusType;
                }
            }
        }

        return itemType;
    }

    /// <summary>
    /// Reads the slot's amount from the matching "_FIN_ITEM_PLUS_MOUNT" variable, but only when the
    /// slot's type variable exists and is positive; otherwise it returns 0. The amount is
    /// multiplied by GetEnhancedRateValue, which is 1.0 for every input, so a_EnchantLV does not
    /// change the result.
    /// </summary>
    public float GetItemPlusEffectAmount(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        float amount = 0.0f;

        if (a_Item != null && a_Index > 0)
        {
            string strType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
            string strMount = string.Concat("FIN_ITEM_PLUS_MOUNT", a_Index.ToString());

            LanvoTra.ENUMLIST typeID = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + strType);
            LanvoTra.ENUMLIST mountID = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + strMount);

            if (a_Item.IsHavingVar((int)typeID))
            {
                long itemType;
                a_Item.GetData((int)typeID, out itemType);

                if (itemType > 0)
                {
                    double enchantRate = GetEnhancedRateValue(a_Item.GetItemTID(), a_EnchantLV);

                    long amountValue = 0;
                    a_Item.GetData((int)mountID, out amountValue);

                    amount = (float)(amountValue * enchantRate);
                }
            }
        }

        return amount;
    }


    /// <summary>
    /// Formats one slot as "&lt;name&gt; : +&lt;value&gt;". Percent stats are divided by
    /// GetItemAbilityValue and printed with "#,0.0", so an amount of 55 on ITEM_EQP_CRI shows
    /// "+5.5%". Other stats print the amount truncated to long. When the name exists but the amount
    /// is 0 or less, the bare name is returned with no value.
    /// </summary>
    private string GetItemPlusEffectBase(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        string output = string.Empty;

        if (a_Item != null && a_Index > 0)
        {
            output = GetItemPlusEffectName(a_Item, a_Index);

            if (output != string.Empty)
            {
                float amount = GetItemPlusEffectAmount(a_Item, a_EnchantLV, a_Index);
                if (amount > 0)
                {
                    string strType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
                    LanvoTra.ENUMLIST typeID = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + strType);

                    long itemType;
                    a_Item.GetData((int)typeID, out itemType);
                    if (itemType > 0)
                    {
                        string PropertyName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", itemType);
                        
                        if (IsItemAbilityVariablePercent(PropertyName))
                        {
                            float ItemAbilityValue = GetItemAbilityValue(PropertyName, (float)amount);
                            output = output + " : +" + ItemAbilityValue.ToString("#,0.0") + "%";
                        }
                        else
                        {
                            output = output + " : +" + ((long)amount).ToString();
                        }
                    }
                }
            }
        }

        return output;
    }

    /// <summary>
    /// Finds which of the thirteen ITEM_PTYPE_PROPERTY_k columns in the item's ItemPlusType row
    /// holds this slot's property id, then reads the matching ITEM_PTYPE_PROPERTY_MAX_k column. The
    /// row id comes from GetItemPlusTypeTID_TID. Percent stats are divided by GetItemAbilityValue,
    /// and the result is multiplied by GetEnhancedRateValue, which is 1.0. Returns 0 for a null
    /// item or an unset slot.
    /// </summary>
    public float GetItemPlusMaxValue(LanvoTra.PlayerData.ItemComponent item, long index)
    {
        float max = 0.0f;

        if (item != null)
        {
            long tid = GetItemPlusPropertyTID(item, index);
            if (tid > 0)
            {
                string PropertyName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", tid);

                long realItemTID = item.GetItemTID();

                long PlusType = GetItemPlusTypeTID_TID(realItemTID);
                string EffectIndex = "ITEM_PTYPE_PROPERTY_";
                string MaxIndex = "ITEM_PTYPE_PROPERTY_MAX_";

                int tag = 0;

                // When no column matches, tag stays 0 and the lookup reads
                // "ITEM_PTYPE_PROPERTY_MAX_0".
                for (int k = 1; k <= 13; k++)
                {
                    long value = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", string.Concat(EffectIndex, k), PlusType);
                    if (tid == value)
                    {
                        tag = k;
                        break;
                    }
                }

                MaxIndex = string.Concat(MaxIndex, tag);

                long EnhancedLv = GetItemCurEnchantLV(item.GetItemUID()); //강화 레벨            
                float EnchRate = (float)GetEnhancedRateValue(realItemTID, EnhancedLv);


                if (IsItemAbilityVariablePercent(PropertyName))
                {
                    float maxValue = CSVDataParser.Instance.GetfloatData("ItemPlusType", MaxIndex, PlusType);
                    max = this.GetItemAbilityValue(PropertyName, maxValue) * EnchRate;
                }
                else
                {
                    max = CSVDataParser.Instance.GetfloatData("ItemPlusType", MaxIndex, PlusType) * EnchRate;
                }
                
            }
        }


        return max;
    }


    /// <summary>
    /// Uses the item's own enchant level from field 6, as GetItemCurEnchantLV does, and returns an
    /// empty string for a null item.
    /// </summary>
    public string GetItemPlusEffect(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        if (a_Item != null)
        {
            long enchantValue = 0;
            a_Item.GetData(6, out enchantValue);
            return GetItemPlusEffectBase(a_Item, enchantValue, a_Index);
        }

        return string.Empty;
    }

    /// <param name="a_Item">현재 에니헨스가 가능한 최대로된 Item</param>    
    /// <param name="a_EnchantLV">TOOLTIP용 에니헨스 레벨 (1~5)</param>
    /// <param name="a_Index">1~5</param>
    public string GetItemPlusEffectFromEnchant(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        // Takes the enchant level from the caller rather than from field 6; a null item gives an
        // empty string.
        if (a_Item != null)
        {
            return GetItemPlusEffectBase(a_Item, a_EnchantLV, a_Index);
        }

        return string.Empty;
    }

    /// <summary>
    /// a_Index 값은 1 ~ 4로 해야하며 0은 INDEX가 없다는 뜻입니다.
    /// </summary>
    public bool IsItemPlusEffect(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        // Reads the slot's type variable and reports true only for a positive stored id; a null
        // item or a non-positive index gives false.
        if (a_Item != null && a_Index > 0 )
        {
            string strType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
            LanvoTra.ENUMLIST typeID = EnumHelper.GetStringToEnum<LanvoTra.ENUMLIST>("_" + strType);
            
            long itemType;
            a_Item.GetData((int)typeID, out itemType);
            if (itemType > 0)
            {
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// Localized display label for an Item column name; names not in the list return an empty
    /// string.
    /// </summary>
    public string GetItemAbilityVariableName(string a_PropertyName)
    {
        string name = string.Empty;
        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK": name = CSUtils.GetLocalString("CSItemBasicInfo__16"); break; // 물리공격력
            case "ITEM_EQP_HIT": name = CSUtils.GetLocalString("CSItemBasicInfo__17"); break; // 명중
            case "ITEM_EQP_CRI": name = CSUtils.GetLocalString("CSItemBasicInfo__18"); break; // 치명타확률
            case "ITEM_EQP_PDEF": name = CSUtils.GetLocalString("CSItemBasicInfo__19"); break; // 물리방어력
            case "ITEM_EQP_CATK": name = CSUtils.GetLocalString("CSItemBasicInfo__20"); break; // 치명타피해
            case "ITEM_EQP_PDOD": name = CSUtils.GetLocalString("CSItemBasicInfo__21"); break; // 물리회피
            case "ITEM_EQP_TDOD": name = CSUtils.GetLocalString("CSItemBasicInfo__22"); break; // 마법회피
            case "ITEM_EQP_GRD": name = CSUtils.GetLocalString("CSItemBasicInfo__23"); break; // 회피무시
            case "ITEM_EQP_TATK": name = CSUtils.GetLocalString("CSItemBasicInfo__24"); break; // 마법공격력
            case "ITEM_EQP_TDEF": name = CSUtils.GetLocalString("CSItemBasicInfo__25"); break; // 마법방어력
            case "ITEM_EQP_PDMG_COR": name = CSUtils.GetLocalString("CSItemBasicInfo__26"); break; // 물리데미지 감소
            case "ITEM_EQP_TDMG_COR": name = CSUtils.GetLocalString("CSItemBasicInfo__27"); break; // 마법데미지 감소
            case "ITEM_EQP_SPD": name = CSUtils.GetLocalString("CSItemBasicInfo__28"); break; // 스피드
            case "ITEM_EQP_CURE": name = CSUtils.GetLocalString("CSItemBasicInfo__29"); break; // 공격력 증가
            case "ITEM_EQP_MAX_FORCE": name = CSUtils.GetLocalString("CSItemBasicInfo__30"); break; // 최대병력
            case "ITEM_EQP_STR": name = CSUtils.GetLocalString("CSItemBasicInfo__31"); break; // 보석-힘
            case "ITEM_EQP_INT": name = CSUtils.GetLocalString("CSItemBasicInfo__32"); break; // 보석-지혜
            case "ITEM_EQP_WIL": name = CSUtils.GetLocalString("CSItemBasicInfo__33"); break; // 보석-의지
        }

        return name;
    }

    /// <summary>
    /// Seven names are percent stats: HIT, CRI, CATK, PDOD, TDOD, GRD and CURE. Every formatter in
    /// this class uses this check to choose between GetItemAbilityValue with a "%" suffix and a
    /// plain integer. Unknown names count as not percent.
    /// </summary>
    public bool IsItemAbilityVariablePercent(string a_PropertyName)
    {
        bool isPercent = false;

        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK": isPercent = false; break; // 물리공격력
            case "ITEM_EQP_HIT": isPercent = true; break; // 명중
            case "ITEM_EQP_CRI": isPercent = true; break; // 치명타확률
            case "ITEM_EQP_PDEF": isPercent = false; break; // 물리방어력
            case "ITEM_EQP_CATK": isPercent = true; break; // 치명타피해
            case "ITEM_EQP_PDOD": isPercent = true; break; // 물리회피
            case "ITEM_EQP_TDOD": isPercent = true; break; // 마법회피
            case "ITEM_EQP_GRD": isPercent = true; break; // 회피무시
            case "ITEM_EQP_TATK": isPercent = false; break; // 마법공격력
            case "ITEM_EQP_TDEF": isPercent = false; break; // 마법방어력
            case "ITEM_EQP_PDMG_COR": isPercent = false; break; // 물리데미지 감소
            case "ITEM_EQP_TDMG_COR": isPercent = false; break; // 마법데미지 감소
            case "ITEM_EQP_SPD": isPercent = false; break; // 스피드
            case "ITEM_EQP_CURE": isPercent = true; break; // 공격력 증가
            case "ITEM_EQP_MAX_FORCE": isPercent = false; break; // 최대병력
            case "ITEM_EQP_STR": isPercent = false; break; // 보석-힘
            case "ITEM_EQP_INT": isPercent = false; break; // 보석-지혜
            case "ITEM_EQP_WIL": isPercent = false; break; // 보석-의지
        }

        return isPercent;
    }

    /// <summary>
    /// Converts a raw table value to its display value. HIT, CRI, CATK, PDOD, TDOD and CURE are
    /// divided by 10, so a raw 125 gives 12.5; the other listed names pass through unchanged. A
    /// name not in the list returns 0 rather than the input.
    /// </summary>
    public float GetItemAbilityValue(string a_PropertyName, float a_OriginValue)
    {
        float modifyValue = 0.0f;

        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK": modifyValue = a_OriginValue; break; // 물리공격력
            case "ITEM_EQP_HIT": modifyValue = a_OriginValue/10.0f ; break; // 명중
            case "ITEM_EQP_CRI": modifyValue = a_OriginValue/10.0f ; break; // 치명타확률
            case "ITEM_EQP_PDEF": modifyValue = a_OriginValue ; break; // 물리방어력
            case "ITEM_EQP_CATK": modifyValue = a_OriginValue/10.0f ; break; // 치명타피해
            case "ITEM_EQP_PDOD": modifyValue = a_OriginValue/10.0f ; break; // 물리회피
            case "ITEM_EQP_TDOD": modifyValue = a_OriginValue/10.0f ; break; // 마법회피
            case "ITEM_EQP_GRD": modifyValue = a_OriginValue; break; // 회피무시
            case "ITEM_EQP_TATK": modifyValue = a_OriginValue; break; // 마법공격력
            case "ITEM_EQP_TDEF": modifyValue = a_OriginValue; break; // 마법방어력
            case "ITEM_EQP_PDMG_COR": modifyValue = a_OriginValue; break; // 물리데미지 감소
            case "ITEM_EQP_TDMG_COR": modifyValue = a_OriginValue; break; // 마법데미지 감소
            case "ITEM_EQP_SPD": modifyValue = a_OriginValue; break; // 스피드
            case "ITEM_EQP_CURE": modifyValue = a_OriginValue/10.0f ; break; // 공격력 증가
            case "ITEM_EQP_MAX_FORCE": modifyValue = a_OriginValue; break; // 최대병력
            case "ITEM_EQP_STR": modifyValue = a_OriginValue; break; // 보석-힘
            case "ITEM_EQP_INT": modifyValue = a_OriginValue; break; // 보석-지혜
            case "ITEM_EQP_WIL": modifyValue = a_OriginValue; break; // 보석-의지
        }

        return modifyValue;
    }

    /// <summary>
    /// Number of plus-option slots per rarity: 0 for NONE and NORMAL, 1, 2 and 3 for HIGH, RARE and
    /// HERO, and 4 for both LEGEND and MYTH. Unknown values give 0.
    /// </summary>
    public long GetItemPlusOptionCount(long a_Rarity)
    {
        long optionNum = 0;
        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
        case CSEnum.ITEM.RARITY_TYPE.NONE:          optionNum = 0;          break;
        case CSEnum.ITEM.RARITY_TYPE.NORMAL:        optionNum = 0;          break;
        case CSEnum.ITEM.RARITY_TYPE.HIGH:          optionNum = 1;          break;
        case CSEnum.ITEM.RARITY_TYPE.RARE:          optionNum = 2;          break;
        case CSEnum.ITEM.RARITY_TYPE.HERO:          optionNum = 3;          break;
        case CSEnum.ITEM.RARITY_TYPE.LEGEND:        optionNum = 4;          break;
        case CSEnum.ITEM.RARITY_TYPE.MYTH:          optionNum = 4;          break;
        }

        return optionNum;
    }

    /// <summary>
    /// Builds a "(Max: …)" hint for one of two plus slots: with IsOne set it reads the property id
    /// from component field 7, otherwise from field 9. The maximum comes from
    /// GetMaxPlusValueOfItem, is raised to at least 1 and floored, and percent stats are divided
    /// and printed with one decimal place. Returns null, not an empty string, for a null item or an
    /// unset slot.
    /// </summary>
    public string GetItemMaxPlusEffect(LanvoTra.PlayerData.ItemComponent item, bool IsOne)
    {
        if (item == null)
            return null;

        long srcTID;
        item.GetData((long)ItemEnum.ItemComponent_TID, out srcTID);
        ItemType itemType = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", srcTID);
        long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", srcTID);
        if (IsOne)
        {
            long typeOne;
            item.GetData(7, out typeOne);
            if (typeOne > 0)
            {
                string varName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", typeOne);
                // The property id is cast straight to ItemPlusEffectVarType, so the switch in
                // GetMaxPlusValueOfItem only matches when those enum values equal the
                // ItemPlusProperty ids.
                float maxValue = GetMaxPlusValueOfItem(itemType, srcTID, itemGrade, (ItemPlusEffectVarType)typeOne);
                // A computed 29.6 floors to 29 and prints "(Max: 29)". The -1 that
                // GetMaxPlusValueOfItem returns for an unmatched combination is raised to 1.
                maxValue = Mathf.Floor(Mathf.Max(maxValue, 1));

                if (IsItemAbilityVariablePercent(varName))
                {
                    maxValue = this.GetItemAbilityValue(varName, maxValue);
                    string msg = string.Format("{0:F1}", maxValue);
                    return "(Max: " + msg + "%)";
                }
                else
                {
                    return "(Max: " + ((long)maxValue) + ")";
                }
            }
        }
        else
        {
            long typeTwo;
            item.GetData(9, out typeTwo);
            if (typeTwo > 0)
            {
                float maxValue = GetMaxPlusValueOfItem(itemType, srcTID, itemGrade, (ItemPlusEffectVarType)typeTwo);
                string varName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", typeTwo);

                maxValue = Mathf.Floor(Mathf.Max(maxValue, 1));

                if (IsItemAbilityVariablePercent(varName))
                {
                    maxValue = this.GetItemAbilityValue(varName, maxValue);
                    string msg = string.Format("{0:F1}", maxValue);
                    return "(Max: " + msg + "%)";
                }
                else
                {
                    return "(Max: " + ((long)maxValue) + ")";
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Base multiplier keyed by grade codes from 10 to 70 in steps of ten; 60 shares the value 25
    /// with 40. Any other value returns 0, which makes GetMaxPlusValueOfItem return -1.
    /// </summary>
    private int GetItemPlusEffectBasicValue(long itemGrade)
    {
        switch (itemGrade)
        {
        case 10: return 2;  //일반템
        case 20: return 7;  //고급템
        case 30: return 15; //레어
        case 40: return 25; //영웅
        case 60: return 25; //세트
        case 50: return 35; //전설
        case 70: return 50; //미스트
        }
        return 0;
    }

    /// <summary>
    /// Maximum for a plus option: base value × ITEM_REQ_UP_LV × a coefficient chosen by item type
    /// and effect, minus 1. A weapon with base value 15 (grade 30), required level 40 and
    /// ATTACK_ADD gives 15 × 40 × 0.05 − 1 = 29. Any type and effect pair not listed keeps output
    /// at 0 and returns −1.
    /// </summary>
    public float GetMaxPlusValueOfItem(ItemType itemType, long itemOID, long itemGrade, ItemPlusEffectVarType plusType)
    {
        long itemReqLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemOID);

        float curLvRate = (float)itemReqLv;
        float itemGI = GetItemPlusEffectBasicValue(itemGrade);
        float output = 0;

        switch (itemType)
        {
        case ItemType.ITEMTYPE_WEAPON:
            switch (plusType)
            {
            case ItemPlusEffectVarType.ABILITY_POINT_ADD:       output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.ADD_DAMAGE_TROOP1:       output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.ATTACK_ADD:              output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.CRI_POINT_ADD:           output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.CRI_RATE_ADD:            output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.HIT_POINT_ADD_PERCENT:   output = (itemGI * curLvRate) * 0.10f; break;
            }
            break;
        case ItemType.ITEMTYPE_SHIELD:
            switch (plusType)
            {
            case ItemPlusEffectVarType.DEFENCE_ADD:             output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.MAGIC_DAMAGE:            output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.MAGIC_DEFENCE_ADD:       output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.HIT_POINT_ADD_PERCENT:   output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.REDUCE_DAMAGE_TROOP1:    output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.DODGE_RATE_ADD:          output = (itemGI * curLvRate) * 0.05f; break;
            }
            break;
        case ItemType.ITEMTYPE_ANIMAL:
            switch (plusType)
            {
            case ItemPlusEffectVarType.HIT_RATE_ADD:            output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.HIT_POINT_ADD_PERCENT:   output = (itemGI * curLvRate) * 0.10f; break;
            case ItemPlusEffectVarType.SPEED_ADD:               output = (itemGI * curLvRate) * 0.05f; break;
            case ItemPlusEffectVarType.RESOURCE_GEN:            output = (itemGI * curLvRate) * 0.005f; break;
            }
            break;
        // Cloaks and accessories share one table of coefficients.
        case ItemType.ITEMTYPE_CLOAK:
        case ItemType.ITEMTYPE_ACCESSORY:
            switch (plusType)
            {
            case ItemPlusEffectVarType.ABILITY_POINT_ADD:       output = (itemGI * curLvRate) * 0.07f; break;
            case ItemPlusEffectVarType.ADD_DAMAGE_TROOP1:       output = (itemGI * curLvRate) * 0.07f; break;
            case ItemPlusEffectVarType.DEFENCE_ADD:             output = (itemGI * curLvRate) * 0.07f; break;
            case ItemPlusEffectVarType.HIT_RATE_ADD:            output = (itemGI * curLvRate) * 0.07f; break;
            case ItemPlusEffectVarType.HIT_POINT_ADD_PERCENT:   output = (itemGI * curLvRate) * 0.07f; break;
            case ItemPlusEffectVarType.ATTACK_ADD:              output = (itemGI * curLvRate) * 0.035f; break;
            case ItemPlusEffectVarType.MAGIC_DAMAGE:            output = (itemGI * curLvRate) * 0.025f; break;
            case ItemPlusEffectVarType.SPEED_ADD:               output = (itemGI * curLvRate) * 0.025f; break;
            case ItemPlusEffectVarType.CRI_POINT_ADD:           output = (itemGI * curLvRate) * 0.035f; break;
            case ItemPlusEffectVarType.CRI_RATE_ADD:            output = (itemGI * curLvRate) * 0.035f; break;
            }
            break;
        }

        output -= 1;
        return output;
    }

    /// <summary>
    /// Computes detail type × 10 + grade, so detail 12 and grade 3 give 123; returns 0 for a
    /// non-positive TID. For single-digit grades this equals the string concatenation in
    /// GetItemPlusTypeTID_TID before its rarity offset is added.
    /// </summary>
    public long GetItemPropertyID(long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            long itemTID = a_ItemTID;
            long itemSub = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DETAIL_TYPE", itemTID);
            long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
            long itemPropID = (itemSub * 10) + itemGrade;

            return itemPropID;
        }

        return 0;
    }

    //강화에 따른 아이템 능력치 상승 값 반환
    public double GetEnhancedRateValue(long a_ItemTID, long a_ItemEnchantLV)
    {
        // Returns 1.0 for every input, so GetItemPlusEffectAmount and GetItemPlusMaxValue leave
        // amounts unscaled at any enchant level; base stats use GetStrengthenRateValue instead.
        return 1.0;
    }
    
    /// <summary>
    /// Total improve cost from level 0 up to enchantLevel: the sum of ITEM_IMPROVE_REQ_SILVER ×
    /// rate^i for every i below enchantLevel, with each term truncated. With 100 silver and a rate
    /// of 1.5, level 3 gives 100 + 150 + 225 = 475, and level 0 gives 0.
    /// </summary>
    public long GetACCReqSilverOnImprove(int enchantLevel, int itemOID)
    {
        long reqSilver = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_IMPROVE_REQ_SILVER", itemOID);
        double rate = CSVDataParser.Instance.GetDoubleData("Item", "ITEM_IMPROVE_RESOURCE_RATE", itemOID);

        long accStrengthening = 0;

        for (int i = 0; i < enchantLevel; ++i)
        {
            accStrengthening += (long)(reqSilver * Mathf.Pow((float)rate, i));
        }
        
        return accStrengthening;
    }
    
    /// <summary>
    /// Cost of the single step at enchantLevel: base silver × rate^enchantLevel. The accumulated
    /// total above equals the sum of this value for every lower level; with 100 and 1.5, level 2
    /// gives 225.
    /// </summary>
    public long GetReqSilverOnImprove(int enchantLevel, int itemOID)
    {
        long reqSilver = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_IMPROVE_REQ_SILVER", itemOID);
        double rate = CSVDataParser.Instance.GetDoubleData("Item", "ITEM_IMPROVE_RESOURCE_RATE", itemOID);
        reqSilver = (long)(reqSilver * Mathf.Pow((float)rate, enchantLevel));

        return reqSilver;
    }

    /// <summary>
    /// Same growth as GetReqSilverOnImprove, applied to ITEM_IMPROVE_REQ_STONE, using the same rate
    /// column.
    /// </summary>
    public long GetReqMaterialCountOnImprove(int enchantLevel, int itemOID)
    {
        long reqMaterial = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_IMPROVE_REQ_STONE", itemOID);
        double rate = CSVDataParser.Instance.GetDoubleData("Item", "ITEM_IMPROVE_RESOURCE_RATE", itemOID);
        reqMaterial = (long)(reqMaterial * Mathf.Pow((float)rate, enchantLevel));
        return reqMaterial;
    }
    

    //강화단계에 따른 아이템 강화 능력치 변환 배율
    public double GetStrengthenRateValue(long a_ItemTID, long a_ItemEnchantLV)
    {
        // The multiplier is ITEM_ADD_IMPROVE raised to the enchant level, computed in float: 1.5
        // at level 2 gives 2.25, and level 0 gives 1. A rate of 0 or below returns 0, which zeroes
        // any stat multiplied by it. Every caller in this class applies it only when the level is
        // positive.
        double IMPROVE_RATE = CSVDataParser.Instance.GetDoubleData( "Item", "ITEM_ADD_IMPROVE", a_ItemTID );
        if ( IMPROVE_RATE > 0 )
        {
            return Mathf.Pow( (float)IMPROVE_RATE, (float)a_ItemEnchantLV );
        }
        
        return 0;
    }

    /// <summary>
    /// Resolves an owned item's UID to its TID through CSPlayer.Instance. Returns 0 when the UID is
    /// not positive or not among the player's items, and every UID wrapper below relies on that 0
    /// to fall back to its empty result.
    /// </summary>
    public long GetItemTID(long a_UID)
    {
        long itemTID = 0;

        if (a_UID > 0)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                itemTID = item.GetItemTID();
            }
        }

        return itemTID;
    }

    /// <summary>
    /// UID form of GetItemName_TID; empty for an unowned UID.
    /// </summary>
    public string GetItemName(long a_UID)
    {
        string itemName = string.Empty;

        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                itemName = this.GetItemName_TID(itemTID);
            }
        }

        return itemName;
    }

    /// <summary>
    /// Localized ITEM_STRING for the TID; empty for a non-positive TID.
    /// </summary>
    public string GetItemName_TID(long a_TID)
    {
        string itemName = string.Empty;

        if (a_TID > 0)
        {
            itemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", a_TID);
        }

        return itemName;
    }

    /// <summary>
    /// UID form of GetItemIconName_TID.
    /// </summary>
    public string GetItemIconName(long a_UID)
    {
        string iconName = string.Empty;

        if (a_UID > 0)
        {
            long itemTID = GetItemTID(a_UID);
            if (itemTID > 0)
            {
                iconName = GetItemIconName_TID(itemTID);
            }
        }

        return iconName;
    }

    /// <summary>
    /// Raw ITEM_ICON column, not localized; GetDropElementIconName also uses it for material and
    /// consumable entries.
    /// </summary>
    public string GetItemIconName_TID(long a_TID)
    {
        string iconName = string.Empty;

        if (a_TID > 0)
        {
            iconName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", a_TID);
        }

        return iconName;
    }

    /// <summary>
    /// UID form of GetItemDesc_TID.
    /// </summary>
    public string GetItemDesc(long a_UID)
    {
        string desc = string.Empty;

        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                desc = this.GetItemDesc_TID(itemTID);
            }

        }

        return desc;
    }

    /// <summary>
    /// Localized ITEM_DESC for the TID.
    /// </summary>
    public string GetItemDesc_TID(long a_TID)
    {
        string desc = string.Empty;
        if (a_TID > 0)
        {
            desc = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_DESC", a_TID);
        }

        return desc;
    }

    /// <summary>
    /// Returns the ITEM_TYPE code of the owned item; IsJewelItemByUID passes it to IsJewelItem.
    /// </summary>
    public long GetItemType(long a_UID)
    {
        long detailType = 0;

        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                detailType = this.GetItemType_TID(itemTID);
            }
        }

        return detailType;
    }

    /// <summary>
    /// ITEM_TYPE column for the TID; 0 for a non-positive TID.
    /// </summary>
    public long GetItemType_TID(long a_TID)
    {
        long detailType = 0;
        if (a_TID > 0)
        {
            detailType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", a_TID);
        }
        
        return detailType;
    }

    /// <summary>
    /// Fixed slot numbers 1 to 6 for the six equipment types; any other type gives slot 0.
    /// </summary>
    public long GetItemSlotPos(LanvoTra.ItemType itemType)
    {
        long slot = 0;

        switch (itemType)
        {
            case LanvoTra.ItemType.ITEMTYPE_WEAPON: slot = 1; break;
            case LanvoTra.ItemType.ITEMTYPE_SHIELD: slot = 2; break;
            case LanvoTra.ItemType.ITEMTYPE_ANIMAL: slot = 3; break;
            case LanvoTra.ItemType.ITEMTYPE_CLOAK: slot = 4; break;
            case LanvoTra.ItemType.ITEMTYPE_HELMET: slot = 5; break;
            case LanvoTra.ItemType.ITEMTYPE_ACCESSORY: slot = 6; break;
        }

        return slot;
    }

    /// <summary>
    /// Looks the item up directly instead of going through GetItemTID, with the same 0 result for
    /// an unowned or non-positive UID.
    /// </summary>
    public long GetItemDetailType(long a_UID)
    {
        long detailType = 0;

        if (a_UID > 0)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                detailType = this.GetItemDetailType_TID(item.GetItemTID());
            }
        }

        return detailType;
    }

    /// <summary>
    /// ITEM_DETAIL_TYPE column; GetItemUseType, GetSpiritGrade and the composite ids below are
    /// built on it.
    /// </summary>
    public long GetItemDetailType_TID(long a_TID)
    {
        long detailType = 0;
        if (a_TID > 0)
        {
            detailType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DETAIL_TYPE", a_TID);
        }
        return detailType;
    }

    /// <summary>
    /// UID form of GetItemCurrGrade_TID.
    /// </summary>
    public long GetItemCurrGrade(long a_UID)
    {
        long grade = 0;

        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                grade = this.GetItemCurrGrade_TID(itemTID);
            }
        }

        return grade;
    }

    /// <summary>
    /// Raw ITEM_GRADE, the value that GetItemRarityByGrade and the grade-based sprite and color
    /// helpers consume.
    /// </summary>
    public long GetItemCurrGrade_TID(long a_TID)
    {
        long grade = 0;

        if (a_TID > 0)
        {
            grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_TID);
        }

        return grade;
    }

    /// <summary>
    /// Highest grade; IsItemPromotion allows promotion only below it.
    /// </summary>
    public long GetItemMaxGrade()
    {
        return 6;
    }
    
    /// <summary>
    /// UID form of GetItemRarity_TID.
    /// </summary>
    public long GetItemRarity(long a_UID)
    {
        long rarity = 0;
        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                rarity = this.GetItemRarity_TID(itemTID);
            }
        }

        return rarity;
    }

    /// <summary>
    /// Raw ITEM_RARITY; the thresholds 30, 50 and 60 used below are compared against this value.
    /// </summary>
    public long GetItemRarity_TID(long a_TID)
    {
        long rarity = 0;
        if (a_TID > 0)
        {
            rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_TID);
        }

        return rarity;
    }

    /// <summary>
    /// Rarity ceiling; IsItemEnchant and IsJewelEnchant compare against it.
    /// </summary>
    public long GetItemRarityMax()
    {
        return 50;
    }

    public long GetItemRarityOptionable()
    {
        return 20;
    }

    /// <summary>
    /// The awakening level is the item's grade, reported only when rarity is 60 or more; every
    /// other item gives 0. The same threshold adds 1000 in GetItemPlusTypeTID and blocks
    /// IsItemPromotion.
    /// </summary>
    public long GetItemAwakening(long a_ItemUID)
    {
        long awakeningValue = 0;

        long rarity = this.GetItemRarity(a_ItemUID);
        if (rarity >= 60)
        {
            awakeningValue = this.GetItemCurrGrade(a_ItemUID);
        }

        return awakeningValue;
    }

    /// <summary>
    /// TID form of GetItemAwakening.
    /// </summary>
    public long GetItemAwakening_TID(long a_ItemTID)
    {
        long awakeningValue = 0;

        long rarity = this.GetItemRarity_TID(a_ItemTID);
        if (rarity >= 60)
        {
            awakeningValue = this.GetItemCurrGrade_TID(a_ItemTID);
        }

        return awakeningValue;
    }

    /// <summary>
    /// Star icon for an owned item's enchant level; empty at level 0 or for an unowned UID.
    /// </summary>
    public string GetItemCurEnchantLVIcon(long a_UID)
    {
        string icon = string.Empty;

        if ( a_UID > 0 )
        {
            long enchantLV = this.GetItemCurEnchantLV(a_UID);

            if (enchantLV > 0)
            {
                icon = this.GetItemEnchantIcon(enchantLV);
            }
        }
        
        return icon;
    }

    /// <summary>
    /// Levels 1 to 5 pick one of five sprite names, shifted by one so that level 1 uses case 0; any
    /// other level gives an empty string.
    /// </summary>
    public string GetItemEnchantIcon( long a_EnchantLV )
    {
        string icon = string.Empty;

        long enchant = a_EnchantLV;

        if ( enchant >= 1 && enchant <= 5 )
        {
            switch (enchant - 1)
            {
                case 0: icon = CSReadOnly.DEF_NAME_UI_1511; break; //1성 아이콘
                case 1: icon = CSReadOnly.DEF_NAME_UI_1512; break; //2성 아이콘
                case 2: icon = CSReadOnly.DEF_NAME_UI_1513; break; //3성 아이콘
                case 3: icon = CSReadOnly.DEF_NAME_UI_1514; break; //4성 아이콘
                case 4: icon = CSReadOnly.DEF_NAME_UI_1515; break; //5성 아이콘
            }
        }

        return icon;
    }

    /// <summary>
    /// Reads component field 6, the enchant level used throughout this class; stays 0 for an
    /// unowned UID.
    /// </summary>
    public long GetItemCurEnchantLV(long a_UID)
    {
        long grade = 0;
        if (a_UID > 0)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                item.GetData(6, out grade);
            }
        }
        return grade;
    }

    /// <summary>
    /// Stack amount from component field 11 of the owned item.
    /// </summary>
    public long GetItemAmount(long a_UID )
    {
        long amount = 0;

        if ( a_UID > 0 )
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID( a_UID );
            if ( item != null )
            {
                item.GetData( 11, out amount );
            }

        }
        
        return amount;
    }

    /// <summary>
    /// Looks the TID up on the player's nation instead of by UID and reads the same field 11;
    /// returns 0 when there is no nation or no such item.
    /// </summary>
    public long GetItemAmountTID(long a_TID)
    {
        long amount = 0;

        if (a_TID > 0)
        {
            var nation = CSPlayer.Instance.GetPlayerNation();
            if (nation != null)
            {
                var item = nation.GetItemByID(a_TID);
                if (item != null)
                {
                    item.GetData(11, out amount);
                }
            }

        }

        return amount;
    }

    /// <summary>
    /// General enchant ceiling from CSReadOnly; IsItemReinforce uses GetJewelMaxEnchantLV for
    /// jewels instead.
    /// </summary>
    public long GetItemMaxEnchantLV()
    {
        return CSReadOnly.DEF_ITEM_REINFORCE_GRADE_MAX;
    }

    /// <summary>
    /// Reads ITEM_MNG_JEWEL_DEP_MAX from the ItemManagement row chosen by GetItemManagementTID; 0
    /// when that id is not positive.
    /// </summary>
    public long GetJewelMaxEnchantLV(long itemUID)
    {
        long maxAddValue = 0;

        long itemMngTID = GetItemManagementTID(itemUID);
        
        if ( itemMngTID > 0 )
        {
            maxAddValue = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_JEWEL_DEP_MAX", itemMngTID);
        }

        return maxAddValue;
    }

    /// <summary>
    /// Jewels use TID × 10 as their ItemManagement id. Other items use their ITEM_MANAGEMENT_ID
    /// column, or, when that is 0 or less, a composite of detail × 10000 + grade × 1000 + rarity ×
    /// 10 + enchant level; detail 12, grade 3, rarity 20 and level 4 give 123204.
    /// </summary>
    public long GetItemManagementTID( long a_UID )
    {
        long mngID = 0;

        if (a_UID > 0)
        {
            if (IsJewelItemByUID(a_UID) == true)
            {
                mngID = GetItemTID(a_UID) * 10;
            }
            else
            {
                long itemTID = GetItemTID( a_UID );

                mngID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MANAGEMENT_ID", itemTID);
                if (mngID <= 0)
                {
                    mngID = (GetItemDetailType(a_UID) * 10000) + (GetItemCurrGrade(a_UID) * 1000) + (GetItemRarity(a_UID) * 10) + GetItemCurEnchantLV(a_UID);
                }
            }
        }

        return mngID;
    }

    /// <summary>
    /// Concatenates the decimal detail type and grade and parses the result, so detail 12 with
    /// grade 3 gives 123. A rarity of 60 or more adds 1000, giving 1123. If parsing fails, the
    /// result is 0.
    /// </summary>
    public long GetItemPlusTypeTID(long a_UID) // a_UID 현재 아이템 비교 측정
    {
        long resultTID = 0;

        if (a_UID > 0)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(GetItemDetailType(a_UID).ToString());
            str.Append(GetItemCurrGrade(a_UID).ToString());

            long.TryParse(str.ToString(), out resultTID);

            long rarity = CSItemBasicInfo.Instance.GetItemRarity(a_UID);

            if (rarity >= 60)
            {
                resultTID = resultTID + 1000;
            }
        }

        return resultTID;
    }

    /// <summary>
    /// TID form of the same id; GetItemPlusMaxValue uses it to pick the ItemPlusType row.
    /// </summary>
    public long GetItemPlusTypeTID_TID(long a_TID)
    {
        long resultTID = 0;

        if (a_TID > 0)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(GetItemDetailType_TID(a_TID).ToString());
            str.Append(GetItemCurrGrade_TID(a_TID).ToString());

            long.TryParse(str.ToString(), out resultTID);

            long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(a_TID);

            if (rarity >= 60)
            {
                resultTID = resultTID + 1000;
            }
        }

        return resultTID;
    }

    /// <summary>
    /// UID form; an unowned item is never high grade.
    /// </summary>
    public bool IsItemHighGrade_UID(long a_UID)
    {
        bool isHighGrade = false;

        if (a_UID > 0)
        {
            long itemTID = this.GetItemTID(a_UID);
            if (itemTID > 0)
            {
                isHighGrade = this.IsItemHighGrade_TID(itemTID);
            }
        }

        return isHighGrade;
    }

    /// <summary>
    /// An item is high grade when its grade is at least CSReadOnly.DEF_ITEM_HIGH_GRADE or its
    /// rarity is at least 30; either condition is enough.
    /// </summary>
    public bool IsItemHighGrade_TID(long a_TID)
    {
        bool isHighGrade = false;

        if (a_TID > 0)
        {
            long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_TID);
            long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_TID);

            if (grade >= CSReadOnly.DEF_ITEM_HIGH_GRADE || rarity >= 30)
            {
                isHighGrade = true;
            }
        }

        return isHighGrade;
    }
    
    /// <summary>
    /// True while the enchant level is below the ceiling: the jewel limit from GetJewelMaxEnchantLV
    /// for jewels, and GetItemMaxEnchantLV for everything else. A jewel whose management row gives
    /// 0 never qualifies.
    /// </summary>
    public bool IsItemReinforce(long a_UID)
    {
        bool isPromotion = false;

        if (a_UID > 0)
        {
            long enchantLV = this.GetItemCurEnchantLV(a_UID);
			long enchantMaxLV = 0;

			if (IsJewelItemByUID(a_UID) == true)
			{
				enchantMaxLV = this.GetJewelMaxEnchantLV(a_UID);				
			}
			else
			{
				enchantMaxLV = GetItemMaxEnchantLV();
			}

			if (enchantLV < enchantMaxLV)
            {
                isPromotion = true;
            }
        }

        return isPromotion;
    }

    /// <summary>
    /// Promotion needs all three conditions: an enchant level at or above the general ceiling, a
    /// grade below GetItemMaxGrade (6), and a rarity below 60. An unowned UID reads level 0 and
    /// fails the first test.
    /// </summary>
    public bool IsItemPromotion(long a_UID )
    {
        bool isPromotion = false;

        if ( a_UID > 0 )
        {
            long enchantLV = this.GetItemCurEnchantLV( a_UID );
            if ( enchantLV >= this.GetItemMaxEnchantLV() )
            {
                long grade = this.GetItemCurrGrade( a_UID );
                if ( grade < this.GetItemMaxGrade() )
                {
                    long rarity = this.GetItemRarity( a_UID );
                    if (rarity < 60 )
                        isPromotion = true;
                }

            }
        }
            
        return isPromotion;
    }

    /// <summary>
    /// A positive but unowned UID reads rarity 0 and therefore returns true.
    /// </summary>
    public bool IsItemEnchant(long a_UID)   //UID에 따른 TID의 현재 레어리티를 검색해서 희소도 보다 낮을경우 에니핸스를 참으로 반환
    {
        bool isEnchant = false;

        if (a_UID > 0)
        {
            long rarity = this.GetItemRarity(a_UID);
            if (rarity < this.GetItemRarityMax())
            {
                isEnchant = true;
            }
        }

        return isEnchant;
    }

	/// <summary>
	/// Starts true and turns false when rarity reaches GetItemRarityMax or the level is still below
	/// the jewel ceiling, so it is true only for a jewel at its maximum level with rarity below 50.
	/// A non-positive UID skips both checks and returns true.
	/// </summary>
	public bool IsJewelEnchant(long a_UID)
	{
		bool isEnchant = true;

		if (a_UID > 0)
		{
			long rarity = this.GetItemRarity(a_UID);
			if (rarity >= this.GetItemRarityMax())
			{
                isEnchant = false;
			}

			long planlv = this.GetItemCurEnchantLV(a_UID);
			long maxplanlv = this.GetJewelMaxEnchantLV(a_UID);

			if (planlv < maxplanlv)
			{
				isEnchant = false;
			}


		}
		
		return isEnchant;
	}

	/// <summary>
	/// Returns true for every UID.
	/// </summary>
	public bool IsItemRemodel(long a_UID)
    {
        bool isRemodel = false;

        isRemodel = true;

        return isRemodel;
    }

    /// <summary>
    /// True only when ITEM_SPIRIT_GETTABLE is exactly 1; any other value, positive or not, gives
    /// false.
    /// </summary>
    public bool IsGettableSpirit(long TID)
    {
        bool isGettable = false;
        if( TID > 0 )
        {
            long gettable = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SPIRIT_GETTABLE", TID);
            if (gettable == 1)
            {
                isGettable = true;
            }
        }

        return isGettable;
    }

    /// <summary>
    /// ITEM_SPIRIT_GETCMD column; 0 for a non-positive TID.
    /// </summary>
    public long GetCMDIDFromSpirit(long TID)
    {
        long cmdID = 0;
        if( TID > 0 )
        {
            cmdID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SPIRIT_GETCMD", TID);
        }
        return cmdID;
    }

    /// <summary>
    /// Reads the ITEM_SIPRIT_AMOUNT column for the TID; 0 for a non-positive TID.
    /// </summary>
    public long GetSpiritReqAmount(long TID)
    {
        long amount = 0;

        if( TID > 0 )
        {
            amount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SIPRIT_AMOUNT", TID);
        }
        return amount;
    }

    /// <summary>
    /// The spirit grade is the detail type minus 80, clamped at 0: detail 83 gives 3, and detail 75
    /// gives 0.
    /// </summary>
    public long GetSpiritGrade(long TID)
    {
        long grade = 0;
        if( TID > 0 )
        {
            long grdType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DETAIL_TYPE", TID);
            grade = grdType - 80;
            if( grade <= 0 )
            {
                grade = 0;
            }
        }
        return grade;
    }

    /// <summary>
    /// Collects the positive ITEM_EQUIP_POS_ITEMTYPE_1 to _7 columns of the slot's
    /// ItemEquipPosition row, in column order. An empty list means the slot accepts none of the
    /// listed types.
    /// </summary>
    public List<long> GetItemTypeListInSlot(long a_Slot)
    {
        List<long> list = new List<long>();

        for (int i = 1; i <= 7; ++i)
        {
            long itemType = CSVDataParser.Instance.GetCSVIntData("ItemEquipPosition", string.Concat("ITEM_EQUIP_POS_ITEMTYPE_", i), a_Slot); // 옵션 1~7번째까지
            if (itemType > 0)
            {
                list.Add(itemType);
            }
        }

        return list;
    }

    /// <summary>
    /// Reads variable 16 of the owned item through GetVarValue; 0 for an unowned UID.
    /// </summary>
    public long GetItemEquipSlot(long itemUID)
    {
        long slot = 0;

        LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(itemUID);

        if (item != null)
        {
            slot = item.GetVarValue(16);
        }

        return slot;
    }

	/// <summary>
	/// Tests the owned item's ITEM_TYPE against the jewel codes; an unowned item reads type 0 and
	/// is not a jewel.
	/// </summary>
	public bool IsJewelItemByUID(long itemUID)
    {
		bool flag = false;
        long itemType = GetItemType(itemUID);

		flag = IsJewelItem(itemType);        

		return flag;
    }

	/// <summary>
	/// Seven jewel codes, from 110 to 170 in steps of ten; IsEquipable accepts these as well.
	/// </summary>
	public bool IsJewelItem(long itemType)
	{
		bool flag = false;

		if (itemType == 110 ||
			itemType == 130 ||
			itemType == 120 ||
			itemType == 140 ||
			itemType == 150 ||
			itemType == 160 ||
			itemType == 170 			
			)
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Fixed price that does not depend on the item.
	/// </summary>
	public long GetPriceJewelTransform()
	{
		return 100;
	}
	
	/// <summary>
	/// One preview entry produced by GetDropItemList. As a struct it is copied on every List.Add,
	/// which is why the builder can reuse one value and change only m_ItemSubType between adds.
	/// </summary>
	public struct DropItem
    {
        public LanvoTra.MoneyType m_MoneyType;
        public LanvoTra.ItemType m_ItemSubType;
        public long TID;
        public long count;
        public LanvoTra.ItemGradeGlobalInfo grade;
        public CSEnum.ITEM.RARITY_TYPE rarity;
    }

    /// <summary>
    /// Builds a preview list from one ItemDrop row in a fixed order: equipment kinds, spirit, exp
    /// item, commander, consumables, ingredients and money. Each section runs only when its rate or
    /// type column is positive, and a non-positive id returns an empty list. Entries carry the
    /// highest grade or rarity column that is set, not a rolled result.
    /// </summary>
    public List<DropItem> GetDropItemList( long itemDropID )
    {
        List<DropItem> itemList = new List<DropItem>();
        LanvoTra.ItemGradeGlobalInfo grdType;
        LanvoTra.ItemRarityGlobalInfo rareType;
        if ( itemDropID > 0 )
        {
            // equip item
            long drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_EQUIPMENT_RATE", itemDropID);
            if ( drop > 0 )
            {
                grdType = (ItemGradeGlobalInfo)1;
                rareType = ItemRarityGlobalInfo.ItemRarityGI_Normal;

                long value = 0;
                // Scans from the highest index down and keeps the first positive grade column. The
                // grade is index + 1, and it stays 1 when no column is set.
                for( int i = 6 ; i >= 0 ; --i )
                {
                    string strGrdKey = GetColumnNameDropGrade(i);
                    value = CSVDataParser.Instance.GetCSVIntData("ItemDrop", strGrdKey, itemDropID);
                    if( value > 0 )
                    {
                        grdType = (ItemGradeGlobalInfo)(i+1);
                        break;
                    }
                }

                value = 0;
                // Same downward scan for rarity: the chosen index i becomes (i + 1) × 10, so the
                // third column gives 30, and Normal is kept when no column is set.
                for (int i = 6; i >= 0; --i)
                {
                    string strRareKey = GetColumnNameRarity(i);
                    value = CSVDataParser.Instance.GetCSVIntData("ItemDrop", strRareKey, itemDropID);
                    if (value > 0)
                    {
                        rareType = (ItemRarityGlobalInfo)((i+1)*10);
                        break;
                    }
                }
                
                // The equipment entries share grade and rarity and leave TID and count at 0; only
                // m_ItemSubType changes from one kind to the next.
                DropItem dropInfo = new DropItem();
                dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_PROP;
                dropInfo.grade = grdType;
                dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rareType;

                //weapon
                long weapon = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_WEAPON_RATE", itemDropID );
                if (weapon > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_WEAPON;
                    itemList.Add(dropInfo);
                }

                //shield
                long armor = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_ARMOR_RATE", itemDropID );
                if (armor > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_SHIELD;
                    itemList.Add(dropInfo);
                }

                //shoes
                long mount = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_SHOES_RATE", itemDropID );
                if (mount > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_ANIMAL;
                    itemList.Add(dropInfo);
                }

                //cloak
                long cloak = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_CLOAK_RATE", itemDropID );
                if (cloak > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_CLOAK;
                    itemList.Add(dropInfo);
                }

                //helmet
                long helmet = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_HELMET_RATE", itemDropID );
                if (helmet > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_HELMET;
                    itemList.Add(dropInfo);
                }

                //accessory
                long access = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_ACCESS_RATE", itemDropID );
                if (access > 0)
                {
                    dropInfo.m_ItemSubType = LanvoTra.ItemType.ITEMTYPE_ACCESSORY;
                    itemList.Add(dropInfo);
                }               
            }

            // spirit
            drop = 0;
            drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_SPIRIT_RATE", itemDropID);
            if (drop > 0)
            {
                long grade = 0;
                int end = 5;
                // Finds the highest ITEM_DROP_ETC_GRADE_i column that is set, scanning from 5 down
                // to 1; a result of 0 means no entry is added.
                for (int i = end; i > 0; --i)
                {
                    long value = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", string.Concat("ITEM_DROP_ETC_GRADE_", i), itemDropID );
                    if( value > 0 )
                    {
                        grade = i;
                        break;
                    }
                }

                if( grade > 0 )
                {
                    long spiritTID = 0;
                    long value = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID );
                    long count = value;

                    // The spirit entry stores the found grade and leaves TID at 0;
                    // GetDropElementIconName shows it with a fixed sprite.
                    long TID = grade;
                    long rare = 0; 

                    DropItem dropInfo = new DropItem();
                    dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_PROP;
                    dropInfo.grade = (ItemGradeGlobalInfo)TID;
                    dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rare;
                    dropInfo.TID = spiritTID;
                    dropInfo.count = count;
                    dropInfo.m_ItemSubType = ItemType.ITEMTYPE_SPIRIT;

                    itemList.Add(dropInfo);
                }
            }

            // exp item
            drop = 0;
            drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_EXPITEM_RATE", itemDropID);
            if (drop > 0)
            {
                long grade = 0;
                int end = 5;
                for (int i = end; i > 0; --i)
                {
                    long value = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", string.Concat("ITEM_DROP_ETC_GRADE_", i), itemDropID );
                    if( value > 0 )
                    {
                        grade = i;
                        break;
                    }
                }
                
                if (grade > 0)
                {
                    long baseTID = 74001;
                    // The exp item TID is derived from the grade: grade 3 gives 74001 + 30 =
                    // 74031. That item's grade and rarity are then read from its Item row.
                    long expTID = baseTID + grade * 10;
                    long count = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID );
                    long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", expTID);
                    long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", expTID);

                    DropItem dropInfo = new DropItem();
                    dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_PROP;
                    dropInfo.grade = (ItemGradeGlobalInfo)itemGrade;
                    dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rarity;
                    dropInfo.TID = expTID;
                    dropInfo.count = count;
                    dropInfo.m_ItemSubType = ItemType.ITEMTYPE_MATERIAL;

                    itemList.Add(dropInfo);
                }
            }

            // commander
            drop = 0;
            drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_MSTR_RATE", itemDropID);
            if (drop > 0)
            {
                long grade = 0;
                int end = 5;
                for (int i = end; i > 0; --i)
                {
                    long value = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", string.Concat("ITEM_DROP_ETC_GRADE_", i), itemDropID );
                    if( value > 0 )
                    {
                        grade = i;
                        break;
                    }
                }

                if (grade > 0)
                {
                    long baseTID = 900000;
                    // The commander TID is 900000 + grade. The entry keeps the commander's
                    // CMD_GRADE, and GetDropElementIconName rebuilds a TID from that stored grade.
                    long cmdTID = baseTID + grade;
                    long count = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID );
                    long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", cmdTID);
                    long rare = 0;

                    DropItem dropInfo = new DropItem();
                    dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_COMMANDER;
                    dropInfo.grade = (ItemGradeGlobalInfo)cmdGrade;
                    dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rare;
                    dropInfo.TID = 0;
                    dropInfo.count = count;

                    itemList.Add(dropInfo);
                }
            }

            // consumable
            drop = 0;
            drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_RATE", itemDropID);
            if (drop > 0)
            {
                // Up to three consumables, each added only when its own
                // ITEM_DROP_CONSUMABLE_RATE_i is positive; grade and rarity come from the listed
                // item's row.
                for (int i = 1; i <= 3; ++i)
                {
                    long rate = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_CONSUMABLE_RATE_", i), itemDropID);
                    if (rate > 0)
                    {
                        long itemTID = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_CONSUMABLE_", i), itemDropID);
                        long count = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_CONSUMABLE_COUNT_", i), itemDropID);
                        long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
                        long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemTID);

                        DropItem dropInfo = new DropItem();
                        dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_PROP;
                        dropInfo.grade = (ItemGradeGlobalInfo)grade;
                        dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rarity;
                        dropInfo.TID = itemTID;
                        dropInfo.count = count;
                        dropInfo.m_ItemSubType = ItemType.ITEMTYPE_CONSUME;

                        itemList.Add(dropInfo);
                    }
                }
            }

            // ingredient
            drop = 0;
            drop = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_INGREDIENT_RATE", itemDropID);
            if (drop > 0)
            {
                // Up to seven ingredients, each with its count from the
                // ITEM_DROP_INGREDIENT_COUNT_MAX_i column; they are tagged ITEMTYPE_CONSUME like
                // the consumables above.
                for (int i = 1; i <= 7; ++i)
                {
                    long rate = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_INGREDIENT_RATE_", i), itemDropID);
                    if (rate > 0)
                    {
                        long itemTID = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_INGREDIENT_", i), itemDropID);
                        long count = CSVDataParser.Instance.GetCSVIntData("ItemDrop", string.Concat("ITEM_DROP_INGREDIENT_COUNT_MAX_", i), itemDropID);
                        long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
                        long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemTID);

                        DropItem dropInfo = new DropItem();
                        dropInfo.m_MoneyType = MoneyType.MONEY_TYPE_PROP;
                        dropInfo.grade = (ItemGradeGlobalInfo)grade;
                        dropInfo.rarity = (CSEnum.ITEM.RARITY_TYPE)rarity;
                        dropInfo.TID = itemTID;
                        dropInfo.count = count;
                        dropInfo.m_ItemSubType = ItemType.ITEMTYPE_CONSUME;

                        itemList.Add(dropInfo);
                    }
                }
            }

            // money
            long type = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_MONEY_TYPE", itemDropID );
            // Money is keyed by its own type column rather than a rate: the stored code becomes
            // the MoneyType, and ITEM_DROP_MONEY_MAX becomes the count.
            if (type > 0)
            {
                long value = CSVDataParser.Instance.GetCSVIntData( "ItemDrop", "ITEM_DROP_MONEY_MAX", itemDropID );
                int money_type = (int)type;

                DropItem dropInfo = new DropItem();
                dropInfo.m_MoneyType = (MoneyType)money_type;
                dropInfo.grade = (ItemGradeGlobalInfo)0;
                dropInfo.rarity = CSEnum.ITEM.RARITY_TYPE.NONE;
                dropInfo.TID = 0;
                dropInfo.count = value;
                dropInfo.m_ItemSubType = ItemType.ITEM_CATEGORY;

                itemList.Add(dropInfo);
            }

        }
        return itemList;
    }

    /// <summary>
    /// Indices 0 to 5 map to ITEM_DROP_GRADE_1 through ITEM_DROP_GRADE_6; any other index gives an
    /// empty string.
    /// </summary>
    private string GetColumnNameDropGrade(int i)
    {
        string columnName = string.Empty;

        int idx = i;

        switch (idx)
        {
            case 0 : columnName = "ITEM_DROP_GRADE_1";    break;
            case 1 : columnName = "ITEM_DROP_GRADE_2";    break;
            case 2 : columnName = "ITEM_DROP_GRADE_3";    break;
            case 3 : columnName = "ITEM_DROP_GRADE_4";    break;
            case 4 : columnName = "ITEM_DROP_GRADE_5";    break;
            case 5 : columnName = "ITEM_DROP_GRADE_6";    break;
        }

        return columnName;
    }
    /// <summary>
    /// Indices 0 to 4 map to the five rarity columns; any other index gives an empty string.
    /// </summary>
    private string GetColumnNameRarity(int i)
    {
        string columnName = string.Empty;

        int idx = i;

        switch (idx)
        {
            case 0: columnName = "ITEM_DROP_RARITY_NORMAL";  break;
            case 1: columnName = "ITEM_DROP_RARITY_HIGH";    break;
            case 2: columnName = "ITEM_DROP_RARITY_RARE";    break;
            case 3: columnName = "ITEM_DROP_RARITY_HEROIC";  break;
            case 4: columnName = "ITEM_DROP_RARITY_LEGEND";  break;
        }

        return columnName;
    }

    /// <summary>
    /// Chooses an icon for each entry: commanders by TID 900000 + grade, spirit by a fixed sprite,
    /// material and consumable entries by their item's ITEM_ICON, and other prop entries by the
    /// generated equipment icon. Silver, gold and bond use CSUIManagerUtils. Any other money type
    /// returns an empty string.
    /// </summary>
    public string GetDropElementIconName(DropItem a_DropItem)
    {
        string icon = string.Empty;

        DropItem drop = a_DropItem;

        switch (drop.m_MoneyType)
        {
            case MoneyType.MONEY_TYPE_COMMANDER:
                {
                    icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(900000 + (int)drop.grade);
                }
                break;

            case MoneyType.MONEY_TYPE_PROP:
                {
                    switch (drop.m_ItemSubType)
                    {
                        case ItemType.ITEMTYPE_SPIRIT:
                            {
                                icon = "UI_1847";
                            }
                            break;
                        case ItemType.ITEMTYPE_MATERIAL:
                            {
                                icon = GetItemIconName_TID(drop.TID);
                            }
                            break;
                        case ItemType.ITEMTYPE_CONSUME:
                            {
                                icon = GetItemIconName_TID(drop.TID);
                            }
                            break;

                        default:
                            {
                                icon = GetDropItemIconName((int)drop.grade, drop.m_ItemSubType);
                            }
                            break;
                    }

                }
                break;

            case MoneyType.MONEY_TYPE_SILVER:
                {
                    icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_TYPE_SILVER);
                }
                break;
            case MoneyType.MONEY_TYPE_GOLD:
                {
                    icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_TYPE_GOLD);
                }
                break;
            case MoneyType.MONEY_TYPE_BOND:
                {
                    icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_TYPE_BOND);
                }
                break;
        }

        return icon;
    }

    /// <summary>
    /// Builds "fieldwar_Icon" + a rarity suffix + a type suffix, for example
    /// "fieldwar_Icon_c_weapon". The grade goes through GetItemRarityByGrade, and the RARITY_TYPE
    /// result is cast to ItemRarityGlobalInfo, so a match depends on both enums sharing numeric
    /// values. An unmatched rarity falls back to "_b" and an unmatched type to "_accessory".
    /// </summary>
    public string GetDropItemIconName(long grade, ItemType type)
    {
        string iconName = string.Empty;

        ItemRarityGlobalInfo rareType = (ItemRarityGlobalInfo)GetItemRarityByGrade(grade);
        // ItemGradeGlobalInfo form     1~6grade
        // ItemRarityGlobalInfo form    10, 20, 30, 40, 50   (normal, high, rare, hero, legend)
        
        string rare_postFix = "_b";
        if (rareType == ItemRarityGlobalInfo.ItemRarityGI_Normal)
        {
            rare_postFix = "_b";
        }
        else if (rareType == ItemRarityGlobalInfo.ItemRarityGI_High)
        {
            rare_postFix = "_c";
        }
        else if (rareType == ItemRarityGlobalInfo.ItemRarityGI_Rare)
        {
            rare_postFix = "_d";
        }
        else if (rareType == ItemRarityGlobalInfo.ItemRarityGI_Hero)
        {
            rare_postFix = "_e";
        }
        else if (rareType == ItemRarityGlobalInfo.ItemRarityGI_Legend)
        {
            rare_postFix = "_f";
        }

        string type_postFix = "_accessory";
        if (type == LanvoTra.ItemType.ITEMTYPE_ACCESSORY)
        {
            type_postFix = "_accessory";
        }
        else if (type == LanvoTra.ItemType.ITEMTYPE_ANIMAL)
        {
            type_postFix = "_animal";
        }
        else if (type == LanvoTra.ItemType.ITEMTYPE_CLOAK)
        {
            type_postFix = "_cloak";
        }
        else if (type == LanvoTra.ItemType.ITEMTYPE_HELMET)
        {
            type_postFix = "_helmet";
        }
        else if (type == LanvoTra.ItemType.ITEMTYPE_SHIELD)
        {
            type_postFix = "_shield";
        }
        else if (type == LanvoTra.ItemType.ITEMTYPE_WEAPON)
        {
            type_postFix = "_weapon";
        }

        iconName = "fieldwar_Icon" + rare_postFix + type_postFix;

        return iconName;
    }        
    #endregion Item Power
}
