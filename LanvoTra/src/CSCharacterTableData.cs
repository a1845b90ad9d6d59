/*
 * Holds character rows keyed by Index; each Parse call fills a Character_Data from one row's
 * Index, Path, FileName and IconName cells, and GetCharacterData returns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSCharacterTableData : CSVParser
{
    private Character_Data tempmapdata;
    private Dictionary<int, Character_Data> _character_Table = new Dictionary<int, Character_Data>();

    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new Character_Data();
        tempmapdata.Init();                                         
        
        
        // Only Index is converted; the three string cells are stored as given.
        tempmapdata.Index = int.Parse(inputData[iIndex++]);		    // "Index"
        tempmapdata.Path = inputData[iIndex++];                     // "Path"   
        tempmapdata.FileName = inputData[iIndex++]; 				// "FileName"
        tempmapdata.IconName = inputData[iIndex++]; 				// "IconName"


        // A repeated Index throws on Add rather than replacing the earlier row.
        _character_Table.Add(tempmapdata.Index, tempmapdata);         
    }
    public bool GetCharacterData(int a_key, out Character_Data a_characterTable)
    {
        if (_character_Table.TryGetValue(a_key, out a_characterTable))
        {
            return true;
        }

        return false;
    }
}
