/*
 * Drives a raid troop entry screen for one dungeon troop, identified by the troop id passed to
 * InitUI. InitUI sends that id to the screen's child controls and both grids, and stores the
 * troop's value 16312 as the player's raid boss level. The text and icon handlers registered in
 * InitUIManager read the troop's values 16305 (a TroopsPosition row) and 16312 (a RaidSummon
 * level) and look them up in CSV tables. The attack and repeat buttons both pass the squad
 * formation check before attacking. Repeat mode and the boss level live on shared singletons, and
 * OnBackButton resets them.
 */
using global::LanvoTra;
using global::LanvoTra.PlayerData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSG31_2 : UIManager2
{
  public CSG31_2()
  {
  }

  public void OnDisable()
  {
  }

  /// <summary>
  /// Release runs when the screen object is destroyed, not when it is disabled.
  /// </summary>
  protected override void OnDestroy()
  {
    this.Release();
  }

  /// <summary>
  /// Repeat mode and the boss level are stored on shared singletons, so they are cleared here
  /// before the base back handling. Otherwise the next battle would inherit them.
  /// </summary>
  public override void OnBackButton()
  {
    CSPlayer.Instance.RaidBossLevel = 0L;
    CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
    CSBattleObjectMgr.Instance.IsRepeat = false;
    CSBattleObjectMgr.Instance.RepeatRemain = 0L;
    CSBattleObjectMgr.Instance.MaxRepeat = 0L;
    CSBattleObjectMgr.Instance.TroopsObjectID = 0L;
    base.OnBackButton();
  }

  /// <summary>
  /// Each control name is bound to a callback that supplies that control's string, either text or
  /// an image name. The base setup runs first so that SpecialControlHandler is ready to receive
  /// these entries.
  /// </summary>
  protected override void InitUIManager()
  {
    base.InitUIManager();
    this.SpecialControlHandler.Add("g31_2_1_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TitleLabel));
    this.SpecialControlHandler.Add("g31_2_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_BossIcon));
    this.SpecialControlHandler.Add("g31_2_2_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_MosIcon));
    this.SpecialControlHandler.Add("g31_2_2_3_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g31_2_2_3_0_Label));
    this.SpecialControlHandler.Add("g31_2_2_3_2_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_BanSkillName));
    this.SpecialControlHandler.Add("g31_2_2_4_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_AttackBtnLabel));
    this.SpecialControlHandler.Add("g31_2_2_4_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_AttackCountLabel));
    this.SpecialControlHandler.Add("g31_2_2_5_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_OwnedItemAmount));
    this.SpecialControlHandler.Add("g31_2_2_6_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g31_2_2_6_0_Label));
    this.InitButtonHandler();
  }

  private void InitButtonHandler()
  {
    this.EventButtonAdder("g31_2_1_2_CloseBtn", "OnBackButton");
    this.EventButtonAdder("g31_2_2_4_AttackBtn", "OnClickAttackBtn");
    this.EventButtonAdder_ParamGameObject("g31_2_2_6_RepeatBtn", "OnClickRepeatBtn");
    this.EventButtonAdder_ParamGameObject("g31_2_2_7_RewardBtn", "OnClicRewardInfoBtn");
  }

  /// <summary>
  /// The base grid handling runs first. Only the two named grids get custom rows, and any grid
  /// inside a scroll view is scrolled back to its start afterwards.
  /// </summary>
  public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
  {
    base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
    if (a_GO.name == "g31_2_2_2_FormationGrid")
    {
      a_GridBuilder.InitDataWithoutDelete(this);
      // Fills nine cells with numbers 1 to 9, with each row of three reversed. For example, index
      // 0 gives 3-0+0=3, index 1 gives 2, index 2 gives 1, and index 3 gives 3+3=6.
      for (int index = 0; index < 9; ++index)
      {
        SortingData2 sortingData2 = new SortingData2();
        long num = 3 - index % 3;
        sortingData2.VarName = num + 3L * (index / 3);
        sortingData2.KeyValue = a_KeyValue;
        a_GridBuilder.AddData(index, sortingData2);
      }
      a_GridBuilder.AddMakeTable(this, false);
    }
    else if (a_GO.name == "g31_2_2_3_2_0_Grid")
    {
      // A missing troop falls back to row 0. A ban skill id of 0 or less leaves the grid without
      // new rows.
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
      long varValue1 = dunTroopsObject != null ? dunTroopsObject.GetVarValue(16305L) : 0L;
      long csvIntData1 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", varValue1);
      if (csvIntData1 > 0L)
      {
        // Checks columns BS_1 to BS_15. Only positive skill ids become rows, and each keeps its
        // column position as its grid index, so empty columns leave gaps.
        for (int index = 0; index < 15; ++index)
        {
          long csvIntData2 = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + (index + 1), csvIntData1);
          if (csvIntData2 > 0L)
          {
            SortingData2 sortingData2 = new SortingData2();
            sortingData2.KeyValue = csvIntData2;
            a_GridBuilder.AddData(index, sortingData2);
          }
        }
        a_GridBuilder.AddMakeTable(this, false);
      }
    }
    UIScrollView componentInParent = a_GO.GetComponentInParent<UIScrollView>();
    if (componentInParent == null)
      return;
    componentInParent.ResetPosition();
  }

  /// <summary>
  /// The attack only goes ahead if the squad formation check with argument 30 returns true.
  /// </summary>
  private void OnClickAttackBtn()
  {
    if (!TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30L, 0L))
      return;
    this.OnCheckSquadFormationStateConfirm();
  }

  /// <summary>
  /// Sets up repeat mode before attacking. The repeat count is the owned amount of item 71025
  /// divided by the entry cost for the troop's level, using integer division. For example, 10 items
  /// at a cost of 3 gives 3 repeats.
  /// </summary>
  private void OnClickRepeatBtn(GameObject a_GO)
  {
    long itemAmountTid = CSItemBasicInfo.Instance.GetItemAmountTID(71025L);
    long num1 = 0;
    long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
    if (keyValue > 0L)
    {
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
      if (dunTroopsObject != null)
      {
        long varValue = dunTroopsObject.GetVarValue(16312L);
        num1 = this.GetSummonItemCount(varValue, 1L);
      }
    }
    // If there are no items or the cost is 0, repeat mode is left unchanged. The check also
    // prevents division by zero.
    if (itemAmountTid > 0 && num1 > 0)
    {
      long num2 = itemAmountTid / num1;
      // These values are set before the formation check runs, so they stay set even if the check
      // then blocks the attack.
      CSBattleObjectMgr.Instance.IsRepeat = true;
      CSBattleObjectMgr.Instance.RepeatRemain = num2;
      CSBattleObjectMgr.Instance.MaxRepeat = num2;
      CSBattleObjectMgr.Instance.TroopsObjectID = CSCharacterObjectInfoManager.Instance.SelectObectID;
    }
    if (!TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30L, 0L))
      return;
    this.OnCheckSquadFormationStateConfirm();
  }

  public void OnCheckSquadFormationStateConfirm()
  {
    CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
  }

  /// <summary>
  /// Opens the g46_10 reward screen with the troop's TroopsPosition row and level. It does nothing
  /// when the button has no positive key or the troop is not found.
  /// </summary>
  private void OnClicRewardInfoBtn(GameObject a_GO)
  {
    long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
    if (keyValue <= 0L)
      return;
    DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
    if (dunTroopsObject == null)
      return;
    long varValue1 = dunTroopsObject.GetVarValue(16305L);
    long varValue2 = dunTroopsObject.GetVarValue(16312L);
    ((CSG46_10) TSingleton<UIPrefabManager>.Instance.UIOpen("g46_10", true, false)).InitUI(varValue1, varValue2);
  }

  private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    string str1 = string.Empty;
    if (keyValue > 0L)
    {
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
      long varValue1 = dunTroopsObject.GetVarValue(16312L);
      long varValue2 = dunTroopsObject.GetVarValue(16305L);
      // The title is the position name followed by a space and the level value.
      str1 = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", varValue2) + " " + varValue1;
    }
    return str1;
  }

  private string Onxxx_BossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.ImageName;
    string str = string.Empty;
    if (keyValue > 0L)
    {
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
      long varValue = dunTroopsObject.GetVarValue(16305L);
      // Looks up the boss portrait through the commander id on the position row. An empty string
      // is returned when no commander is set.
      long csvIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", varValue);
      if (csvIntData > 0L)
        str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", csvIntData);
    }
    return str;
  }

  private string Onxxx_MosIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.ImageName;
    string str = string.Empty;
    if (keyValue > 0L)
    {
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
      long varValue = dunTroopsObject.GetVarValue(16305L);
      // KeyVar selects the column, so a value of 4 reads TPOS_CORD_4. That commander's current Mos
      // entry supplies the icon.
      string name = "TPOS_CORD_" + KeyVar;
      long intData = CSVDataParser.Instance.GetIntData("TroopsPosition", name, varValue);
      if (intData > 0L)
      {
        long csvIntData = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", intData);
        str = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvIntData);
      }
    }
    return str;
  }

  private string Onxxx_g31_2_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    return CSUtils.GetLocalString("CSG31_2__1");
  }

  private string Onxxx_BanSkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    string str1 = string.Empty;
    if (keyValue > 0L)
    {
      string koreanName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
      if (koreanName != null)
      {
        // Keeps only the first space-separated word of the skill name. For example, "A B" becomes
        // "A", and a name without spaces is kept whole.
        string[] strArray = koreanName.Split(new char[1]{ ' ' });
        if (strArray.Length <= 1)
          str1 = koreanName;
        else
          str1 = strArray[0];
      }
    }
    return str1;
  }

  private string Onxxx_AttackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    return CSUtils.GetLocalString("CSG31_2__2");
  }

  private string Onxxx_AttackCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    string str = string.Empty;
    if (keyValue > 0L)
    {
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
      // Shows the entry item cost for the troop's level. If the troop is missing, the label stays
      // empty.
      if (dunTroopsObject != null)
        str = this.GetSummonItemCount(dunTroopsObject.GetVarValue(16312L), 1L).ToString();
    }
    return str;
  }

  private string Onxxx_OwnedItemAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    // Shows the owned amount of item 71025 formatted as currency and inserted into a localized
    // template.
    long itemAmountTid = CSItemBasicInfo.Instance.GetItemAmountTID(71025L);
    return string.Format(CSUtils.GetLocalString("CSG31_2__3"), CSUtils.Instance.GetString_Currency(itemAmountTid));
  }

  private string Onxxx_g31_2_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    return CSUtils.GetLocalString("CSG31_2__4");
  }

  /// <summary>
  /// Scans the RaidSummon rows in order and returns the count from the first row whose inclusive
  /// enemy level range contains level. For example, a row from 10 to 19 matches level 15. A type of
  /// 0 reads the summon count column and any other value reads the entry item count. The result is
  /// 0 if no row matches.
  /// </summary>
  private long GetSummonItemCount(long level, long type)
  {
    List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("RaidSummon");
    long num = 0;
    string name = type == 0L ? "RAIDSUMMON_SUMMONTEM_COUNT" : "RAIDSUMMON_ENTERITEM_COUNT";
    for (int index = 0; index < columnKeyList.Count; ++index)
    {
      long csvIntData1 = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_FROM", columnKeyList[index]);
      long csvIntData2 = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_TO", columnKeyList[index]);
      if (csvIntData1 <= level && level <= csvIntData2)
      {
        num = CSVDataParser.Instance.GetCSVIntData("RaidSummon", name, columnKeyList[index]);
        break;
      }
    }
    return num;
  }

  /// <summary>
  /// The message and both grid updates are sent even when the id is 0 or less. The boss level is
  /// only stored for a positive id.
  /// </summary>
  public void InitUI(long dunTroopID)
  {
    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, dunTroopID, "g31_2");
    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_2", "g31_2_2_2_FormationGrid", dunTroopID);
    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_2", "g31_2_2_3_2_0_Grid", dunTroopID);
    if (dunTroopID <= 0L)
      return;
    long varValue = DungeonManager.Instance.GetDunTroopsObject(dunTroopID).GetVarValue(16312L);
    CSPlayer.Instance.RaidBossLevel = varValue;
  }
}
