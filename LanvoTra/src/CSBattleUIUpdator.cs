/*
 * Lazily created singleton that sends battle events to the battle screen. It looks that screen up
 * by prefab name on every call, so while the screen is not loaded every request is dropped. Grid
 * requests rebuild the left and right grids of one kind through UIPrefabManager. Gauge,
 * action-icon and skill-list requests go straight to CSBattle_UIManager. It also keeps the
 * manual-play selection, an effect per commander icon and the shown skill ID, and
 * InitBattleCommanderUI resets this state before a battle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries battle events to the battle screen (CSBattle_UIManager, prefab g5_1): its grids are
/// rebuilt from CSBattleObjectMgr's battle data, and its gauge and icon calls are forwarded. Also
/// holds the manual-play selection (attacker, target, skill or tactics).
/// </summary>
public class CSBattleUIUpdator
{
    /// <summary>
    /// None means nothing is selected; several methods below set the selection back to None.
    /// </summary>
    public enum SelectType { None, Skill, Tactics }

    /// <summary>
    /// This is the name under which UIPrefabManager registers the battle screen; GetBattleUI and
    /// UpdateGrids both look it up by this name.
    /// </summary>
    public const string BattlePrefabName = PARAMETER.UI_PREFAB.Prefab_g5_1;

    // Grids of the battle screen, left side first.
    private static readonly string[] BattleIconGrids = { "8201_2_2_2_Grid", "8201_2_3_2_Grid" };
    /// <summary>
    /// In each pair, index 0 is the left grid and index 1 the right grid, and UpdateGrids rebuilds
    /// them in that order.
    /// </summary>
    private static readonly string[] ActionListGrids = { "8201_2_1_3_1_GridLeft", "8201_2_1_3_2_GridRight" };
    private static readonly string[] BuffGrids = { "8201_1_2_2_Grid", "8201_1_3_2_Grid" };
    private static readonly string[] HelpBuffGrids = { "8201_1_2_5_Grid", "8201_1_3_5_Grid" };

    /// <summary>
    /// The instance is created on first use of Instance and kept from then on, so its selection and
    /// effect state outlive a single battle until InitBattleCommanderUI runs.
    /// </summary>
    private static CSBattleUIUpdator instance = null;
    public static CSBattleUIUpdator Instance
    {
        get
        {
            if (instance == null)
                instance = new CSBattleUIUpdator();
            return instance;
        }
    }

    public long nCurAttackerID;
    public long nCurTagetID;
    /// <summary>
    /// -1 means no tactics is selected, and InitBattleCommanderUI sets it back to -1.
    /// </summary>
    public long nCurSelectedTacticsIndex = -1;
    public SelectType nCurSelectedType = SelectType.None;

    // Effect shown on each commander's battle icon.
    private Dictionary<long, CSBattleObjectMgr.BattleIconEffectType> m_IconEffectH = new Dictionary<long, CSBattleObjectMgr.BattleIconEffectType>();
    /// <summary>
    /// -1 means no turn timer is running; OnStartTimer stores Time.time here.
    /// </summary>
    private float m_TimerStart = -1f;

    /// <summary>
    /// Returns null when the prefab is not registered, and also when its manager is not a
    /// CSBattle_UIManager, because the as cast fails.
    /// </summary>
    private CSBattle_UIManager GetBattleUI()
    {
        if (!TSingleton<UIPrefabManager>.Instance.IsUIManger(BattlePrefabName))
            return null;
        return TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName) as CSBattle_UIManager;
    }

    private void UpdateGrids(string[] grids, long keyValue)
    {
        // The screen is checked once up front, so that no grid update is sent while the battle
        // screen is closed.
        if (GetBattleUI() == null)
            return;
        for (int i = 0; i < grids.Length; i++)
            TSingleton<UIPrefabManager>.Instance.UpdateGrid(BattlePrefabName, grids[i], keyValue);
    }

    #region Icons and lists
    public void InitBattleCommanderUI()
    {
        m_IconEffectH.Clear();
        nCurAttackerID = 0;
        nCurTagetID = 0;
        nCurSelectedTacticsIndex = -1;
        nCurSelectedType = SelectType.None;
    }

    public void MakeBattleIcons() { UpdateGrids(BattleIconGrids, 0); }
    public void MakeAllActionList() { UpdateGrids(ActionListGrids, 0); }
    public void MakeHelpBuffIcons() { UpdateGrids(HelpBuffGrids, 0); }

    public void MakeActionListUI()
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.OnResetActionList();
    }

    public void MakeBattleCommanderUI(long commander_UID, CSBattleObjectMgr.PositionType positionType)
    {
        UpdateGrids(BattleIconGrids, 0);
    }

    public void MakeBuffIcons(long commander_UID, CSBattleObjectMgr.PositionType positionType)
    {
        // Both buff grids are rebuilt with the commander UID as key, while SetInvisibleBuffUI
        // rebuilds them with key 0.
        UpdateGrids(BuffGrids, commander_UID);
    }

    public void SetInvisibleBuffUI()
    {
        UpdateGrids(BuffGrids, 0);
    }

    public void DeleteBattleCommanderUI(long commander_UID)
    {
        // Removing a commander that has no effect does nothing; after it, the icon grids and
        // action lists are rebuilt.
        m_IconEffectH.Remove(commander_UID);
        UpdateGrids(BattleIconGrids, 0);
        UpdateGrids(ActionListGrids, 0);
    }

    public void ChangePosition(long commander_UID, long newPosition)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.MoveBattleActionIcons(commander_UID, newPosition, 0f, 0.3f);
    }

    /// <summary>A reinforcement or revived commander enters the field: its icon is redrawn in place.</summary>
    public void ChangeReinforcementBattleIcon(long commander_UID, long oldPosition, long newPosition)
    {
        // The icon grids are rebuilt first, and then the commander's action icons are moved to
        // newPosition through ChangePosition.
        UpdateGrids(BattleIconGrids, 0);
        ChangePosition(commander_UID, newPosition);
    }

    public void MakeRevivalBattleIcon(long commander_UID, long oldPosition, long newPosition)
    {
        // A revival goes down the same path as a reinforcement.
        ChangeReinforcementBattleIcon(commander_UID, oldPosition, newPosition);
    }

    public void SetActiveBattleIcon(long commander_UID, bool active)
    {
        UpdateGrids(BattleIconGrids, 0);
    }

    public void AttatchEffectToBattleIcon(long commander_UID, CSBattleObjectMgr.BattleIconEffectType effectType)
    {
        // The indexer replaces any earlier entry, so each commander holds at most one icon effect.
        m_IconEffectH[commander_UID] = effectType;
    }

    /// <summary>Takes the given effect off every icon but commander_UID's.</summary>
    public void DeleteEffectToBattleIconExceptEffect(long commander_UID, CSBattleObjectMgr.BattleIconEffectType effectType)
    {
        // The keys are copied to a list because removing from the dictionary while looping over
        // its Keys would throw InvalidOperationException.
        List<long> keys = new List<long>(m_IconEffectH.Keys);
        foreach (long key in keys)
        {
            // Example: with {5: Turn, 7: Turn, 9: MyTeamTarget}, calling with (5, Turn) removes
            // only 7.
            if (key != commander_UID && m_IconEffectH[key] == effectType)
                m_IconEffectH.Remove(key);
        }
    }

    /// <summary>Marks the attacker's turn and the target of its skill.</summary>
    public void OnUpdateBattleIconEffect(long attackerID, long targetID, long skillID)
    {
        AttatchEffectToBattleIcon(attackerID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
        // A targetID of 0 or below, or equal to attackerID, adds no target effect, so a self-cast
        // keeps the Turn effect on the attacker.
        if (targetID > 0 && targetID != attackerID)
            AttatchEffectToBattleIcon(targetID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget);
    }

    public void InitBattacActionIcons(long commander_UID)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.InitBattacActionIcons(commander_UID);
    }

    public void UpdateActionIconShake(long commander_UID, float delayTime)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.UpdateActionAP(delayTime, commander_UID);
    }

    public void UpdateBattleIconTacticsGroup(long commander_UID) { UpdateGrids(BattleIconGrids, 0); }
    public void UpdateTacticsGroup() { UpdateGrids(BattleIconGrids, 0); }
    #endregion

    #region Gauges
    public void InitASPE()
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.LastUpdate_ASPE = 0;
    }

    public void UpdateASPE()
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.UpdateASPE();
    }

    /// <summary>Stores the commander's force on its battle object and redraws its bars.</summary>
    public void UpdateHP(float cmdCurHP, long commander_UID, long troopHP)
    {
        // If no battle object is found, the force is not stored, but the grid is still rebuilt;
        // troopHP is the value stored as LastUpdate_CurForce.
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (bo != null)
            bo.LastUpdate_CurForce = troopHP;
        UpdateGrids(BattleIconGrids, 0);
    }

    /// <summary>Same as UpdateHP; the AP is shown through the action list.</summary>
    public void UpdateAllCMD_HPExceptCMD(float cmdCurHP, long commander_UID, long cmdAP, long troopHP)
    {
        UpdateHP(cmdCurHP, commander_UID, troopHP);
        // The AP is divided by 1000 before it is passed on; for example 2500 becomes 2.5f.
        UpdateCMD_AP(cmdAP / 1000f, commander_UID);
    }

    public void UpdateCMD_AP(float cmdCurAP, long commander_UID)
    {
        CSBattle_UIManager ui = GetBattleUI();
        // The delay passed to UpdateActionAP is 0f, so the AP update is not delayed, while
        // UpdateActionIconShake passes its own delayTime.
        if (ui != null)
            ui.UpdateActionAP(0f, commander_UID);
    }

    public void PlusBactBlueOnUIUpdator(long commander_UID, long count)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.PlusBattleIconBactBlue(commander_UID, count);
    }

    public void UpdateBactBlueOnUIUpdator(long commander_UID, long count)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.UpdateBattleIconBactBlue(commander_UID, count);
    }

    public void UpdateBactRedOnUIUpdator(long commander_UID)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.UpdateBattleIconBactRed(commander_UID);
    }

    public void UpdateBactRedOnUIUpdatorIFMinus(long commander_UID)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.UpdateBactRedOnUIUpdatorIFMinus(commander_UID);
    }
    #endregion

    #region Skills
    public void MakeSkillListOnUpdator(long commander_UID)
    {
        CSBattle_UIManager ui = GetBattleUI();
        if (ui != null)
            ui.MakeSkillList(commander_UID);
    }

    public void DeleteSkillListOnUpdator()
    {
        // The selection is cleared first, and then the skill list is rebuilt for commander 0.
        nCurSelectedType = SelectType.None;
        MakeSkillListOnUpdator(0);
    }

    /// <summary>After the attacker acts, its skill icons stop taking touches.</summary>
    public void UpdateSkillSelectBattleIconInActive(long commander_UID)
    {
        // Only the current attacker's action clears the selection; when other commanders act, it
        // is left as it is.
        if (commander_UID == nCurAttackerID)
            nCurSelectedType = SelectType.None;
    }

    /// <summary>The explanation popup follows the selection: hiding it drops the selection.</summary>
    public void UpdateSkillExplanationPopup(bool show)
    {
        // Showing the popup leaves the selection as it is; only hiding it clears the selection.
        if (!show)
            nCurSelectedType = SelectType.None;
    }

    /// <summary>The skill whose name the battle screen shows; 0 for none.</summary>
    public long ShownSkillID { get; private set; }

    public void ShowSkillName(long skillID)
    {
        ShownSkillID = skillID;
    }

    public void DeleteSkillNameUI()
    {
        // 0 means that no skill name is shown.
        ShownSkillID = 0;
    }
    #endregion

    #region Turn timer
    public void OnStartTimer()
    {
        // Time.time is the number of seconds since the game started, taken at the moment the turn
        // timer starts.
        m_TimerStart = Time.time;
    }

    public void OnEndedTimer()
    {
        m_TimerStart = -1f;
    }
    #endregion
}
