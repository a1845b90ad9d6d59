/*
 * Builds the summon-rate text for a popup that InitUI opens with a tab group type and a summon id.
 * The title label and the rate label branch on the group type. The commander group reads
 * ChampSummon rows. Any other group reads the Billing row's BILL_RETURN_PROCESSTYPE_VAL and picks
 * the jewel or item builder by that value. Every builder turns table rates stored in
 * ten-thousandths into percent lines, first per grade, then per entry, splitting each grade's rate
 * evenly over the entries that pass its filters.
 */
using System.Collections.Generic;
using System.Text;
using DralaTec;
using UnityEngine;

public class CSG12_3 : UIManager2
{
    /// <summary>
    /// Row key for the ChampSummon and Billing lookups; it stays 0 until InitUI sets it.
    /// </summary>
    private long mSummonID = 0;
    /// <summary>
    /// Chooses between the commander texts and the billing-based texts; it is COMMANDER until
    /// InitUI runs.
    /// </summary>
    private CSEnum.SUMMON.TAB_GROUP_TYPE mGroupType = CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER;

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Both exit buttons registered in InitButtonHandler call this by name, and it removes the UI
    /// through UIPrefabManager under this object's name.
    /// </summary>
    public override void OnBackButton()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    /// <summary>
    /// Binds each label name to the handler that returns its text, then hooks up the buttons.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g12_3_1_1_0_Label", Onxxx_g12_3_1_1_0_Label);
        SpecialControlHandler.Add("g12_3_1_2_1_0_Label", Onxxx_g12_3_1_2_1_0_Label);
        SpecialControlHandler.Add("g12_3_1_2_0_1_0_Label", Onxxx_g12_3_1_2_0_1_0_Label);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g12_3_1_1_1_ExitBtn", "OnBackButton");
        EventButtonAdder("g12_3_1_2_1_Btn", "OnBackButton");
    }

    /// <summary>
    /// Title text: one localized key for the commander group and another for every other group.
    /// </summary>
    private string Onxxx_g12_3_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string szFinalName = string.Empty;

        if (mGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER)
        {
            szFinalName = CSUtils.GetLocalString("CSG12_3__7");
        }
        else
        {
            szFinalName = CSUtils.GetLocalString("CSG12_3__6");
        }

        return szFinalName;
    }

    private string Onxxx_g12_3_1_2_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string szFinalName = string.Empty;

        szFinalName = CSUtils.GetLocalString("CSG12_3__8");

        return szFinalName;
    }

    /// <summary>
    /// The commander group goes straight to MakeChampRateStr. Otherwise the Billing row's
    /// BILL_RETURN_PROCESSTYPE_VAL for mSummonID picks the builder: 1001 or more chooses the jewel
    /// list, and anything lower, including 0 or negative values, chooses the item list.
    /// </summary>
    private string Onxxx_g12_3_1_2_0_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string szFinalName = string.Empty;

        if (mGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER)
        {
            szFinalName = MakeChampRateStr();
        }
        else
        {
            long retu = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

            // 보석 소환일 때 
            if (retu >= 1001)
            {
                szFinalName = MakeJewelRateStr();
            }
            else
            {
                szFinalName = MakeItemRateStr();
            }
        }

        return szFinalName;
    }

    /// <summary>
    /// Returns up to three blocks: grade rates scaled down by the special share, then the special
    /// list's per-commander rates, then each grade's rate split over that grade's commanders. Each
    /// grade with a positive rate is kept in gradeList so the third block can reuse it.
    /// </summary>
    private string MakeChampRateStr()
    {
        StringBuilder builder = new StringBuilder();

        long specialID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SPECIAL_RATE", mSummonID);

        // A zero or negative special value counts as no special share, so the grade rates keep the
        // whole 100%.
        if (specialID <= 0)
        {
            specialID = 0;
        }

        Dictionary<int, long> gradeList = new Dictionary<int, long>();

        // Share left for the normal grades. With specialID 2500 this is (10000 - 2500) / 10000 =
        // 0.75. With specialID 10000 or more it is 0 or less, which skips the grade block, leaves
        // gradeList empty and so also skips the third block.
        float remainSpecailRate = (10000f - specialID) / 10000f;

        if (remainSpecailRate > 0)
        {
            builder.AppendLine(CSUtils.GetLocalString("CSG12_3__3"));

            // Grades are read from 7 down to 1, and only those with a positive CHAMP_SUMMON_RATE
            // column are printed.
            for (int level = 7; level >= 1; level--)
            {
                long gradeRate = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_RATE_" + level, mSummonID);

                if (gradeRate > 0)
                {
                    gradeList.Add(level, gradeRate);

                    // With gradeRate 4000 and remainSpecailRate 0.75 this gives 0.4 * 0.75 = 0.3,
                    // which the 0.####% format prints as 30%. A value of 0.123456 would print as
                    // 12.3456%.
                    float remainRate = (float)gradeRate / 10000f * remainSpecailRate;

                    string rateStr = CSUtils.GetLocalString("CSG12_3__4");

                    rateStr = string.Format(rateStr, level, remainRate.ToString("0.####%"));

                    builder.AppendLine(rateStr);
                }
            }

            builder.AppendLine();
            builder.AppendLine();
        }

        if (specialID > 0)
        {
            // With specialID 2500 this gives 0.25, which the header prints as 25%.
            float specialRate = (float)specialID / 10000f;
            string titleStr = CSUtils.GetLocalString("CSG12_3__1");

            titleStr = string.Format(titleStr, specialRate.ToString("0.####%"));
            builder.AppendLine(titleStr);

            // The special list is a ChampSummonList row whose slot columns 1 through 30 each pair
            // a commander TID with its rate inside the special share.
            long specialListID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SPECIAL_ID", mSummonID);

            for (int i = 1; i <= 30; i++)
            {
                long champTID = CSVDataParser.Instance.GetCSVIntData("ChampSummonList", "CHAMP_SL_LIST_" + i, specialListID);
                long champRate = CSVDataParser.Instance.GetCSVIntData("ChampSummonList", "CHAMP_SL_RATE_" + i, specialListID);

                // A slot with a TID or rate of 0 or less is skipped, so gaps among the 30 columns
                // do no harm.
                if (champTID > 0 && champRate > 0)
                {
                    // With a special share of 0.25 and champRate 2000 this gives 0.25 * 0.2 =
                    // 0.05, shown as 5%.
                    float remainRate = specialRate * ((float)champRate / 10000f);
                    string rateStr = CSUtils.GetLocalString("CSG12_3__2");
                    string champName = string.Empty;

                    CSEnum.COMMANDER.MATERIAL_TYPE mType = CSCMDBasicInfo.Instance.GetCMDMaterialType_TID(champTID);

                    // Commanders of the REINFORCE material type are shown by their grade name
                    // rather than their own name; the per-grade block below applies the same rule.
                    if (mType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {
                        champName = CSCMDBasicInfo.Instance.GetCMDGradeName_BYTID(champTID);
                    }
                    else
                    {
                        champName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(champTID);
                    }

                    rateStr = string.Format(rateStr, champName, remainRate.ToString("0.####%"));
                    builder.AppendLine(rateStr);
                }
            }

            builder.AppendLine();
            builder.AppendLine();
        }

        if (gradeList.Count > 0)
        {
            foreach (int level in gradeList.Keys)
            {
                builder.AppendLine(string.Format(CSUtils.GetLocalString("CSG12_3__5"), level));

                // Candidates are Commander rows whose CMD_MIN_GRADE text equals this level. The
                // loop keeps only those whose form id differs from DEF_CMD_REINFORCE_FORM_TID,
                // whose CMD_GRADE equals the level and whose CMD_REQ_TAVE is 0.
                List<long> champList = CSVDataParser.Instance.GetColumnSameList("Commander", "CMD_MIN_GRADE", level.ToString());

                List<long> checkList = new List<long>();

                foreach (long tid in champList)
                {
                    long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", tid);

                    if (formID == CSReadOnly.DEF_CMD_REINFORCE_FORM_TID)
                    {
                        continue;
                    }

                    long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", tid);

                    if (grade != level)
                    {
                        continue;
                    }

                    long oldID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_TAVE", tid);

                    if (oldID == 0)
                    {
                        checkList.Add(tid);
                    }
                }

                int cCount = checkList.Count;

                long dataValue = gradeList[level];
                // This uses the grade rate scaled by remainSpecailRate, as printed above. With
                // 2000 over 4 heroes and no special rate this gives 5% each. If cCount is 0 the division
                // is by zero, but no row is printed in that case.
                float eachrate = dataValue / 10000f * remainSpecailRate / cCount;

                foreach (long tid in checkList)
                {
                    long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", tid);

                    if (grade == level)
                    {
                        string rateStr = CSUtils.GetLocalString("CSG12_3__2");
                        string champName = string.Empty;

                        CSEnum.COMMANDER.MATERIAL_TYPE mType = CSCMDBasicInfo.Instance.GetCMDMaterialType_TID(tid);

                        if (mType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                        {
                            champName = CSCMDBasicInfo.Instance.GetCMDGradeName_BYTID(tid);
                        }
                        else
                        {
                            champName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(tid);
                        }

                        rateStr = string.Format(rateStr, champName, eachrate.ToString("0.####%"));
                        builder.AppendLine(rateStr);
                    }
                }

                builder.AppendLine();
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Item version: grade rates come from the ItemSummon row keyed by the Billing value and are
    /// printed without any special share.
    /// </summary>
    private string MakeItemRateStr()
    {
        StringBuilder builder = new StringBuilder();

        long retu = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

        Dictionary<int, long> gradeList = new Dictionary<int, long>();

        // Grades 5 down to 1 with a positive ITEM_SUMMON_GRADE_RATE column are printed and kept in
        // gradeList for the per-item block.
        for (int level = 5; level >= 1; level--)
        {
            long gradeRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_GRADE_RATE_" + level, retu);

            if (gradeRate > 0)
            {
                gradeList.Add(level, gradeRate);
                float rate = (float)gradeRate / 10000f;

                string rateStr = CSUtils.GetLocalString("CSG12_3__4");

                rateStr = string.Format(rateStr, level, rate.ToString("0.####%"));

                builder.AppendLine(rateStr);
            }
        }

        // These two blank lines are added even when no grade has a rate, and in that case they are
        // the whole result.
        builder.AppendLine();
        builder.AppendLine();

        if (gradeList.Count > 0)
        {
            List<long> checkTypeList = new List<long>();

            int i = 0;
            long data = 11;
            long end = 62;

            // Collects the type numbers 11 through 62 whose ITEM_SUMMON_TYPE_RATE column is
            // positive. Only the sign of that rate matters here; its size is not used in any
            // share.
            for (i = (int)data; i <= (int)end; i++)
            {
                long typeRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_TYPE_RATE_" + i, retu);

                if (typeRate > 0)
                {
                    checkTypeList.Add(i);
                }
            }

            // 첫번째 루프 시작. 등급 체크
            foreach (int level in gradeList.Keys)
            {
                builder.AppendLine(string.Format(CSUtils.GetLocalString("CSG12_3__5"), level));

                List<long> itemList = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_GRADE", level.ToString());

                List<long> checkList = new List<long>();

                // 등급이 맞는 아이템을 필터해서 가져온다.
                // 그러면서 해당 항목을 필터링하여 체크되는 최종 리스트만 구한다.

                foreach (long tid in itemList)
                {
                    long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(tid);

                    // 레어리티가 10이 아니면 패스.
                    if (rarity != 10)
                    {
                        continue;
                    }

                    long detailType = CSItemBasicInfo.Instance.GetItemDetailType_TID(tid);

                    // An item is added once per matching entry, and checkTypeList holds each
                    // number only once, so an item appears in checkList at most once.
                    foreach (long type in checkTypeList)
                    {
                        if (type == detailType)
                        {
                            checkList.Add(tid);
                        }
                    }
                }

                // 최종 검출된 아이템 개수만큼 위에 확률을 나눠서 구한다.
                int cCount = checkList.Count;

                long dataValue = gradeList[level];
                // A grade rate of 1500 split over 6 matching items gives 0.15 / 6 = 0.025, shown
                // as 2.5% per item. When nothing matches, cCount is 0 and the float division
                // throws no exception, and the print loop below has nothing to print.
                float eachrate = dataValue / 10000f / cCount;

                // 여기서 리스트 순회하면서 뿌린다.

                foreach (long tid in checkList)
                {
                    string rateStr = CSUtils.GetLocalString("CSG12_3__2");
                    string itemName = CSItemBasicInfo.Instance.GetItemName_TID(tid);

                    rateStr = string.Format(rateStr, itemName, eachrate.ToString("0.####%"));

                    builder.AppendLine(rateStr);
                }

                builder.AppendLine();
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Jewel version: grades are rarity values rather than levels, so headers and rate lines use
    /// the rarity name. Candidates are items of that rarity at current grade 1 whose detail type is
    /// in the type list.
    /// </summary>
    private string MakeJewelRateStr()
    {
        StringBuilder builder = new StringBuilder();

        long retu = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

        Dictionary<long, long> gradeList = new Dictionary<long, long>();

        // 보석 등급 체크...

        // 보석 레어리티 값은 10부터 시작.
        for (int level = 5; level >= 1; level--)
        {
            // Levels 5 down to 1 become the values 50, 40, 30, 20 and 10, which name the rate
            // column and also serve as the gradeList key.
            long gradeValue = level * 10;

            long gradeRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_RARITY_RATE_" + gradeValue, retu);

            if (gradeRate > 0)
            {
                gradeList.Add(gradeValue, gradeRate);
                float rate = (float)gradeRate / 10000f;

                string rateStr = CSUtils.GetLocalString("CSG12_3__2");
                string rarityName = CSItemBasicInfo.Instance.GetItemRarityString(gradeValue);

                rateStr = string.Format(rateStr, rarityName, rate.ToString("0.####%"));
                builder.AppendLine(rateStr);
            }
        }

        builder.AppendLine();
        builder.AppendLine();

        if (gradeList.Count > 0)
        {
            List<long> checkTypeList = new List<long>();

            int i = 0;
            long data = 11;
            long end = 71;

            // 보석 타입만큼 돌린다.
            for (i = (int)data; i <= (int)end; i++)
            {
                long typeRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_JEWELTYPE_RATE_" + i, retu);

                // 보석 type 에는 100을 더해줘야 한다.
                if (typeRate > 0)
                {
                    // For example, column 15 with a positive rate admits items whose detail type
                    // is 115.
                    checkTypeList.Add(i + 100);
                }
            }

            foreach (long level in gradeList.Keys)
            {
                // 각 루프마다. 해당 등급명 출력.
                builder.AppendLine(CSItemBasicInfo.Instance.GetItemRarityString(level));

                // Candidates are Item rows whose ITEM_RARITY text equals this rarity value.
                List<long> jewelList = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_RARITY", level.ToString());

                List<long> checkList = new List<long>();

                // 등급이 맞는 보석을 필터해서 가져온다.
                // 따른 항목을 필터링해서 체크하여 최종 리스트에 넣어 준다.

                foreach (long tid in jewelList)
                {
                    long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);

                    // 등급이 1 강아닌 아이템은 스킵.
                    if (grade != 1)
                    {
                        continue;
                    }

                    long detailType = CSItemBasicInfo.Instance.GetItemDetailType_TID(tid);

                    foreach (long type in checkTypeList)
                    {
                        if (type == detailType)
                        {
                            checkList.Add(tid);
                        }
                    }
                }

                int cCount = checkList.Count;

                long dataValue = gradeList[level];
                // The same even split as the item version: a rate of 1000 over 4 jewels gives
                // 0.025, shown as 2.5% each.
                float eachrate = dataValue / 10000f / cCount;

                // 마지막에 보석 이름을 뿌린다.

                foreach (long tid in checkList)
                {
                    string rateStr = CSUtils.GetLocalString("CSG12_3__2");
                    string itemName = CSItemBasicInfo.Instance.GetItemName_TID(tid);

                    rateStr = string.Format(rateStr, itemName, eachrate.ToString("0.####%"));

                    builder.AppendLine(rateStr);
                }

                builder.AppendLine();
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Both fields are set before RefreshChildren, because the label handlers branch on mGroupType
    /// and use mSummonID as their table row key.
    /// </summary>
    public void InitUI(CSEnum.SUMMON.TAB_GROUP_TYPE groupType, long summonID)
    {
        mGroupType = groupType;
        mSummonID = summonID;

        RefreshChildren(gameObject);
    }
}
