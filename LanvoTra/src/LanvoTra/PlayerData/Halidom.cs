/*
 * Inventory store whose Update only forwards each key/value change to the shared base update
 * logic.
 */
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class Halidom : InventoryBase
    {
        public Halidom()
            : base()
        {

        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }
    }
}
