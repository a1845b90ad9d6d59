/*
 * Builds the jewel dungeon map for the current nation. Start reads the nation's back and next
 * portal ids; for each one above zero it queues a portal prefab with its position and opens a name
 * label at the same point. If there is no back portal it also queues an altar, then instantiates
 * everything queued under this object. OnDestroy destroys the instantiated buildings.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class JewelDungeonMapManager : MonoBehaviour
{
    List<GameObject> m_BuildingList = new List<GameObject>();

    List<string> buildingPrefabPath = new List<string>();
    List<Vector3> buildingPos = new List<Vector3>();

	private GameObject mPrevPortal = null;
	private GameObject mNextPortal = null;

    void Start()
    {
        // The path and position lists are parallel: each Add to one is paired with an Add to the
        // other, and the spawn loop reads both by the same index.
        buildingPrefabPath.Clear();
        buildingPos.Clear();

        long national_tid = DungeonManager.Instance.JewelNationTID;
        long national_before_tid = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_BACK", national_tid);
        long national_next_tid = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_NEXT", national_tid);

        // 국가 전초기지 생성
        if (national_before_tid > 0)
        {
            // Portal coordinates come from the current nation's row, while the label text comes
            // from the neighbouring nation's row.
            float fPosX = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_BACK_POSX", national_tid);
            float fPosY = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_BACK_POSY", national_tid);

            string name = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", national_before_tid);

            Vector3 labelpos = new Vector3(fPosX, fPosY, 5);

            buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Portal1");
            buildingPos.Add(labelpos);

            // 전초기지 간판 출력
            GameObject newObj = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_11") ;
            // The label is a clone of g46_11 under SecondRoot with its scale reset to one; if the
            // clone can't be opened, the portal building is still spawned.
            if (newObj != null)
            {
                newObj.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                newObj.transform.localScale = Vector3.one;

                newObj.name = "Dungeon_Portal1/Label";

                var cSBubble = newObj.GetComponent<CSG46_11>();
                cSBubble.Init() ;
                cSBubble.Set_Name(name);
                cSBubble.SetPosition(labelpos);
            }
        }

        // 다음 국가 전초기지 생성
        if (national_next_tid > 0)
        {
            float fPosX = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_NEXT_POSX", national_tid);
            // The value read here becomes the Y component of labelpos despite the local's name.
            float fPosZ = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_NEXT_POXY", national_tid);

            string name = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", national_next_tid);

            Vector3 labelpos = new Vector3(fPosX, fPosZ, 5);

            buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Portal2");
            buildingPos.Add(labelpos);

            // 전초기지 간판 출력
            GameObject newObj = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_11");
            if (newObj != null)
            {
                newObj.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                newObj.transform.localScale = Vector3.one;
                newObj.name = "Dungeon_Portal2/Label";

                var cSBubble = newObj.GetComponent<CSG46_11>();
                cSBubble.Init();
                cSBubble.Set_Name(name);
                cSBubble.SetPosition(labelpos);
            }
        }
        

        /*
         * 
         * 건축물
         * 
         */
        if (national_before_tid <= 0)  // 전초기지가 아니다.
        {
            // With no back portal the altar is queued at a fixed point, so at most two buildings
            // spawn: either both portals, or the altar with or without the next portal.
            float x = 203;
            float z = -97;

            buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Altar");
            buildingPos.Add(new Vector3(x, z, 5));
        }


        int listCount = buildingPrefabPath.Count;
        for (int i = 0; i < listCount; i++)
        {
            GameObject building = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(buildingPrefabPath[i]);
            // A prefab that fails to load is skipped; since i still advances, the remaining paths
            // keep their matching positions.
            if (building == null)
            {
                if(CSUtils.IsDebug())
                {
                    Debug.Log("Building Load Failed");
                }

                continue;
            }

            m_BuildingList.Add(building);
            // Position is assigned after parenting and is a world position, so the parent's
            // transform doesn't shift where the building appears.
            building.transform.parent = this.transform;
            building.transform.position = buildingPos[i];
        }
    }



    public void OnDestroy()
    {
        // Only buildings spawned by Start are destroyed here; the labels under SecondRoot are not
        // touched.
        if (m_BuildingList != null)
        {
            foreach (GameObject ob in m_BuildingList)
            {
                Object.DestroyImmediate(ob);
            }

            m_BuildingList.Clear();
        }
    }
}
