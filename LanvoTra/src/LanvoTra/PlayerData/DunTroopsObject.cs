
/*
 * Holds one dungeon troop's key/value data through InventoryBase, and moves it on the client.
 * m_MoveInfo carries the movement values the client takes as given (start time, speed, positions).
 * m_MoveInfo_Clinet carries the interpolated position that the sprite follows. SyncPosition copies
 * the given positions across, Update_Position advances the client position by speed times elapsed
 * time, and CheckPosition_Move steers the character sprite found by SpriteKeyName. UpdateDataPair
 * plays animations when the battle state, death time or hurt time changes. DunReturnInfo is a
 * plain data record.
 */
using System;
using System.Collections.Generic;
using LanvoTra;


using UnityEngine;

using LanvoTra.PlayerData;


namespace LanvoTra.PlayerData
{
  public class DunTroopsObject : InventoryBase
  {
    DunTeam _ownerDunTeam;
    /// <summary>
    /// Last DEFENCE_STATE value applied by UpdateDataPair; when it changes, _isCreateObject is
    /// cleared.
    /// </summary>
    private DunTObjBattleState _preBatlleState;
    /// <summary>
    /// Public field that DunTeam.MakeDungeonTeamObject also writes directly, without going through
    /// IsCreateObject.
    /// </summary>
    public bool _isCreateObject = false;
    /// <summary>
    /// Caches the last CalculateMyPoint result.
    /// </summary>
    long _myPoint = 0L;

    /// <summary>
    /// Key for finding this troop's sprite and object info in CSCharacterObjectInfoManager. While
    /// it is null, DunTeam.Update_TeamOjbect requests a character object.
    /// </summary>
    public string SpriteKeyName { get; set; }
    
    /// <summary>
    /// Passed as the step argument of MoveToTagert in CheckPosition_Move.
    /// </summary>
    const int QUEUE_MAX_STEP = 10;
    /// <summary>
    /// Distance below which CheckPosition_Move adopts the given destination as the client
    /// destination.
    /// </summary>
    public static readonly long ConstAttackRange = 12;
    
    public DunTeam OwnerDunTeam
    {
      get { return _ownerDunTeam; }
      set { _ownerDunTeam = value; }
    }

    public DungeonTeamType GetMyTeamType()
    {
      // Needs OwnerDunTeam to be set (GetNewDunTroopObject does this); when it is null, this
      // throws NullReferenceException.
      return (DungeonTeamType)(int)OwnerDunTeam.GetTeamID();
    }

    #region 기본

    public MoveInfo m_MoveInfo = new MoveInfo();
    public MoveInfo_Client m_MoveInfo_Clinet = new MoveInfo_Client();

    public void Init()
    {
      m_MoveInfo_Clinet.Init();
    }

    public void SyncPosition()
    {
      // Overwrites the client's interpolated position and destination, which drops any
      // interpolation done so far.
      m_MoveInfo_Clinet.CurPos = m_MoveInfo.CurPos;
      m_MoveInfo_Clinet.DesPos = m_MoveInfo.DesPos;
    }

    public DunTObjBattleState PreBatlleState
    {
      get { return _preBatlleState; }
    }
    #endregion

    // sprite 디스플레이여부
    public bool IsCreateObject
    {
      get { return _isCreateObject; }
      set { _isCreateObject = value; }
    }

