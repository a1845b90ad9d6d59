/*
 * Variable store for one troops position, which PlayerInfoManager reads for variables 401–407.
 * Batch updates are stored by InventoryBase first; after the database download, each pair is
 * checked for variable 404 or a positive 403, and variable 402 is read.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 부대가 있는 위치 정보를 담고 있는 구조체.
    public class TroopsPos : InventoryBase
    {
        public TroopsPos()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            base.UpdateDataPair(DataList);

            // Until the download flag is set, batch updates only store values, so the per-pair
            // checks are skipped during the initial load.
            if (CSPlayer.Instance.IsDBDataDownLoaded == true)
            {
                for (int i = 0; i < DataList.Count; ++i)
                {
                    if (DataList[ i ] is VarDataPair)
                    {
                        VarDataPair varDataPair = DataList[ i ];

                        if (varDataPair.Var == 404)
                        {
                            long troopsValue;
                            GetData(402, out troopsValue);
                        }
                        else if (varDataPair.Var == 403 && varDataPair.Value > 0)
                        {
                            long troopsValue;
                            GetData(402, out troopsValue);
                        }
                    }
                }
            }
        }
    }
}
