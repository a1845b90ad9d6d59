/*
 * Keeps a floating name tag over one dungeon troop: a coloured name label, a rank flag shown in
 * raid dungeons, and an HP slider polled by a coroutine. Awake caches the UI root, the label, and
 * the child flag, background and slider. SetDunTroopsObj then binds the troop and the main camera
 * and sets rank and HP. It must run before Set_Name, which reads the troop without a null check,
 * and before Update_Position, which does nothing until the camera is known. OnDestroy drops the
 * references and stops the polling.
 */
using System.Collections;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG1_15 : MonoBehaviour
{
    UILabel _lbl;
    UIRoot _root;
    Camera _camera;
    GameObject _flagObj;
    UISprite _bgSprite;
    UISlider _hpSlider;

    DunTroopsObject _dunTroopsObj = null;

    private void Awake()
    {
        _root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        _lbl = GetComponent<UILabel>();

        Transform flagObj = transform.Find<Transform>("g1_15_0_Flag");

        // The flag child is optional; when it is missing, _flagObj stays null.
        if(flagObj)
        {
            _flagObj = flagObj.gameObject;
        }
        _bgSprite = transform.Find<UISprite>("g1_15_0_Flag/g1_15_0_1_BG");

        _hpSlider = transform.Find<UISlider>("g1_15_1_HP");
    }

    private void OnDestroy()
    {
        _bgSprite = null;
        _flagObj = null;
        _lbl = null;
        _root = null;
        _camera = null;

        // The coroutine is stopped by name, which in Unity only matches coroutines started by
        // name, and SetHP starts it the same way.
        StopCoroutine("UpdateHP");
    }

    public void SetDunTroopsObj(DunTroopsObject obj)
    {
        _camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        _dunTroopsObj = obj;

        SetRank();

        SetHP();
    }

    void SetRank()
    {
        if(_bgSprite == null)
        {
            return;
        }

        if(_dunTroopsObj == null)
        {
            return;
        }

        // 던전 타입으로 계급 보여주기
        DUNGEON_TYPE eDungeonType = DungeonManager.Instance.GetCurDungeonType();
        // Rank is shown only in RAID and RAID2; in other dungeon types the flag keeps whatever
        // active state it already had.
        if(eDungeonType != DUNGEON_TYPE.RAID && eDungeonType != DUNGEON_TYPE.RAID2)
        {
            return;
        }

        // Account type 0 takes the player's last max power for the aggro table number, and type 1
        // reads TPOS_POWER from the TroopsPosition CSV row. Any other type leaves power at 0,
        // which hides the flag.
        long varType = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_AGGRO_ACCOUNT_TYPE);

        long tableNo = 0;
        long power = 0;
        if (varType == 0)
        {
            tableNo = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_AGGRO_TABLE_NO);
            power = CSPlayer.Instance.GetLastMaxPower(tableNo);
        }
        else if (varType == 1)
        {
            tableNo = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_AGGRO_TPOSID);
            power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", tableNo);
        }

        if(power > 0)
        {
            _flagObj.SetActive(true);

            string sprName = string.Empty;
            sprName = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(power);

            TSingleton<CSUtilManager>.Instance.SetUISprite(_bgSprite.gameObject, sprName);

            // When the background is animated, its frames are chosen by the power sprite name plus
            // an underscore as prefix, played at 5 frames per second.
            UISpriteAnimation ani = _bgSprite.GetComponent<UISpriteAnimation>();
            if(ani)
            {
                ani.namePrefix = sprName + "_";
                ani.framesPerSecond = 5;
                ani.Play();
            }
        }
        else
        {
            _flagObj.SetActive(false);
        }
    }

    public void Set_Name(SelectType type, Vector3 pos, string name)
    {
         // 0 : Solo, 1 : NPC
        long varType = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_AGGRO_ACCOUNT_TYPE);

        // Players are coloured by their relation to the viewer and NPCs by one fixed colour. An
        // account type other than 0 or 1 keeps the label's previous colour but still sets the
        // text.
        if (varType == 0)
        {
            switch (type)
            {
                case SelectType.HIMSELF:
                    _lbl.color = CSReadOnly.COLOR_RGBA_SKYBLUE_BRIGHT;
                    break;
                case SelectType.MYTEAM:
                    _lbl.color = CSReadOnly.COLOR_RGBA_GREEN_BRIGHT;
                    break;
                case SelectType.ANOTHER:
                    Color anotherCol;
                    // The hex constants are prefixed with '#' here because ColorUtility parses hex
                    // colours only in that form.
                    ColorUtility.TryParseHtmlString("#" + CSReadOnly.COLOR_HEX_DUN_ENEMY_NAME, out anotherCol);
                    _lbl.color = anotherCol;
                    break;
            }
        }
        else if (varType == 1)	// NPC
        {
            Color npcCol;
            ColorUtility.TryParseHtmlString("#" + CSReadOnly.COLOR_HEX_DUN_NPC_NAME, out npcCol);
            _lbl.color = npcCol;
        }

        _lbl.text = name;
    }

    public void Update_Position(Vector3 pos)
    {
        // Calls made before SetDunTroopsObj, or after OnDestroy cleared the camera and root, are
        // ignored.
        if (_root != null && _camera != null)
        {
            transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, pos);
        }
    }

    void SetHP()
    {
        // The slider starts hidden and is shown only in RAID, RAID2 and OUTBREAK_RAID, and only
        // when the troop is not dead.
        _hpSlider.gameObject.SetActive(false);

        // 2 : OUTBREAK_RAID Event
        // 4 : RAID, 5 : RAID2
        DUNGEON_TYPE eDungeonType = DungeonManager.Instance.GetCurDungeonType();
        if (eDungeonType != DUNGEON_TYPE.RAID && 
            eDungeonType != DUNGEON_TYPE.RAID2 && 
            eDungeonType != DUNGEON_TYPE.OUTBREAK_RAID)
        {
            return;
        }

        long state = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_OBJ_STATE);
        if (state == (long)unit_state2.STATE_DIED)
        {
            _hpSlider.gameObject.SetActive(false);
        }
        else
        {
            _hpSlider.gameObject.SetActive(true);

            // Stopping before starting keeps a single polling loop when the same tag is bound to a
            // troop again.
            StopCoroutine("UpdateHP");
            StartCoroutine("UpdateHP");
        }
    }

    IEnumerator UpdateHP()
    {
        if (_dunTroopsObj == null)
        {
            yield break;
        }

        _hpSlider.value = 0f;

        long hp = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.CUR_HP);

        // One WaitForSeconds instance is reused for every 0.3 second poll.
        WaitForSeconds waitSeconds = new WaitForSeconds(0.3f);

        while (_dunTroopsObj != null)
        {
            long state = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.DUN_OBJ_STATE);
            // A dead troop ends the loop with the slider emptied and hidden; only another SetHP
            // call can show it again.
            if (state == (long)unit_state2.STATE_DIED)
            {
                _hpSlider.value = 0;
                _hpSlider.gameObject.SetActive(false);
                break;
            }

            hp = _dunTroopsObj.GetVarValue((int)VAR_NAME_CODE.CUR_HP);
            // CUR_HP is divided by 100, so it is read as a percentage: a value of 45 sets the
            // slider to 0.45.
            _hpSlider.value = hp / (float)100;

            yield return waitSeconds;
        }

        yield return null;
    }
}
