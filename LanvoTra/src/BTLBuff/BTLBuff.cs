/*
 * Tracks battle buff values for display: BBuff keeps a per-field count and summed value for one
 * buff id, and BBuffInfo groups many BBuffs under one BBuffinfoType together with a per-field
 * grand total. Both classes pair each dictionary with a list of its keys, and they iterate and
 * emit text in the list's insertion order. A refresh cycle runs in this order: Reset zeroes every
 * counter but keeps the keys, UpdateBuff re-adds the current values, and Clean then drops the
 * buffs whose count stayed zero. The text methods append colour and subscript markup into two
 * StringBuilders, one for heads and one for values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace BTLBuff
{
    /// <summary>
    /// Holds, for one buff id, how many times each field was added and the running sum of those
    /// additions, in a CSBuffValue per field.
    /// </summary>
    public class BBuff
    {
        private long _buffID = 0;
        /// <summary>
        /// Counts every UpdateBBuff call across all fields since construction or the last Reset.
        /// BBuffInfo treats zero as "not present this cycle".
        /// </summary>
        private int _totalCount = 0;

        private Dictionary<AE_Field, CSBuffValue> _dic_Value = new Dictionary<AE_Field, CSBuffValue>();
		/// <summary>
		/// Mirrors the keys of _dic_Value in first-insertion order, so that Reset and the text
		/// output walk the fields in a stable order.
		/// </summary>
		private List<AE_Field> _list_Key_Value = new List<AE_Field>();

        public BBuff(long buffID, AE_Field field, long originVlaue)
        {
            _buffID = buffID;
            UpdateBBuff(field, originVlaue);
        }

        public int TotalCount
        {
            get { return _totalCount; }
        }

        ~BBuff()
        {
            AllClear();
            _dic_Value = null;
            _list_Key_Value = null;
        }

        public void AllClear()
        {
            _list_Key_Value.Clear();
            _dic_Value.Clear();
        }

        /// <summary>
        /// For a known field, this increments its count and adds the value. For a new field, it
        /// starts at count 1 with the value. Two calls for one field with 5 and 3 leave Key 2 and
        /// Value 8, and _totalCount rises by 2.
        /// </summary>
        public void UpdateBBuff(AE_Field field, long originVlaue)
        {
            if (_dic_Value.ContainsKey(field) == true)
            {
                _dic_Value[field].CurValue.Key += 1;
                _dic_Value[field].CurValue.Value += originVlaue;
            }
            else
            {
                _list_Key_Value.Add(field);
                _dic_Value.Add(field, new CSBuffValue(1, originVlaue));
            }

            _totalCount += 1;
        }

        /// <summary>
        /// Zeroes the counts and sums in place instead of removing them, so a field that is not
        /// re-added this cycle keeps its entry with zeros.
        /// </summary>
        public void Reset()
        {
            for (int i = 0, icount = _list_Key_Value.Count; i < icount; i++)
            {
                AE_Field field = _list_Key_Value[i];
                _dic_Value[field].CurValue.Key = 0;
                _dic_Value[field].CurValue.Value = 0;
            }

            _totalCount = 0;
        }

        public void Set_CSBuffValue_Origin()
        {
            for (int i = 0, icount = _list_Key_Value.Count; i < icount; i++)
            {
                _dic_Value[_list_Key_Value[i]].Set_OriginValue();
            }
        }

        /// <summary>
        /// Appends text only for the entry of the manager's field list for this type that equals
        /// parField, and only if this buff has that field.
        /// </summary>
        public void GetStringBuffProperty(BBuffinfoType type, AE_Field parField, ref StringBuilder strHeadB, ref StringBuilder strValueB)
        {
            List<AE_Field> fieldList = CSBuffBasicManager.Instance.GetBattleAeField(type);
            for (int i = 0, icount = fieldList.Count; i < icount; i++)
            {
                AE_Field field = fieldList[i];
                // Fields other than the one requested are skipped, so each call renders at most
                // one field per matching list entry.
                if (field != parField) continue;
                if (_list_Key_Value.Contains(field) == true)
                {
                    strHeadB.Append("\n · ");
                    strValueB.Append("\n ");
                    CSBuffValue buffValue = _dic_Value[field];
                    long totalCount = buffValue.CurValue.Key;
                    long curvalue = buffValue.CurValue.Value;
                    bool isChange = buffValue.IsChange();
                    // When IsChange reports a change, both builders are wrapped in a colour tag:
                    // one colour for a positive sum and another for zero or negative. The matching
                    // "[-]" closes it further down.
                    if (isChange == true)
                    {
                        if (curvalue > 0)
                        {
                            strHeadB.Append("[00ae48]");
                            strValueB.Append("[00ae48]");
                        }
                        else
                        {
                            strHeadB.Append("[b2153c]");
                            strValueB.Append("[b2153c]");
                        }
                    }
                    strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", _buffID));
                    // The stack count is shown only when the field was added more than once. A
                    // count of 3 gives the name followed by "(3)".
                    if (totalCount > 1)
                    {
                        strHeadB.Append("(");
                        strHeadB.Append(totalCount);
                        strHeadB.Append(")");
                    }
                    strHeadB.Append(" ");
                    strHeadB.Append(CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, curvalue));

                    if (isChange == true)
                    {
                        strHeadB.Append("[-]");
                        strValueB.Append("[-]");
                    }

                    strHeadB.Append("[/sub]");
                    strValueB.Append("[/sub]");
                }
            }
        }
    }

    /// <summary>
    /// Aggregates buffs of one BBuffinfoType: a total per field across all buffs, plus one BBuff
    /// per buff id that holds the breakdown.
    /// </summary>
    public class BBuffInfo
    {
        private bool _isInit = false;
        private BBuffinfoType _bbuffInfoType = BBuffinfoType.DEFAULT;
        private Dictionary<AE_Field, long> _dic_TotalValue = new Dictionary<AE_Field, long>();
        private List<AE_Field> _list_Key_TotalValue = new List<AE_Field>();

        private Dictionary<long, BBuff> _dic_Buff = new Dictionary<long, BBuff>();
        private List<long> _list_Key_Buff = new List<long>();
        

        public BBuffInfo(BBuffinfoType type)
        {
            _bbuffInfoType = type;
        }

        /// <summary>
        /// For _DMG_COR the result is the number of distinct buff ids. For other types it is the
        /// grand total of the field that the manager maps to this type, or 0 if that field was
        /// never added.
        /// </summary>
        public long GetTotlaValueByBuffType()
        {
            if (_bbuffInfoType == BBuffinfoType._DMG_COR)
                return _dic_Buff.Count;

            long value = 0;
            AE_Field field = CSBuffBasicManager.Instance.GetFieldByBuffType(_bbuffInfoType);
            if (_list_Key_TotalValue.Contains(field) == true)
            {
                value = _dic_TotalValue[field];
            }
            return value;
        }

        public string GetString_TotlaValueByBuffType()
        {
            // For _TACTICS the text is the buff count, so three buffs give "x3". Other types
            // format the mapped field's total through the manager.
            if (_bbuffInfoType == BBuffinfoType._TACTICS)
                return "x" + _dic_Buff.Count.ToString();

            long value = 0;
            AE_Field field = CSBuffBasicManager.Instance.GetFieldByBuffType(_bbuffInfoType);
            if (_list_Key_TotalValue.Contains(field) == true)
            {
                value = _dic_TotalValue[field];
            }
            return CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, value);
        }

        public void GetString_ToBuffProperty(ref StringBuilder strHeadB, ref StringBuilder strValueB, int fontsize)
        {
            bool isFirst = false;
            for(int i = 0, icount = _list_Key_TotalValue.Count; i < icount; i++)
            {
                AE_Field field = _list_Key_TotalValue[i];
                // Despite its name, isFirst becomes true after the first field. From the second
                // field onward, a blank-line separator goes before each block.
                if(isFirst == true)
                {
                    strHeadB.Append("\n\n");
                    strValueB.Append("\n\n");
                }

                strHeadB.Append("[");
                strHeadB.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
                strHeadB.Append("]");
                strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field));
                strHeadB.Append("[-] ");

                strHeadB.Append("[");
                strHeadB.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
                strHeadB.Append("]");
                strHeadB.Append(CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, _dic_TotalValue[field]));
                strHeadB.Append("[-] ");

                for (int j = 0, jcount = _list_Key_Buff.Count; j < jcount; j++)
                {
                    _dic_Buff[_list_Key_Buff[j]].GetStringBuffProperty(_bbuffInfoType, field, ref strHeadB, ref strValueB);
                }
                isFirst = true;
            }
        }

        /// <summary>
        /// On the first call only, each buff present at that moment gets Set_CSBuffValue_Origin,
        /// and _isInit keeps this from repeating.
        /// </summary>
        public bool IsClean()
        {
            if(_isInit == false)
            {
                for(int i = 0, icount = _list_Key_Buff.Count; i < icount; i++)
                {
                    _dic_Buff[_list_Key_Buff[i]].Set_CSBuffValue_Origin();
                }
                _isInit = true;
            }

            // Reports clean when no buff remains or every buff has a zero TotalCount, which means
            // nothing was re-added since the last Reset.
            for (int i = 0, icount = _list_Key_Buff.Count; i < icount; i++)
            {
                if(_dic_Buff[_list_Key_Buff[i]].TotalCount > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void UpdateBuffDic(long fin_btl_bo_ae_id, long originValue, AE_Field field)
        {
            if (_list_Key_Buff.Contains(fin_btl_bo_ae_id) == false)
            {
                _list_Key_Buff.Add(fin_btl_bo_ae_id);
                _dic_Buff.Add(fin_btl_bo_ae_id, new BBuff(fin_btl_bo_ae_id, field, originValue));
            }
            else
            {
                _dic_Buff[fin_btl_bo_ae_id].UpdateBBuff(field, originValue);
            }
        }

        /// <summary>
        /// Adds the value to the field's grand total, creating the total on first sight, and then
        /// records the same value against the buff id.
        /// </summary>
        public void UpdateBuff(long fin_btl_bo_ae_id, AE_Field field, long cae_buff_type, long originValue)
        {
            if (_list_Key_TotalValue.Contains(field) == true)
            {
                _dic_TotalValue[field] += originValue;
            }
            else
            {
                _list_Key_TotalValue.Add(field);
                _dic_TotalValue.Add(field, originValue);
            }

            UpdateBuffDic(fin_btl_bo_ae_id, originValue, field);
        }

        /// <summary>
        /// Zeroes the totals and resets each buff while keeping every key, ready for the next round
        /// of UpdateBuff calls.
        /// </summary>
        public void Reset()
        {
            for (int i = 0, icount = _list_Key_TotalValue.Count; i < icount; i++)
            {
                _dic_TotalValue[_list_Key_TotalValue[i]] = 0;
            }
            for (int i = 0, icount = _list_Key_Buff.Count; i < icount; i++)
            {
                _dic_Buff[_list_Key_Buff[i]].Reset();
            }
        }

        public void Clean()
        {
            // Walks backwards so that removing an entry from _list_Key_Buff does not shift the
            // indices still to be visited.
            for(int i = _list_Key_Buff.Count - 1, icount = 0; i >= icount; i--)
            {
                long key = _list_Key_Buff[i];
                if(_dic_Buff[key].TotalCount == 0)
                {
                    _dic_Buff[key].AllClear();
                    _dic_Buff[key] = null;
                    _dic_Buff.Remove(key);
                    _list_Key_Buff.Remove(key);
                }
            }
        }

        public void AllClear()
        {
            _list_Key_TotalValue.Clear();
            _dic_TotalValue.Clear();

            // After the totals are cleared, Clean removes only the buffs whose TotalCount is zero.
            // Buffs with a nonzero count stay.
            Clean();
        }

        public List<long> GetList_Buff()
        {
            // Returns the internal key list itself, not a copy, and returns null rather than an
            // empty list when there are no buffs.
            if (_list_Key_Buff.Count > 0) return _list_Key_Buff;
            return null;
        }

    }
}
