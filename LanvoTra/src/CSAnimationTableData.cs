using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class CSAnimationTableData : CSVParser
{
    private Animaton_Table tempmapdata;
    private Dictionary<int, Animaton_Table> _animation_Table = new Dictionary<int, Animaton_Table>();

    /// <summary>
    /// Column order is fixed: Index, CharacterIndex, Path, FileName, EffectIndex, EffectDelayIndex,
    /// SoundIndex, SoundDelayTime. Numbers use float.Parse with the invariant culture, and a repeated
    /// Index throws on Add.
    /// </summary>
    public override void Parse(string[] inputData, int a_iCount)
    {

        int iIndex = 0;

        tempmapdata = new Animaton_Table();
        tempmapdata.Init();                                         
        
        
        tempmapdata.Index = int.Parse(inputData[iIndex++]);		// "Index"
        tempmapdata.CharacterIndex = int.Parse(inputData[iIndex++]); // "CharacterIndex"
        tempmapdata.Path = inputData[iIndex++];                     // "Path"
        tempmapdata.FileName = inputData[iIndex++]; 				// "FileName"
        tempmapdata.EffectIndex = int.Parse(inputData[iIndex++]); // "EffectIndex"
        tempmapdata.EffectDelayIndex = float.Parse(inputData[iIndex++], CultureInfo.InvariantCulture); // "EffectDelayIndex"
        tempmapdata.SoundIndex = int.Parse(inputData[iIndex++]); // "SoundIndex"
        tempmapdata.SoundDelayTime = float.Parse(inputData[iIndex++], CultureInfo.InvariantCulture); // "SoundDelayTime"


        _animation_Table.Add(tempmapdata.Index, tempmapdata);         
    }
    /// <summary>
    /// Returns false when the key is absent.
    /// </summary>
    public bool GetAnimationData(int a_key, out Animaton_Table a_animationTable)
    {
        if (_animation_Table.TryGetValue(a_key, out a_animationTable))
        {
            return true;
        }

        return false;
    }
}
