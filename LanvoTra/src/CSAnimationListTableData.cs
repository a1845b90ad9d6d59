/*
 * Builds an in-memory lookup of animation-list rows keyed by ANI_ID: each Parse call reads one
 * row's cells by position into a new AnimationList_Table, and GetAnimtionListData returns the
 * stored row for a key.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSAnimationListTableData : CSVParser
{
    private AnimationList_Table tempmapdata;
    private Dictionary<int, AnimationList_Table> _animationList_Table = new Dictionary<int, AnimationList_Table>();
    
    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new AnimationList_Table();
        tempmapdata.Init();                                         
        
        
        tempmapdata.ANI_ID = int.Parse(inputData[iIndex++]);		// "ANI_ID"
        tempmapdata.ANI_NAME = inputData[iIndex++]; 				// "ANI_NAME"
             
       
        // Dictionary.Add throws ArgumentException when the same ANI_ID appears twice.
        _animationList_Table.Add(tempmapdata.ANI_ID, tempmapdata);         
    }
    public bool GetAnimtionListData(int a_key, out AnimationList_Table a_AnimationListTable)
    {
        if (_animationList_Table.TryGetValue(a_key, out a_AnimationListTable))
        {
            return true;
        }

        return false;
    }
}
