/*
 * Places one enemy unit marker in an NPC dungeon and opens an info panel when the marker is
 * clicked. SetData must run first. It stores the id, finds the child sprite, button and animation,
 * and reads the unit's slot index, type and HP. It then sets the marker's position and facing from
 * that index. Clicks are routed by unit type to either the golem or the monster info panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;




public class CSG22_5 : MonoBehaviour
{
    /// <summary>
    /// m_Index is the unit's rank in the sorted troop key list and m_Type is its UNIT_TYPE; both
    /// stay 0 if no troop matches m_ID.
    /// </summary>
    private long m_ID;
    private long m_Index;
    private long m_Type;
    private UISprite m_Sprite;
    private UIButton m_Button;
    private UISpriteAnimation m_Animation;


    public void OnDestroy()
    {
        // The clone is destroyed by the GameObject name, which SetData set to the id string.
        TSingleton<CS2DAssetManager>.Instance.DestroyClone("g22_5", gameObject.name);
    }

    public void SetData(long a_ID)
    {
        m_ID = a_ID;
        gameObject.name = m_ID.ToString();
        m_Sprite = UtilHelper.Find<UISprite>(transform, "g22_5_1_Character");
        m_Button = UtilHelper.Find<UIButton>(transform, "g22_5_1_Character");
        m_Animation = UtilHelper.Find<UISpriteAnimation>(transform, "g22_5_1_Character");
        EventDelegate.Add(m_Button.onClick, OnClickCharacter);
        // Order matters: OnUpdateData fills m_Index, SetPosition uses it, and SetFilp reads the
        // position that SetPosition wrote.
        OnUpdateData(m_ID);
        SetPosition(m_Index);
        SetFilp();
    }

    private void OnUpdateData(long a_ID)
    {
        // Only the current dungeon in NPC_DUNGEON mode is handled; otherwise index, type and
        // visibility stay as they were.
        Dungeon pDungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        if (pDungeon != null)
        {
            DUNGEON_TYPE pDungeonMode = pDungeon.GetMode();
            if (pDungeonMode == DUNGEON_TYPE.NPC_DUNGEON)
            {
                DunTeam pEnemyTroops = pDungeon.GetDunTeam(DungeonTeamType.DT_TEAM_2);
                if (pEnemyTroops != null)
                {
                    List<long> pIDList = pEnemyTroops.M_troopObjectH.Keys.ToList();
                    if (pIDList != null)
                    {
                        // Sorting fixes the index regardless of dictionary order. For example,
                        // keys {30, 10, 20} sort to {10, 20, 30}, so the troop under key 20 gets
                        // index 1 if its MON_KEY equals m_ID.
                        pIDList.Sort();
                        for (int i = 0; i < pIDList.Count; i++)
                        {
                            DunTroopsObject pTroopObject = pEnemyTroops.GetDunTroopObject(pIDList[i]);
                            if (pTroopObject != null)
                            {
                                long pObjID = pTroopObject.GetVarValue((int)MonsterDBData.MON_KEY);
                                if (pObjID == m_ID)
                                {
                                    m_Index = i;
                                    m_Type = pTroopObject.GetVarValue((int)UNITDEF.UNIT_TYPE);
                                    // The character sprite and animation are switched off while HP
                                    // is above zero and on when HP is zero or below.
                                    long pHP = pTroopObject.GetVarValue((int)UNITDEF.C_VAR_HP);
                                    if (pHP > 0)
                                    {
                                        SetEnable(false);
                                    }
                                    else
                                    {
                                        SetEnable(true);
                                    }
                                    break;
                                }                            
                            }
                        }
                    }
                }
            }
        }
    }

    private void SetEnable(bool a_IsEnable)
    {
        m_Sprite.enabled = a_IsEnable;
        m_Animation.enabled = a_IsEnable;
    }

    private void SetPosition(long a_Index)
    {
        transform.localPosition = GetTroopsPosition(a_Index);
    }

    private void SetFilp()
    {
        // Only markers right of center are mirrored, which means indices 1 and 4; nothing here
        // clears the flip.
        if (transform.localPosition.x > 0)
        {
            m_Sprite.flip = UIBasicSprite.Flip.Horizontally;
        }
    }

    /// <summary>
    /// There are five fixed slots: index 0 maps to (-240, -170) and 2 to (0, 160). Any index
    /// outside 0 to 4 stays at Vector3.zero.
    /// </summary>
    private Vector3 GetTroopsPosition(long a_Index)
    {
        Vector3 pReturn = Vector3.zero;
        switch (a_Index)
        {
            case 0:
                pReturn = new Vector3(-240.0f, -170.0f, 0.0f);
                break;
            case 1:
                pReturn = new Vector3(240.0f, -170.0f, 0.0f);
                break;
            case 2:
                pReturn = new Vector3(0.0f, 160.0f, 0.0f);
                break;
            case 3:
                pReturn = new Vector3(-360.0f, 20.0f, 0.0f);
                break;
            case 4:
                pReturn = new Vector3(360.0f, 20.0f, 0.0f);
                break;
        }
        return pReturn;
    }

    private void OnClickCharacter()
    {
        if (m_Button != null)
        {
            OnOpenUI(m_Type);  
        }
    }

    /// <summary>
    /// Golem types open g31_2 and initialize it with the id. Monster types update the g22_3 panel
    /// only if GetUIManager returns one.
    /// </summary>
    private void OnOpenUI(long a_Type)
    {
        if (a_Type == (long)TROOPSOBJECT_TYPE.TYPE_GOLEM)
        {
            CSG31_2 pGolemInfo = (CSG31_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g31_2", true, false);
            if (pGolemInfo != null)
            {
                pGolemInfo.InitUI(m_ID);
            }
        }
        else if(a_Type == (long)TROOPSOBJECT_TYPE.TYPE_DUNMONSTER)
        {
            CSG22_3 pEnemyInfo = (CSG22_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_3");
            if (pEnemyInfo != null)
            {
                pEnemyInfo.UpdateInfoUI(m_ID);
            }
        }
        else if (a_Type == (long)TROOPSOBJECT_TYPE.TYPE_USER)
        {
            long pAID = DungeonManager.Instance.GetUserAIDByDunTroopsObject(m_ID);
        }

    }
}
