/*
 * Keeps one CSV table in memory. Each row's cells are stored under a string key, and each column
 * name maps to a zero-based index. Callers reset the tables with Init, then register columns with
 * AddColumnVar and add rows with Add_DicStreamTable. Cells are read by row key and column name
 * through GetStringData, and the typed getters wrap it. Outside the Korean language area, cells in
 * the two text columns are passed to MultiLangManager for translation before they are returned. A
 * missing cell gives null or -1, while a parse failure gives 0.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace LanvoTra
{
    public class CSVStream
    {
        /// <summary>
        /// Cells of each row in column order, so an index taken from _dicColumnVarTable selects a
        /// cell.
        /// </summary>
        Dictionary<string, List<string>> _dicStreamTable = new Dictionary<string, List<string> >();
        /// <summary>
        /// Row keys in the order they were added, since enumerating a Dictionary does not promise
        /// any order.
        /// </summary>
        List<string> _tablekeyList = new List<string>();
        
        /// <summary>
        /// Column name to zero-based cell index.
        /// </summary>
        Dictionary<string, int> _dicColumnVarTable = new Dictionary<string, int>();

        private String _fileName;
        private StreamReader _fileReader;
        private int _columnCount;
        private int _rowCount;

        string namerow;

        public CSVStream()
        {
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key before the key is appended
        /// here, so the dictionary and the key list stay in step.
        /// </summary>
        public void Add_DicStreamTable(string key, List<string> listValue)
        {
            _dicStreamTable.Add(key, listValue);
            _tablekeyList.Add(key);
        }

        public int Get_DicStreamTableCount()
        {
            return _dicStreamTable.Count;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by the caller alter the
        /// stream's key order.
        /// </summary>
        public List<string> GetKeyList()
        {
            return _tablekeyList;
        }

        public int ColumnCount
        {
            set
            {
                _columnCount = value;
            }
            get
            {
                return _columnCount;
            }
        }

        public int RowCount
        {
            set
            {
                _rowCount = value;
            }
            get
            {
                return _rowCount;
            }
        }
        public String FileName
        {
            set
            {
                _fileName = value;
            }
            get
            {
                return _fileName;
            }
        }

        public StreamReader FileReader
        {
            set
            {
                _fileReader = value;
            }
            get
            {
                return _fileReader;
            }
        }

        /// <summary>
        /// The first registration of a name wins. A duplicate returns false and keeps the earlier
        /// index.
        /// </summary>
        public bool AddColumnVar(string str, int value)
        {
            if (_dicColumnVarTable.ContainsKey(str) == true)
            {
                return false;
            }
            _dicColumnVarTable.Add(str, value);

            return true;
        }

        /// <summary>
        /// -1 marks an unknown column, and GetStringData rejects it through its index &lt; 0 check.
        /// </summary>
        int GetColumnIntVar(string str)
        {
            if (_dicColumnVarTable.ContainsKey(str) == true)
            {
                return _dicColumnVarTable[str];
            }

            return -1;
        }

        /// <summary>
        /// Parses with the current culture. Any failure, such as bad format or overflow, yields 0.
        /// For example, "42" gives 42 and "4.2" throws FormatException and gives 0. GetLong below
        /// behaves identically.
        /// </summary>
        public static long GetInt(string str)
        {
            long result;
            try
            {
                result = Convert.ToInt64( str );
            }
            catch
            {
                result = 0;
            }

            return result;
        }

        public static long GetLong(string str)
        {
            long result;
            try
            {
                result = Convert.ToInt64( str );
            }
            catch
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Parses with the invariant culture as a double, then narrows to float.
        /// </summary>
        public static float GetFloat(string str)
        {
            float result;
            try
            {
                // A value beyond float range becomes infinity when narrowed instead of throwing,
                // so it is not caught here.
                result = (float)Convert.ToDouble(str, CultureInfo.InvariantCulture);
            }
            catch
            {
                result = 0.0f;
            }

            return result;
        }

        public static double GetDouble( string str )
        {
            double result;
            try
            {
                // The invariant culture keeps '.' as the decimal point whatever the device locale
                // is.
                result = Convert.ToDouble( str, CultureInfo.InvariantCulture );
            }
            catch
            {
                result = 0.0;
            }

            return result;
        }

        /// <summary>
        /// Returns whatever RowCount was set to, not the number of stored rows;
        /// Get_DicStreamTableCount gives that.
        /// </summary>
        public int GetCount()
        {
            return RowCount;
        }

        /// <summary>
        /// Returns null for an unknown row key, an unknown column, or a row too short for the
        /// index. For example, with NAME at index 2 and a row of 2 cells, 2 &lt;= 2 gives null.
        /// </summary>
        public string GetStringData( string key, string varName )
        {
            if (_dicStreamTable.ContainsKey(key) == false)
            {
                return null;
            }

            List<string> datalist = _dicStreamTable[key];      //리스트 받아오기

            int index = GetColumnIntVar(varName);       // 인덱스로 받아오기 

            if (datalist.Count <= index || index < 0)
            {
                return null;
            }

            // 한글이면 있는거 읽어오기 
            if ( (int)global::GlobalConfig.Instance.MyLanguageArea == (int)LanguageArea.KOREAN )
            {
                return datalist[index];
            }


            // 다른나라면 다른나라 스트링 파일에서 읽어와서 매치해주기 
            if (varName == "STR_STRING_KR")
            {
                return MultiLangManager.Instance.GetString(datalist[index]);
            }
            if (varName == "LOCAL_STRING_VALUE")
            {
                return MultiLangManager.Instance.GetLocalString(datalist[index]);
            }

            return datalist[index];
        }

        /// <summary>
        /// -1 means the cell is missing and 0 means it could not be parsed, so a cell that really
        /// holds "-1" looks the same as a missing one.
        /// </summary>
        public long GetIntData( string key, string varName )
        {
            string str = GetStringData( key, varName );
            if( str != null ) {
                return GetInt( str );
            }

            return -1;
        }

        public long GetLongData(string key, string varName)
        {
            string str = GetStringData(key, varName);
            if (str != null)
            {
                // Converts through GetInt, which is the same conversion GetLong performs.
                return GetInt( str );
            }

            return -1;
        }

        public float GetfloatData( string key, string varName )
        {
            string str = GetStringData( key, varName );
            if( str != null ) {
                return GetFloat( str );
            }

            return -1.0f;
        }

        public double GetDoubleData(string key, string varName)
        {
            string str = GetStringData(key, varName);
            if (str != null)
            {
                return GetDouble(str);
            }

            return -1.0f;
        }

        /// <summary>
        /// Clears all three tables but leaves RowCount, ColumnCount and FileReader as they were.
        /// The name is only recorded and no file is opened. Always returns true.
        /// </summary>
        public bool Init(string str)
        {
            _dicStreamTable.Clear();
            _tablekeyList.Clear();
            _dicColumnVarTable.Clear();

            FileName = str;
            return true;
        }
    }
}
