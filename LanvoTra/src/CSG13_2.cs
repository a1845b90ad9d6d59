/*
 * Fills a building detail popup. Each label or icon handler receives a BuildingBasic row id as
 * keyValue and reads one column of that row. Text ids are resolved through the String table's
 * STR_STRING_KR column, and the icon column is returned as an image name. A key of 0 or less
 * yields an empty string, and both exit buttons close the UI through one handler.
 */
using System.Collections.Generic;

using DralaTec;
using UnityEngine;

public class CSG13_2 : UIManager2
{
    private long m_SelectTID;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g13_2_1_1_Label", Onxxx_g13_2_1_1_Label);
        SpecialControlHandler.Add("g13_2_2_1_Icon", Onxxx_g13_2_2_1_Icon);
        SpecialControlHandler.Add("g13_2_2_3_Function", Onxxx_g13_2_2_3_Function);
        SpecialControlHandler.Add("g13_2_3_1_Label", Onxxx_g13_2_3_1_Label);
        SpecialControlHandler.Add("g13_2_4_0_Label", Onxxx_g13_2_4_0_Label);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g13_2_4_ExitBtn", "OnClick_g13_2_4_ExitBtn");
        EventButtonAdder("g13_2_1_3_ExitBtn", "OnClick_g13_2_4_ExitBtn");
    }

    /// <summary>
    /// Stores the key value as m_SelectTID only when it is positive, so a zero or negative value
    /// keeps the earlier selection, then passes the message on unchanged to the base class.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        if (VarKeyValue > 0)
        {
            m_SelectTID = VarKeyValue;
        }

        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Closes the UI by this object's name through UIPrefabManager.
    /// </summary>
    private void OnClick_g13_2_4_ExitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

    private string Onxxx_g13_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string buildingName = string.Empty;

        if (keyValue > 0)
        {
            // BLD_BASIC_STRING holds a String table id rather than text, so a second lookup is
            // needed to get the name.
            long bstrID = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_STRING", keyValue);

            buildingName = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", bstrID);
        }

        return buildingName;
    }

    private string Onxxx_g13_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string buildingIconName = string.Empty;

        if (keyValue > 0)
        {
            buildingIconName = CSVDataParser.Instance.GetCSVData("BuildingBasic", "BLD_BASIC_ICON", keyValue);
            // A null icon name becomes an empty string, and the log line is written only when
            // CSUtils.IsDebug is true.
            if (buildingIconName == null)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("buildingIconName Is Empty ");
                }
                return string.Empty;
            }
        }

        return buildingIconName;
    }

    private string Onxxx_g13_2_2_3_Function(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string buildingName = string.Empty;

        if (keyValue > 0)
        {
            long fstrID = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_FUNCTION_STRING", keyValue);

            buildingName = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", fstrID);

            // A table entry of "-" is shown as an empty label.
            if (buildingName.Equals("-"))
            {
                buildingName = string.Empty;
            }
        }

        return buildingName;
    }

    private string Onxxx_g13_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string buildingDesc = string.Empty;

        if (keyValue > 0)
        {
            long nstrID = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_NARRATION_STRING", keyValue);

            buildingDesc = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nstrID);
        }

        return buildingDesc;
    }

    private string Onxxx_g13_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG13_2__1");
    }

    public void CheckBuildingCondition()
    {
    }
}
