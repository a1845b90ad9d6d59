/*
 * Keeps one dungeon team's troop objects in a dictionary keyed by troop-object ID, and drives how
 * they are shown. GetNewDunTroopObject creates each troop object and links it back to this team.
 * MakeDungeonTeamObject and Update_TeamOjbect then ask CSCharacterObjectInfoManager for character
 * sprites, advance each troop's position, and add or remove overlay sprites that are found by
 * child name ("Battle", "Aurora", "Symbol"). Lookup helpers search the dictionary by ID or AID.
 * The nearest-target searches filter troops by position type, guild, battle state and distance.
 * Team-level values such as the team ID are read through InventoryBase's GetData.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;
using LanvoTra.PlayerData;

using System.Collections;

namespace LanvoTra.PlayerData
{
  public class DunTeam : InventoryBase
  {
    Dungeon _ownerDungeon = null;

    public Dungeon OwnerDungeon
    {
      get { return _ownerDungeon; }
      set { _ownerDungeon = value; }
    }

    /// <summary>
    /// Held apart from m_troopObjectDic, so loops over the dictionary do not reach it unless it was
    /// also added there; GetShieldTObject returns it.
    /// </summary>
    DunTroopsObject _shieldTroopObject = null;


    public DunTroopsObject ShieldTroopObject
    {
      get { return _shieldTroopObject; }
      set { _shieldTroopObject = value; }
    }

    /// <summary>
    /// Keyed by TOID. The public setter swaps in a whole new dictionary, and every method below
    /// then works on that new instance.
    /// </summary>
    Dictionary<long, DunTroopsObject> m_troopObjectDic = new Dictionary<long,DunTroopsObject>();

    public Dictionary<long, DunTroopsObject> M_troopObjectH
    {
      get { return m_troopObjectDic;}
      set { m_troopObjectDic = value; }
    }

    /// <summary>
    /// Skips entries whose AID is 0 or negative and returns the guild of the first entry, in
    /// dictionary enumeration order, that has a positive AID. Returns -1 when no entry has one.
    /// </summary>
    public long GetGuildIDOfFirstTroopObejct()
    {
      foreach (DunTroopsObject obj in m_troopObjectDic.Values)
      {
        long AID;
        obj.GetData((long)TROOPOBJECT_KEY.AID, out AID);

        if(AID > 0)
        {
            return CSPlayer.Instance.Get_GuildID(AID);
        }
      }

      return -1;
    }

    // 양 쪽 부대가 같은 길드인지 체크
    public bool CheckSameGuildUser(long OtherAID)
    {
      // Returns true only when three things hold: the local player has a guild ID above 0,
      // OtherAID owns a troop in this team, and that AID's guild equals the local one. Two players
      // with no guild therefore give false.
      long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
      if(myGuildID > 0)
      {
        foreach (DunTroopsObject obj in m_troopObjectDic.Values)
        {
          long myAID = obj.GetAID();
          if(myAID == OtherAID)
          {
            long tpGuildID = CSPlayer.Instance.Get_GuildID(OtherAID);
            if(tpGuildID == myGuildID)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    public void MakeDungeonTeamObject(DUNGEON_TYPE dunType)
    {
      // Sets _isCreateObject to false on each troop object right before its character object is
      // requested, so the flag reads false while Make_CharacterObject runs.
      IDictionaryEnumerator iter = m_troopObjectDic.GetEnumerator();
      while (iter.MoveNext())
      {
        DunTroopsObject obj = (DunTroopsObject)iter.Value;
        obj._isCreateObject = false;
        CSCharacterObjectInfoManager.Instance.Make_CharacterObject(obj, dunType);
      }
    }

    /// <summary>
    /// Get-or-create by TOID, with IsNew telling the caller which case happened. A new object is
    /// initialised first and then given OwnerDunTeam = this, which GetMyTeamType needs, before it
    /// is stored.
    /// </summary>
    public DunTroopsObject GetNewDunTroopObject(long TOID, out bool IsNew)
    {
      if (m_troopObjectDic.ContainsKey(TOID) == true)
      {
        IsNew = false;
        DunTroopsObject dunObject = m_troopObjectDic[TOID];
        return dunObject;
      }
      else
      {
        IsNew = true;
        DunTroopsObject dunObject = new DunTroopsObject();
        dunObject.Init();
        dunObject.OwnerDunTeam = this;

        m_troopObjectDic.Add(TOID, dunObject);
        return dunObject;
      }
    }

    /// <summary>
    /// Returns 0 when TOID is not in this team.
    /// </summary>
    public long GetDunTroopObjectAID(long TOID)
    {

      if (m_troopObjectDic.ContainsKey(TOID) == true)
      {
        DunTroopsObject dunObject = m_troopObjectDic[TOID];
        return dunObject.GetAID();
      }

      return 0;
    }

    /// <summary>
    /// AID 0 is never matched, so troops without an owning player cannot be returned. When several
    /// troops share an AID, the first in enumeration order wins.
    /// </summary>
    public DunTroopsObject GetDunTroopObjectByAID(long AID)
    {
        foreach (DunTroopsObject obj in m_troopObjectDic.Values)
        {
            long tpAID;
            obj.GetData((long)TROOPOBJECT_KEY.AID, out tpAID);
            if (tpAID == AID && AID != 0)
            {
                return obj;
            }
        }

        return null;
    }

    public DunTroopsObject GetDunTroopObject(long TOID)
    {
        if (m_troopObjectDic.ContainsKey(TOID) == true)
      {
        DunTroopsObject dunObject = m_troopObjectDic[TOID];
        return dunObject;
      }

      return null;
    }

    public List<DunTroopsObject> GetListDunTroopObject()
    {
      // Copies the values into a new list, so callers can delete troops while looping over the
      // result without changing the dictionary under their own loop.
      return new List<DunTroopsObject>(m_troopObjectDic.Values);
    }

    /// <summary>
    /// Deletes the troop's sprite by SpriteKeyName and then removes the entry. A null entry is only
    /// removed. Returns false when TOID is absent.
    /// </summary>
    public bool DeleteDunTroopObject(long TOID)
    {
      if (m_troopObjectDic.ContainsKey(TOID) == true)
      {
        DunTroopsObject dunObj = m_troopObjectDic[TOID];
        //Destory Object
        if (dunObj != null)
        {
          CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(dunObj.SpriteKeyName);
          dunObj = null;
        }

        m_troopObjectDic.Remove(TOID);
        return true;
      }

      return false;
    }

    public void Reset()
    {
      // Only empties the dictionary; unlike DeleteDunTroopObject, it asks for no sprite deletion.
      m_troopObjectDic.Clear();
    }

    public long GetTeamID()
    {
      long iValue;
      // Stored under TROOP_KEY.TEAM; DunTroopsObject.GetMyTeamType casts this value to
      // DungeonTeamType.
      GetData((long)TROOP_KEY.TEAM, out iValue);
      return iValue;
    }

    public DunTroopsObject GetShieldTObject()
    {
      return ShieldTroopObject;
    }

    public void Update_TeamOjbect(DUNGEON_TYPE dunType)
    {
      IDictionaryEnumerator iter = m_troopObjectDic.GetEnumerator();
      while (iter.MoveNext())
      {
        DunTroopsObject obj = (DunTroopsObject)iter.Value;

        if (obj != null)
        {
          long val;
          // A DEAD_TIME of 0 or below counts as alive. Only alive troops get sprite creation and
          // movement; dead ones still get the battle-marker check below.
          obj.GetData((long)TROOPOBJECT_KEY.DEAD_TIME, out val);
          if (val <= 0) // 죽어 있지 않다
          {
            // A character object is requested only while SpriteKeyName is still null.
            if (obj.SpriteKeyName == null)
              CSCharacterObjectInfoManager.Instance.Make_CharacterObject(obj, dunType);

            // Update_Position advances the interpolated client position and consumes the elapsed
            // time. CheckPosition_Move then adopts the server destination when it is close and
            // walks the sprite toward it.
            obj.Update_Position();
            obj.CheckPosition_Move();
          }

          //길드던전일 경우 처리
          long tpState;
          obj.GetData((long)TROOPOBJECT_KEY.DEFENCE_STATE, out tpState);
          // The Battle state adds the "Battle" marker; any other state destroys a child named
          // "Battle" if one exists. Adding is skipped when the marker is already present, so
          // repeated updates do not stack markers.
          if(tpState == (long)DunTObjBattleState.Battle)
          {
            AttachGWarBattleSprite(CSCharacterObjectInfoManager.Instance.FindSpriteObject(obj.SpriteKeyName), obj);
          }
          else
          {
            DeleteGWarAttachSprite(CSCharacterObjectInfoManager.Instance.FindSpriteObject(obj.SpriteKeyName), "Battle");
          }

          //길드전일 경우 처리
          if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDBATTLE)
          {
              // Aura and win symbol are refreshed only while the current scene is GUILDBATTLE.
              OnUpdateGuildBattleAurora(obj);
              OnUpdateGuildBattleSymbol(obj);
          }
        }
      }
    }

    #region 길드전, 길드던전


        /// <summary>
        /// 높은 힘을 가진 해당 오브젝트의 오라 이펙트 출력
        /// </summary>
        private void OnUpdateGuildBattleAurora(DunTroopsObject a_DunObject)
        {
            long lAid;
            if (a_DunObject != null && a_DunObject.GetData((long)TROOPOBJECT_KEY.AID, out lAid) && 0 < lAid)
            {
                // Power is the owning player's SUM_FORCE_POINT. At or above
                // DEF_GUILDBATTLE_AURORA_FORCE the aura is added, below it the aura is removed.
                // Troops with no positive AID are left untouched.
                long lPower = CSPlayer.Instance.GetPlayerInfo(lAid).GetPlayerData(0L, (long)AID_KEY.SUM_FORCE_POINT);
                if (lPower >= (long)CSReadOnly.DEF_GUILDBATTLE_AURORA_FORCE)
                {
                    AttachGuildBattleAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), a_DunObject);
                }
                else
                {
                    DetachGuildBattleAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), "Aurora");
                }
            }
        }


        /// <summary>
        /// 길드전 승리길이 표시
        /// </summary>
        private void OnUpdateGuildBattleSymbol(DunTroopsObject a_DunObject)
        {            
            long lAid, lWinCount;
            // Both reads have to succeed. A win count above 0 adds the "Symbol" child, and 0 or
            // less removes it.
            if (a_DunObject != null && a_DunObject.GetData((long)TROOPOBJECT_KEY.AID, out lAid) && 0 < lAid
                && a_DunObject.GetData((long)TROOPOBJECT_KEY.GFSAT_WIN_COUNT, out lWinCount) )
            {
                if(lWinCount > 0)
                {
                    AttachGuildBattleSymbol(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), a_DunObject);
                }
                else
                {
                    DetachGuildBattleSymbol(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), "Symbol");
                }
            }
        }


        /// <summary>
        /// Exits when the troop has no sprite group or already has a PackedSprite child named
        /// "Battle". The marker sits left of the sprite origin by its own width and above it by
        /// both heights: with a 64-high parent and a 32×32 marker, the local position is (-32, 96,
        /// -3), at scale 1.5.
        /// </summary>
        private void AttachGWarBattleSprite(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
        {
            if (a_ParentObj != null)
            {
                PackedSprite group = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (group == null)
                    return;

                if (IsAttachObject(group, "Battle"))
                    return;

                GameObject t_goEff = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/World_MAttackable_Sign");

                if(t_goEff != null)
                {
                    PackedSprite t_GoGroup = CSCharacterObjectInfoManager.Instance.GetPackedSprite(t_goEff);

                    if (t_GoGroup != null)
                    {
                        t_GoGroup.PlayAnim("Stand");          
                        
                        float fPosX = 0.0f - t_GoGroup.width;
                        float fPosY = 0.0f + group.height + t_GoGroup.height;
                        t_GoGroup.name = "Battle";
                        t_GoGroup.transform.parent = a_ParentObj.transform;
                        t_GoGroup.transform.localPosition = new Vector3(fPosX, fPosY, -3.0f);

                        t_GoGroup.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

                        t_GoGroup.StopAnim();
                        t_GoGroup.PlayAnim("Stand");

                        //위치에 따라 방향 전환
                        if (a_DunToopsObj != null)
                        {
                            var t_vPos = a_DunToopsObj.GetCurPos();
                            // Troops left of half the screen width get CCW winding, the others CW;
                            // with a width of 1280, x = 500 gives CCW. GetCurPos also calls
                            // Update_Position, so this check moves the troop forward.
                            if(t_vPos.x < MainScreenController.CurScreen_Width / 2)
                            {
                                t_GoGroup.winding = SpriteRoot.WINDING_ORDER.CCW;
                            }
                            else
                            {
                                t_GoGroup.winding = SpriteRoot.WINDING_ORDER.CW;
                            }
                        }
                    }
                }
            }
         }

        /// <summary>
        /// 공성전 관련 Sprite Object 삭제
        /// </summary>
        private bool DeleteGWarAttachSprite(GameObject a_ParentObj, string a_SpriteName)
        {
            if (a_ParentObj != null)
            {
                PackedSprite parentGroup = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (parentGroup != null)
                {
                    // GetComponentsInChildren also returns the parent group's own PackedSprite.
                    // Only the first sprite whose name matches is destroyed, and the method then
                    // returns true.
                    Component[] components = parentGroup.GetComponentsInChildren(typeof(PackedSprite));
                    foreach (Component child in components)
                    {
                        PackedSprite get = (PackedSprite)child.GetComponent(typeof(PackedSprite));
                        if (get.name == a_SpriteName)
                        {
                            GameObject.Destroy(get.gameObject);
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Uses the same guard as the battle marker, keyed on "Aurora". The aura sits at the parent
        /// origin at z -2, and its x and y scale are multiplied by the resolution ratio while its z
        /// scale becomes the ratio itself. For example, ratio 0.5 on a prefab scale of 2 gives (1,
        /// 1, 0.5).
        /// </summary>
        private void AttachGuildBattleAurora(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
        {
            if (a_ParentObj != null)
            {
                PackedSprite group = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (group == null)
                    return;

                if (IsAttachObject(group, "Aurora"))
                    return;

                GameObject t_goEff = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/Attach_Aurora_01");

                if (t_goEff != null)
                {
                    PackedSprite t_GoGroup = CSCharacterObjectInfoManager.Instance.GetPackedSprite(t_goEff);

                    if (t_GoGroup != null)
                    {
                        t_GoGroup.PlayAnim("Stand");

                        float fTmpPosX;
                        float fTmpPosY;
                        fTmpPosX = 0.0f;
                        fTmpPosY = 0.0f;

                        float Ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();

                        t_GoGroup.name = "Aurora";
                        t_GoGroup.transform.parent = a_ParentObj.transform;
                        t_GoGroup.transform.localPosition = new Vector3(fTmpPosX, fTmpPosY, -2.0f);
                        t_GoGroup.transform.localScale = new Vector3(t_GoGroup.transform.localScale.x * Ratio, t_GoGroup.transform.localScale.y* Ratio, Ratio);

                        t_GoGroup.StopAnim();
                        t_GoGroup.PlayAnim("Stand");

                        //위치에 따라 방향 전환                        
                        if (a_DunToopsObj != null)
                        {
                            var t_vPos = a_DunToopsObj.GetCurPos();
                            if (t_vPos.x < MainScreenController.CurScreen_Width / 2)
                            {
                                t_GoGroup.winding = SpriteRoot.WINDING_ORDER.CCW;
                            }
                            else
                            {
                                t_GoGroup.winding = SpriteRoot.WINDING_ORDER.CW;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 오라 Sprite Object 삭제
        /// </summary>
        private bool DetachGuildBattleAurora(GameObject a_ParentObj, string a_SpriteName)
        {
            if (a_ParentObj != null)
            {
                PackedSprite parentGroup = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (parentGroup != null)
                {
                    // Works the same way as DeleteGWarAttachSprite: the parent's own PackedSprite
                    // is included, and at most one match is destroyed.
                    Component[] components = parentGroup.GetComponentsInChildren(typeof(PackedSprite));
                    foreach (Component child in components)
                    {
                        PackedSprite get = (PackedSprite)child.GetComponent(typeof(PackedSprite));
                        if (get.name == a_SpriteName)
                        {
                            GameObject.Destroy(get.gameObject);
                            return true;
                        }
                    }
                }
            }

            return false;
        }



        private void AttachGuildBattleSymbol(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
        {
            if (a_ParentObj != null)
            {
                PackedSprite group = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (group == null)
                    return;

                // Checks every Transform under the group, not only PackedSprite components, so a
                // "Symbol" child is found whatever components it carries.
                Transform[] allObjs = group.GetComponentsInChildren<Transform>();

                foreach (Transform eachObj in allObjs)
                {
                    if (eachObj.name.Equals("Symbol"))
                        return;
                }

                GameObject t_goEff = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/Attach_Symbol_02");

                if (t_goEff != null)
                {
                    float Ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();

                    t_goEff.name = "Symbol";
                    t_goEff.transform.parent = a_ParentObj.transform;
                    // Offsets and scale are divided by the resolution ratio: ratio 2 gives local
                    // position (8, 16, -4) and scale (40, 40, 0).
                    t_goEff.transform.localPosition = new Vector3(16.0f / Ratio, 32.0f / Ratio, -4.0f);
                    t_goEff.transform.localScale = new Vector3(80.0f / Ratio, 80.0f / Ratio, 0.0f);
                }
            }
        }


        private bool DetachGuildBattleSymbol(GameObject a_ParentObj, string a_SpriteName)
        {
            if (a_ParentObj != null)
            {
                PackedSprite parentGroup = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                if (parentGroup != null)
                {
                    // Searches Transforms to match the way AttachGuildBattleSymbol detects the
                    // symbol. The parent's own Transform is included, and only the first match is
                    // destroyed.
                    Transform[] allObjs = parentGroup.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < allObjs.Length; ++i)
                    {
                        if (a_SpriteName.Equals(allObjs[i].name))
                        {
                            GameObject.Destroy(allObjs[i].gameObject);
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        private bool IsAttachObject(PackedSprite parentSprite, string strTarget)
        {
            // Matches by GameObject name among PackedSprite components, the parent's own included;
            // the add methods use this result to avoid duplicate markers.
            Component[] components = parentSprite.GetComponentsInChildren(typeof(PackedSprite));
            foreach (Component child in components)
            {
                PackedSprite get = (PackedSprite)child.GetComponent(typeof(PackedSprite));
                if (get.name == strTarget)
                {
                    return true;
                }
            }
            return false;
        }

    #endregion

    /// <summary>
    /// Keeps only troops with CO_TPOS_TYPE 0 or 1 and skips these: exceptTOID itself, members of
    /// the local player's guild, troops in Battle, troops with a negative position ID (shield), and
    /// dead troops. The search radius starts at 500 and shrinks to each better hit.
    /// GetDistanceInRange returns 0 outside the radius, and 0 is rejected, so a troop exactly at
    /// a_pos is never chosen. For distances 300, 120 and 450, the result is the troop at 120.
    /// </summary>
    public DunTroopsObject GetNearestTroopsObject(long myTo_ID, Vector3 a_pos, long exceptTOID)
    {
        DunTroopsObject nearObj = null;
        float nearDis = 500.0f;
        float range = nearDis;
        IDictionaryEnumerator iter = m_troopObjectDic.GetEnumerator();
        while (iter.MoveNext())
        {
          DunTroopsObject obj = (DunTroopsObject)iter.Value;

          // 데드컨디션 체크
          long deadState;
          obj.GetData((long)TROOPOBJECT_KEY.DEFENCE_STATE, out deadState);

          // 부대 위치 체크
          long troopPosID;
          obj.GetData((long)TROOPOBJECT_KEY.CO_TPOS_ID, out troopPosID);

          // 유저(AID) 값 체크
          long AID;
          obj.GetData((long)TROOPOBJECT_KEY.AID, out AID);

          // 등록 Troop 체크
          long troop;
          obj.GetData((long)TROOPOBJECT_KEY.CO_TPOS_TYPE, out troop);

          if (troop != 0 && troop != 1)// 방어부대와 대기부대는 빼고 검색
            continue;
    
          // 자신이면 패스
          if (exceptTOID == obj.GetID())
            continue;
        
          if (CSPlayer.Instance.IsMyGuildMember(AID) == true) // 내 길드면 패스
          {
            continue;
          }

          // 전투 중이거나 쉴드면 패스
          if (deadState == (long)DunTObjBattleState.Battle || troopPosID < 0)
            continue;

          // 죽었을 경우 패스
          if (deadState == (long)DunTObjBattleState.Dead)
            continue;

          // GetDistanceInRange goes through GetCurPos, so this search also moves each checked
          // troop forward.
          float nextDis = obj.GetDistanceInRange(a_pos, range);
          if (nextDis > 0 && nextDis < range)
          {
            range = nextDis;
            nearObj = obj;
          }
        }

        return nearObj;
    }
    public long GetNearestTroopsPos(long myTo_ID, int posX, int posY, out Vector3 targetPos)
    {
      // The search runs only when myTo_ID is not a key in this team.
      bool isNotMyObject = GetDunTroopObject(myTo_ID) == null ? false : true;

      if (isNotMyObject == false)
      {

        IDictionaryEnumerator iter = m_troopObjectDic.GetEnumerator();
        while (iter.MoveNext())
        {
          DunTroopsObject obj = (DunTroopsObject)iter.Value;

          // 데드컨디션 체크
          long deadState;
          obj.GetData((long)TROOPOBJECT_KEY.DEFENCE_STATE, out deadState);

          // 부대 위치 체크
          long troopPosID;
          obj.GetData((long)TROOPOBJECT_KEY.CO_TPOS_ID, out troopPosID);

          // 전투 중이거나 쉴드면 패스
          if (deadState != (long)DunTObjBattleState.Battle && troopPosID >= 0)
          {
            // Returns the first troop in enumeration order that is not in Battle, has a
            // non-negative position ID, and lies within 70 units (2D) of (posX, posY); targetPos
            // is then that troop's current position. Unlike GetNearestTroopsObject, this check
            // does not filter by dead state or guild.
            if (obj.IsRange((float)posX, (float)posY, out targetPos, 70))
            {
              return obj.GetID();
            }
          }
        }
      }

      // Reached when nothing is found; the out value is reset to zero here because IsRange has
      // written it for every troop it checked.
      targetPos = Vector3.zero;
      return 0;
    }


  }


}
