/*
 * Runs the client side of a turn-based battle, translating battle events into UI, camera and
 * server packets. On scene load it snapshots each player commander's stats and, after 0.5 s, opens
 * the battle UI and sends act-ended order 0. The first OnDrawTopObject then either starts the
 * battle through RequestBattleStart or waits on a quest dialog; RequestBattleStart sends order 1
 * after the start effect. Attack results from the server are decoded and passed to FireSkill,
 * which places icons, charges the skill cost and posts timed messages to BattleViewForDesign.
 * SendRequestAniComplete then resets sprites and reports the finished animation. State shared
 * across calls is the singleton, the inherited first-turn flag and the dialog-wait state.
 */
using System.Collections.Generic;
using UnityEngine;


using DralaTec;
using SGDefine;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Overrides the base controller's battle hooks, most of them by forwarding to CSBattleUIUpdator,
/// CSBattleObjectMgr or BattleViewForDesign.
/// </summary>
public class CSBattleController : CSBattleControllerBase
{
    /// <summary>
    /// Backing field for Instance; it stays null until Instance is first read.
    /// </summary>
    static CSBattleController instance = null;
    /// <summary>
    /// Set to StartBattle by OnDrawTopObject when a quest dialog is on screen at the first turn.
    /// RequestBattleStart and OnReset set it back to None, and other code reads it through
    /// GetWaitingDialogEndState.
    /// </summary>
    private WaitingDialogEndState m_isWaitingDialogEndState = WaitingDialogEndState.None;

    #region ..
    public CSBattleController()
    {
    }

