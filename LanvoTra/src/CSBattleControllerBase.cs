using LanvoTra;

/// <summary>
/// What CSBattleObjectMgr and the packet handlers call on the battle controller; CSBattleController
/// fills it in. The base draws and sends nothing.
/// </summary>
public class CSBattleControllerBase
{
    /// <summary>Set when the battle scene is loaded; the first drawn turn starts the battle.</summary>
    protected bool m_isFirstTurn;

    /// <summary>
    /// Battle positions: 1 to 9 are the field, above EndOfPosition the helpers (CSFormInfo SUP_1 to
    /// SUP_3); a revived commander comes back from no position.
    /// </summary>
    protected enum PositionType
    {
        Revival = 0,
        EndOfPosition = 9
    }

    #region Battle
    public virtual void OnBattleSceneLoaded()
    {
        m_isFirstTurn = true;
    }

    public virtual void TunOnBattleSceneFromServer()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.BATTLE);
    }

    public virtual void OnReset()
    {
        m_isFirstTurn = false;
    }

    public virtual void OnBattleEnd() { }

    /// <summary>The attack-stopped result (PCCOMMAND_GC_ATTACK_STOPPED), as it came from the server.</summary>
    public virtual void OnArrivedAttackResult_NEW(int a_Length, byte[] a_Contents) { }
    #endregion

    #region Objects
    public virtual void MakeAll3dCharacter() { }
    public virtual void DeleteAll3DCharacterObject() { }
    public virtual void MakeBattleObject(long commander_UID, CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType) { }
    public virtual void DeleteBattleObjectOnDead(long commander_UID) { }
    public virtual void ResetBattleObject(long commander_UID, bool isClear) { }
    public virtual void ReturnOriginGlobalPosition(long commander_UID) { }
    public virtual void CommanderChangePosition(long commander_UID, long a_oldPosition, long a_newPosition, long a_SkillID) { }
    public virtual void On3DCommanderClicked(long a_CMDUID) { }
    #endregion

    #region Turns and skills
    public virtual void UpdateActionListFromServer() { }
    public virtual void OnDrawTopObject(long SkillID, long TargetID, long successType) { }
    public virtual void SelectTargetAndSkillPar2(long attackerID, long AID) { }
    public virtual void FireSkill(SkillUSE_TMSG a_msg) { }
    public virtual void SendRequestAniComplete(SkillUSE_TMSG lmsg) { }
    #endregion

    #region Commander UI
    public virtual void UpdateBactRed(long a_Commander_UID) { }
    public virtual void UpdateBactBlue(long a_Commander_UID, long count) { }
    public virtual void UpdateActionIconShake(long TargetID, float delayTime) { }
    public virtual void DeleteBattleCommanderUI(long a_Commander_UID) { }
    #endregion
}
