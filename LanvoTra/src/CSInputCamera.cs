/*
 * Turns a finished tap into either a selection or a move request in a dungeon or guild camp, and
 * clamps the camera to a rectangle. Update acts only when the first touch ends. A hit on the UI
 * camera stops it, and a 3D physics hit selects that object. Otherwise
 * RequestCharacterMoveInDungeon resolves the player's troop and character and skips the move while
 * the troop's flag is 1 or 3. OnUpdateCollistionDetection then pulls the target back from any 2D
 * blocking line, shows the marker effect and sends the move. _vPosInput carries the tapped screen
 * position through these steps.
 */
using UnityEngine;

public class CSInputCamera : MonoBehaviour{
    private Camera _camera;

    /// <summary>
    /// Set false whenever the tap lands on UI or on an object, and true otherwise.
    /// </summary>
    private bool moveable = false;

    /// <summary>
    /// Marker effect created by Make3DEffect_InpuCamera; until that call it stays null and every
    /// marker step skips it.
    /// </summary>
    private GameObject _testObject;

    /// <summary>
    /// Bounds filled by SetRect_View; yMin is the top (0) and yMax holds the negative lower limit,
    /// so yMin is greater than or equal to yMax.
    /// </summary>
    private Rect _CameraPositionRect = new Rect();

    private static Vector3 _v3Forward;
    public Camera GetCamera()
    {
        return _camera;
    }

    private static Vector2 _v2FixPos_Agit = new Vector3(  160, -90, 11);
    private static Vector2 _v2FixPos_Dun = new Vector3(  -100, -50, 11);
    private static Vector2 _v2FixPos_GWar_Left = new Vector3(-100, -40, 11);
    private static Vector2 _v2FixPos_GWar_Right = new Vector3(100, -40, 11);

    void Awake()
    {
        _camera = GetComponent<Camera>();
        // With a multiple of 1 both margins stay 0, so UpdateMainCamearaPosition pins the camera
        // at (0, 0, 0) until SetRect_View is called with 2.
        SetRect_View(1);
    }

    /// <summary>
    /// The effect is scaled eightfold and starts hidden; OnUpdateCollistionDetection activates it
    /// and moves it to each move target.
    /// </summary>
    public void Make3DEffect_InpuCamera(Vector3 pos)
    {
        _testObject = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Effect/Battle_EFF/Basic/battle_ui_001") as GameObject;
        _testObject.transform.localScale = new Vector3(8, 8, 8);
        _testObject.transform.position = pos;
        _testObject.SetActive(false);
    }

    public void SetEffect(bool  flag)
    {
        if(_testObject != null)
        {
            _testObject.gameObject.SetActive(flag);
        }
    }

    bool _IsTouchBuildObject = false;
    GameObject _SelectBuildObj;
    // Update is called once per frame 
    void Update () {

        // Any phase other than Ended returns early, so the rest of Update runs once per tap, when
        // the finger lifts.
        if (Input.touchCount != 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase != TouchPhase.Ended)
                return;
        }


        if (Input.touchCount != 0)
        {
            Touch touch = Input.GetTouch(0);
            _vPosInput.x = Input.GetTouch(0).position.x;
            _vPosInput.y = Input.GetTouch(0).position.y;

            // Clamping keeps the ray inside the screen, so a lift just past the edge maps to the
            // edge pixel.
            _vPosInput.x = Mathf.Clamp(_vPosInput.x, 0, Screen.width);
            _vPosInput.y = Mathf.Clamp(_vPosInput.y, 0, Screen.height);

            // A tap that hits the UI is consumed there and moves nothing.
            if (UICamera.Raycast(_vPosInput))
            {
                moveable = false;
                return;
            }

            moveable = true;
            Ray ray = _camera.ScreenPointToRay(_vPosInput);
            RaycastHit hit;

            // Any 3D collider under the tap counts as a selection: it is passed to the object info
            // manager and ends the tap without a move.
            if (Physics.Raycast(ray, out hit))
            {
                CSCharacterObjectInfoManager.Instance.OnTouched(hit.collider.gameObject);
                moveable = false;
                return;
            }

            Vector3 result = _camera.ViewportToScreenPoint(_vPosInput);
            if (UICamera.Raycast(result))
            {
                moveable = false;
                return;
            }

            // Before moving, the basecamp info panel g22_3 has its info UI disabled if that panel
            // exists.
            CSG22_3 g22_3_basecampInfo = null;
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g22_3"))
                g22_3_basecampInfo = (CSG22_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_3");

            if (g22_3_basecampInfo != null)
                g22_3_basecampInfo.DisableInfoUI();

            if (!moveable)
                return;

            RequestCharacterMoveInDungeon();
            // The stored tap is cleared only after the move request has read it.
            _vPosInput = Vector3.zero;
        }
    }

