/*
 * Variable store for one in-progress quest. Updates go to InventoryBase, and batch updates then
 * scan the pairs for variable 807 once the database download is done and the title scene is not
 * showing.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 진행중퀘스트의 정보를 담고 있는 구조체
    public class QuestIng : InventoryBase
    {
        public QuestIng()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            // The base store is updated first, so stored values are current before any pair is
            // inspected.
            base.UpdateDataPair(DataList);

            if (CSPlayer.Instance.IsDBDataDownLoaded == true)
            {
                for (int i = 0; i < DataList.Count; ++i)
                {
                    if (DataList[ i ] is VarDataPair)
                    {
                        VarDataPair varDataPair = DataList[ i ];

                        if (varDataPair.Var == 807)
                        {	// 진행완료라면
                            if (TSingleton< CSGameUpdator >.Instance.IsTitleScene == false)
                            {
                                if (varDataPair.Value > 0)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