    public override void UpdateDataPair(List<VarDataPair> DataList)
    {
      // The base update runs first so GetData sees the new values. The character object is looked
      // up once, before the loop, and may be null.
      base.UpdateDataPair(DataList);

      var charObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(SpriteKeyName);


      for (int i = 0; i < DataList.Count; ++i)
      {
        var v = DataList[i];
        long varKey =v.Var;
        long valueKey = v.Value;

        // UpdateDataPair()에서 특별하게 처리해야 하는 녀석이 있으면.
        // OnPropertyPair() OnPropertyChanged()의 형식에 포함시키지 말고
        // 따로 여기서 처리하자.
        if (varKey == (long)TROOPOBJECT_KEY.DEFENCE_STATE)
        {
          // Only a real state change clears _isCreateObject. StopMove below runs for every
          // DEFENCE_STATE pair, changed or not.
          if (_preBatlleState != (DunTObjBattleState)valueKey)
          {
            _preBatlleState = (DunTObjBattleState)valueKey;

            _isCreateObject = false;
          }

          if (charObject != null)
            charObject.StopMove();

          switch (_preBatlleState)
          {
            case DunTObjBattleState.Dead:
              {
                if (charObject != null)
                {
                  charObject.PlayAnim("Dead_01");
                }

              }
              break;
            case DunTObjBattleState.Retreat:
              break;
            case DunTObjBattleState.None:
              {
                if (charObject != null)
                {
                  // Returning to None plays the standing pose, places the sprite at the client
                  // destination and plays a move-complete effect.
                  charObject.PlayAnim("Stand_01");

                  //위치 재조정
                  charObject.SetPosition(m_MoveInfo_Clinet.DesPos);

                    //위치 재조정 이펙트
                    GameObject goEff = TSingleton<CSEffectManager>.Instance.OnPlay("External/Effect/Temple_EFF/eff_bld_move_complete", Vector3.zero, charObject.gameObject.transform);
                    // The effect returned by OnPlay is used without a null check.
                    CSObjectSprite objSprite = charObject.gameObject.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (objSprite != null)
                    {
                        PackedSprite parentSprite = objSprite.Sprite;
                        if(parentSprite != null)
                        {
                            // Raises the effect to half the parent sprite's height; a height of 80
                            // gives y = 40.
                            goEff.transform.localPosition = new Vector3(0.0f, parentSprite.height / 2, 0);
                        }
                    }

                    //투기장일 경우 처리
                    if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.PVP)
                  {
                    //초기 위치 카메라 이동 처리
                    if (GetAID() == CSPlayer.Instance.GetMyAID())
                    {
                      // In PVP, the local player's own troop centres the main camera on its
                      // destination and plays a UI sound.
                      CSInputCamera cam = TSingleton<CSCameraManager>.Instance._MainCamera.GetComponent<CSInputCamera>();

                      if (cam != null)
                      {
                        cam.UpdateMainCamearaPosition(m_MoveInfo_Clinet.DesPos);
                        TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/UI_Good_01");
                      }
                    }

                    GameObject goEffProtect = TSingleton<CS2DAssetManager>.Instance.GetClone("g1_15", SpriteKeyName);

                    if (goEffProtect)
                    {
                      CSG1_15 pvpProtect = goEffProtect.GetComponent<CSG1_15>();
                      if (pvpProtect != null)
                      {
                        pvpProtect.SetDunTroopsObj(this);
                      }
                    }
                  }
                }

              }
              break;
          }
        }
            else if (varKey == (long)TROOPOBJECT_KEY.DEAD_TIME)
        {
                // Non-player troops (AID of 0 or below) play the death animation as soon as
                // DEAD_TIME turns positive.
                if (IsPlayer() != true && valueKey > 0 && charObject != null)
                {
                    charObject.PlayAnim("Dead_01");
                }
            }
            else if (varKey == (long)TROOPOBJECT_KEY.HURT_TIME)
        {
                // The hurt animation is played only in TOWER dungeons.
                if (charObject != null
                    && DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.TOWER)
                {
                    charObject.PlayAnimOnce("Damage_01");
                }
        }
      }
    }

        // 길드전 부대인가 체크
    public bool CheckGWarTroops(long troopsID)
    {
            // These checks are inclusive ranges over the numeric order of GWTSATFORM: attackers
            // run from CHIEF_BERSERKER to CHIEF_HIGH, suppliers from LUMBER_JACK to LIFE_GATHERER,
            // and this method accepts the whole span.
            if ((long)GWTSATFORM.GWT_ATTACK_CHIEF_BERSERKER <= troopsID && troopsID <= (long)GWTSATFORM.GWT_ATTACK_LIFE_GATHERER)
            {
                return true;
            }
            return false;
        }

        // 보급부대 타입인가 체크
        public bool CheckGWarTroopsSupply(long troopsID)
        {
            if ((long)GWTSATFORM.GWT_ATTACK_LUMBER_JACK <= troopsID && troopsID <= (long)GWTSATFORM.GWT_ATTACK_LIFE_GATHERER)
            {
                return true;
            }
            return false;
        }

        // 공격부대 타입인가 체크
        public bool CheckGWarTroopsAttacker(long troopsID)
        {
            if ((long)GWTSATFORM.GWT_ATTACK_CHIEF_BERSERKER <= troopsID && troopsID <= (long)GWTSATFORM.GWT_ATTACK_CHIEF_HIGH)
            {
                return true;
            }
            return false;
        }

        // 공격부대 타입인가 체크
        public bool CheckTypeOfGWarTroopsAttacker(long troopsID)
        {
            // Also needs the TPOS_TYPE column of the "TroopsPosition" CSV row to be above 1.
            long positionType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", troopsID);

            if ((long)GWTSATFORM.GWT_ATTACK_CHIEF_BERSERKER <= troopsID 
                && troopsID <= (long)GWTSATFORM.GWT_ATTACK_CHIEF_HIGH 
                && positionType > 1)
            {
                return true;
            }
            return false;
        }

