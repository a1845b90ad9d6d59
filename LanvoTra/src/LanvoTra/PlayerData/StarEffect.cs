using System.Collections.Generic;
using UnityEngine;


using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 별 효과 으로 얻을 수 있는 퀘스트 정보를 담고 있는 구조체.
    public class StarEffect : InventoryBase
    {
        public StarEffect()
        {

        }

        // 변수가 변경되었을때 반드시 불러줌. 
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }


        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            base.UpdateDataPair(DataList);
        }
    }
}
