/*
 * Maps a building UID to four pairs of state index and animation value; Parse reads one row of
 * nine integer cells, and GetBuildingStateIndexData looks a row up by UID.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSBuildingStateIndexTableData : CSVParser
{
    private BuildingStateIndex_Table tempmapdata;
    private Dictionary<int, BuildingStateIndex_Table> _buildingStateIndex_Table = new Dictionary<int, BuildingStateIndex_Table>();

    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new BuildingStateIndex_Table();
        tempmapdata.Init();

        tempmapdata.UID = int.Parse(inputData[iIndex++]);		                // "UID"
        // Cells alternate state index then ANIM value, pairs 0 to 3 in order, so cells 1 and 2
        // form pair 0 and cells 7 and 8 form pair 3.
        tempmapdata.BLD_STATE_INDEX0 = int.Parse(inputData[iIndex++]);          // "BLD_STATE_INDEX0"
        tempmapdata.ANIM0 = int.Parse(inputData[iIndex++]);                     // "ANIM0"
        tempmapdata.BLD_STATE_INDEX1 = int.Parse(inputData[iIndex++]); 			// "BLD_STATE_INDEX1"
        tempmapdata.ANIM1 = int.Parse(inputData[iIndex++]);						// "ANIM1"
        tempmapdata.BLD_STATE_INDEX2 = int.Parse(inputData[iIndex++]);			// "BLD_STATE_INDEX2"
        tempmapdata.ANIM2 = int.Parse(inputData[iIndex++]); 					// "ANIM2"
        tempmapdata.BLD_STATE_INDEX3 = int.Parse(inputData[iIndex++]);			// "BLD_STATE_INDEX3"
        tempmapdata.ANIM3 = int.Parse(inputData[iIndex++]);


        // A non-integer cell, a missing cell or a repeated UID each throws, so every row needs all
        // nine integers.
        _buildingStateIndex_Table.Add(tempmapdata.UID, tempmapdata);
    }
    public bool GetBuildingStateIndexData(int a_key, out BuildingStateIndex_Table a_buildingStateIndexTable)
    {
        if (_buildingStateIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable))
        {
            return true;
        }

        return false;
    }
}