    #region iop getter

    public long GetID()
    {
      long id = 0;
      this.GetData((long)TROOPOBJECT_KEY.ID, out id);
      return id;
    }
    public bool IsShield()
    {
        long tpTroopID;
        this.GetData((long)TROOPOBJECT_KEY.CO_TPOS_ID, out tpTroopID);
        // A negative CO_TPOS_ID marks a shield; DunTeam's target searches use the same test.
        if (tpTroopID < 0)
        {
            return true;
        }

      return false;
    }

    public bool IsPlayer()
    {
        long tpPlayerAID;
        this.GetData((long)TROOPOBJECT_KEY.AID, out tpPlayerAID);
        if(tpPlayerAID > 0)
        {
            return true;
        }

        return false;
    }
    public long CalculateMyPoint()
    {
        long curHP, maxHP, depense, offense;
        GetData((long)TROOPOBJECT_KEY.HP, out curHP);
        GetData((long)TROOPOBJECT_KEY.HP_MAX, out maxHP);
        GetData((long)TROOPOBJECT_KEY.POINT_DEFENCE, out depense);
        GetData((long)TROOPOBJECT_KEY.POINT_ATTACK, out offense);
        // Defence counts 1000 per point, attack subtracts 500 per point, and missing HP subtracts.
        // For example, defence 3, attack 2 and HP 800/1000 give 3000 - 1000 + 800 - 1000 = 1800.
        _myPoint = (depense * 1000) - (offense * 500) + curHP - maxHP;

        return _myPoint;
    }

    #endregion

    #region getter Setter
    public long GetAID()
    {
      long playerAID = 0;
      GetData((long)TROOPOBJECT_KEY.AID, out playerAID);
      return playerAID;
    }

    public long GetGainStampUID()
    {
      long playerAID = 0;
      GetData((long)TROOPOBJECT_KEY.GAIN_STAMP, out playerAID);
      return playerAID;
    }
    public long GetGainStampTime()
    {
        long passTime = 0;
        GetData((long)TROOPOBJECT_KEY.GAIN_STAMP_TIME, out passTime);
        return passTime;
    }

        public bool IsDestinationArrived()
    {
        // "Arrived" means within 2 units in x/y.
        if (Vector2.Distance(m_MoveInfo_Clinet.CurPos, m_MoveInfo_Clinet.DesPos) < 2)
        {
            return true;
        }

      return false;
    }


    private float CalculateDistance_Move(float speed, int spendTime)
    {
        // Speed is taken per second and time in milliseconds: speed 50 over 400 ms gives 20 units.
        return (speed) * (spendTime * 0.001f); 
    }

    private float CalculateDistance(float C, float Dis, float M)
    {
        if(Dis == 0)
        {
            return 0;
        }

        // Scales one axis offset by moved/total. Update_Position calls this only when the total is
        // at least 2, so C is never 0 there.
        return Dis / C * M;
    }

    public void Update_Position()
    {
        DateTime cur = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

        // On arrival only StartTime is reset, so the next movement measures time from now.
        if (IsDestinationArrived())
        {
            m_MoveInfo.StartTime = cur;
        }
        else
        {
            float xplus = m_MoveInfo_Clinet.DesPos.x - m_MoveInfo_Clinet.CurPos.x; //x축거리
            float yplus = m_MoveInfo_Clinet.DesPos.y - m_MoveInfo_Clinet.CurPos.y; //y축거리

            float durDistance = Vector2.Distance(m_MoveInfo_Clinet.CurPos, m_MoveInfo_Clinet.DesPos);   // 전체의 거리
            float curSpeed = (float)m_MoveInfo.Speed;                                                  // 스피드
            TimeSpan timeSpan = cur.Subtract(m_MoveInfo.StartTime);
            int spendTime = (int)timeSpan.TotalMilliseconds;                                    // 경과된 시간

            float moveDistance = CalculateDistance_Move(curSpeed, spendTime);                   // 경과된거리

            // Clamps to the destination instead of overshooting. For example, from (0,0) to
            // (30,40) the total is 50; at speed 100 over 200 ms the troop moves 20, which gives a
            // step of (12, 16).
            if (moveDistance >= durDistance )
            {
                m_MoveInfo_Clinet.SetCurPos(m_MoveInfo_Clinet.DesPos);
            }
            else
            {
                float x = CalculateDistance(durDistance, xplus, moveDistance);
                float y = CalculateDistance(durDistance, yplus, moveDistance);

                m_MoveInfo_Clinet.PlusCurPos(x, y);
            }

            // StartTime is reset after every step, so each call uses only the time since the
            // previous call.
            m_MoveInfo.StartTime = cur;
        }
    }

