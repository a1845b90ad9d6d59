/*
 * Start runs the lobby setup in order: it flips the background collider, fills parallel
 * prefab-path and position lists, and instantiates a building for each slot the player's nation
 * owns, wiring its click to OnClickBuilding. It then calls MakeCharacter and starts the
 * LeaderUpdate coroutine. MakeCharacter replaces the leader sprite by key, and LeaderUpdate polls
 * every three seconds, rebuilding the sprite when the leader's gender id differs from
 * _leaderGender. OnDestroy stops the coroutine and releases the buildings and all managed sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;

/// <summary>
/// Sets up the lobby: toggles the background collider, places the account's buildings in the five
/// slots, spawns the leader sprite and watches for leader changes.
/// </summary>
public class LobbyObjectManager : MonoBehaviour
{
    List<GameObject> m_BuildingList = new List<GameObject>();

    List<string> buildingPrefabPath = new List<string>();
    List<Vector3> buildingPos = new List<Vector3>();

    List<GameObject> characterList = new List<GameObject>();
    List<string> characterPrefabPath = new List<string>();
    List<Vector3> characterPos = new List<Vector3>();


    void Start()
    {     
        // The collider is toggled: an existing BoxCollider2D is removed at once, and a missing one
        // is added.
        Transform background = transform.Find("Lobby_BG");
        if (background)
        {
            BoxCollider2D backgroundCollider = background.GetComponent<BoxCollider2D>();
            if (backgroundCollider)
            {
                Object.DestroyImmediate(backgroundCollider);
            }
            else
            {
                background.gameObject.AddComponent<BoxCollider2D>();
            }
        }

        buildingPrefabPath.Clear();
        buildingPos.Clear();

        buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Camp");
        buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Tavern");
        buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Shop");
        buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Forge");
        buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Barracks");

        // Positions match the paths above by index: Camp, Tavern, Shop, Forge, Barracks.
        buildingPos.Add(new Vector3(62f, 48.5f, -10f));
        buildingPos.Add(new Vector3(85f, 9.5f, -10f));
        buildingPos.Add(new Vector3(48.5f, -26f, -10f));
        buildingPos.Add(new Vector3(-7.1f, 20.3f, -10f));
        buildingPos.Add(new Vector3(-60.5f, 3.95f, -10f));

        int listCount = buildingPrefabPath.Count;
        Nation nation = CSPlayer.Instance.GetPlayerNation();
        for (int i = 0; i < listCount; i++)
        {
            // Slot i holds the account's building of group (i + 1) * 1000 (BuildingBasic ids),
            // when the account has one.
            UserBuilding userBuilding = nation.GetUserBuilding(nation.GetBuilingUIDByGID((i + 1) * 1000));
            // Slots whose building the nation lacks are skipped, leaving that position empty.
            if (userBuilding == null)
            {
                continue;
            }
            long buildingID = 0;
            // The value stored under 602 names the object and is handed to the click handler.
            userBuilding.GetData(602, out buildingID);

            GameObject building = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(buildingPrefabPath[i]);
            if (building == null)
            {
                if(CSUtils.IsDebug())
                {
                    Debug.Log("Building Load Failed");
                }

                continue;
            }
            m_BuildingList.Add(building);

            // World position is set before parenting, and the parent assignment keeps the world
            // position, so the building stays at that point.
            building.transform.position = buildingPos[i];
            building.transform.parent = this.transform;
            building.name = "Building_" + buildingID;
            // buildingID is declared inside the loop, so each delegate captures its own copy and
            // every building reports its own id.
            UIEventListener.Get(building).onClick = delegate { OnClickBuilding(buildingID); };
        }

        MakeCharacter();

        StartCoroutine("LeaderUpdate");
    }

    /// <summary>
    /// A touched building opens its info (g13_2); the silver building opens its stock (g18_1).
    /// </summary>
    void OnClickBuilding(long a_BuildingID)
    {
        // Dropping the last three digits gives the group: an id of 3005 becomes 3005 - 5 = 3000,
        // which is compared with the silver building group.
        if (a_BuildingID - (a_BuildingID % 1000) == CSReadOnly.DEF_SILVER_BUILDING_GID)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g18_1");
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, a_BuildingID);
        }
    }

    /// <summary>
    /// Key of the current leader sprite, used to delete the old one before a new one is made; it is
    /// empty before the first call.
    /// </summary>
    string _keyName = string.Empty;
    public void MakeCharacter()
    {
        CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(_keyName, 0);

        string leaderSrID = "F_2_FIELD"; // 무조건 한명은 나와아한다.
        long leaderCmdID = CSPlayer.Instance.GetLeaderOriginID();

        if (leaderCmdID > 0)
        {
            // Gender id 0 picks M_3_FIELD and 1 picks F_2_FIELD. Any other id keeps the F_2_FIELD
            // default but is still stored for LeaderUpdate to compare.
            long genderTid = CSCMDBasicInfo.Instance.GetCMD_Gender_TID(leaderCmdID);
            if (genderTid == 0) leaderSrID = "M_3_FIELD";
            else if (genderTid == 1) leaderSrID = "F_2_FIELD";
            
            _leaderGender = genderTid;
        }

        int spriteProtoID = 0;
        string prefabName = "External/SpriteCharacter/2DCharacter/CMD_" + leaderSrID;
        // The key is the prefab path followed by the proto id, so it ends in 0, for example
        // External/SpriteCharacter/2DCharacter/CMD_M_3_FIELD0.
        _keyName = prefabName + spriteProtoID;

        CSObjectSprite spriteObj = null;

        #region CSObjectSprite
        spriteObj = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(prefabName, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Lobby, _keyName);
        spriteObj.Sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
        spriteObj.gameObject.transform.position = new Vector3(-15f, -10f, -20f);
        spriteObj.gameObject.transform.localScale = Vector3.one * 0.55f;
        // The 0.55 scale on the transform and the resolution-ratio scale passed to SetScale are
        // applied separately.
        float aResolutionRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
        Vector3 scale = new Vector3(aResolutionRatio, aResolutionRatio, aResolutionRatio);
        spriteObj.SetScale(scale);
        #endregion

        if (spriteObj)
        {
            spriteObj.gameObject.AddComponent<CSCharacterInteraction>();
        }
    }

    public void OnDestroy()
    {
        // Stopping by the same string name used in Start is needed, because a coroutine started by
        // name can only be stopped by name.
        StopCoroutine("LeaderUpdate");

        if (m_BuildingList != null)
        {
            foreach (GameObject ob in m_BuildingList)
            {
                Object.DestroyImmediate(ob);
            }

            m_BuildingList.Clear();
        }

        // Sprite 캐릭터
        CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
        CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
    }

    void LoadingCharacters()
    {
        characterPrefabPath.Clear();
        characterPos.Clear();
    }


    /// <summary>
    /// Destroys every character object in characterList and empties the list.
    /// </summary>
    void DestroyCharacters()
    {
        if (characterList != null)
        {
            foreach (GameObject ob in characterList)
            {
                Object.DestroyImmediate(ob);
            }
            characterList.Clear();
        }
    }

    /// <summary>
    /// Gender id of the leader the current sprite was built for; starts at 0.
    /// </summary>
    private long _leaderGender = 0;

    IEnumerator LeaderUpdate()
    {
        // One WaitForSeconds is reused for every pass instead of allocating a new one each loop.
        WaitForSeconds wait = new WaitForSeconds(3);
        while (true)
        {
            long leaderCMDID = CSPlayer.Instance.GetLeaderOriginID();
            if (leaderCMDID > 0)
            {
                long genderTID = CSCMDBasicInfo.Instance.GetCMD_Gender_TID(leaderCMDID);
                // Only a gender change rebuilds the sprite; a different leader with the same
                // gender, or no leader at all, keeps the current one.
                if (_leaderGender != genderTID)
                {
                    MakeCharacter();
                }
            }
            yield return wait;
        }
    }
}
