using System.Collections;
using System.Collections.Generic;
using UnityEngine;



#if MIGRATION_NGUI

public class CSS6_1 : UIManager2
{
    private bool isInit = false;
    private GameObject mLogPrefab;
    private bool mIsUpdate;
    private CSObjectPool mLogPool = new CSObjectPool();
    private Queue<MsgData> mMsgQueue = new Queue<MsgData>();
    private float mQueueInterval = 0.5f;


    protected override void OnDestroy()
    {
        Release();

        Reset();
    }


    public void Init()
    {
        if (false == isInit)
        {
            mLogPrefab = TSingleton<CS2DAssetManager>.Instance.OpenGO("s6_2");
            mLogPrefab.SetActive(false);

            Transform poolTrans = UtilHelper.Find<Transform>(this.transform, "s6_1_0_Pool");
            mLogPool.Init(20, mLogPrefab, poolTrans);

            isInit = true;
        }
    }

    public void Reset()
    {
        if( true == isInit )
        {
            mLogPool.Reset();

            TSingleton<CS2DAssetManager>.Instance.DestroyGO(mLogPrefab);
            mLogPrefab = null;

            mIsUpdate = false;
            StopCoroutine("OnUpdateQueue");

            isInit = false;
        }
    }


    public void SetInterval(float interval)
    {
        mQueueInterval = interval;
    }


    public void AddMsg(MsgData data)
    {
        mMsgQueue.Enqueue(data);
    }

    public void PlayQueue()
    {
        if (false == isInit)
        {
            return;
        }

        if (mIsUpdate == false)
        {
            mIsUpdate = true;
            StartCoroutine("OnUpdateQueue");
        }
    }

    #region Coroutine

    IEnumerator OnUpdateQueue()
    {
        float delayTime = mQueueInterval;
        while (mIsUpdate == true)
        {
            if (mMsgQueue.Count > 0)
            {
                delayTime += Time.deltaTime;
                if (delayTime > mQueueInterval)
                {
                    delayTime = 0f;

                    MsgData data = mMsgQueue.Dequeue();
                    GameObject poolObj = mLogPool.PopObject();
                    {
                        CSS6_2 s6_2 = poolObj.GetComponent<CSS6_2>();
                        s6_2.SetData(data);
                    }
                    StartCoroutine(PushObjectDelayed( poolObj, data ));
                }
            }
            else
            {
                if (0 == mLogPool.GetActiveCount())
                {
                    mIsUpdate = false;
                }
            }

            yield return null;
        }
    }

    IEnumerator PushObjectDelayed(GameObject obj, MsgData data)
    {
        yield return new WaitForSeconds(data.time);
        mLogPool.PushObject(obj);
    }

    #endregion // Coroutine
}

#endif
