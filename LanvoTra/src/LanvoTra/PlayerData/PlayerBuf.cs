/*
 * Variable store for buffs; both overrides just forward to InventoryBase, so single and batch
 * updates behave as the base class does.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 플레이어의 버프 정보를 가지고 있는 구조체.
    public class PlayerBuf : InventoryBase
    {
        public PlayerBuf()
        {
        }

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
