/*
 * Shows queued floating text labels one at a time, as a singleton that persists across scenes.
 * AddQueue stores items, and PlayQueue starts a coroutine that spawns one "9903_globallabel" clone
 * per item at a paced interval. Each clone rises, fades and is destroyed by tweens. The coroutine
 * and the fade callbacks share the running flag m_IsUpdate, and the callbacks clear it once the
 * queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSTextQueue : TSingleton<CSTextQueue>
{

    #region Variables
    struct QUEUE_ITEM
    {
        public string m_Text;
        public Vector3 m_Pos;
        public Color m_FontColor;
        public float m_Time;
        public float m_Delay;
        public float m_MoveY;
        public int m_FontSize;
        public long m_SoundTID;
    }

    private bool m_IsUpdate = false;
    private Queue<QUEUE_ITEM> m_QueueItem = new Queue<QUEUE_ITEM>();

    // TIP Label Play Interval
    private float m_ShowInterval = 0.4f;
    private float m_ShowIntervalOrigin = 0.4f;

    #endregion // Variables

    #region MonoBehaviour
    protected override void Awake()
    {
        // Keeps only the first instance: any later copy destroys itself, and the survivor is kept
        // across scene loads.
        if (GameObject.FindObjectsOfType(typeof(CSTextQueue)).Length > 1)
            Destroy(gameObject.gameObject);
        else DontDestroyOnLoad(gameObject.gameObject);
    }
    #endregion // MonoBehaviour

    #region Queue

    /// <summary>
    /// Reset
    /// </summary>
    public void Reset()
    {
        m_IsUpdate = false;
        StopCoroutine("OnUpdateQueue");
        m_QueueItem.Clear();

        // Tweens already started may still complete after this, so their destroy step checks that
        // the clone still exists.
        TSingleton<CS2DAssetManager>.Instance.DestroyClones("9903_globallabel");
    }

    /// <summary>
    /// Whether to queue or not
    /// </summary>
    /// <returns></returns>
    public bool IsShowing()
    {
        return m_IsUpdate;
    }

    #region Add
    /// <summary>
    /// Method of addition
    /// </summary>
    /// <param name="a_Text"></param>
    /// <param name="a_Pos"></param>
    /// <param name="a_FontColor"></param>
    /// <param name="a_Time"></param>
    /// <param name="a_Delay"></param>
    /// <param name="a_MoveY"></param>
    public void AddQueue(string a_Text, Vector3 a_Pos, Color a_FontColor, float a_Time = 4.0f, float a_Delay = 0.0f, float a_MoveY = 170f, int a_FontSize = 24, long a_SoundTID = 0)
    {
        QUEUE_ITEM item;
        item.m_Text = a_Text;
        item.m_Pos = a_Pos;
        item.m_FontColor = a_FontColor;
        item.m_Time = a_Time;
        item.m_Delay = a_Delay;
        item.m_MoveY = a_MoveY;
        item.m_FontSize = a_FontSize;
        item.m_SoundTID = a_SoundTID;
        
        m_QueueItem.Enqueue(item);
    }
    #endregion // Add

    /// <summary>
    /// Method of play
    /// </summary>
    public void PlayQueue()
    {
        // The flag guard stops repeated calls from starting a second coroutine. StopQueue leaves
        // queued items in place, so calling this again resumes them.
        if (m_IsUpdate == false)
        {
            m_IsUpdate = true;
            StartCoroutine("OnUpdateQueue");
        }
    }

    /// <summary>
    /// Stop method
    /// </summary>
    public void StopQueue()
    {
        if (m_IsUpdate == true)
        {
            m_IsUpdate = false;
            StopCoroutine("OnUpdateQueue");
        }
    }

    #region Coroutine
    /// <summary>
    /// Queue containing coruotine update
    /// </summary>
    /// <returns></returns>
    IEnumerator OnUpdateQueue()
    {
        // Starting at the full interval lets the first item appear on the first frame the queue is
        // non-empty. The loop exits only when m_IsUpdate goes false, which happens in StopQueue,
        // in Reset, or in a label's fade callback when the queue is empty.
        float delayTime = m_ShowInterval;
        while (m_IsUpdate == true)
        {
            if (m_QueueItem.Count > 0)
            {
                delayTime += Time.deltaTime;
                if (delayTime > m_ShowInterval)
                {
                    delayTime = 0.0f;
                    // If no clone comes back, nothing is dequeued and the next attempt waits a
                    // full interval.
                    GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("9903_globallabel");
                    if (null != go)
                    {
                        CreateQueueItem(go);
                    }
                }
            }
            yield return null;
        }
    }
    #endregion // Coroutine


    /// <summary>
    /// Gameobeject temp method
    /// </summary>
    /// <param name="a_GO"></param>
    void CreateQueueItem( GameObject a_GO )
    {
        GameObject tempNew = a_GO;
        if (null != tempNew)
        {
            // A GUID suffix makes the name unique, so DestroyClone can remove this exact clone
            // later.
            tempNew.name = tempNew.name + System.Guid.NewGuid().ToString();
            UILabel tempLabel = tempNew.GetComponentInChildren<UILabel>();
            if (null != tempLabel)
            {
                // An item is dequeued only when the clone has a UILabel; otherwise the item stays
                // for the next attempt.
                QUEUE_ITEM queueItem = m_QueueItem.Dequeue();
                queueItem.m_Pos.y -= 100f;
                tempNew.transform.localPosition = queueItem.m_Pos;
                tempLabel.fontSize = queueItem.m_FontSize;
                tempLabel.color = queueItem.m_FontColor;
                tempLabel.text = queueItem.m_Text;

                if (string.IsNullOrEmpty(queueItem.m_Text) == false)
                {
                    string[] strResultArray = queueItem.m_Text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (null != strResultArray && strResultArray.Length > 0)
                    {
                        // Sets the gap before the next label: three lines at 0.4 seconds each give
                        // 1.2 seconds. Empty lines are dropped, and an empty text keeps whatever
                        // interval the previous item set.
                        m_ShowInterval = m_ShowIntervalOrigin * strResultArray.Length;
                    }
                }

                LeanTween.delayedCall(queueItem.m_Delay, () =>
                {
                    OnPlaySound(queueItem.m_SoundTID);
                });

                // After m_Delay, the label moves to m_MoveY over m_Time, then fades its alpha from
                // 1 to 0 over 0.3 seconds before being destroyed.
                LeanTween.moveLocalY(tempNew, queueItem.m_MoveY, queueItem.m_Time).setDelay(queueItem.m_Delay).setEase(LeanTweenType.linear)
                    .setOnComplete(
                        delegate ()
                        {
                            float TempFadeTime = 0.3f;
                            LeanTween.value(tempNew, 1f, 0.0f, TempFadeTime).setOnUpdate((float a_Value) =>
                            {
                                tempLabel.alpha = a_Value;
                            }).setOnComplete(() =>
                            {
                                // Unity's object truth test is false for a destroyed clone, such
                                // as one already removed by Reset.
                                if (tempNew)
                                {
                                    TSingleton<CS2DAssetManager>.Instance.DestroyClone("9903_globallabel", tempNew.name);
                                }

                                if (m_QueueItem.Count == 0)
                                {
                                    m_IsUpdate = false;
                                }
                            });
                        }
                    );
            }
        }
    }

    protected void OnPlaySound(long a_SoundTID)
    {
        // IDs of zero or below mean no sound. The ID is passed to the sound manager as its decimal
        // string.
        if (a_SoundTID > 0)
        {
            TSingleton<CSSoundManager>.Instance.OnPlaySoundUI(a_SoundTID.ToString());
        }
    }
    #endregion // Queue
}
