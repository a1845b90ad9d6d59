/*
 * Holds a player's numeric variables as key/value pairs in one dictionary that every method here
 * reads or changes. Update is the main write path: it stores the value and, through the +40000
 * offset, may also write a mirror key, while UpdateDataPair runs a list through Update. The
 * remaining methods read, pop or delete single keys, reporting a missing key with
 * GlobalVar.ErrorValue.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class InventoryBase
    {
        /// <summary>
        /// Offset between a key and its mirror key, so key 5 pairs with 40005.
        /// </summary>
        public readonly static long _OLD_VAR_DIFF = 40000;

        public Dictionary<long, long> varDataHashTable = new Dictionary<long, long>();

        public InventoryBase()
        {
        }

        virtual public void Clear()
        {
            varDataHashTable.Clear();
        }

        /// <summary>
        /// Plain insert-or-overwrite with no mirror handling; IsNew is true only when the key was
        /// absent.
        /// </summary>
        public void UpdateVar(long key, long value, out bool IsNew) // 주어진 key와 value로 varDataHashTable 추가 데이터 제공.
        {
            IsNew = false;

            if (varDataHashTable.ContainsKey(key) == true)
            {
                varDataHashTable[key] = value;
            }
            else
            {
                varDataHashTable.Add(key, value);
                IsNew = true;
            }
        }

        /// <summary>
        /// IsNew ends up holding the result of the last UpdateVar call made, so when a mirror write
        /// happens it reports on the mirror key, not on Var.
        /// </summary>
        virtual public void Update(long Var, long Value, out bool IsNew)  // Var는 추가할 key값, Value는 추가 될 value값
        {
            IsNew = false;
            if (IsHavingVar(Var) == false) // key값 Var를 갖고 있는지 비교(false -> 가지고 있지 않음)
            {
                UpdateVar(Var, Value, out IsNew); // 가지고 있지 않은 경우 UpdateVar()함수를 통해 (Var, Value) Add
                if (CSVDataParser.Instance.IsHavingEnumByInt(Var + _OLD_VAR_DIFF) == true)  // CSVDataParser에 Var + _OLD_VAR_DIFF 값이 있는지 여부
                { 
                    UpdateVar(Var + _OLD_VAR_DIFF, Value, out IsNew); // 갖고 있을 경우 varDataHashTable에 40000~ 추가
                }
            }
            else // Var가 key값으로 varDataHashTable에 있는 경우
            {
                // Example: key 5 holds 7 and 40005 exists; Update(5, 9) first copies 7 into 40005,
                // then sets 5 to 9, so the mirror keeps the previous value.
                if (IsHavingVar(Var + _OLD_VAR_DIFF) == true)
                {
                    long nData = GlobalVar.ErrorValue;
                    if(GetData(Var, out nData) == true)
                    {
                        UpdateVar(Var + _OLD_VAR_DIFF, nData, out IsNew);
                    }
                }                
                UpdateVar(Var, Value, out IsNew); 
            }        
        }

        /// <summary>
        /// Each pair goes through the virtual Update, so subclass overrides apply; the per-pair
        /// IsNew flags are discarded.
        /// </summary>
        virtual public void UpdateDataPair(List<VarDataPair> DataList) // VarDataPair 리스트의 (var, value)쌍 넣어주기
        {
            int nCount = DataList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                VarDataPair Ctx = DataList[i];
                bool IsNew = false;
                Update(Ctx.Var, Ctx.Value, out IsNew);             
            }
        }
        
        virtual public bool IsHavingVar(long var)
        {
            if (varDataHashTable.ContainsKey(var))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A missing key returns GlobalVar.ErrorValue, which looks the same as a stored value equal
        /// to it; GetData reports presence separately.
        /// </summary>
        virtual public long GetVarValue(long key)
        {
            long nRet = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                return varDataHashTable[key];
            }
            return nRet;
        }

        virtual public bool GetData(long key, out long val) // out를 이용한 함수 데이터 리턴(val, bool)
        {
            val = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                val = varDataHashTable[key];
                return true;
            }
            return false;
        }

        virtual public bool PopData(long key, out long val) // varDataHashTable데이터 pop기능 함수
        {
            val = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                val = varDataHashTable[key];
                varDataHashTable.Remove(key);
                return true;
            }
            return false;
        }

        public bool DeleteData(long key)
        {
            if (varDataHashTable.ContainsKey(key))
            {
                varDataHashTable.Remove(key);
                return true;
            }
            return false;
        }

    }
}