    /// <summary>
    ///  위치 갱신이 가능한지
    /// </summary>
    public bool IsUpdateMove(Vector3 a_StartPos, ref Vector3 a_EndedPos)
    {
        // Returns the isReqeustMove flag, which is true only when a blocking line was hit at a
        // positive distance; a_EndedPos is then pulled back in front of the line, and in every
        // case its z becomes 11.
        bool _bIsStuckAndReject = true;
        IsLineCollistionDetection(a_StartPos, ref a_EndedPos, out _bIsStuckAndReject);

        return _bIsStuckAndReject;
    }

    Vector3 _vPosInput = new Vector3();
    void RequestCharacterMoveInDungeon()
    {
        // Each lookup, from dungeon to troop to character object, returns silently on null, so no
        // move is sent without a default dungeon or a registered character.
        LanvoTra.PlayerData.Dungeon _myDun = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
        if (_myDun == null)
            return;

        LanvoTra.PlayerData.DunTroopsObject _myTropps = _myDun.GetDunTroopsObject(LanvoTra.PlayerData.DungeonManager.Instance.PlayerTOID);
        if (_myTropps == null)
            return;

        CSCharacterObjectInfo _myCharObj = CSCharacterObjectInfoManager.Instance.FindObjectInfo(_myTropps.SpriteKeyName);
        if (_myCharObj == null)
            return;

        //캐릭터가 전투중일때 움직이지 못 하게 막는다.
        long lFlgBattle;
        // Flag values 1 and 3 block the move, and any other value, including 0, continues.
        _myTropps.GetData(16311, out lFlgBattle);
        if (lFlgBattle == 1 || lFlgBattle == 3 )
        {
            if(CSUtils.IsDebug())
                Debug.LogError("전투중 혹은 Dead 중 에는 이동 요청 무시." + lFlgBattle);
            return; //전투중
        }
        

        Vector3 endPoint = _camera.ScreenToWorldPoint(_vPosInput);

        bool bIsStuckAndReject = false;
        // _bIsMove is true when the segment from the character to the tap crosses a blocking line;
        // OnClickMoveInGuildAgit receives its negation together with the possibly pulled-back
        // point.
        bool _bIsMove = IsLineCollistionDetection(_myCharObj.transform.position, ref endPoint, out bIsStuckAndReject);

        CSPlayer.Instance.OnClickMoveInGuildAgit(endPoint, (_bIsMove == false) ? true : false);

        // Writing the character's z here changes the depth used when OnUpdateCollistionDetection
        // converts the same screen point again.
        _vPosInput.z = _myCharObj.transform.position.z;


        OnUpdateCollistionDetection(_myCharObj.transform.position, out bIsStuckAndReject);
    }

