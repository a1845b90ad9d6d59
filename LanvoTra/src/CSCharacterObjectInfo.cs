/// <summary>
/// Abstract Unity component that serves as the base for on-screen character objects; subclasses
/// supply rendering and animation through the abstract members. Init stores the object's command
/// ID, key name, position type and direction. MoveToTagert starts the StartMove coroutine, which
/// steps the object toward a target each frame with CSCharacterObjectInfoManager's approval and
/// ends in Free. Each LateUpdate pushes the final position to the attached label and speech bubble.
/// Unity mouse messages are forwarded to delegates that Set_CharacterObjectEventHandler fills.
/// OnEnable, OnDisable and OnRelease use the shared _isUpdate and _lastCoroutineName state to
/// resume, stop or tear down this work.
/// </summary>
public abstract class CSCharacterObjectInfo : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Holds the name of the coroutine last started by PlayAnimDelay or MoveToTagert, so OnEnable
    /// and OnDisable can restart or stop it by name. It stays null until one of those two methods
    /// runs.
    /// </summary>
    private string _lastCoroutineName;

    private CSG1_15 m_csg1_15;
    private CSG1_36 m_csg1_36;

    /// <summary>
    /// 명령 ID
    /// </summary>
    public long CMD_ID { get; set; }
    /// <summary>
    /// 갖고 있는 보조 부대 포함한 군사유닛의 수
    /// </summary>
    public long ChildSoldiers { get; set; }

    /// <summary>
    /// Plane, Model 구분
    /// </summary>
    public SpriteObjectType SPType { get; set; }

    public long Par1_fin_troopobj_id { get; set; }
    public long Par2 { get; set; }
    public string KeyName { get; set; }
    public CSBattleObjectMgr.PositionType MyPositionType { get; set; }
    public SGDirection Direction { get; set; } 

    public delegate void MouseOverDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseOverDelegate mouseOverDelegate;

    public delegate void MouseEnterDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseEnterDelegate mouseEnterDelegate;

    public delegate void MouseDownDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseDownDelegate mouseDownDelegate;

    public delegate void MouseExitDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseExitDelegate mouseExitDelegate;

    public delegate void MouseUpDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseUpDelegate mouseUpDelegate;

    public delegate void MouseDragDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

    public MouseDragDelegate mouseDragDelegate;

    public abstract ObjectType GetObjectType();

    public void Init(long cmdID, string keyName, CSBattleObjectMgr.PositionType positiontype, SGDirection direction )  {
        CMD_ID = cmdID;
        KeyName = keyName;
        MyPositionType = positiontype;
        Direction = direction;
    }

    /// <summary>
    /// Coroutines resumed by yield return null run after Update and before LateUpdate, so the UI
    /// here gets the position that StartMove set in the same frame.
    /// </summary>
    private void LateUpdate()
    {
        if (m_csg1_15 != null)
            m_csg1_15.Update_Position(transform.position);

        if (m_csg1_36 != null)
            m_csg1_36.OnUpdatePosition(transform.position);
    }

    public abstract void SetMaterialColor(UnityEngine.Color color);
    public abstract void RePositionAttachSprite();
    public abstract bool PlayAnim(string aniName);
    public abstract bool PlayAnim(string aniName, float aniTime);
    public abstract void PlayAnimOnce(string aniName);
    public abstract void SetDirect(SGDirection direct);
    public abstract void FadeIn();
    public abstract void FadeOut();

    public void Add_UI_Label(CSG1_15 a_csg1_15)
    {
        m_csg1_15 = a_csg1_15;
    }

    public void OnCreateSpeechBubbleUI(string a_KeyName, UnityEngine.Vector3 a_Pos)
    {
        // Each call clones a new bubble, and m_csg1_36 then points to the newest clone.
        UnityEngine.GameObject t_GameObject = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_36");
        if (t_GameObject != null)
        {
            t_GameObject.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
            t_GameObject.transform.localScale = UnityEngine.Vector3.one;
            // OnRelease later destroys the clone by this GameObject name, so the name given here
            // is the key DestroyClone uses.
            t_GameObject.name = a_KeyName;

            m_csg1_36 = t_GameObject.GetComponent<CSG1_36>();
            if (m_csg1_36 != null)
            {
                m_csg1_36.OnOpenUI(a_Pos);
            }
        }
    }

    public void OnUpdateSpeechBubbleUI(string a_Text, CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Null or empty text is ignored, and so is any call made before OnCreateSpeechBubbleUI has
        // found a CSG1_36 component.
        if (m_csg1_36 != null && string.IsNullOrEmpty(a_Text) == false)
        {
            m_csg1_36.OnUpdateText(a_Text, a_Type);
        }
    }

    protected abstract void Release();

    /// <summary>
    /// Unity stops all coroutines when the object is disabled. StartMove is restarted here while
    /// _isUpdate is still true, and the last named coroutine is restarted too. StartPlayAnimDelay starts
    /// over with the full delay.
    /// </summary>
    void OnEnable()
    {
        if (_isUpdate)
        {
            StartCoroutine("StartMove");
        }
        // "StartMove" is left out here because the check above already restarts it when a move is
        // running, and this keeps two copies from running at once.
        if (_lastCoroutineName != null && _lastCoroutineName != "StartMove")
        {
            StartCoroutine(_lastCoroutineName);
        }
    }

    void OnDisable()
    {
        if (_lastCoroutineName != null)
        {
            StopCoroutine(_lastCoroutineName);
        }
    }

    #region Utile ==========================================================================
    /// <summary>
    /// String-named StartCoroutine passes no argument, so this field carries the name and delay
    /// into StartPlayAnimDelay. A later call overwrites it.
    /// </summary>
    private System.Collections.DictionaryEntry _param = new System.Collections.DictionaryEntry();
    public void PlayAnimDelay(string name, float delay)
    {
        _param.Key = name;
        _param.Value = delay;
        _lastCoroutineName = "StartPlayAnimDelay";
        // Stopping first means only the latest request plays. For example, PlayAnimDelay("a", 2)
        // followed by PlayAnimDelay("b", 1) half a second later plays only "b", one second after
        // the second call.
        StopCoroutine("StartPlayAnimDelay");
        StartCoroutine("StartPlayAnimDelay");
    }

    System.Collections.IEnumerator StartPlayAnimDelay()
    {
        var name = (string)_param.Key;
        var delay = (float)_param.Value;
        yield return new UnityEngine.WaitForSeconds(delay);

        // The delayed animation is dropped while a move is running. In that case the move's end
        // animation plays when StartMove finishes.
        if (!_isUpdate)
        {
            PlayAnim(name);
        }
    }

    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }

    public void SetPosition(UnityEngine.Vector3 vPos)
    {
        transform.position = vPos;
    }

    public void SetRotation(UnityEngine.Quaternion rotation)
    {
        transform.rotation = rotation;
    }
    #endregion

    #region Moving =========================================================================
    UnityEngine.Vector3 _vTargetPos { get; set; }

    /// <summary>
    /// 카메라가 이동할 때 호출
    /// </summary>
    public void SynchObjectPositionForCamera()
    {
        CSCharacterObjectInfoManager.Instance.OnObejctMoved(transform.position, Par1_fin_troopobj_id);
    }

    public void MoveToTagert(string startAnim, float aniTime, UnityEngine.Vector3 vTargetPos, string endAnim, float duringTime)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The attached sprite is repositioned only when the subclass reports that the start
        // animation played.
        if (PlayAnim(startAnim, aniTime))
        {
            RePositionAttachSprite();
        }

        // A target with a larger x sets LEFT. Equal or smaller x sets RIGHT.
        if (transform.position.x < vTargetPos.x)
        {
            SetDirect(SGDirection.LEFT);
        }
        else
        {
            SetDirect(SGDirection.RIGHT);
        }

        _vTargetPos = vTargetPos;
        _palyTime = duringTime;

        // Vector2.Distance ignores z, and speed is units per second. For example, a distance of
        // 300 with duringTime 1.5 gives a speed of 200.
        _distance = UnityEngine.Vector2.Distance(transform.position, vTargetPos);

        _speed = _distance / _palyTime;

        _animName = endAnim;

        // If a move is already running, only the target, speed and end animation are replaced, and
        // the running coroutine uses them from its next frame. A single StartMove coroutine serves
        // every call.
        if (!_isUpdate)
        {
            _lastCoroutineName = "StartMove";
            _isUpdate = true;
            StartCoroutine("StartMove");
        } 

    }

    /// <summary>
    /// Clearing the flag makes StartMove leave its loop at the next check, and the end animation
    /// plays at once. The target and speed fields are left as they are and Free is not called.
    /// </summary>
    public void StopMove()
    {
        _isUpdate = false;
        PlayAnim();
    }

    float _palyTime;
    float _speed;
    float _distance;
    bool _isUpdate;

    private System.Collections.IEnumerator StartMove()
    {
        while (_isUpdate)
        {
            // The cast to Vector2 drops z, so movement happens only in x and y and the object's z
            // stays unchanged.
            UnityEngine.Vector2 vDir = (UnityEngine.Vector2)(_vTargetPos - transform.position);

            if (vDir != UnityEngine.Vector2.zero)
            {
                vDir.Normalize();

                var endPos = transform.position + (UnityEngine.Vector3)vDir * (_speed * UnityEngine.Time.deltaTime);
                // The manager gets endPos by ref and may change it. When it returns false the
                // object stays put for this frame but the loop keeps running.
                if (CSCharacterObjectInfoManager.Instance.IsUpdateMove(transform.position, ref endPos, Par1_fin_troopobj_id))
                {
                    transform.position = endPos;

                    CSCharacterObjectInfoManager.Instance.OnObejctMoved(transform.position, Par1_fin_troopobj_id);
                }
            }

            yield return null;

            // Arrival is checked after the frame yield. Within 2 units, or at zero speed (for
            // example when the start point equals the target, giving distance 0), the object snaps
            // to the target, plays the end animation and frees the move state.
            if (_speed == 0f || UnityEngine.Vector2.Distance(transform.position, _vTargetPos) < 2f)
            {
                transform.position = _vTargetPos;
                PlayAnim();
                Free();
                break;
            }
        }
    }

    /// <summary>
    /// Resets every movement field so the next MoveToTagert starts clean, and switches off the
    /// camera input effect.
    /// </summary>
    void Free()
    {
        _isUpdate = false;
        _vTargetPos = UnityEngine.Vector2.zero;
        _palyTime = 0f;
        _distance = 0f;
        _speed = 0f;
        _animName = null;

        TSingleton<CSCameraManager>.Instance.SetEffect_InpuCamera(false);
    }

    string _animName;
    /// <summary>
    /// Plays the stored end animation, and does nothing when _animName is null, as it is after
    /// Free.
    /// </summary>
    void PlayAnim()
    {
        if (_animName != null)
            PlayAnim(_animName);
    }

    protected void OnRelease()
    {
        // The coroutine is stopped before Free clears the state it reads. m_csg1_36 itself is not
        // cleared here.
        StopCoroutine("StartMove");

        Free();

        if (m_csg1_36 != null)
            TSingleton<CS2DAssetManager>.Instance.DestroyClone("g1_36", m_csg1_36.name);
    }

    #endregion

    /// <summary>
    /// 입력 처리를 위한 Event 등록
    /// </summary>
    public void Set_CharacterObjectEventHandler()
    {
        // These are added with +=, so each extra call registers every handler again and each event
        // then fires once per registration.
        mouseDownDelegate += new MouseDownDelegate( CSCharacterEventResponse.SPMouseDown );
        mouseUpDelegate   += new MouseUpDelegate( CSCharacterEventResponse.SPMouseUp );
        mouseEnterDelegate += new MouseEnterDelegate( CSCharacterEventResponse.SPMouseEnter );
        mouseExitDelegate += new MouseExitDelegate( CSCharacterEventResponse.SPMouseExit );
        mouseOverDelegate += new MouseOverDelegate( CSCharacterEventResponse.SPMouseOver );
        mouseDragDelegate += new MouseDragDelegate( CSCharacterEventResponse.SPMouseDrag );
    }

    /// <summary>
    /// Unity sends this while the pointer stays over the object's collider. The button number comes
    /// from CSCharacterEventResponse.
    /// </summary>
    protected void OnMouseOver()
    {
        if (mouseOverDelegate != null)
        {
            mouseOverDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber() ));
        }
    }

    protected void OnMouseEnter()
    {
        if (mouseEnterDelegate != null)
        {
            mouseEnterDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber() ));
        }
    }

    /// <summary>
    /// Left empty, so mouseDownDelegate is raised only through OnRightMouseDown with button 1.
    /// mouseUpDelegate is registered but not raised by this class.
    /// </summary>
    void OnMouseDown()
    {
    }

    public void OnRightMouseDown()
    {
        if (mouseDownDelegate != null)
        {
            mouseDownDelegate(this, new SPClickEventArgs(1));
        }
    }

    protected void OnMouseExit()
    {
        if (mouseExitDelegate != null)
        {
            mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber() ));
        }
    }

    protected void OnMouseUp()
    {
    }

    /// <summary>
    /// Raises the same exit event as OnMouseExit, but on demand and without Unity's message.
    /// </summary>
    public void CheckOnMouseExit()
    {
        if (mouseExitDelegate != null)
        {
            mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
        }
    }
    protected void OnMouseDrag()
    {
        // Drag events are forwarded only when GlobalConfig reports that the device is not a
        // smartphone.
        if (GlobalConfig.IsSmartPhone() == false)
        {
            if (mouseDragDelegate != null)
            {
                mouseDragDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
            }
        }
    }

    #region enum ObjectType

    /// <summary>
    /// 캐릭터 오브젝트 타입
    /// </summary>
    public enum ObjectType
    {
        NONE,
        /// <summary>
        /// 스프라이트
        /// </summary>
        SPRITE,

        /// <summary>
        /// 스프라이트 Material Sort 사용
        /// </summary>
        SPRITE_MG,

        /// <summary>
        /// 3차원 모델
        /// </summary>
        MODEL3D,
    }
    #endregion
}
