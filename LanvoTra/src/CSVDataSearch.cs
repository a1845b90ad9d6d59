/*
 * Builds two lookup tables from the parsed CSV data: item display names to item ids, used for name
 * search, and billing product ids to billing row keys. In the item table a unique name maps to a
 * boxed long and a shared name maps to a List<long>, so every reader checks the value's type.
 * StringManager must be initialised before Init, or every name resolves to null and no items are
 * indexed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSVDataSearch
{
	static CSVDataSearch _instance;
	/// <summary>
	/// Keys are Korean display names; values are either a boxed long or a List&lt;long&gt;,
	/// depending on how many items share the name.
	/// </summary>
	Hashtable m_CSVDataItemTable = new Hashtable();
	Dictionary<string, long> m_CSVDataBillingTable = new Dictionary<string, long>();

	public CSVDataSearch ()
	{
	}

	public static CSVDataSearch Instance {
		get {
			if (_instance == null) {
				_instance = new CSVDataSearch ();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Each builder clears its table first, so calling Init again rebuilds the tables instead of
	/// appending to them.
	/// </summary>
	public void Init()
	{
		InitItemTable ();
		InitBillingTxt ();
	}

	void InitBillingTxt()
	{
		m_CSVDataBillingTable.Clear ();
		CSVStream stream = CSVDataParser.Instance.GetCSVTable ("Billing");
		if (stream != null) {
			List<string> keys = stream.GetKeyList ();
			for (int i = 0; i < keys.Count; i++) {
				string key = keys [i];
				long nKey;
				// A key that does not parse leaves nKey at 0, and that value is then used as the
				// row key.
				long.TryParse (key, out nKey);
				string productId = CSVDataParser.Instance.GetCSVData ("Billing", "BILL_PRODUCT_ID", nKey);
				// This uses the indexer rather than Add, so when two rows share a product id, the
				// later row's key replaces the earlier one.
				m_CSVDataBillingTable [productId] = nKey;
			}

			keys = null;
			stream = null;
		}
	}

	public long GetBillingID( string productName)
	{
		if (m_CSVDataBillingTable.ContainsKey (productName)) {
			return m_CSVDataBillingTable [productName];
		}
		return -1;
	}

	void InitItemTable()
	{
		m_CSVDataItemTable.Clear ();
		CSVStream stream = CSVDataParser.Instance.GetCSVTable ("Item");
		if (stream != null) {
			List<string> keys = stream.GetKeyList ();
			for (int i = 0; i < keys.Count; i++) {
				string key = keys [i];
				long intKey = CSVStream.GetInt(key);
				// Only rows whose ITEM_TRADE_AVAILABLE is 0 are indexed, and names with no
				// string-table text are skipped below.
				long value = CSVDataParser.Instance.GetCSVIntData ("Item", "ITEM_TRADE_AVAILABLE", intKey);
				if (value == 0) {
					string strKey = StringManager.Instance.GetString_KR(stream.GetStringData(key, "ITEM_STRING"));
	
					if (string.IsNullOrEmpty(strKey)) {
						continue;
					}
	
					// 중복된 키가 없을 경우.
					if (m_CSVDataItemTable.ContainsKey (strKey) == false) {
						m_CSVDataItemTable.Add (strKey, intKey);
	
					} else if (m_CSVDataItemTable [strKey].GetType () == typeof(long)) {
						long findKey = (long)m_CSVDataItemTable [strKey];
						m_CSVDataItemTable.Remove (strKey);
	
						// 리스트 트랜스로
						List<long> tempList = new List<long> ();
						tempList.Add (findKey);
						tempList.Add (intKey);
						m_CSVDataItemTable.Add (strKey, tempList);
	
	
					} else if (m_CSVDataItemTable [strKey].GetType () == typeof(List<long>)) {
						((List<long>)m_CSVDataItemTable [strKey]).Add (intKey);
					}
				}
			}

			keys = null;
			stream = null;
		}
	}

	/// <summary>
	/// Returns at most 20 ids whose name contains ItemName, using a case-sensitive match. Because
	/// count starts at 1, the check stops the search after the 20th id. Hashtable enumeration order
	/// is unspecified, so which matches make the cut is not fixed.
	/// </summary>
	public List<long> SearchItemNameByItemList( string ItemName)
	{	
		// 최대 20개만 찾는다.
		int max = 20;
		List<long> resultKeyList = new List<long> ();

		int count = 1;
		foreach (DictionaryEntry entry in m_CSVDataItemTable) {
			if (count > max) {
				break;
			}

			string thiskey = entry.Key.ToString ();
			if (thiskey.Contains (ItemName)) {
				if (entry.Value.GetType () == typeof(long)) {

					resultKeyList.Add ((long)entry.Value);
					count++;

				} else // List<long>
				{
					List<long> getList = (List<long>)entry.Value;
					for (int i = 0; i < getList.Count; i++) {
						if (count > max) {
							break;
						}

						resultKeyList.Add (getList [i]);
						count++;
					}
				}
			}
		}

		return resultKeyList;
	}
}
