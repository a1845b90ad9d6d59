/*
 * Collects attach-node rows into a dictionary keyed by Index, filled one row per Parse call and
 * read back through GetAttachNodeData.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSAttachNodeTableData : CSVParser
{
    private AttachNode_Data tempmapdata;
    private Dictionary<int, AttachNode_Data> _attachNode_Table = new Dictionary<int, AttachNode_Data>();

    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new AttachNode_Data();
        tempmapdata.Init();                                         
        
        
        // Cells are read by position: cell 0 must be an integer Index and cell 1 is the NodeName;
        // int.Parse throws on anything else.
        tempmapdata.Index = int.Parse(inputData[iIndex++]);		// "Index"
        tempmapdata.NodeName = inputData[iIndex++]; 				// "NodeName"


        _attachNode_Table.Add(tempmapdata.Index, tempmapdata);         
    }
    public bool GetAttachNodeData(int a_key, out AttachNode_Data a_AttachNodeTable)
    {
        if (_attachNode_Table.TryGetValue(a_key, out a_AttachNodeTable))
        {
            return true;
        }

        return false;
    }
}
