/*
 * Variable store for one user building. Batch updates are stored by InventoryBase; then, only
 * after the database download and outside the title scene, the pairs are scanned for variable 604,
 * and a positive value plays a UI sound.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 유저 건물 정보를 담고 있는 구조체.
    public class UserBuilding : InventoryBase
    {
        public UserBuilding()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            base.UpdateDataPair(DataList);

            // The early returns keep the initial load and the title scene silent. Values are still
            // stored, because the base call comes first.
            if (CSPlayer.Instance.IsDBDataDownLoaded == false)
            {
                return;
            }

            if (TSingleton< CSGameUpdator >.Instance.IsTitleScene == true)
            {
                return;
            }

            for (int i = 0; i < DataList.Count; ++i)
            {
                if (DataList[ i ] is VarDataPair)
                {
                    VarDataPair varDataPair = DataList[ i ];

                    if (varDataPair.Var == 604)
                    {
                        if (CSUtils.IsDebug() == true)
                            Debug.Log("�ǹ� ���� �ö���. " + varDataPair.Value);

                        if (varDataPair.Value > 0)
                        {
                            CSSoundController.Instance.AddAudioSource((GameObject)null, "External/Sound/UI2/UI_Good_01", false);

                            long buildingID = 0;
                            GetData(602, out buildingID);
                            // Returning stops the scan, so one batch plays the sound at most once
                            // even if 604 appears more than once.
                            return;
                        }
                    }
                }
            }
        }
    }
}
