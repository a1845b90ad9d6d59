/*
 * Keeps a table of battle action objects by int ID and hands out new IDs from a static counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class BActionObjectMgr : TSingleton<BActionObjectMgr>
{
    Dictionary<int, BActionObject> m_BAObjectDic    = new Dictionary<int,BActionObject>();
    static int m_idIncre = 0;
    
    protected override void Awake()
    {
        m_BAObjectDic.Clear();
    }
    
    static int GetNewID()
    {
        // This is a pre-increment, so the first ID is 1.
        return ++m_idIncre;
    }

    public void Init()
    {
        
    }
	
    public void OnMsg(BActionParameter a_param, BAMsg a_msgID)
    {
       
    }
}
