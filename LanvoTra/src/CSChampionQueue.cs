/*
 * Queues short floating text labels per queue ID and shows them one at a time. AddQueue builds an
 * item with fixed style and timing and appends it to that ID's queue; PlayQueue starts the
 * OnUpdateQueue coroutine, which waits each item's delay, clones a label prefab, fills it through
 * CreateLabel, tweens it upward, waits, then dequeues. _PlayList holds the IDs whose coroutine is
 * running, so a second start for the same ID ends at once. When a tween finishes, OnCompleteQueue
 * returns that clone to the asset manager by its name. StopQueue halts playback, but items still
 * queued remain and play on the next PlayQueue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CSChampionQueue : TSingleton<CSChampionQueue>
{
    /// <summary>
    /// One pending label: its text, local position, style and timing, all set by AddQueue.
    /// </summary>
    private struct QUEUE_ITEM
    {
        public long _ItemID;

        public string _StrData;

        public Vector3 _Pos;

        public Color _FontColor;

        public int _FontSize;

        public int _Depth;

        public float _Interval;

        public float _Time;

        public float _Delay;

        public float _MoveY;
    }

    private bool m_IsUpdate;

    /// <summary>
    /// Per-ID FIFO of pending labels; an ID's entry is kept after its queue drains, so PlayQueue on
    /// it still starts a coroutine that finds nothing to show.
    /// </summary>
    private Dictionary<long, Queue<QUEUE_ITEM>> _DicItem;

    /// <summary>
    /// IDs whose OnUpdateQueue coroutine is currently running.
    /// </summary>
    private List<long> _PlayList;

    public CSChampionQueue()
    {
        _DicItem = new Dictionary<long, Queue<QUEUE_ITEM>>();
        _PlayList = new List<long>();
    }

    /// <summary>
    /// Keeps a single instance alive across scene loads; any extra copy destroys its own
    /// GameObject.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSChampionQueue>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void AddQueue(long a_QueueID, string a_StrData, float a_Delay, Vector3 a_Pos)
    {
        QUEUE_ITEM l_Item = new QUEUE_ITEM();
        l_Item._ItemID = a_QueueID;
        l_Item._StrData = a_StrData;
        l_Item._Delay = a_Delay;
        l_Item._Pos = a_Pos;
        l_Item._FontColor = CSReadOnly.COLOR_RGBA_YELLOW_BRIGHT;
        l_Item._FontSize = 16;
        l_Item._Depth = 999;
        // 코루틴 인터벌 값
        l_Item._Interval = 0.3f;
        // 코루틴이 이펙트에 재생되는 값
        l_Item._Time = 1f;
        // UIPanel을 위로 올라가는 값
        l_Item._MoveY = 20;

        // The first item for an ID creates its queue and later ones append, so labels play in the
        // order they were added.
        if (_DicItem.ContainsKey(a_QueueID) == true)
            _DicItem[a_QueueID].Enqueue(l_Item);
        else
        {
            Queue<QUEUE_ITEM> l_Queue = new Queue<QUEUE_ITEM>();
            l_Queue.Enqueue(l_Item);
            _DicItem.Add(a_QueueID, l_Queue);
        }
    }

    /// <summary>
    /// Unknown IDs are ignored; starting by string name is what lets StopQueue stop these
    /// coroutines by name.
    /// </summary>
    public void PlayQueue(long a_QueueID)
    {
        if (_DicItem.ContainsKey(a_QueueID) == true)
            StartCoroutine("OnUpdateQueue", a_QueueID);            
    }

    public void StopQueue()
    {
        // Stops every coroutine on this behaviour started with this name, so all IDs halt
        // together; the head item of each queue was only peeked and is shown again next time.
        StopCoroutine("OnUpdateQueue");
        _PlayList.Clear();
    }

    IEnumerator OnUpdateQueue(long a_QueueID)
    {
        if (_PlayList.Contains(a_QueueID) == false)
        {
            _PlayList.Add(a_QueueID);

            while (_DicItem[a_QueueID].Count > 0)
            {
                // Peek rather than Dequeue keeps the item at the head until it has been shown, so
                // a stop during the waits leaves it queued.
                QUEUE_ITEM queueItem = _DicItem[a_QueueID].Peek();

                yield return new WaitForSeconds(queueItem._Delay);

                GameObject l_GO = CS2DAssetManager.Instance.OpenClone("9903_globallabel");
                // If the clone is missing, nothing is shown but the wait and dequeue below still
                // run, so that item is skipped.
                if (l_GO != null)
                {
                    CreateLabel(l_GO, queueItem);

                    // Moves the label's local y to _MoveY (20) over _Time (1 s) linearly, then
                    // calls OnCompleteQueue on this object with the clone.
                    iTween.MoveTo(l_GO, iTween.Hash("islocal", true,
                                                      "y", queueItem._MoveY,
                                                      "time", queueItem._Time,
                                                      "delay", 0,
                                                      "oncomplete", "OnCompleteQueue",
                                                      "oncompletetarget", gameObject,
                                                      "oncompleteparams", l_GO,
                                                      "easeType", "linear"));
                }

                // With the defaults this waits 1 + 0.3 = 1.3 s, so the next label appears 0.3 s
                // after the tween ends plus its own delay.
                yield return new WaitForSeconds(queueItem._Time + queueItem._Interval);

                // The ID stays in the play list until the queue is empty, so a second PlayQueue
                // call during later items is still blocked.
                _DicItem[a_QueueID].Dequeue();
            }

            _PlayList.Remove(a_QueueID);
        }

        yield return null;
    }

    /// <summary>
    /// Releases the finished label, found through the unique name CreateLabel gave it.
    /// </summary>
    void OnCompleteQueue(GameObject a_Target)
    {
        CS2DAssetManager.Instance.DestroyClone("9903_globallabel", a_Target.name);
    }

    private void CreateLabel(GameObject a_GO, QUEUE_ITEM a_Item)
    {
        GameObject target = a_GO;
        if (target != null)
        {
            // A GUID suffix gives every clone a distinct name, which OnCompleteQueue relies on to
            // release the right one.
            target.name = target.name + Guid.NewGuid().ToString();

            UIPanel l_Panel = target.GetComponent<UIPanel>();
            if (l_Panel != null)
            {
                // Panel Depth 설정
                l_Panel.depth = a_Item._Depth;

                UILabel l_Label = target.GetComponentInChildren<UILabel>();
                if (l_Label != null)
                {
                    // Label 배경의 Position 설정
                    l_Label.transform.localPosition = a_Item._Pos;
                    // Label 설정
                    l_Label.text = a_Item._StrData;
                    l_Label.color = a_Item._FontColor;
                    l_Label.fontSize = a_Item._FontSize;
                }
            }
        }
    }
}
