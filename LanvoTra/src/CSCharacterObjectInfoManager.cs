using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// The troop sprites of the dungeon map: makes one per troop object (named by its SpriteKeyName),
/// finds and deletes them, and keeps the player's selection (SelectObectID) and move target.
/// </summary>
public class CSCharacterObjectInfoManager
{
    private const string TroopPrefab = "External/SpriteCharacter/2DCharacter/CMD_M_3_FIELD";
    // A troop object's place on the field (x, y), as the server sends it. Chosen ids: the first
    // commit names no var for it (its troop ids are 16304 AID, 16305 CO_TPOS_ID, 16311, 16312).
    public const long TROOP_POS_X = 16306, TROOP_POS_Y = 16307;

    private static CSCharacterObjectInfoManager instance = null;
    public static CSCharacterObjectInfoManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSCharacterObjectInfoManager();
            return instance;
        }
    }

    private List<string> m_KeyList = new List<string>();

    public long SelectObectID { get; set; }
    public Vector3 TargetPos { get; set; }
    /// <summary>The player touched a building and walks to it (kept by the input camera).</summary>
    public bool IsTouchBuildObject
    {
        get
        {
            CSInputCamera inputCamera = GetInputCamera();
            return inputCamera != null && inputCamera.IsTouchBuildObject;
        }
    }

    private CSInputCamera GetInputCamera()
    {
        Camera camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        return camera == null ? null : camera.GetComponent<CSInputCamera>();
    }

    #region Sprites
    public void Make_CharacterObject(DunTroopsObject obj, DUNGEON_TYPE dunType)
    {
        string keyName = "DunTroops_" + obj.GetID();
        DeleteSpriteObject(keyName);
        GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(TroopPrefab);
        if (go == null)
            return;
        go.name = keyName;
        CSObjectSprite sprite = go.GetComponent<CSObjectSprite>();
        if (sprite == null)
            sprite = go.AddComponent<CSObjectSprite>();
        SGDirection direction = obj.GetMyTeamType() == DungeonTeamType.LEFT_TEAM ? SGDirection.RIGHT : SGDirection.LEFT;
        sprite.Init(obj.GetID(), keyName, CSBattleObjectMgr.PositionType.Left_1, direction);
        sprite.Par1_fin_troopobj_id = obj.GetID();
        // The server's place of the troop (its move info), and the client's copy snapped to it.
        long x, y;
        if (obj.GetData(TROOP_POS_X, out x) && obj.GetData(TROOP_POS_Y, out y))
        {
            obj.m_MoveInfo.CurPos = obj.m_MoveInfo.DesPos = new Vector3(x, y, 0f);
            obj.SyncPosition();
        }
        sprite.SetPosition(obj.GetCurPos());
        sprite.Set_CharacterObjectEventHandler();
        obj.SpriteKeyName = keyName;
        obj.IsCreateObject = true;
        m_KeyList.Add(keyName);
    }

    public GameObject FindSpriteObject(string keyName)
    {
        return string.IsNullOrEmpty(keyName) ? null : GameObject.Find(keyName);
    }

    public CSCharacterObjectInfo FindObjectInfo(string keyName)
    {
        GameObject go = FindSpriteObject(keyName);
        return go == null ? null : go.GetComponent<CSCharacterObjectInfo>();
    }

    public PackedSprite GetPackedSprite(GameObject go)
    {
        return go == null ? null : go.GetComponent<PackedSprite>();
    }

    public void DeleteSpriteObject(string keyName, float delay = 0f)
    {
        GameObject go = FindSpriteObject(keyName);
        if (go != null)
            Object.Destroy(go, delay);
        m_KeyList.Remove(keyName);
    }

    public void DeleteAllSpriteObject()
    {
        foreach (string keyName in m_KeyList.ToArray())
            DeleteSpriteObject(keyName);
    }

    public void Reset()
    {
        DeleteAllSpriteObject();
        SelectObectID = 0;
        TargetPos = Vector3.zero;
    }

    public void OnUpdateSpeechBubbleUI(long AID, string chatText, CSEnum.CHAT.OUTPUT_TYPE type)
    {
        Dungeon dungeon = DungeonManager.Instance.GetDefaultDungeon();
        DunTeam team = dungeon == null ? null : dungeon.GetDunTeam(DungeonTeamType.LEFT_TEAM);
        DunTroopsObject troop = team == null ? null : team.GetDunTroopObjectByAID(AID);
        if (troop == null)
        {
            team = dungeon == null ? null : dungeon.GetDunTeam(DungeonTeamType.TEAM_ENEMY);
            troop = team == null ? null : team.GetDunTroopObjectByAID(AID);
        }
        CSCharacterObjectInfo info = troop == null ? null : FindObjectInfo(troop.SpriteKeyName);
        if (info != null)
            info.OnUpdateSpeechBubbleUI(chatText, type);
    }
    #endregion

    #region Selection, move
    private DunTroopsObject GetMyTroops()
    {
        return DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
    }

    /// <summary>A touched troop (not the player's own) becomes the selection and its info window opens.</summary>
    public void OnTouched(GameObject go)
    {
        CSCharacterObjectInfo info = go == null ? null : go.GetComponentInParent<CSCharacterObjectInfo>();
        if (info == null || info.Par1_fin_troopobj_id == DungeonManager.Instance.PlayerTOID)
            return;
        SelectObectID = info.Par1_fin_troopobj_id;
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g31_2", 0, SelectObectID);
    }

    public void DeSelectCurObject()
    {
        SelectObectID = 0;
    }

    public void SelectNearestObject()
    {
        Dungeon dungeon = DungeonManager.Instance.GetDefaultDungeon();
        DunTroopsObject nearest = dungeon == null ? null : dungeon.GetNearestEnemyTroopsObject(DungeonManager.Instance.PlayerTOID, SelectObectID);
        SelectObectID = nearest == null ? 0 : nearest.GetID();
    }

    /// <summary>Asks the server for the player's troop to attack the selected one.</summary>
    public void AttackTroopsObject()
    {
        DunTroopsObject mine = GetMyTroops();
        DunTroopsObject target = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
        if (mine == null || target == null)
            return;
        CSGameConnector.Instance.Request_Attack(SelectObectID, mine.GetCurPos(), target.GetCurPos());
    }

    /// <summary>On arrival the input camera acts on the touched building.</summary>
    public void RequestTouchBuildObject()
    {
        CSInputCamera inputCamera = GetInputCamera();
        if (inputCamera != null)
            inputCamera.TouchBuildObject();
    }

    /// <summary>The player's own troop steps only where the input camera allows (map collision); others always step.</summary>
    public bool IsUpdateMove(Vector3 curPos, ref Vector3 endPos, long TOID)
    {
        CSInputCamera inputCamera = GetInputCamera();
        if (TOID != DungeonManager.Instance.PlayerTOID || inputCamera == null)
            return true;
        return inputCamera.IsUpdateMove(curPos, ref endPos);
    }

    /// <summary>The camera follows the player's own troop.</summary>
    public void OnObejctMoved(Vector3 pos, long TOID)
    {
        if (TOID != DungeonManager.Instance.PlayerTOID)
            return;
        CSInputCamera inputCamera = GetInputCamera();
        if (inputCamera != null)
            inputCamera.UpdateMainCamearaPosition(pos);
    }
    #endregion
}