    private bool m_AttackRequesting = false;

        public bool P_IsAttackRequesting
    {
      get { return m_AttackRequesting; }
      set { m_AttackRequesting = value; }
    }

        public void CheckPosition_Move()
    {
      // Does nothing until the client movement info is initialised.
      if(m_MoveInfo_Clinet.IsInit == false)
        return;

      float  dATTACK_RANGE =  ConstAttackRange;
          // While the client destination is within 12 units of the given one, it is replaced by
          // it. A pending attack request is sent, and for the local player's troop a pending
          // building touch is requested; this repeats on every call while the condition holds.
          if (Vector2.Distance(m_MoveInfo_Clinet.DesPos, m_MoveInfo.DesPos) < dATTACK_RANGE)
          {
              m_MoveInfo_Clinet.DesPos = m_MoveInfo.DesPos;
              if (P_IsAttackRequesting)
              {
                  CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
              }

              if (GetAID() == CSPlayer.Instance.GetMyAID())
              {
                  if (CSCharacterObjectInfoManager.Instance.IsTouchBuildObject)
                  {
                      CSCharacterObjectInfoManager.Instance.RequestTouchBuildObject();
                  }
              }
          }

      var charObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(SpriteKeyName);

      if (charObject != null)
      {
        float speed = m_MoveInfo.Speed;
        // A speed of 0 or below leaves the sprite in place, which also keeps the division below
        // from using it.
        if (speed <= 0)
          return;

        Vector3 desPos = m_MoveInfo_Clinet.DesPos;
        float distance = Vector2.Distance(charObject.transform.position, desPos);
        if (distance > 3)
        {
          // Travel time is distance/speed: 60 units at speed 30 gives 2.
          float time = distance / speed;
          float deltaTime = QUEUE_MAX_STEP;

          DateTime cur = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
          
          TimeSpan timeSpan = m_MoveInfo.StartTime.Subtract(cur);
          double TotalMillisecond = timeSpan.TotalMilliseconds;

          // The log fires only in debug builds, and only when StartTime lies after the current
          // sync time.
          if (TotalMillisecond > 0 && CSUtils.IsDebug())
                    {
                        Debug.Log("passedTime : " + TotalMillisecond);
                    }
                    
                    charObject.MoveToTagert("Move_01", deltaTime, desPos, "Stand_01", time);
        }
        else if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.TOWER)
        {
          // Near its destination in a TOWER dungeon, the sprite faces by team side: LEFT faces
          // left, RIGHT faces right.
          if (GetMyTeamType() == DungeonTeamType.LEFT)
          {
            charObject.SetDirect(SGDirection.LEFT);
          }
          else if (GetMyTeamType() == DungeonTeamType.RIGHT)
          {
            charObject.SetDirect(SGDirection.RIGHT);
          }
        }
      }
    }

        public Vector3 GetCurPos()
    {
      // Has a side effect: it advances the client position and resets StartTime.
      Update_Position();

      return m_MoveInfo_Clinet.CurPos;
    }

    public float GetDistanceInRange(Vector3 tPos, float range)
    {
      Vector3 t = GetCurPos();
      // Uses 3D distance. Returns 0 outside the range, which cannot be told apart from a distance
      // of exactly 0.
      float nowrange = Vector3.Distance(t, tPos);

      if (nowrange <= range)
      {
        return nowrange;
      }

      return 0;
    }

    public bool IsRange(Vector3 tPos, float range)
    {
      Vector3 t = GetCurPos();
      // Uses 2D distance, so z is ignored.
      float nowrange = Vector2.Distance(t, tPos);

      if (nowrange <= range)
      {
        return true;
      }

      return false;
    }

    public bool IsRange(float posX, float posY, out Vector3 myPos, float range)
    {
      // myPos is always set to the current position, even when the result is false.
      myPos = GetCurPos();
      Vector3 t = new Vector3(posX, posY, 2.0f);
      float nowrange = Vector2.Distance(t, myPos);

      if (nowrange <= range)
      {
        return true;
      }

      return false;
    }

    #endregion end getter setter

  }

  public class DunReturnInfo
  {
    public NikeShopItemType type;
    public long TO_ID;
    public long Par1;
    public long AID;
    public long ItemCount;
  }
}
