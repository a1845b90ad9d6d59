/*
 * Persistent singleton holding a list of command UIDs. InitSettings adds two fixed IDs, each only
 * once, and RemoveUpdate drops one ID and refreshes a UI grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TestSingleton : TSingleton<TestSingleton>
{
    public List<long> GetCMDUIDList = new List<long>();

    protected override void Awake()
    {
        // Any earlier instance wins, and this copy destroys itself.
        if (FindObjectsOfType<TestSingleton>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);        
    }

    public void InitSettings()
    {
        if (GetCMDUIDList.Contains(1949915169343) == false)
        {
            GetCMDUIDList.Add(1949915169343);
        }
        if (GetCMDUIDList.Contains(1949915169344) == false)
        {
            GetCMDUIDList.Add(1949915169344);
        }
    }

    public void RemoveUpdate(long a_UID)
    {
        // Removes the first match, or nothing if there is none. The UI open and grid refresh
        // happen either way.
        GetCMDUIDList.Remove(a_UID);

        TSingleton<UIPrefabManager>.Instance.UIOpen("g19_1", true, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g19_1", "g19_1_2_1_Grid", 0);
    }

    public void TestFunction2(byte [] a_Buffer, int a_Length)
    {
    }
}