    /// <summary>
    /// 움직임을 체킹할 라인을 그려주는 것입니다.
    /// </summary>
    void OnUpdateCollistionDetection(Vector3 a_Pos, out bool isReqeustMove)
    {
        // _vAim starts as the raw tap in world space and is replaced only when a blocking line was
        // hit at a positive distance.
        Vector3 _vAim = _camera.ScreenToWorldPoint(_vPosInput);
        Vector3 _endPoint = _camera.ScreenToWorldPoint(_vPosInput);

        //움직이기 전에 라인 체크를 한번하고
        if (IsLineCollistionDetection(a_Pos, ref _endPoint, out isReqeustMove))
        {
            //위치가 있으면
            if (isReqeustMove)
            {
                // Reached only for a positive-distance hit, so the marker and the move both go to
                // the pulled-back point. A hit at distance 0 leaves isReqeustMove false, so
                // nothing is shown or sent.
                if (_testObject != null)
                {
                    _testObject.SetActive(true);
                    _testObject.transform.position = _endPoint;
                }
                _vAim = _endPoint;
            }
        }
        //위치가 없으면
        else
        {
            // With no blocking line the tap itself is the target; _endPoint differs from _vAim
            // only in its z of 11.
            isReqeustMove = true;
            if (_testObject != null)
            {
                _testObject.SetActive(true);
                _testObject.transform.position = _endPoint;
            }
        }

        //마무리합니다.
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();

        // The current selection has already been cleared at this point, whether or not a move is
        // sent.
        if (isReqeustMove)
            CSGameConnector.Instance.RequestMove(_vAim);


        // Afterwards the g38_3 target UI is reset to no selection. Depending on the dungeon type,
        // either the g46_5 window is closed or g48_2 closes its selection info.
        UIManager2 _ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_3");

        if (_ui != null)
            ((CSG38_3)_ui).OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE, 0, 0);

