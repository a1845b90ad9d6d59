/*
 * Keeps the battle buffs of one side and rebuilds a grouped, displayable summary of them. CSBuff
 * objects are stored by index, and each one carries an effect id read through GetVarValue. Support
 * and player-buff sources are recorded beforehand as id-to-field-value overrides.
 * Update_BattleBuffInfo then resets every BBuffInfo, gathers the buff and player effect ids, reads
 * each field's value from an override or from the AE_Commander table, and routes it into BBuffInfo
 * groups by type. A final clean pass drops the groups and buffs that received nothing.
 * Clear_BattleBuffInfo discards the groups, the overrides and the player ids together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using BTLBuff;

public class CSBattleBuff
{
    private Dictionary<long, CSBuff> _dic_Buff = new Dictionary<long, CSBuff>();
    
    private Dictionary<BBuffinfoType, BBuffInfo> _dic_BattleBuffInfo = new Dictionary<BBuffinfoType, BBuffInfo>();
    private List<BBuffinfoType> _list_Key_BattleBuffInfo = new List<BBuffinfoType>();

    /// <summary>
    /// Maps an effect id to field id to value. When an effect id has an entry here,
    /// Update_BattleBuffInfo reads its values only from this entry and not from the table. A field
    /// missing from the entry counts as 0.
    /// </summary>
    private Dictionary<long, Dictionary<long, long>> _dic_supportBuf = new Dictionary<long, Dictionary<long, long>>();
	private List<long> _list_Key_supportBuf = new List<long>();
    /// <summary>
    /// Effect ids taken from player buffs. They are added to the ids processed on each update even
    /// though no CSBuff holds them.
    /// </summary>
    private List<long> _list_PBuffToAeBuffID = new List<long>();
    /// <summary>
    /// Scratch list refilled and emptied within each Update_BattleBuffInfo call.
    /// </summary>
    private List<long> _list_BuffID_Temp = new List<long>();

    public CSBattleBuff()
    {        
    }

    private bool IsBattleBuffDisPosition(long buffID)
    {
        if (CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", buffID) == 3)
            return true;
        return false;
    }

    /// <summary>
    /// Returns the effect id of the first buff met in dictionary enumeration whose CAE_TYPE is 3,
    /// or GlobalVar.ErrorValue if no buff qualifies.
    /// </summary>
    public long GetID_Buff_DisPosition()
    {
        System.Collections.IDictionaryEnumerator eor = _dic_Buff.GetEnumerator();
        while (eor.MoveNext())
        {
            CSBuff buff = ((CSBuff)eor.Value);
            long buff_ae_id = buff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBuff);
            if (IsBattleBuffDisPosition(buff_ae_id))
            {
                return buff_ae_id;
            }
        }
        return GlobalVar.ErrorValue;
    }

    public CSBuff Find_Buff(long fin_btl_bo_ae_id)
    {
        System.Collections.IDictionaryEnumerator eor = _dic_Buff.GetEnumerator();
        while (eor.MoveNext())
        {            
            CSBuff buff = ((CSBuff)eor.Value);
            long buff_ae_id = buff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBuff);
            if(buff_ae_id == fin_btl_bo_ae_id)
                return buff;
        }
        return null;
    }

    public CSBuff Find_Buff_ByGroup(long buffGroupID)
    {
        System.Collections.IDictionaryEnumerator eor = _dic_Buff.GetEnumerator();
        while (eor.MoveNext())
        {
            CSBuff buff = ((CSBuff)eor.Value);
            long buff_ae_id = buff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBuff);
            // Drops the last decimal digit to get the group id, so an effect id of 4037 falls in
            // group 4030.
            long curBUffGroupID = buff_ae_id / 10 * 10;

            if (curBUffGroupID == buffGroupID)
                return buff;
        }
        return null;
    }

    /// <summary>
    /// Creates an empty CSBuff only if the index is new. An existing buff is returned unchanged,
    /// never replaced.
    /// </summary>
    public CSBuff Add_Buff(long index_Buff)
    {
        if (_dic_Buff.ContainsKey(index_Buff) == false)
        {
            _dic_Buff.Add(index_Buff, new CSBuff());            
        }
        return _dic_Buff[index_Buff];
    }

    public bool Remove_Buff(long index_Buff)
    {
        if (_dic_Buff.ContainsKey(index_Buff) == true)
        {
            _dic_Buff.Remove(index_Buff);
            return true;
        }
        return false;
    }

    #region BBuffInfo

    private void UpdateBattleBuffInfo(BBuffinfoType type, long fin_btl_bo_ae_id, AE_Field field, long cae_buff_type, long originValue)
    {
        if (_list_Key_BattleBuffInfo.Contains(type) == false)
        {
            _dic_BattleBuffInfo.Add(type, new BBuffInfo(type));
            _list_Key_BattleBuffInfo.Add(type);
        }

        _dic_BattleBuffInfo[type].UpdateBuff(fin_btl_bo_ae_id, field, cae_buff_type, originValue);
    }

    private void AddBattleBuffInfo(long fin_btl_bo_ae_id, AE_Field field, long cae_buff_divd, long cae_buff_type, long originValue)
    {        
        // The manager picks the group from the field and its division. _SPECIAL values are
        // recorded under _SPECIAL, and positive ones are also recorded in a second group.
        BBuffinfoType type = CSBuffBasicManager.Instance.GetBattleBuffType(field, cae_buff_divd);        
        if (type == BBuffinfoType._SPECIAL)
        {
            UpdateBattleBuffInfo(type, fin_btl_bo_ae_id, field, cae_buff_type, originValue);
            if(originValue > 0)
            {
                // The second group comes from division 0, with division 1 as the fallback when
                // division 0 maps to DEFAULT.
                BBuffinfoType update_type = CSBuffBasicManager.Instance.GetBattleBuffType(field, 0);
                if (update_type == BBuffinfoType.DEFAULT)
                    update_type = CSBuffBasicManager.Instance.GetBattleBuffType(field, 1);

                UpdateBattleBuffInfo(update_type, fin_btl_bo_ae_id, field, cae_buff_type, originValue);
            }
        }
        else
        {
            // Anything that maps to DEFAULT is shown under _TACTICS.
            if (type == BBuffinfoType.DEFAULT) 
                type = BBuffinfoType._TACTICS;

            UpdateBattleBuffInfo(type, fin_btl_bo_ae_id, field, cae_buff_type, originValue);
        }
    }

    private void ResetBattleBuffInfo()
    {
        for(int i = 0, icount = _list_Key_BattleBuffInfo.Count; i < icount; i++)
        {
            _dic_BattleBuffInfo[_list_Key_BattleBuffInfo[i]].Reset();
        }
    }

    private void CleanBattleBuffInfo()
    {
        // Iterates backwards because matching groups are removed from _list_Key_BattleBuffInfo
        // during the loop.
        for (int i = _list_Key_BattleBuffInfo.Count - 1, icount = 0 ; i >= icount;i--)
        {
            BBuffinfoType key = _list_Key_BattleBuffInfo[i];
            if(_dic_BattleBuffInfo[key].IsClean() == true)
            {
                _dic_BattleBuffInfo[key].AllClear();
                _dic_BattleBuffInfo[key] = null;
                _dic_BattleBuffInfo.Remove(key);
                _list_Key_BattleBuffInfo.Remove(key);
            }
            else
            {
                // A group that still has live buffs stays, but its zero-count buffs are pruned.
                _dic_BattleBuffInfo[key].Clean();
            }
        }
    }

    public void Clear_BattleBuffInfo()
    {
        for (int i = 0, icount = _list_Key_BattleBuffInfo.Count; i < icount; i++)
        {
            BBuffinfoType key = _list_Key_BattleBuffInfo[i];            
            _dic_BattleBuffInfo[key].AllClear();
            _dic_BattleBuffInfo[key] = null;                       
        }
        _dic_BattleBuffInfo.Clear();
        _list_Key_BattleBuffInfo.Clear();

		for (int i = 0, icount = _list_Key_supportBuf.Count; i < icount; i++)
		{
			_dic_supportBuf[_list_Key_supportBuf[i]].Clear();
		}
        _dic_supportBuf.Clear();
        _list_Key_supportBuf.Clear();

        _list_PBuffToAeBuffID.Clear();
    }

    public BBuffInfo Find_BBuffInfo(BBuffinfoType type)
    {
        if (_list_Key_BattleBuffInfo.Contains(type) == true)
        {
            return _dic_BattleBuffInfo[type];
        }

        return null;
    }

    /// <summary>
    /// Inserts or overwrites one value in the override table. Setting the same key and type twice
    /// keeps the later value.
    /// </summary>
    private void Add_TempDic(long key, long type, long value)
    {
        if (_dic_supportBuf.ContainsKey(key) == false)
        {
			Dictionary<long, long> temp = new Dictionary<long, long>();
            temp.Add(type, value);
            _dic_supportBuf.Add(key, temp);
			
			_list_Key_supportBuf.Add(key);
        }
        else
        {
            if (_dic_supportBuf[key].ContainsKey(type) == false)
            {
                _dic_supportBuf[key].Add(type, value);
            }
            else
            {
                _dic_supportBuf[key][type] = value;
            }
        }
    }

    
    private void Check_Buff_Support(long fin_btl_bo_ae_id, long cmdID, int position)
    {
        Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
        if (cmd == null)
        {
            return;
        }

        long support1_type;
        long support1_val;
        long support2_type;
        long support2_val;
        // The manager fills two (field type, value) pairs for this commander and slot position. A
        // pair with a value of zero or less is not stored.
        CSBuffBasicManager.Instance.GetSupportorBuf(position, cmd, out support1_type, out support1_val, out support2_type, out support2_val);

        if (support1_val > 0)
        {
            Add_TempDic(fin_btl_bo_ae_id, support1_type, support1_val);
        }
        if (support2_val > 0)
        {
            Add_TempDic(fin_btl_bo_ae_id, support2_type, support2_val);
        }
    }

    public void Add_Buff_Support(long cmdID1, long cmdID2, long cmdID3)
    {
        Check_Buff_Support(4001, cmdID1, 10);
        Check_Buff_Support(4011, cmdID2, 11);
        Check_Buff_Support(4021, cmdID3, 12);

        long CAE_BTLP_SUP_25 = 4031;
        // The integer arithmetic gives 4030, the group that Find_Buff_ByGroup matches against.
        long buffGroupID = CAE_BTLP_SUP_25 / 10 * 10;
        CSBuff tokenBuff = Find_Buff_ByGroup(buffGroupID);
        if (tokenBuff != null)
        {
            long supportProperty = tokenBuff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBufANo);
            long supportPropertyValue = tokenBuff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBufAAdd);

            long supportProperty2 = tokenBuff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBufBNo);
            long supportPropertyValue2 = tokenBuff.GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBufBAdd);

            if (supportPropertyValue > 0)
            {
                // The token buff's A and B property pairs are stored under 4031 itself, not under
                // the group id, and only where the value is positive.
                Add_TempDic(CAE_BTLP_SUP_25, supportProperty, supportPropertyValue);
            }
            if (supportPropertyValue2 > 0)
            {
                Add_TempDic(CAE_BTLP_SUP_25, supportProperty2, supportPropertyValue2);
            }            
        }
    }

    public void Add_Buff_Player(List<long> gwarBuffIDList)
    {
        if (gwarBuffIDList.Count < 1)
            return;

        for(int i = 0, icount = gwarBuffIDList.Count; i < icount; i++)
        {
            long gwarBuffID = gwarBuffIDList[i];
            // Each player buff resolves to an effect id. Its positive field values are read from
            // the AE_Commander columns named after each AE_Field.
            long ae_buff = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_AE_BUFF", gwarBuffID);
            if (ae_buff > 0)
            {
                for (var i_buff_property = AE_Field.CAE_PATK; i_buff_property < AE_Field.CAE_END; i_buff_property++)
                {
                    long ae_field_id = CSVDataParser.Instance.GetEnumAEFiled(i_buff_property);
                    long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", i_buff_property.ToString(), ae_buff);

                    if (value > 0)
                    {
                        // The id is kept once in the player list even when several fields are
                        // positive, so the update loop visits it once per player source.
                        if (_list_PBuffToAeBuffID.Contains(ae_buff) == false)
                            _list_PBuffToAeBuffID.Add(ae_buff);
                        Add_TempDic(ae_buff, ae_field_id, value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds every BBuffInfo from scratch for the given commander. Reset zeroes the old data
    /// first, and CleanBattleBuffInfo at the end removes whatever was not refreshed.
    /// </summary>
    public void Update_BattleBuffInfo(long btl_cmd_id)
    {
        _list_BuffID_Temp.Clear();
        ResetBattleBuffInfo();

        System.Collections.IDictionaryEnumerator eor = _dic_Buff.GetEnumerator();
        while (eor.MoveNext())
        {
            long fin_btl_bo_ae_id = ((CSBuff)eor.Value).GetVarValue((int)LanvoTra.ProtocolEnum.Var_Commander_BTLBuff);
            // Buffs whose effect id is zero or negative are left out of the summary.
            if(fin_btl_bo_ae_id > 0)
                _list_BuffID_Temp.Add(fin_btl_bo_ae_id);
        }
        int i, icount;
        if (_list_PBuffToAeBuffID.Count > 0)
        {
            for (i = 0, icount = _list_PBuffToAeBuffID.Count; i < icount; i++)
            {
                _list_BuffID_Temp.Add(_list_PBuffToAeBuffID[i]);
            }
        }

        // If the commander is not found, the method returns here, which leaves every group at its
        // reset values and skips the clean pass.
        Commander cmd = CSPlayer.Instance.GetCommander(btl_cmd_id);
        if (cmd == null)
        {
            return;
        }
        long gradeClass;
        cmd.GetData((int)LanvoTra.ProtocolEnum.Var_Commander_Class, out gradeClass);

        for (i = 0, icount = _list_BuffID_Temp.Count; i < icount; i++)
        {
            long node_btl_bo_ae_id = _list_BuffID_Temp[i];

            long show_icon = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_SHOW_ICON", node_btl_bo_ae_id);
            // Only effects flagged with CAE_SHOW_ICON 1 are summarised.
            if(show_icon == 1)
            {
                long cae_buff_divd = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_BUFF_DIVD", node_btl_bo_ae_id);
                long cae_buff_type = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_BUFF_TYPE", node_btl_bo_ae_id);
                long cae_type = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", node_btl_bo_ae_id);

                for (var i_buff_item = AE_Field.CAE_PATK; i_buff_item < AE_Field.CAE_END; i_buff_item++)
                {
                    long node_btl_bo_ae_value = 0;

                    long am_field = CSVDataParser.Instance.GetEnumAEFiled(i_buff_item);

                    // An override entry replaces the table lookup for every field of this id, not
                    // only for the fields it lists.
                    if (_dic_supportBuf.ContainsKey(node_btl_bo_ae_id) == true)
                    {
                        if (_dic_supportBuf[node_btl_bo_ae_id].ContainsKey(am_field) == true)
                            node_btl_bo_ae_value = _dic_supportBuf[node_btl_bo_ae_id][am_field];
                    }
                    else
                    {
                        node_btl_bo_ae_value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", i_buff_item.ToString(), node_btl_bo_ae_id);
                    }

                    // Zero values and the table's error value are skipped.
                    if (0 != node_btl_bo_ae_value && GlobalVar.ErrorValue != node_btl_bo_ae_value)
                    {
                        // Commanders with a class up to PLAYER_CLASS.MAX take every effect. Higher
                        // classes take only effects whose CAE_TYPE is WARS_BUFF.
                        if(gradeClass <= (long)LanvoTra.PLAYER_CLASS.MAX)
                        {
                            AddBattleBuffInfo(node_btl_bo_ae_id, i_buff_item, cae_buff_divd, cae_buff_type, node_btl_bo_ae_value);
                        }
                        else if (cae_type == (int)LanvoTra.BTL_BUFF_TYPE.WARS_BUFF)
                        {
                            AddBattleBuffInfo(node_btl_bo_ae_id, i_buff_item, cae_buff_divd, cae_buff_type, node_btl_bo_ae_value);
                        }
                    }
                }
                // Effect-only buffs are recorded once with value 0 under CAE_END, so they are
                // counted and survive the clean pass even with no stat fields.
                if(cae_buff_divd == (int)LanvoTra.BTL_BUFF_DIVD.DIVD_EFFECT)
                {
                    AddBattleBuffInfo(node_btl_bo_ae_id, AE_Field.CAE_END, cae_buff_divd, cae_buff_type, 0);
                }
            }            
        }

        _list_BuffID_Temp.Clear();
        CleanBattleBuffInfo();
    }

    public List<BBuffinfoType> GetList_BattleBuffInfoType(long btl_cmd_id)
    {
        // The list is recomputed on every call. The returned reference is the live key list, or
        // null when no groups remain.
        Update_BattleBuffInfo(btl_cmd_id);
        if (_list_Key_BattleBuffInfo.Count > 0)
            return _list_Key_BattleBuffInfo;

        return null;
    }

    public List<long> GetList_BuffInfo(BBuffinfoType type)
    {   
        if (_list_Key_BattleBuffInfo.Contains(type) == true)
        {
            return _dic_BattleBuffInfo[type].GetList_Buff();
        }

        return null;
    }

    public List<CSBuff> GetList_Buff()
    {
        List<CSBuff> list = new List<CSBuff>();
        // Returns a new list that copies the buff objects, and returns an empty list rather than
        // null.
        if (_dic_Buff !=null && _dic_Buff.Count > 0)
            list = new List<CSBuff>(_dic_Buff.Values);
        return list;
    }

    #endregion
}
