/*
 * Holds an owner command ID and a destroy flag, both reset together by Init.
 */
using UnityEngine;

public class BActionObject {
   

    private long _m_curOwner_CMDID = 0;
    public long m_CurOwner_CMDID
    {
        get { return _m_curOwner_CMDID; }
        set { _m_curOwner_CMDID = value; }
    }

    private bool _m_destory = false;
    public bool M_Destory
    {
        get { return _m_destory; }
        set { _m_destory = value; }
    }

    public BActionObject()
    {
        Init();
    }

    public void Init()
    {
        // The constructor runs Init, so new instances report M_Destory true despite the field
        // initializer's false.
        _m_destory = true;
        _m_curOwner_CMDID = 0;

    }

   
}
