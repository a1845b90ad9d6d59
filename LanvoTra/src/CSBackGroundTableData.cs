/*
 * Stores background rows keyed by Index; each Parse call adds one row read by cell position, and
 * GetBackGroundData looks one up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CSBackGroundTableData : CSVParser
{
    private BackGround_Data tempmapdata;
    private Dictionary<int, BackGround_Data> _background_Table = new Dictionary<int, BackGround_Data>();

    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new BackGround_Data();
        tempmapdata.Init();                                         
        
        
        tempmapdata.Index = int.Parse(inputData[iIndex++]);		        // "Index"
        tempmapdata.Path = inputData[iIndex++];                         // "Path"
        tempmapdata.FileName = inputData[iIndex++]; 				    // "FileName"


        // A repeated Index makes Add throw, so each key must be unique across all parsed rows.
        _background_Table.Add(tempmapdata.Index, tempmapdata);         
    }
    /// <summary>
    /// Returns false, with the out value at its default, when the key is absent.
    /// </summary>
    public bool GetBackGroundData(int a_key, out BackGround_Data a_backgroundTable)
    {
        if (_background_Table.TryGetValue(a_key, out a_backgroundTable))
        {
            return true;
        }

        return false;
    }
}