        //길드캠프 Window 닫기
        if (LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType() == LanvoTra.DUNGEON_TYPE.Guild_Agit)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("g46_5");

        }
        // 임시처리
        else if (LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType() == LanvoTra.DUNGEON_TYPE.Dungeon)
        {
            CSG48_2 _g48 = (CSG48_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_2");
            if(_g48 != null)
            _g48.CloseSelectInfo();
        }

    }


    /// <summary>
    /// UI 이동 범위 세팅
    /// </summary>
    /// <param name="a_multiple"></param>
    public void SetRect_View(long a_multiple)
    {
        float _nHeightMARGIN        = 0.0f; //일단 그냥 키길 키는 맵 세로를 말합니다.
        float _nWidthMARGIN         = 0.0f; //일단 그냥 키길 키는 맵 가로를 말합니다.

        // A multiple of 1 or less, or any value above 2, leaves both margins at 0. With 2, the
        // height is one view height and the width is one view width plus 80. For example,
        // orthographicSize 360 and aspect 16/9 give a height of 720 and a width of 1360.
        if (a_multiple <= 1)
            _nHeightMARGIN = 0.0f;
        else if (a_multiple == 2)
        {
            _nHeightMARGIN = ( _camera.orthographicSize * 2 ); //이거는 전체 뭉뚱그려서 몇 개의 화면을 보여주느냐를 결정합니다.
            _nWidthMARGIN = (_camera.aspect * _camera.orthographicSize * 2) + 80.0f; // 전체 가로를 2 로 보여준다는 표시를 합시다.
            // (back포지션의 가로만큼의 크기);
        }

        _CameraPositionRect.xMin    = (0.0f                 );
        _CameraPositionRect.xMax    = ( _nWidthMARGIN             );
        _CameraPositionRect.yMin    = ( 0.0f                        );
        _CameraPositionRect.yMax    = (-_nHeightMARGIN);
    }

    public void UpdateMainCamearaPosition(Vector3 vTargetPos)
    {
        // Clamps x into xMin..xMax and y into yMax..yMin, then forces z to 0. With the multiple-2
        // example above, a target of (1500, 50) becomes (1360, 0, 0).
        if (vTargetPos.x < _CameraPositionRect.xMin)
            vTargetPos.x = _CameraPositionRect.xMin;
        else if(vTargetPos.x > _CameraPositionRect.xMax)
            vTargetPos.x = _CameraPositionRect.xMax;

        if (vTargetPos.y > _CameraPositionRect.yMin)
            vTargetPos.y = _CameraPositionRect.yMin;
        else if (vTargetPos.y < _CameraPositionRect.yMax)
            vTargetPos.y = _CameraPositionRect.yMax;

        vTargetPos.z = 0;

        _camera.transform.position = vTargetPos;
    }


    /// <summary>
    /// 라인 충돌 감지
    /// </summary>
    /// <param name="src"></param>
    /// <param name="des"></param>
    /// <returns></returns>
    public static bool IsLineCollistionDetection(Vector3 src, ref Vector3 des, out bool isReqeustMove)
    {
        // Both ends are set to z 11 before the 2D linecast; because des is passed by reference,
        // the caller's point gets z 11 even when nothing is hit.
        isReqeustMove = false;
        src.z = 11;
        des.z = 11;

        int layer_Mask = 256;

        //멈출 수 있는 수직, 수평 라인들은 지점을 안쪽으로 당겨 들어와 멈추게 합니다.
        RaycastHit2D hit = Physics2D.Linecast(src, des, layer_Mask);
        // On a hit at a positive distance, the endpoint moves to 5 units along the surface normal
        // from the hit point and a move is allowed. A hit at distance 0 returns true with
        // isReqeustMove still false and des unchanged apart from z.
        if (hit.collider != null)
        {
            if (hit.distance > 10)
            {
                des = hit.point + (hit.normal * 5);
                isReqeustMove = true;
            }
            else if (hit.distance > 0)
            {
                des = hit.point + (hit.normal * 5);
                isReqeustMove = true;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// This overload only reports whether the segment crosses a collider on the BGCollider layer,
    /// without moving either point.
    /// </summary>
    public static bool IsLineCollistionDetection(Vector3 src, Vector3 des)
    {
        src.z = 11;
        des.z = 11;

        int layer_Mask = (1 << LayerMask.NameToLayer("BGCollider"));

        RaycastHit2D hit = Physics2D.Linecast(src, des, layer_Mask);
        if (hit.collider != null)
            return true;
        
        return false;
    }



    /***********************
    * 
    * 전투맵 건물 때문에 생성
    * 
    ************************/

    public GameObject SelectBuildObj
    {
        get { return _SelectBuildObj; }
        set
        {
            _SelectBuildObj = value;
        }
    }

    public bool IsTouchBuildObject
    {
        get { return _IsTouchBuildObject; }
        set
        {
            _IsTouchBuildObject = value;
        }
    }

    /// <summary>
    /// If the line to the building crosses a blocking line, a move is requested to the pulled-back
    /// point only when isReqeustMove is true, and the method returns without touching
    /// _IsTouchBuildObject.
    /// </summary>
    public void TouchBuildObject()
    {
        if (_SelectBuildObj != null)
        {
            LanvoTra.PlayerData.DunTroopsObject _troops = 
                        LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(LanvoTra.PlayerData.DungeonManager.Instance.PlayerTOID);
            if (_troops == null)
                return;

            CSCharacterObjectInfo _myCharObj = CSCharacterObjectInfoManager.Instance.FindObjectInfo(_troops.SpriteKeyName);
            if (_myCharObj == null)
                return;

            Vector3 end = _SelectBuildObj.transform.position;
            if (_myCharObj != null)
            {
                bool _isReject = false;
                if (IsLineCollistionDetection(_myCharObj.transform.position, ref end, out _isReject) == true)
                {
                    if(_isReject) CSGameConnector.Instance.RequestMove(end);
                    Debug.LogError("TouchBuildObject request Move");
                    return;
                }
            }

            // The check uses a 2D distance, ignoring z. Within ConstAttackRange the flag is
            // cleared; beyond it the flag is set and a move to the building's position is
            // requested.
            float dummy_Distance = LanvoTra.PlayerData.DunTroopsObject.ConstAttackRange;
            LanvoTra.DUNGEON_TYPE _type = LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType();

            if (Vector2.Distance(_myCharObj.transform.position, end) < dummy_Distance)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Request_Touch " + _SelectBuildObj.name);

                _IsTouchBuildObject = false;
            }
            else
            {
                _IsTouchBuildObject = true;
                CSGameConnector.Instance.RequestMove(end);
            }
        }
        else
        {
            // With no selected building, the flag is cleared.
            _IsTouchBuildObject = false;
            return;
        }
    }


}
