using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>
/// What the battle looks like: the commanders' characters (CS3DCharacterMgr objects named
/// "BattleObject_" + commander ID, from the CommanderTID CMD_SPR sprite), their animations, the
/// named scene effects, and the camera at the start and on each turn.
/// </summary>
public class BattleViewForDesign
{
    private const string SpritePath = "External/SpriteCharacter/2DCharacter/";
    private const float SideX = 8f;

    private static BattleViewForDesign instance = null;
    public static BattleViewForDesign Instance
    {
        get
        {
            if (instance == null)
                instance = new BattleViewForDesign();
            return instance;
        }
    }

    private Dictionary<string, GameObject> m_EffectH = new Dictionary<string, GameObject>();
    private GameObject m_LastMoveEffect;

    private static string GetSpriteName(long cmdID)
    {
        return "BattleObject_" + cmdID;
    }

    #region Characters
    /// <summary>Loads the commander's character, hidden until it enters, facing the other side.</summary>
    public void LoadBattleSrpiteAll(long cmdID, bool isLeft)
    {
        long tid = CSCMDBasicInfo.Instance.GetCMDTID(cmdID);
        string sprite = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_SPR", tid);
        string name = GetSpriteName(cmdID);
        GameObject go = TSingleton<CS3DCharacterMgr>.Instance.Load3dCharacter(SpritePath + sprite, name);
        if (go == null)
            return;
        TSingleton<CS3DCharacterMgr>.Instance.Add3dCharacter(name, go);
        go.transform.localScale = new Vector3(isLeft ? 1f : -1f, 1f, 1f);
        go.SetActive(false);
    }

    /// <summary>Shows the commander at its side of the field.</summary>
    public void OnViewSpriteEnter(long cmdID, CSBattleObjectMgr.PositionType position, CSBattleObjectMgr.EnterBattleObjectType enterType)
    {
        GameObject go = TSingleton<CS3DCharacterMgr>.Instance.Get3dCharacter(GetSpriteName(cmdID));
        if (go == null)
            return;
        bool isLeft = position == CSBattleObjectMgr.PositionType.Left_1 || position == CSBattleObjectMgr.PositionType.LeftBuf_2;
        go.transform.position = new Vector3(isLeft ? -SideX : SideX, 0f, -5f);
        go.SetActive(true);
        PlayAnimation(cmdID, "Stand_01");
    }

    public void OnDeleteSpriteObject(long cmdID)
    {
        TSingleton<CS3DCharacterMgr>.Instance.Delete3dCharacter(GetSpriteName(cmdID));
    }

    public void PlayAnimation(long cmdID, string aniName)
    {
        TSingleton<CS3DCharacterMgr>.Instance.PlayAnimation(GetSpriteName(cmdID), aniName, 0f, 0f);
    }

    /// <summary>Skill steps: the attacker runs in for a move, and stands again once its attack animation is done.</summary>
    public void OnMsg(TMSG.TMSG_ID msgID, SkillUSE_TMSG msg)
    {
        switch (msgID)
        {
            case TMSG.TMSG_ID.SKILLUSE_MoveFirst:
            case TMSG.TMSG_ID.SKILLUSE_MoveSecond:
                PlayAnimation(msg.AttackerCMDID, "Run_01");
                break;
            case TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete:
                PlayAnimation(msg.AttackerCMDID, "Stand_01");
                break;
        }
    }
    #endregion

    #region Effects
    public void AddEffect(string effectName, GameObject effect)
    {
        DeleteEffect(effectName);
        m_EffectH[effectName] = effect;
    }

    public void DeleteEffect(string effectName)
    {
        GameObject effect;
        if (m_EffectH.TryGetValue(effectName, out effect))
        {
            if (effect != null)
                Object.Destroy(effect);
            m_EffectH.Remove(effectName);
        }
    }

    /// <summary>Plays the effect on the attacker for the given seconds; it is the move effect the battle end removes.</summary>
    public void BSEffect(SkillUSE_TMSG msg, float time, string effectName, CSBattleObjectMgr.PositionType target)
    {
        GameObject go = TSingleton<CS3DCharacterMgr>.Instance.Get3dCharacter(GetSpriteName(msg.AttackerCMDID));
        if (go == null)
            return;
        m_LastMoveEffect = TSingleton<CSEffectManager>.Instance.OnPlay(effectName, Vector3.zero, go.transform);
        if (m_LastMoveEffect != null)
            Object.Destroy(m_LastMoveEffect, time);
    }

    public void DeleteLastMoveEffectSound()
    {
        if (m_LastMoveEffect != null)
            Object.Destroy(m_LastMoveEffect);
        m_LastMoveEffect = null;
    }
    #endregion

    #region Camera
    public void Init_CameraForBattleStartPosition()
    {
        Camera camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        if (camera != null)
            camera.transform.position = new Vector3(0f, 0f, camera.transform.position.z);
    }

    /// <summary>The camera leans toward the side whose commander acts this turn.</summary>
    public void ProcessBattleCameraOnNewTurn(bool isLeft, long cmdID)
    {
        Camera camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        if (camera != null)
            camera.transform.position = new Vector3(isLeft ? -1f : 1f, 0f, camera.transform.position.z);
    }
    #endregion
}
