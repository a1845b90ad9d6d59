/*
 * Maps a TEMPLE_LV value to six integer UID cells; Parse reads one row into a
 * DuplicConstructIndex_Table stored under its TEMPLE_LV, and GetDuplicConstructIndexData returns
 * the row for a level.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class CSDuplicConstructIndexTableData : CSVParser
{
    private DuplicConstructIndex_Table tempmapdata;
    private Dictionary<int, DuplicConstructIndex_Table> _duplicConstructIndex_Table = new Dictionary<int, DuplicConstructIndex_Table>();

    public override void Parse(string[] inputData, int a_iCount)
    {



        int iIndex = 0;

        tempmapdata = new DuplicConstructIndex_Table();
        tempmapdata.Init();

        // The key is the level in cell 0, so each level may appear in only one row; a second row
        // with the same level throws on Add.
        tempmapdata.TEMPLE_LV = int.Parse(inputData[iIndex++]);		            // "TEMPLE_LV"
        tempmapdata.UID_1 = int.Parse(inputData[iIndex++]);                     // "UID_1"
        tempmapdata.UID_2 = int.Parse(inputData[iIndex++]);                     // "UID_2"
        tempmapdata.UID_3 = int.Parse(inputData[iIndex++]);                     // "UID_3"
        tempmapdata.UID_4 = int.Parse(inputData[iIndex++]);                     // "UID_4"
        tempmapdata.UID_5 = int.Parse(inputData[iIndex++]);                     // "UID_5"
        tempmapdata.UID_6 = int.Parse(inputData[iIndex++]);                     // "UID_6"

        _duplicConstructIndex_Table.Add(tempmapdata.TEMPLE_LV, tempmapdata);
    }
    /// <summary>
    /// Returns false, with the out value at its default, when no row exists for the level.
    /// </summary>
    public bool GetDuplicConstructIndexData(int a_key, out DuplicConstructIndex_Table a_buildingStateIndexTable)
    {
        if (_duplicConstructIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable))
        {
            return true;
        }

        return false;
    }
}