    /// <summary>
    /// Returns the shared controller, constructing it on the first read.
    /// </summary>
    public static CSBattleController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSBattleController();
            }

            return instance;
        }
    }

    public override void OnReset()
    {
        // Clears any pending dialog wait before the base reset, so a new battle never begins in
        // the waiting state.
        SetIsWaitingDialogEnd(WaitingDialogEndState.None);
        base.OnReset();
    }

    public override void OnBattleSceneLoaded()
    {
        // Arms the one-time start sequence in OnDrawTopObject; RequestBattleStart clears it again.
        m_isFirstTurn = true;

        float time = 0.5f;

        // Before the stat snapshot, re-stores VAR_MAX_ACTION_SPEED with its own current value
        // through UpdateVarValue.
        UpdateInitOldValue();
        // Snapshots speed, score, max HP, level and EXP before any turn is played.
        SaveOldValue();

        // OnDrawTopObject ignores every call until this flag is set.
        CSBattleObjectMgr.Instance.IsBattleStarted = true;
        CSBattleObjectMgr.Instance.CurbattleTurn = 1;

        // UI opening and the first server packet wait 0.5 s through LeanTween.
        LeanTween.delayedCall(time, BattleStartedOnUI);
    }

    void UpdateInitOldValue()
    {
        // GetVarValue must assign curSize through its out parameter, so the 0 here is never read.
        long curSize = 0;
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue((int)ENUMLIST.VAR_MAX_ACTION_SPEED, out curSize);
        CSBattleObjectMgr.Instance.m_Battledata.UpdateVarValue((int)ENUMLIST.VAR_MAX_ACTION_SPEED, curSize);
    }

    void SaveOldValue()
    {
        // Player-side commander UIDs. A UID that CSPlayer cannot resolve to a Commander is
        // skipped, and no old values are stored for it.
        List<long> commanderUID = CSBattleObjectMgr.Instance.m_Battledata.GetPlayerBOList();

        for (int i = 0; i < commanderUID.Count; i++)
        {
            Commander cmander = CSPlayer.Instance.GetCommander(commanderUID[i]);
            if (cmander != null)
            {
                long curspeed = cmander.GetVarValue((int)ENUMLIST.VAR_SPEED);
                long curScore = cmander.GetVarValue((int)ENUMLIST.VAR_SCORE);
                long curMaxHP = cmander.GetVarValue((int)ENUMLIST.VAR_MAX_HP);

                // Speed, score and max HP are keyed by their stat id plus 40000, for example
                // VAR_SPEED + 40000. Level and EXP use their CMD_VAR ids unchanged.
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], (ENUMLIST)(40000 + (int)ENUMLIST.VAR_SPEED), curspeed);
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], (ENUMLIST)(40000 + (int)ENUMLIST.VAR_SCORE), curScore);
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], (ENUMLIST)(40000 + (int)ENUMLIST.VAR_MAX_HP), curMaxHP);
                // Level and EXP from before the battle, for g6_2's rows and the skills a level gain opens.
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], ENUMLIST.CMD_VAR_LEVEL, cmander.GetVarValue((int)ENUMLIST.CMD_VAR_LEVEL));
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], ENUMLIST.CMD_VAR_EXP, cmander.GetVarValue((int)ENUMLIST.CMD_VAR_EXP));
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(commanderUID[i], ENUMLIST.CMD_VAR_EXP_REQ, cmander.GetVarValue((int)ENUMLIST.CMD_VAR_EXP_REQ));
            }
        }
    }

    /// <summary>
    /// Builds the battle screen in a fixed order: the continuous-battle transition, the main battle
    /// prefab, then the repeat and nation panels and the icons. After that it sends act-ended order
    /// 0, ends the loading view and only then re-enables input.
    /// </summary>
    public void BattleStartedOnUI()
    {
        if (CSBattleObjectMgr.Instance.IsContinuous)
        {
            CSG27_3 g27_3 = (CSG27_3)TSingleton<UIPrefabManager>.Instance.UIOpen(PARAMETER.UI_PREFAB.Prefab_g27_3);
            TSingleton<UIPrefabManager>.Instance.UpdateGrid(PARAMETER.UI_PREFAB.Prefab_g27_3, "g27_3_0_0_Grid", 0);
            if (g27_3 != null)
                g27_3.StartTransition();

            BattleDetailType type = CSBattleObjectMgr.Instance.GetBattleDetailType();
            if (type == BattleDetailType.BDT_BFW_Dungeon)
            {
                // The dungeon timer is reset and started only in phase 0, so later phases of the
                // same continuous run keep the original start time.
                if (CSBattleObjectMgr.Instance.CurrentPhase == 0)
                {
                    LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime = 0;
                    // Uses the server-synchronised time rather than the local clock.
                    LanvoTra.PlayerData.GuildManager.Instance.PDunStartTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                }
                CSG22_6 g22_6 = (CSG22_6)TSingleton<UIPrefabManager>.Instance.UIOpen(PARAMETER.UI_PREFAB.Prefab_g22_6);
            }
        }

        // The main battle prefab opens for every battle; the panels around it are optional.
        TSingleton<UIPrefabManager>.Instance.UIOpen(CSBattleUIUpdator.BattlePrefabName);

        bool IsRepeat = CSBattleObjectMgr.Instance.IsRepeat;
        // Repeat battles also get the g10_13 panel, which OnBattleEnd deletes.
        if (IsRepeat == true)
        {
            CSG10_13 g10_13 = (CSG10_13)TSingleton<UIPrefabManager>.Instance.UIOpen(PARAMETER.UI_PREFAB.Prefab_g10_13);
            g10_13.InitUI();
        }

        long nationTid = CSBattleObjectMgr.Instance.NationTID;
        // The nation panel g5_9 opens only for nation battles whose NationTID is none of 11, 101,
        // 10101 or 100101.
        if (((nationTid != 11) && (nationTid != 101)) &&
            ((nationTid != 10101) && (nationTid != 100101)))
        {
            BattleDetailType type = CSBattleObjectMgr.Instance.GetBattleDetailType();
            if (type == BattleDetailType.BDT_Nation_Battle)
            {
                long TID = CSBattleObjectMgr.Instance.TroopsTID;
                CSG5_9 g5_9 = (CSG5_9)TSingleton<UIPrefabManager>.Instance.UIValOpen(PARAMETER.UI_PREFAB.Prefab_g5_9, 0, TID);
                g5_9.InitUI();
            }
        }

        BattleStartedOnAllUI();

        // Order 0 marks the opening act as ended; RequestBattleStart later sends order 1.
        BattleStartActEndedPacket(0);

        TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();

        // Input is unblocked last, after the icons and action lists exist.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    /// <summary>
    /// Writes a_Order as a single varint into a 64-byte buffer and sends it with the act-ended
    /// command. The size comes from the output buffer, and the same buffer is passed along.
    /// </summary>
    public void BattleStartActEndedPacket(long a_Order)
    {
        byte[] buff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer packet = new COutputBuffer(buff);

        packet.WriteVariant64(a_Order);

        if (CSBattleObjectMgr.Instance.IsPVP() == false)
        {
            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, packet.Length(), buff);
        }
        else
        {
            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED, packet.Length(), buff);
        }
    }

    public void BattleStartedOnAllUI()
    {
        // Icons are made before the action list and its UI, then the help buff icons.
        CSBattleUIUpdator.Instance.MakeBattleIcons();
        CSBattleUIUpdator.Instance.InitASPE();
        CSBattleUIUpdator.Instance.MakeAllActionList();
        CSBattleUIUpdator.Instance.MakeActionListUI();
        CSBattleUIUpdator.Instance.MakeHelpBuffIcons();
        long kind = 0;
        // The weather kind is read from the battle variables and passed straight to the weather
        // effect.
        CSBattleObjectMgr.Instance.GetVarValue((int)ENUMLIST.VAR_WEATHER_BUFF_KIND, out kind);

        CSBattleObjectMgr.Instance.ShowWeatherEffectOnBattle(kind);
    }

    public override void DeleteAll3DCharacterObject()
    {
        // Commander lists are fetched twice: once with the default argument and once with false.
        List<long> firstTrueList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList();

        for (int i = 0, icount = firstTrueList.Count; i < icount; i++)
        {

        }

        List<long> firstFalseList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);

        for (int i = 0, icount = firstFalseList.Count; i < icount; i++)
        {

        }
    }

    public override void MakeAll3dCharacter()
    {
    }

    private void MakeAll3dCharacter_Sub(List<long> cmdList, bool isLeft)
    {
        
    }
    
    public override void ReturnOriginGlobalPosition(long commander_UID)
    {
    }

    public override void TunOnBattleSceneFromServer()
    {
        base.TunOnBattleSceneFromServer();
    }

    public override void UpdateActionListFromServer()
    {
        CSBattleUIUpdator.Instance.MakeActionListUI();
    }

    public override void CommanderChangePosition(long commander_UID, long a_oldPosition, long a_newPosition, long a_SkillID)
    {
        // Old positions past EndOfPosition change the icon only when the new position is at or
        // within EndOfPosition. A move between two positions past EndOfPosition changes nothing.
        if (a_oldPosition > (int)PositionType.EndOfPosition)
        {
            if (a_newPosition <= (int)PositionType.EndOfPosition)
                CSBattleUIUpdator.Instance.ChangeReinforcementBattleIcon(commander_UID, a_oldPosition, a_newPosition);
        }
        else if ((a_oldPosition == (int)PositionType.Revival))
        {
            // A commander leaving the Revival position gets a newly made icon instead of a moved
            // one.
            CSBattleUIUpdator.Instance.MakeRevivalBattleIcon(commander_UID, a_oldPosition, a_newPosition);
        }
        else if (a_oldPosition != a_newPosition)
        {
            CSBattleUIUpdator.Instance.ChangePosition(commander_UID, a_newPosition);
        }
    }

    public override void OnDrawTopObject(long SkillID, long TargetID, long successType)
    {
        // Calls that arrive before OnBattleSceneLoaded has run are dropped.
        if (CSBattleObjectMgr.Instance.IsBattleStarted == false)
        {
            return;
        }

        CSBattleObjectMgr.Instance.m_ORDInfo.Init();

        // May be 0. The turn effect is then skipped, but the camera is still updated, using the
        // side IsLeftCommander reports for 0.
        long cmder = CSBattleObjectMgr.Instance.GetCommanderOnTop();

        if (cmder != 0)
        {
            // Strips every other effect from the commander's icon before attaching the turn
            // marker.
            CSBattleUIUpdator.Instance.DeleteEffectToBattleIconExceptEffect(cmder, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
            CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon(cmder, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
        }

        if (CSBattleObjectMgr.Instance.IsLeftCommander(cmder) == true)
            BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn(true, cmder);
        else
            BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn(false, cmder);

        // First-turn gating. If a quest event was entered, auto is turned off but neither the
        // start nor the wait state is set. m_isFirstTurn stays true, so the next top-object call
        // runs this check again.
        if (m_isFirstTurn == true)
        {
            if (TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.QUEST_EVENT_BATTLE, 0, string.Empty))
            {
                if (CSBattleObjectMgr.Instance.IsAutoBattle() == true)
                    CSBattleObjectMgr.Instance.RequestChangeEntrust(false);
            }
            else if (TSingleton<QuestDialogManager>.Instance.IsShowingDialog())
            {
                // While a dialog is showing, auto is turned off and the start is deferred by
                // recording StartBattle. Whatever watches GetWaitingDialogEndState is expected to
                // call RequestBattleStart.
                if (CSBattleObjectMgr.Instance.IsAutoBattle() == true)
                    CSBattleObjectMgr.Instance.RequestChangeEntrust(false);

                SetIsWaitingDialogEnd(WaitingDialogEndState.StartBattle);
            }
            else
            {
                RequestBattleStart();
            }
        }
    }

    public WaitingDialogEndState GetWaitingDialogEndState()
    {
        return m_isWaitingDialogEndState;
    }

    public void SetIsWaitingDialogEnd(WaitingDialogEndState a_state)
    {
        m_isWaitingDialogEndState = a_state;
    }
    /// <summary>
    /// Opens the battle-start banner, settles auto mode, clears the dialog wait and schedules
    /// act-ended order 1. The delay is endTime + 0.3 s: 2.8 s normally and 0.3 s in a tutorial
    /// troop, which gets no banner.
    /// </summary>
    public void RequestBattleStart()
    {
        float endTime = 0;
        if (TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
        {
            // Tutorial troops always start in manual control, and the saved auto preference is
            // cleared as well.
            CSBattleObjectMgr.Instance.RequestChangeEntrust(false);
            PlayerPrefsInfo.Instance.SetBattleAutoState(false);
        }
        else
        {
            endTime = 2.5f;
            bool IsPlayStartEffect = true;
            if (CSBattleObjectMgr.Instance.IsContinuous)
            {
                long maxPhase = CSBattleObjectMgr.Instance.MaxPhase;
                long curPhase = CSBattleObjectMgr.Instance.CurrentPhase;
                // Phases count from 0, so the last phase is MaxPhase - 1. With MaxPhase 3 and
                // CurrentPhase 2, the VS effect is skipped, but the banner still opens.
                if ((maxPhase - 1) == curPhase)
                {
                    IsPlayStartEffect = false;
                }
            }
            


            CSG5_3 battleStart_UI = (CSG5_3)TSingleton<UIPrefabManager>.Instance.UIOpen(PARAMETER.UI_PREFAB.Prefab_g5_3);
            battleStart_UI.InitUI();
            if (IsPlayStartEffect == true)
            {
                GameObject Effect = TSingleton<CSEffectManager>.Instance.OnPlay("External/Effect/EFT_Battle/BattleStart/FX_VS_02", new Vector3(0, 140, 0), battleStart_UI.transform);
                if (Effect != null)
                {
                    // The effect is spawned under the banner, then moved to a fixed local position
                    // and handed to the banner so it can manage it.
                    Effect.transform.localPosition = new Vector3(-6f, 100f, 0f);
                    battleStart_UI.SetEffectObject(Effect);
                }
            }


            bool IsRepeat = CSBattleObjectMgr.Instance.IsRepeat;
            if (IsRepeat == true)
            {
                // Repeat battles force auto on and save it. The preference check in
                // GetAutoBattleState then reads true, unless Global War disables auto.
                CSBattleObjectMgr.Instance.RequestChangeEntrust(true);
                PlayerPrefsInfo.Instance.SetBattleAutoState(true);
            }
        }

        if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
        {
            CSBattle_UIManager.AUTO_BATTLE_STATE controlState = GetAutoBattleState();
            if (controlState != CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_DISABLE)
            {
                // CONTROL maps to manual (false) and AUTO_ACTIVE to auto (true). A change request
                // is sent only when this differs from the current mode; otherwise just the g5_1
                // auto button is refreshed.
                bool autoState = (controlState == CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL) ? false : true;
                if (autoState != CSBattleObjectMgr.Instance.IsAutoBattle())
                    CSBattleObjectMgr.Instance.RequestChangeEntrust(autoState);
                else
                {
                    UIManager2 battleUI = TSingleton<UIPrefabManager>.Instance.GetUIManager(PARAMETER.UI_PREFAB.Prefab_g5_1);
                    if (battleUI != null)
                        ((CSBattle_UIManager)battleUI).OnUpdateAutoButton(controlState);
                }
            }
            else
            {
                // With auto disabled, entrust is left unchanged and only the button shows the
                // disabled state.
                UIManager2 battleUI = TSingleton<UIPrefabManager>.Instance.GetUIManager(PARAMETER.UI_PREFAB.Prefab_g5_1);
                if (battleUI != null)
                    ((CSBattle_UIManager)battleUI).OnUpdateAutoButton(controlState);
            }
        }

        SetIsWaitingDialogEnd(WaitingDialogEndState.None);

        float resultEndTime = endTime + 0.3f;
        LeanTween.delayedCall(resultEndTime, () =>
        {
            BattleStartActEndedPacket(1);

            return;
        });

        // Later OnDrawTopObject calls skip the start sequence from here on.
        m_isFirstTurn = false;
    }

    /// <summary>
    /// Returns AUTO_DISABLE for Global War in seasons 3 and 4, returning before the PvP tracking
    /// and preference steps. Otherwise it returns the player's saved auto preference. PvP battles
    /// also send a retention event, split on whether the server time is before 5 PM.
    /// </summary>
    private CSBattle_UIManager.AUTO_BATTLE_STATE GetAutoBattleState()
    {
        CSBattle_UIManager.AUTO_BATTLE_STATE controlState = CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL;
        // 조건부 자동화 처리
        BattleDetailType type = CSBattleObjectMgr.Instance.GetBattleDetailType();
        // Global War 처리
        if (type == BattleDetailType.BDT_Global_War)
        {
            long season = GlobalInfo.Instance.GetSeason();
            if (season == 3 || season == 4)
            {
                controlState = CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_DISABLE;
                return controlState;
            }
        }

        if (type == BattleDetailType.BDT_PVP)
        {
            if (TSingleton<CSTimeManager>.Instance.IsPM5Before_ServerTime())
                TSingleton<SGIgawManager>.Instance.Retention("act_pvp_live_day");
            else
                TSingleton<SGIgawManager>.Instance.Retention("act_pvp_live_night");
        }

        if (PlayerPrefsInfo.Instance.GetBattleAutoState())
            controlState = CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_ACTIVE;
        else
            controlState = CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL;

        return controlState;
    }

    /// <summary>
    /// An attack the server worked out (kind 4 GC_ATTACK_STOPPED): varints attacker, target,
    /// skill, success type, amount and last-action flag; it plays as the attacker's skill.
    /// </summary>
    public override void OnArrivedAttackResult_NEW(int a_Length, byte[] a_Contents)
    {
        // The fields are read in the exact order the server writes them. Skill, success type,
        // amount and last-action flag are narrowed to int.
        CInputBuffer buf = new CInputBuffer(a_Contents, 0);
        SkillUSE_TMSG msg = new SkillUSE_TMSG();
        msg.AttackerCMDID = buf.ReadVarint64();
        msg.TargetCMDID = buf.ReadVarint64();
        // The real target starts equal to the target. FireSkill overwrites it only when an
        // intercept is pending.
        msg.RealTargetCMDID = msg.TargetCMDID;
        msg.SkillID = (int)buf.ReadVarint64();
        msg.intIsSucceed = (int)buf.ReadVarint64();
        msg.Amount = (int)buf.ReadVarint64();
        msg.IsLastAction = (int)buf.ReadVarint64();
        FireSkill(msg);
    }

    public override void SelectTargetAndSkillPar2(long attackerID, long AID)
    {
        // The attacker's UI is always placed at Left_1 here.
        MakeBattleObject(attackerID, CSBattleObjectMgr.PositionType.Left_1, CSBattleObjectMgr.EnterBattleObjectType.Side);
        // In manual mode it records the attacker and lists its skills; under auto the server
        // picks.
        if (CSBattleObjectMgr.Instance.IsAutoBattle() == false)
        {
            CSBattleUIUpdator.Instance.nCurAttackerID = attackerID;
            CSBattleUIUpdator.Instance.MakeSkillListOnUpdator(attackerID);
        }
    }

    public override void MakeBattleObject(long commander_UID, CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType)
    {
        // UIDs of 0 or below are logged and ignored.
        if(commander_UID <= 0)
        {
           Debug.LogError("CMD ID : 0");
            return;
        }
        CSBattleUIUpdator.Instance.MakeBattleCommanderUI(commander_UID, positionType);
        CSBattleUIUpdator.Instance.MakeBuffIcons(commander_UID, positionType);
    }

    public override void DeleteBattleObjectOnDead(long commander_UID)
    {
        // The log line is written only when CSUtils.IsDebug reports a debug build.
        if (CSUtils.IsDebug())
            Debug.Log("DeleteBattleObjectOnDead" + commander_UID);
        // Hides the dead commander's icon and clears its action icons; nothing is destroyed here.
        CSBattleUIUpdator.Instance.SetActiveBattleIcon(commander_UID, false);
        CSBattleUIUpdator.Instance.InitBattacActionIcons(commander_UID);
    }

    public override void ResetBattleObject(long commander_UID, bool isClear)
    {
        // A UID of 0 is ignored.
        if (commander_UID == 0)
        {
            return;
        }

        // Along with this commander's UI, it also hides the shared buff UI and any open tooltip.
        CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(commander_UID);
        CSBattleUIUpdator.Instance.SetInvisibleBuffUI();
        UITooltip.Hide();
    }

    void LoadLobbyScene()
    {
    }

    public override void FireSkill(LanvoTra.SkillUSE_TMSG a_msg)
    {
        // Only first skills advance the turn count, so a skill and its follow-up second skill
        // count as one turn.
        if (a_msg.IsSecondSkill == 0)
        {
            CSBattleObjectMgr.Instance.CurbattleTurn += 1;
        }
        CSBattleUIUpdator.Instance.UpdateSkillExplanationPopup(false);
        CSBattleUIUpdator.Instance.UpdateSkillSelectBattleIconInActive(a_msg.AttackerCMDID);

        CSBattleObjectMgr.Instance.CurSkillSuccessType = a_msg.intIsSucceed;

        long targetid = a_msg.TargetCMDID;
        a_msg.enterType = CSBattleObjectMgr.EnterBattleObjectType.Side;

        string _activeName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", a_msg.SkillID);

        // If an intercept is queued, it is popped and becomes the real target, enters UpDown, and
        // its guard state is read from player 0's data.
        if (CSBattleObjectMgr.Instance.PopVarValue((int)ENUMLIST.VAR_SKILL_INTERCEPT_SKILL, out targetid))
        {
            a_msg.enterType = CSBattleObjectMgr.EnterBattleObjectType.UpDown;
            a_msg.RealTargetCMDID = targetid;

            CSBattleObjectMgr.Instance.CurGuardState = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(targetid, (int)ENUMLIST.VAR_GUARD_BATTLE_STATE);
        }
        else
        {
            CSBattleObjectMgr.Instance.CurGuardState = 0;
            // The failed pop may have overwritten targetid through its out parameter, so the
            // original target is restored.
            targetid = a_msg.TargetCMDID;
        }
        long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_msg.SkillID);
        // Self-target skills retarget the message at the attacker, while RealTargetCMDID keeps the
        // server's target or the interceptor.
        if (targetType == (int)SkillTargetType.ME)
        {
            a_msg.TargetCMDID = a_msg.AttackerCMDID;
        }

        // 아이콘깜빡임 처리 
        CSBattleUIUpdator.Instance.OnUpdateBattleIconEffect(a_msg.AttackerCMDID, a_msg.TargetCMDID, a_msg.SkillID);

        CSBattleObjectMgr.PositionType playerTarget = CSBattleObjectMgr.PositionType.Right_4;
        CSBattleObjectMgr.PositionType otherTarget = CSBattleObjectMgr.PositionType.Right_4;

        // The attacker sits at Left_1 or Right_4 by side. The target's slot depends on its side
        // and on whether the skill targets allies. For example, a left attacker healing a left
        // ally gives Left_1 and LeftBuf_2; a left attacker hitting the right side gives Left_1 and
        // Right_4.
        if (CSBattleObjectMgr.Instance.IsLeftCommander(a_msg.AttackerCMDID))
        {
            playerTarget = CSBattleObjectMgr.PositionType.Left_1;
        }
        else
        {
            playerTarget = CSBattleObjectMgr.PositionType.Right_4;
        }

        if (CSBattleObjectMgr.Instance.IsLeftCommander(a_msg.TargetCMDID))
        {
            if (CSBattleObjectMgr.Instance.IsMyTeamTargetType(targetType))
            {
                otherTarget = CSBattleObjectMgr.PositionType.LeftBuf_2;
            }
            else
            {
                otherTarget = CSBattleObjectMgr.PositionType.Left_1;
            }
        }
        else
        {
            if (CSBattleObjectMgr.Instance.IsMyTeamTargetType(targetType))
            {
                otherTarget = CSBattleObjectMgr.PositionType.RightBuf_3;
            }
            else
            {
                otherTarget = CSBattleObjectMgr.PositionType.Right_4;
            }
        }

        // Right-side attackers always become the current attacker. Left-side ones do so only under
        // auto and only on a first skill, because in manual mode SelectTargetAndSkillPar2 has
        // already set it.
        if (CSBattleObjectMgr.Instance.IsLeftCommander(a_msg.AttackerCMDID))
        {
            if (CSBattleObjectMgr.Instance.IsAutoBattle() == true)
            {
                if (a_msg.IsSecondSkill == 0)
                    CSBattleUIUpdator.Instance.nCurAttackerID = a_msg.AttackerCMDID;
            }
        }
        else
        {
            CSBattleUIUpdator.Instance.nCurAttackerID = a_msg.AttackerCMDID;
        }

        CSBattleUIUpdator.Instance.ShowSkillName(a_msg.SkillID);

        CSBattleUIUpdator.Instance.DeleteSkillListOnUpdator();

        // Cast path. The cost is charged at once: a non-negative ASK_USE_BACT is subtracted, so a
        // cost of 3 becomes PlusBactBlue(-3), while a negative value is passed to UpdateBactBlue
        // unchanged. The attack-complete message is posted 2.5 s later.
        if (a_msg.intIsSucceed == (int)SkillUseType.CAST)
        {
            long activeUseBact = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", a_msg.SkillID);
            float time = 2.5f;
            if (activeUseBact >= 0)
                CSBattleUIUpdator.Instance.PlusBactBlueOnUIUpdator(a_msg.AttackerCMDID, -activeUseBact);
            else
                CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator(a_msg.AttackerCMDID, activeUseBact);

            LeanTween.delayedCall(time, () =>
            {
                BattleViewForDesign.Instance.OnMsg(TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete, a_msg);
                return;
            });
            long projectile = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_PROJECTILE", a_msg.SkillID);

            // ASK_PROJECTILE 1 plays the ranged cast animation; any other value plays the tactic
            // cast.
            if (projectile == 1)
            {
                BattleViewForDesign.Instance.PlayAnimation(a_msg.AttackerCMDID, "RangeAtkCast_01");
            }
            else
            {
                BattleViewForDesign.Instance.PlayAnimation(a_msg.AttackerCMDID, "TacticAtkCast_01");
            }
            BattleViewForDesign.Instance.BSEffect(a_msg, 2f, "casting", playerTarget);

            MakeBattleObject(a_msg.AttackerCMDID, playerTarget, CSBattleObjectMgr.EnterBattleObjectType.Side);

            // The target's UI is made only for a positive target id different from the attacker.
            if((a_msg.AttackerCMDID != a_msg.TargetCMDID) && (a_msg.TargetCMDID > 0))
                MakeBattleObject(a_msg.TargetCMDID, otherTarget, CSBattleObjectMgr.EnterBattleObjectType.Side);
        }
        else
        {
            // Ally-target skills show the target through MakeMyTeamSprites, skipped for self or 0.
            // Other skills draw the target at Left_1 or Right_4 by its side.
            if (CSBattleObjectMgr.Instance.m_Battledata.IsMyTeamTargetType(targetType))
            {
                if (a_msg.AttackerCMDID != a_msg.TargetCMDID && a_msg.TargetCMDID != 0)
                    CSBattleObjectMgr.Instance.MakeMyTeamSprites(a_msg.TargetCMDID, 0, a_msg.enterType);
            }
            else
            {
                if (CSBattleObjectMgr.Instance.IsLeftCommander(a_msg.TargetCMDID))
                {
                    CSBattleObjectMgr.Instance.MakeSprites(a_msg.TargetCMDID, 0, a_msg.enterType, CSBattleObjectMgr.PositionType.Left_1);
                }
                else
                {
                    CSBattleObjectMgr.Instance.MakeSprites(a_msg.TargetCMDID, 0, a_msg.enterType, CSBattleObjectMgr.PositionType.Right_4);
                }
            }

            MakeBattleObject(a_msg.AttackerCMDID, playerTarget, CSBattleObjectMgr.EnterBattleObjectType.Side);
            if(a_msg.AttackerCMDID != a_msg.TargetCMDID)
                MakeBattleObject(a_msg.TargetCMDID, otherTarget, CSBattleObjectMgr.EnterBattleObjectType.Side);

            // A second skill starts moving at once; a first skill starts after 0.2 s.
            if (a_msg.IsSecondSkill != 0)
            {
                BattleViewForDesign.Instance.OnMsg(TMSG.TMSG_ID.SKILLUSE_MoveSecond, a_msg);
            }
            else
            {
                float time = 0.2f;
                LeanTween.delayedCall(time, () =>
                {
                    BattleViewForDesign.Instance.OnMsg(TMSG.TMSG_ID.SKILLUSE_MoveFirst, a_msg);
                    return;
                });
            }


            // The cost is charged only on first skills. The method returns without touching the
            // gauge when the attacker's LastBlueSiez is below its LastRedSize.
            if (a_msg.IsSecondSkill == 0)
            {
                long activeUseBact = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", a_msg.SkillID);
                CSBattleObject bObj = CSBattleObjectMgr.Instance.GetBattleObject(a_msg.AttackerCMDID);
                if (bObj != null)
                {
                    if (bObj.LastBlueSiez < bObj.LastRedSize)
                        return;
                }
                if (activeUseBact >= 0)
                    CSBattleUIUpdator.Instance.PlusBactBlueOnUIUpdator(a_msg.AttackerCMDID, -activeUseBact);
                else
                    CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator(a_msg.AttackerCMDID, activeUseBact);
            }
        }
    }

    public override void SendRequestAniComplete(SkillUSE_TMSG lmsg)
    {
        // Only the last action of a skill updates the red gauge, removes the attacker's UI and
        // resets both sprites. It uses RealTargetCMDID, so an interceptor's sprite is reset rather
        // than the original target's.
        if (lmsg.IsLastAction != 0)
        {
            CSBattleUIUpdator.Instance.UpdateBactRedOnUIUpdatorIFMinus(lmsg.AttackerCMDID);
            ResetBattleObject(lmsg.AttackerCMDID, false);
            CSBattleObjectMgr.Instance.ResetSprite(lmsg.AttackerCMDID);
            CSBattleObjectMgr.Instance.ResetSprite(lmsg.RealTargetCMDID);
        }

        if (CSBattleObjectMgr.Instance.IsPVP() == false)
        {
            // Every completed animation is reported with its fire order and second-skill flag,
            // whether or not it was the last action.
            CSBattleObjectMgr.Instance.SendAniCompleteToServer(lmsg.FireSkillOrder, lmsg.IsSecondSkill);
        }
        else
        {
            CSBattleObjectMgr.Instance.SendAniCompleteToServer(lmsg.FireSkillOrder, lmsg.IsSecondSkill);
        }

        // The skill name shown by FireSkill is removed after each completed animation.
        DeleteSkillNameUI();
    }

    public void InitBattleCommanderUI()
    {
        // Each of the following methods hands its call straight to the matching CSBattleUIUpdator
        // method.
        CSBattleUIUpdator.Instance.InitBattleCommanderUI();
    }

    public void DeleteSkillNameUI()
    {
        CSBattleUIUpdator.Instance.DeleteSkillNameUI();
    }

    void MakeActionListUI()
    {

    }

    public override void On3DCommanderClicked(long a_CMDUID)
    {
    }

    public override void UpdateBactRed(long a_Commander_UID)
    {
        CSBattleUIUpdator.Instance.UpdateBactRedOnUIUpdator(a_Commander_UID);
    }

    public override void UpdateBactBlue(long a_Commander_UID, long count)
    {
        CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator(a_Commander_UID, count);
    }

    public override void UpdateActionIconShake(long TargetID, float delayTime)
    {
        CSBattleUIUpdator.Instance.UpdateActionIconShake(TargetID, delayTime);
    }

    public override void DeleteBattleCommanderUI(long a_Commander_UID)
    {
        CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(a_Commander_UID);
    }
    public void AttatchEffectToBattleIcon(long a_Commander_UID, CSBattleObjectMgr.BattleIconEffectType effectType)
    {
        CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon(a_Commander_UID, effectType);
    }

    public override void OnBattleEnd()
    {
        // Closes the repeat-battle panel that BattleStartedOnUI opened for repeat battles.
        TSingleton<UIPrefabManager>.Instance.UIDelete(PARAMETER.UI_PREFAB.Prefab_g10_13);
    }

    #endregion
}
