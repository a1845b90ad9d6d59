using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class CSBuildingTableData : CSVParser
{
    private BuildingData_Table tempmapdata;
    private Dictionary<int, BuildingData_Table> _buildingData_Table = new Dictionary<int, BuildingData_Table>();

    /// <summary>
    /// Reads twenty columns in fixed order; all are integers except the two path strings and
    /// BLD_TIME, which uses float.Parse with the invariant culture. Reordering the sheet without
    /// changing this code shifts every later field. A repeated BLD_UID throws on Add.
    /// </summary>
    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new BuildingData_Table();
        tempmapdata.Init();

        tempmapdata.BLD_UID = int.Parse(inputData[iIndex++]);		            // "BLD_UID"
        // BLD_NAME_STR is read as an integer, not text, so this column must hold a number.
        tempmapdata.BLD_NAME_STR = int.Parse(inputData[iIndex++]); 			    // "BLD_NAME_STR"
        tempmapdata.BLD_SIZE = int.Parse(inputData[iIndex++]); 				    // "BLD_SIZE"
        tempmapdata.BLD_PREF_PATH = inputData[iIndex++]; 				        // "BLD_PREF_PATH"
        tempmapdata.BLD_PREF = inputData[iIndex++]; 				            // "BLD_PREF"
        tempmapdata.BLD_STATE_INDEX = int.Parse(inputData[iIndex++]); 	        // "BLD_STATE_INDEX"
        tempmapdata.BLD_DSTR_CHCK = int.Parse(inputData[iIndex++]); 			// "BLD_DSTR_CHCK"
        tempmapdata.BLD_TIME = float.Parse(inputData[iIndex++], CultureInfo.InvariantCulture); 				// "BLD_TIME"
        tempmapdata.BLD_COST = int.Parse(inputData[iIndex++]); 					// "BLD_COST"
        tempmapdata.BLD_ADD_PSSB = int.Parse(inputData[iIndex++]); 				// "BLD_ADD_PSSB"
        tempmapdata.BLD_BTN_SLOT_1 = int.Parse(inputData[iIndex++]); 			// "BLD_BTN_SLOT_1"
        tempmapdata.BLD_BTN_SLOT_2 = int.Parse(inputData[iIndex++]); 			// "BLD_BTN_SLOT_2"
        tempmapdata.BLD_BTN_SLOT_3 = int.Parse(inputData[iIndex++]); 			// "BLD_BTN_SLOT_3"
        tempmapdata.BLD_BTN_SLOT_4 = int.Parse(inputData[iIndex++]); 			// "BLD_BTN_SLOT_4"
        tempmapdata.BLD_BTN_SLOT_5 = int.Parse(inputData[iIndex++]); 			// "BLD_BTN_SLOT_5"
        tempmapdata.BLD_MNG_GOLD = int.Parse(inputData[iIndex++]); 				// "BLD_MNG_GOLD"
        tempmapdata.BLD_MNG_FOOD = int.Parse(inputData[iIndex++]); 				// "BLD_MNG_FOOD"
        tempmapdata.BLD_GPS = int.Parse(inputData[iIndex++]); 					// "BLD_GPS"
        tempmapdata.BLD_CAP_GOLD = int.Parse(inputData[iIndex++]); 				// "BLD_CAP_GOLD"
        tempmapdata.BLD_CAP_FOOD = int.Parse(inputData[iIndex++]); 				// "BLD_CAP_FOOD"


        _buildingData_Table.Add(tempmapdata.BLD_UID, tempmapdata);
    }
    /// <summary>
    /// Returns false and a default record when the UID is not loaded.
    /// </summary>
    public bool GetBuildingData(int a_key, out BuildingData_Table a_buildingDataTable)
    {
        if (_buildingData_Table.TryGetValue(a_key, out a_buildingDataTable))
        {
            return true;
        }

        return false;
    }
}
