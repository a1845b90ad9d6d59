/*
 * Refreshes the UI parts that show a currency when that currency changes. Init reads the
 * ResourceUpdate CSV table into two maps: money type to the control names showing it, and control
 * name to its prefab name. OnUpdate converts an ENUMLIST change code to a money type and sends
 * UI_UPDATE_IN_CHILDRENS, carrying the control name, to each matching prefab under "uimainroot".
 * Until Init has run the maps are empty and OnUpdate sends nothing.
 */
using LanvoTra;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSMoneyUpdateObserver : TSingleton<CSMoneyUpdateObserver>
{
    /// <summary>
    /// ENUMLIST codes that GetMoneyType converts to money types; MONEY_ENUM_UNMAPPED is
    /// deliberately converted to NONE.
    /// </summary>
    private const ENUMLIST MONEY_ENUM_GOLD = (ENUMLIST)10020;

    private const ENUMLIST MONEY_ENUM_SILVER = (ENUMLIST)10022;

    private const ENUMLIST MONEY_ENUM_FOOD = (ENUMLIST)10029;

    private const ENUMLIST MONEY_ENUM_UNMAPPED = (ENUMLIST)10030;

    private const ENUMLIST MONEY_ENUM_ORDER = (ENUMLIST)10031;

    /// <summary>
    /// For each money type other than NONE, the control names whose RU_TYPE row matches it, in
    /// table key order.
    /// </summary>
    private Dictionary<CSEnum.MONEY_TYPE, List<string>> m_dicData = new Dictionary<CSEnum.MONEY_TYPE, List<string>>();

    /// <summary>
    /// Control name to prefab name; when several rows share a control name, the first one read is
    /// kept.
    /// </summary>
    private Dictionary<string, string> m_dicPrefab = new Dictionary<string, string>();

    private readonly string m_TableName = "ResourceUpdate";

    private readonly string m_ColumnName1 = "RU_CONTROL_NAME";

    private readonly string m_ColumnName2 = "RU_PREFAB_NAME";

    private readonly string m_ColumnName3 = "RU_TYPE";

    public CSMoneyUpdateObserver()
    {
    }

    /// <summary>
    /// Keeps a single instance alive across scene loads; any extra copy destroys its own
    /// GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSMoneyUpdateObserver>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        this.SetData(this.m_TableName, this.m_ColumnName1, this.m_ColumnName2, this.m_ColumnName3);
    }

    private void SetData(string a_TableName, string a_ControlName, string a_PrefabName, string a_MoneyTypeName)
    {
        // Only the type map is cleared, so on a repeat Init any prefab name already stored for a
        // control name is kept.
        this.m_dicData.Clear();

        List <string> keyList = this.GetKeyList(a_TableName);
        if (keyList != null)
        {
            // Every row is scanned once per money type, so the work is types times rows CSV
            // lookups.
            Array types = Enum.GetValues(typeof(CSEnum.MONEY_TYPE));
            for (int i = 0; i < types.Length; i++)
            {
                CSEnum.MONEY_TYPE moneyType = (CSEnum.MONEY_TYPE)((int)types.GetValue(i));
                // Reads the enum through int, so its values must fit in an int to compare with the
                // table's RU_TYPE.
                long moneyValue = (long)((int)moneyType);
                if (moneyType != CSEnum.MONEY_TYPE.NONE)
                {
                    List<string> controlList = new List<string>();
                    for (int j = 0; j < keyList.Count; j++)
                    {
                        long rowMoneyType = CSVDataParser.Instance.GetCSVIntData(this.m_TableName, a_MoneyTypeName, keyList[j]);
                        if (moneyValue == rowMoneyType)
                        {
                            string controlName = CSVDataParser.Instance.GetCSVData(this.m_TableName, a_ControlName, keyList[j]);
                            controlList.Add(controlName);
                            string prefabName = CSVDataParser.Instance.GetCSVData(this.m_TableName, a_PrefabName, keyList[j]);
                            // A control may appear under several money types, but it keeps only
                            // one prefab name.
                            if (!this.m_dicPrefab.ContainsKey(controlName))
                            {
                                this.m_dicPrefab.Add(controlName, prefabName);
                            }
                        }
                    }
                    // A type with no matching rows still gets an empty list, so OnUpdate finds the
                    // key and sends nothing.
                    if (!this.m_dicData.ContainsKey(moneyType))
                    {
                        this.m_dicData.Add(moneyType, controlList);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the table is missing, logging only in debug builds; SetData then leaves
    /// the type map empty.
    /// </summary>
    private List<string> GetKeyList(string a_TableName)
    {
        var csvTable = CSVDataParser.Instance.GetCSVTable(a_TableName);
        if (csvTable != null)
        {
            return csvTable.GetKeyList();
        }
        if (CSUtils.IsDebug())
        {
            Debug.LogFormat("<color={0}>KeyList Is Null : [Table : {1} ]</color>", new object[]
            {
                Colors.silver,
                a_TableName
            });
        }
        return null;
    }

    /// <summary>
    /// Zero or negative codes and any unlisted code give NONE; for example 10022 gives SILVER, and
    /// 10030 breaks out of the switch to NONE.
    /// </summary>
    private CSEnum.MONEY_TYPE GetMoneyType(ENUMLIST a_MoneyType)
    {
        if (a_MoneyType > 0)
        {
            switch (a_MoneyType)
            {
                case MONEY_ENUM_UNMAPPED:
                    break;
                case MONEY_ENUM_SILVER:
                    return CSEnum.MONEY_TYPE.SILVER;
                case MONEY_ENUM_GOLD:
                    return CSEnum.MONEY_TYPE.GOLD;
                case MONEY_ENUM_ORDER:
                    return CSEnum.MONEY_TYPE.ORDER;
                case MONEY_ENUM_FOOD:
                    return CSEnum.MONEY_TYPE.FOOD;
            }
        }
        return CSEnum.MONEY_TYPE.NONE;
    }

    public void OnUpdate(ENUMLIST a_MoneyType)
    {
        CSEnum.MONEY_TYPE moneyType = this.GetMoneyType(a_MoneyType);
        if (moneyType != CSEnum.MONEY_TYPE.NONE && this.m_dicData.ContainsKey(moneyType))
        {
            for (int i = 0; i < this.m_dicData[moneyType].Count; i++)
            {
                string controlName = this.m_dicData[moneyType][i];
                if (this.m_dicPrefab.ContainsKey(controlName))
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.LogFormat("<color={0}>Control Name : [ {1} ] Update</color>", new object[]
                        {
                            Colors.silver,
                            controlName
                        });
                    }
                    string prefabName = this.m_dicPrefab[controlName];
                    // Rows with an empty prefab name are skipped, so that control is never
                    // refreshed.
                    if (!string.IsNullOrEmpty(prefabName))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", prefabName, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, new object[]
                        {
                            controlName
                        });
                    }
                }
            }
        }
    }
}
