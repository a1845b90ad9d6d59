using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle window's grids, icons, auto button and skill/tactic selection.
/// </summary>
public partial class CSBattle_UIManager
{
    #region Fields
    private const long PositionVar = 14202;
    private const string TacticsTooltipName = "8201_3_4_TacticsTooltip";

    // Working references of UpdateASPE and the HP bar updates.
    private Transform tr;
    private Transform labeltr;
    private GameObject hpbar;
    private List<long> cmdList;

    private NGUIGridBuilder m_leftBattleIconGridBuilder;
    private NGUIGridBuilder m_rightBattleIconGridBuilder;
    private NGUIGridBuilder m_centerLeftBattleIconGridBuilder;
    private NGUIGridBuilder m_centerRightBattleIconGridBuilder;
    private NGUIGridBuilder m_LeftBufIconGridBuilder;
    private NGUIGridBuilder m_RightBufIconGridBuilder;
    private NGUIGridBuilder m_SkillIconGridBuilder;

    /// <summary>-1 until the first UpdateASPE after a reset.</summary>
    private long _lastUpdate_ASPE = -1;

    private UIToggle m_SelectedTactics;
    private bool isClosedTacticsTip = true;
    #endregion

    #region Auto battle
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("8201_1_2_1_Name", Onxxx_8201_1_2_1_Name);
        SpecialControlHandler.Add("8201_1_2_2_1_0_BG", Onxxx_8201_1_2_2_1_0_BG);
        SpecialControlHandler.Add("8201_1_2_2_1_1_FG", Onxxx_8201_1_2_2_1_1_FG);
        SpecialControlHandler.Add("8201_1_2_2_1_2_Label", Onxxx_8201_1_2_2_1_2_Label);
        SpecialControlHandler.Add("8201_1_2_2_Grid", Onxxx_8201_1_2_2_Grid);
        SpecialControlHandler.Add("8201_1_2_3_1_Label", Onxxx_8201_1_2_3_1_Label);
        SpecialControlHandler.Add("8201_1_2_3_2_Label", Onxxx_8201_1_2_3_2_Label);
        SpecialControlHandler.Add("8201_1_2_3_Level", Onxxx_8201_1_2_3_Level);
        SpecialControlHandler.Add("8201_1_2_4_0_BG", Onxxx_8201_1_2_4_0_BG);
        SpecialControlHandler.Add("8201_1_2_4_1_FG", Onxxx_8201_1_2_4_1_FG);
        SpecialControlHandler.Add("8201_1_2_4_BuffToggle", Onxxx_8201_1_2_4_BuffToggle);
        SpecialControlHandler.Add("8201_1_3_1_Name", Onxxx_8201_1_3_1_Name);
        SpecialControlHandler.Add("8201_1_3_2_Grid", Onxxx_8201_1_3_2_Grid);
        SpecialControlHandler.Add("8201_1_3_3_1_Label", Onxxx_8201_1_3_3_1_Label);
        SpecialControlHandler.Add("8201_1_3_3_2_Label", Onxxx_8201_1_3_3_2_Label);
        SpecialControlHandler.Add("8201_1_3_3_Level", Onxxx_8201_1_3_3_Level);
        SpecialControlHandler.Add("8201_1_3_4_0_BG", Onxxx_8201_1_3_4_0_BG);
        SpecialControlHandler.Add("8201_1_3_4_1_FG", Onxxx_8201_1_3_4_1_FG);
        SpecialControlHandler.Add("8201_1_3_4_BuffToggle", Onxxx_8201_1_3_4_BuffToggle);
        SpecialControlHandler.Add("8201_1_4_AI", Onxxx_8201_1_4_AI);
        SpecialControlHandler.Add("8201_2_1_3_1_2_Name", Onxxx_8201_2_1_3_1_2_Name);
        SpecialControlHandler.Add("8201_2_1_3_2_2_Name", Onxxx_8201_2_1_3_2_2_Name);
        SpecialControlHandler.Add("8201_2_1_4_1_Label", Onxxx_8201_2_1_4_1_Label);
        SpecialControlHandler.Add("8201_2_2_1_2_Level", Onxxx_8201_2_2_1_2_Level);
        SpecialControlHandler.Add("8201_2_2_1_3_Name", Onxxx_8201_2_2_1_3_Name);
        SpecialControlHandler.Add("8201_2_2_1_5_Portrait", Onxxx_8201_2_2_1_5_Portrait);
        SpecialControlHandler.Add("8201_2_2_1_6_Mos", Onxxx_8201_2_2_1_6_Mos);
        SpecialControlHandler.Add("8201_2_2_2_2_HP", Onxxx_8201_2_2_2_2_HP);
        SpecialControlHandler.Add("8201_2_2_2_4_Name", Onxxx_8201_2_2_2_4_Name);
        SpecialControlHandler.Add("8201_2_2_2_6_Mos", Onxxx_8201_2_2_2_6_Mos);
        SpecialControlHandler.Add("8201_2_2_2_9_SkillName", Onxxx_8201_2_2_2_9_SkillName);
        SpecialControlHandler.Add("8201_2_3_1_1_ProgressBar", Onxxx_8201_2_3_1_1_ProgressBar);
        SpecialControlHandler.Add("8201_2_3_1_2_Level", Onxxx_8201_2_3_1_2_Level);
        SpecialControlHandler.Add("8201_2_3_1_3_Name", Onxxx_8201_2_3_1_3_Name);
        SpecialControlHandler.Add("8201_2_3_1_5_Portrait", Onxxx_8201_2_3_1_5_Portrait);
        SpecialControlHandler.Add("8201_2_3_1_6_Mos", Onxxx_8201_2_3_1_6_Mos);
        SpecialControlHandler.Add("8201_2_3_2_2_HP", Onxxx_8201_2_3_2_2_HP);
        SpecialControlHandler.Add("8201_4_1_1_0_BG", Onxxx_8201_4_1_1_0_BG);
        SpecialControlHandler.Add("8201_4_1_1_SkillName", Onxxx_8201_4_1_1_SkillName);
        SpecialControlHandler.Add("8201_4_1_2_SkillName", Onxxx_8201_4_1_2_SkillName);
        // The right side's icon shows its name as the left side's does.
        SpecialControlHandler.Add("8201_2_3_2_4_Name", Onxxx_8201_2_2_2_4_Name);
        EventButtonAdder("8201_2_1_1_AutoToggle", "OnClickAutoToggle");
    }

    /// <summary>The auto toggle asks the server to switch auto battle and keeps the choice for the next battles.</summary>
    private void OnClickAutoToggle()
    {
        bool auto = !CSBattleObjectMgr.Instance.IsAutoBattle();
        PlayerPrefsInfo.Instance.SetBattleAutoState(auto);
        CSBattleObjectMgr.Instance.RequestChangeEntrust(auto);
    }

    /// <summary>The auto toggle shows AUTO_ACTIVE as on; AUTO_DISABLE also stops its touches.</summary>
    public void OnUpdateAutoButton(AUTO_BATTLE_STATE a_State)
    {
        GameObject autoToggle = GetGameObject("8201_2_1_1_AutoToggle");
        if (autoToggle == null)
        {
            return;
        }
        UIToggle toggle = autoToggle.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = (a_State == AUTO_BATTLE_STATE.AUTO_ACTIVE);
        }
        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(autoToggle, a_State != AUTO_BATTLE_STATE.AUTO_DISABLE);
    }
    #endregion

    #region Commanders
    /// <summary>
    /// The commander of a side in support slot a_Index (1 to 3, CSFormInfo SUP_1 to SUP_3); null
    /// when the slot is empty.
    /// </summary>
    private CSBattleObject GetReinforcement(int a_Index, bool a_IsLeft)
    {
        CSBattleData battleData = CSBattleObjectMgr.Instance.m_Battledata;
        long slot = (long)CSFormInfo.Position_Def.SUP_1 + a_Index - 1;
        foreach (KeyValuePair<long, CSBattleObject> pair in battleData.m_BattleObjectTable)
        {
            long position;
            if (battleData.IsLeftCommander(pair.Key) == a_IsLeft && pair.Value.GetVarValue(PositionVar, out position) && position == slot)
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>A commander's name by its table row (TID), for the computer's commanders outside PVP.</summary>
    private string GetConvertCMDName(long a_CMDUID)
    {
        return CSCMDBasicInfo.Instance.GetCMDName_BYTID(CSCMDBasicInfo.Instance.GetCMDTID(a_CMDUID));
    }
    #endregion

    #region Battle icons
    /// <summary>The commander's icon in its side's battle icon grid; isLeft tells the side.</summary>
    private GameObject GetBattleIcon(long commander_UID, out bool isLeft)
    {
        isLeft = CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID);
        NGUIGridBuilder gridBuilder = isLeft ? m_leftBattleIconGridBuilder : m_rightBattleIconGridBuilder;
        return (gridBuilder != null) ? gridBuilder.GetChildByKeyValue(commander_UID) : null;
    }

    /// <summary>One icon per commander, keyed by its UID.</summary>
    private void MakeBattleIcons_Sub(List<long> a_CMDList, NGUIGridBuilder a_GridBuilder)
    {
        MakeActionListObject(a_CMDList, a_GridBuilder);
    }

    private void DisableAllBattleIcons(bool a_IsLeft)
    {
        NGUIGridBuilder gridBuilder = a_IsLeft ? m_leftBattleIconGridBuilder : m_rightBattleIconGridBuilder;
        if (gridBuilder == null)
        {
            return;
        }
        for (int i = 0; i < gridBuilder.GetChildCount(); i++)
        {
            GameObject child = gridBuilder.GetChild(i);
            if (child != null)
            {
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows each commander's icon on its cell of the 3x3 field (positions 1 to 9); the right side's
    /// columns run the other way. Icons of commanders off the field stay hidden.
    /// </summary>
    private void RePositioningBattleIcons(List<long> a_CMDList, bool a_IsLeft, NGUIGridBuilder a_GridBuilder)
    {
        float cell = a_GridBuilder._OneWidth;
        foreach (long cmdUID in a_CMDList)
        {
            GameObject icon = a_GridBuilder.GetChildByKeyValue(cmdUID);
            CSBattleObject battleObject = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObject(cmdUID);
            long position;
            if (icon == null || battleObject == null || !battleObject.GetVarValue(PositionVar, out position) || position < 1 || position > 9)
            {
                continue;
            }
            int xIndex, yIndex;
            CSBattleData.GetMapIndex((int)position, out xIndex, out yIndex);
            float x = xIndex * cell;
            icon.transform.localPosition = new Vector3(a_IsLeft ? x : -x, -yIndex * cell, 0f);
            icon.SetActive(true);
        }
    }

    /// <summary>The turn order: the n-th commander of the list sits on action slot n.</summary>
    private void InitPositioningBattleActionList(List<long> a_CMDList, bool a_IsLeft, NGUIGridBuilder a_GridBuilder)
    {
        for (int i = 0; i < a_CMDList.Count; i++)
        {
            GameObject icon = a_GridBuilder.GetChildByKeyValue(a_CMDList[i]);
            if (icon == null)
            {
                continue;
            }
            float x, y;
            GetBattleActionPosition(i, out x, out y);
            icon.transform.localPosition = new Vector3(x, y, 0f);
            icon.SetActive(true);
        }
    }
    #endregion

    #region Skills
    /// <summary>Shows (a_IsShow) or hides the named sprite under the icon at alpha a_Alpha.</summary>
    private void SetSpriteAlphaState(GameObject a_Icon, string a_SpriteName, bool a_IsShow, float a_Alpha)
    {
        GameObject sprite = UIHelper.GetGameObjectInChilds(a_Icon, a_SpriteName);
        if (sprite != null)
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(sprite, a_IsShow ? a_Alpha : 0f);
        }
    }

    private string GetSkillTypeToSpriteIcon(long a_SkillID)
    {
        return CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", a_SkillID);
    }

    /// <summary>
    /// Sends the chosen skill of the current attacker on the target already stored in
    /// CSBattleUIUpdator; the chosen skill is the skill grid's toggle that is on.
    /// </summary>
    private void RequestUseSkill()
    {
        long skillID = GetSelectedSkillID();
        if (skillID <= 0)
        {
            return;
        }
        CSBattleUIUpdator updator = CSBattleUIUpdator.Instance;
        CSGameConnector.Instance.RequestUseSkill(updator.nCurAttackerID, updator.nCurTagetID, skillID);
        updator.nCurSelectedType = CSBattleUIUpdator.SelectType.None;
    }

    private long GetSelectedSkillID()
    {
        if (m_SkillIconGridBuilder == null)
        {
            return 0L;
        }
        for (int i = 0; i < m_SkillIconGridBuilder.GetChildCount(); i++)
        {
            GameObject child = m_SkillIconGridBuilder.GetChild(i);
            if (child == null)
            {
                continue;
            }
            UIToggle toggle = child.GetComponent<UIToggle>();
            UIContents contents = child.GetComponent<UIContents>();
            if (toggle != null && toggle.value && contents != null)
            {
                return contents.GetKeyValue();
            }
        }
        return 0L;
    }
    #endregion

    #region Tactics
    private void OnSelectedTactics(LanvoTra.PlayerData.CSTactObject a_Tactics)
    {
        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.Tactics;
    }

    /// <summary>
    /// The use request of a tactic: the command id it goes out under is not in the packet
    /// vocabulary (PacketCommandID), so only the selection ends here.
    /// </summary>
    private void RequestUseTactics()
    {
        CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;
        ActTacticsTooltipCloseImmediate();
    }

    private void UpdateTacticsTooltip(int a_TacticsIndex)
    {
        CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = a_TacticsIndex;
    }

    private void ActTacticsTooltipWindowOpen()
    {
        GameObject tooltip = GetGameObject(TacticsTooltipName);
        if (tooltip != null)
        {
            tooltip.SetActive(true);
            isClosedTacticsTip = false;
        }
    }

    private void ActTacticsTooltipCloseImmediate()
    {
        GameObject tooltip = GetGameObject(TacticsTooltipName);
        if (tooltip != null)
        {
            LeanTween.cancel(tooltip);
            tooltip.SetActive(false);
        }
        isClosedTacticsTip = true;
    }
    #endregion
}
