/*
 * Creates and holds the battle background object, and keeps one manager alive across scene loads.
 * OnCreateBattleMap turns a player data value into a background index through the TroopsPosition
 * table, then turns that index into a map name through the Base table. It instantiates the named
 * object under a fixed resource folder, and GetBattleMapCamera and OnDestroy then work on that
 * stored object.
 */
using UnityEngine;


public class CSBattleBGManager : TSingleton<CSBattleBGManager>
{
    private GameObject m_BattleMap = null;

    protected override void Awake()
    {
        // When another instance already exists, this one's game object is destroyed, so only the
        // first survives.
        if (UnityEngine.GameObject.FindObjectsOfType<CSBattleBGManager>().Length > 1)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(gameObject);
        }
    }

    public GameObject _BattleMap { get { return m_BattleMap; } }

    public void OnCreateBattleMap()
    {
        long nPID = -1;
        long nCityPosition = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 14003L);

        if (nCityPosition > 0)
        {
            //0表天界、1表地界，空表（3）表人界
            nPID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BACKGROUND", nCityPosition);
        }

        //如果读取不到城市战斗区域数据，默认地图：人界为显示
        if (nPID < 0)
        {
            // With no position data, or a lookup that returns less than zero, the map falls back to
            // background 3.
            nPID = 3;
        }

        string strMapName = CSVDataParser.Instance.GetStringData("Base", "BASE_BG", nPID);
        // An empty name leaves m_BattleMap as it was, so GetBattleMapCamera can then return null.
        if (!string.IsNullOrEmpty(strMapName))
        {
            m_BattleMap = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/3DBackground/" + strMapName);
        }
    }

    public void OnDestroy()
    {
        if (m_BattleMap != null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("BattleMap Destroy : " + m_BattleMap.name);
            }
            GameObject.DestroyImmediate(m_BattleMap);
        }
    }



    public Camera GetBattleMapCamera()
    {
        Camera camera = null;
        if (m_BattleMap != null)
        {
            Transform transCamera = m_BattleMap.transform.FindChild("BG Camera");
            if (transCamera != null)
            {
                camera = transCamera.GetComponent<Camera>();
            }
        }
        return camera;
    }
}
