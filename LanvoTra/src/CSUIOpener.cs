/*
 * Keeps a registry, persistent across scenes, from numeric keys to UI transforms. Callers can
 * fetch a registered transform or send it a named message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class CSUIOpener : TSingleton<CSUIOpener>
{
    private Transform m_transCurr = null;
    private Dictionary<long, Transform> m_dicData = new Dictionary<long, Transform>();



    #region MonoBehaviour
    protected override void Awake()
    {
        if (GameObject.FindObjectsOfType(typeof(CSUIOpener)).Length > 1)
            Destroy(gameObject.gameObject);
        else DontDestroyOnLoad(gameObject.gameObject);
    }
    #endregion // MonoBehaviour



    public void SetUI(long key, Transform trans)
    {
        // The first registration for a key wins; a repeat is ignored and only logged when
        // debugging.
        if (false == m_dicData.ContainsKey(key))
        {
            m_dicData.Add(key, trans);
        }
        else
        {
            if (true == CSUtils.IsDebug())
            {
                Debug.LogError("The same key already exists : [ " + key + " ]");
            }
        }
    }

    public Transform GetUI(long key)
    {
        if (true == m_dicData.ContainsKey(key))
        {
            m_transCurr = m_dicData[key];
            return GetCurrTrans();
        }

        if (true == CSUtils.IsDebug())
        {
            Debug.LogError("Exception Error : Can Not Found Key : [ " + key + " ]");  
        }
        
        // Returns null on a miss but leaves m_transCurr as it was, so GetCurrTrans still gives the
        // last transform found.
        return null;
    }

    public Transform GetCurrTrans()
    {
        return m_transCurr;
    }

    public void OnOpen<T>(long key, string func, object param) where T : Component
    {
        if (true == m_dicData.ContainsKey(key))
        {
            // T only decides whether the message is sent. SendMessage then calls func on every
            // component of that GameObject, and a missing method is silently ignored.
            T t = m_dicData[key].GetComponent<T>();
            if(null != t)
            {
                GameObject go = t.gameObject;
                go.SendMessage(func, param, SendMessageOptions.DontRequireReceiver);
            }
            return;
        }

        if (true == CSUtils.IsDebug())
        {
            Debug.LogError("Exception Error : Can Not Found Key : [ " + key + " ]");
        }
    }
}
