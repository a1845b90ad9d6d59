/*
 * Keeps building button rows in a dictionary keyed by BLD_BTN_UID; Parse turns one row's four
 * cells into a BuildingBtnIndex_Table, and GetBuildingBtnIndexTableData fetches it by key.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSBuildingBtnIndexTableData : CSVParser
{
    private BuildingBtnIndex_Table tempmapdata;
    private Dictionary<int, BuildingBtnIndex_Table> _buildingBtnIndex_Table = new Dictionary<int, BuildingBtnIndex_Table>();

    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new BuildingBtnIndex_Table();
        tempmapdata.Init();

        // Only the first cell is parsed as an integer; the other three are stored as given, with
        // no checks, so a bad path or UI name surfaces only where it is used.
        tempmapdata.BLD_BTN_UID = int.Parse(inputData[iIndex++]);		        // "BLD_BTN_UID"
        tempmapdata.BLD_BTN_STR = inputData[iIndex++];                          // "BLD_BTN_STR"
        tempmapdata.BLD_BTN_PATH = inputData[iIndex++];                         // "BLD_BTN_PATH"
        tempmapdata.BLD_BTN_UI = inputData[iIndex++]; 				            // "BLD_BTN_UI"


        _buildingBtnIndex_Table.Add(tempmapdata.BLD_BTN_UID, tempmapdata);
    }
    public bool GetBuildingBtnIndexTableData(int a_key, out BuildingBtnIndex_Table a_buildingStateIndexTable)
    {
        if (_buildingBtnIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable))
        {
            return true;
        }

        return false;
    }
}
