/*
 * Turns battle buff events, shield or other value changes and tactic uses into color-tagged text
 * lines and queues them for timed display as pooled popup objects. The same text is also sent to
 * the battle chat channel. Init must run first: AddBuffLog drops events until then, and PlayQueue
 * will not start the display coroutine. That coroutine takes one queued entry per interval and
 * passes it to a pooled log object. It stops itself once the queue is empty and no pooled object
 * is active. Reset tears down the pool, queue, prefab and chat text and returns to the
 * uninitialized state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using UnityEngine;

public class CSBattleLogManager : TSingleton<CSBattleLogManager>
{
    /// <summary>
    /// One queued display entry: the finished text, plus the side flag used to place the popup left
    /// or right.
    /// </summary>
    private struct LogStrItem
    {
        public long buffID;
        public string strData;
        public bool isLeftTeam;
    }

    /// <summary>
    /// Set by Init and cleared by Reset; AddBuffLog and PlayQueue do nothing while it is false.
    /// </summary>
    private bool isInit;

    private GameObject mLogPrefab;

    private CSObjectPool mLogPool = new CSObjectPool();

    /// <summary>
    /// FIFO of lines waiting to be shown; AddLog and AddTacticsLog fill it, and OnUpdateQueue
    /// removes one entry per interval.
    /// </summary>
    private Queue<LogStrItem> mLogStrQueue = new Queue<LogStrItem>();

    /// <summary>
    /// True while OnUpdateQueue should keep looping; PlayQueue checks it so a second coroutine is
    /// not started.
    /// </summary>
    private bool mIsUpdate;

    private int mTextLengthLimit = 35;

    /// <summary>
    /// Number of nonzero fields after which AddLog closes one popup line and starts another; with a
    /// limit of 4 and 6 nonzero fields, entries of 4 and 2 fields are queued.
    /// </summary>
    private int mFieldCountLimit = 4;

    /// <summary>
    /// Seconds of accumulated frame time between two dequeues in OnUpdateQueue.
    /// </summary>
    private float mQueueInterval = 0.5f;

    public CSBattleLogManager()
    {
    }

    /// <summary>
    /// Keeps a single instance across scene loads: if another instance already exists, this one
    /// destroys its own GameObject, otherwise it is kept alive through loads.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSBattleLogManager>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Display name of a field from the AEProperty table, keyed by the field's integer value.
    /// </summary>
    private string GetFieldName(BTLBuff.AE_Field field)
    {
        return CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field);
    }

    /// <summary>
    /// UI, prefab and pool are set up only when "g5_10" is not already managed, but isInit becomes
    /// true either way, so every later call is a no-op until Reset.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_10"))
            {
                TSingleton<UIPrefabManager>.Instance.UIOpen("g5_10", true, false);
                // The prefab is kept inactive as the template handed to the pool, together with a
                // count of 20 and the UI's pool node as parent.
                mLogPrefab = TSingleton<CS2DAssetManager>.Instance.OpenGO("g5_11");
                mLogPrefab.SetActive(false);
                Transform pool = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g5_10", "g5_10_0_Pool").transform;
                mLogPool.Init(20, mLogPrefab, pool);
            }
            isInit = true;
        }
    }

    public void Reset()
    {
        if (isInit)
        {
            mLogPool.Reset();
            mLogStrQueue.Clear();
            TSingleton<CS2DAssetManager>.Instance.DestroyGO(mLogPrefab);
            mLogPrefab = null;
            CSChatManager.Instance.ClearText(CSEnum.CHAT.OUTPUT_TYPE.BATTLE);
            mIsUpdate = false;
            // Stopping by string name matches how PlayQueue starts the coroutine; clearing
            // mIsUpdate first also ends its loop.
            StopCoroutine("OnUpdateQueue");
            isInit = false;
        }
    }

    /// <summary>
    /// Builds one unsplit line: the target name, then every nonzero field of the buff,
    /// comma-separated and with no field limit; AddLog sends this to chat while splitting the
    /// popups separately.
    /// </summary>
    public string MakeBuffLog(BuffLogData data)
    {
        bool isLeftTeam = CSBattleObjectMgr.Instance.IsLeftCommander(data.cmdID);

        StringBuilder builder = new StringBuilder();

        string str = string.Empty;
        str = MakeTargetName(data, isLeftTeam);
        builder.Append(str);
        builder.Append(": ");

        int fieldCnt = 0;
        // Walks the enum from CAE_PATK up to, but not including, CAE_END; each field's enum name
        // is the AE_Commander column, and the buff ID selects the row.
        for (BTLBuff.AE_Field i = BTLBuff.AE_Field.CAE_PATK; i < BTLBuff.AE_Field.CAE_END; i++)
        {
            long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", i.ToString(), data.buffID);
            if (value != 0)
            {
                if (fieldCnt > 0)
                {
                    builder.Append(", ");
                }

                builder.Append(MakeStringBuffFieldValue(data.buffID, i));
                fieldCnt++;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Uncolored variant: the raw value, with an explicit plus for positives; 5 gives "Name +5" and
    /// -3 gives "Name -3", and zero fields are skipped.
    /// </summary>
    public string MakeStringBuffInfo(long buffID)
    {
        StringBuilder builder = new StringBuilder();

        int fieldCnt = 0;
        for (BTLBuff.AE_Field i = BTLBuff.AE_Field.CAE_PATK; i < BTLBuff.AE_Field.CAE_END; i++)
        {
            long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", i.ToString(), buffID);
            if (value != 0)
            {
                if (fieldCnt > 0)
                {
                    builder.Append(", ");
                }

                string fieldName = GetFieldName(i);
                // 버프/디버프 명
                builder.Append(fieldName);
                builder.Append(" ");

                if (value > 0)
                {
                    builder.Append("+");
                }

                // 수치
                builder.Append(value);
                fieldCnt++;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Type 1 and type 2 pick a localized label; any other type returns null, which AddLog treats
    /// as nothing to log. A positive value gets the buff color and "+", while zero or a negative
    /// value gets the debuff color, so type 1 with value 0 shows a debuff-colored "0".
    /// </summary>
    public string MakeStringEtcValue(long type, long value)
    {
        StringBuilder builder = new StringBuilder();

        if (type == 1)
        {
            string shieldText = CSUtils.GetLocalString("CSBattleLogManager__1");
            builder.Append(shieldText);
            builder.Append(" ");
        }
        else if (type == 2)
        {
            string skillTypeText = CSUtils.GetLocalString("CSBattleLogManager__2");
            builder.Append(skillTypeText);
            builder.Append(" ");
        }
        else
        {
            return null;
        }

        // 버프/디버프 컬러 적용
        if (value > 0)
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_BUFF);
            builder.Append("+");
        }
        else
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_DEBUFF);
        }
        
        // 수치
        builder.Append(value);
        builder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return builder.ToString();
    }

    /// <summary>
    /// Returns an empty string for a zero field. The shown number comes from CSBuffBasicManager's
    /// formatting, but color and sign are chosen from the raw table value.
    /// </summary>
    public string MakeStringBuffFieldValue(long buffID, BTLBuff.AE_Field field)
    {
        StringBuilder builder = new StringBuilder();

        long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), buffID);
        if (value != 0)
        {
            string valueText = CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, value);

            // 버프/디버프 명
            string fieldName = GetFieldName(field);
            builder.Append(fieldName);
            builder.Append(" ");

            if (value > 0)
            {
                builder.Append(CSReadOnly.LBL_COLOR_HEX_BUFF);
                builder.Append("+");
            }
            else
            {
                builder.Append(CSReadOnly.LBL_COLOR_HEX_DEBUFF);
            }

            // 수치
            builder.Append(valueText);
            builder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Left side means my-team color and right side means enemy-team color.
    /// </summary>
    public string MakeCommanderName(string cmdName, bool isLeft)
    {
        StringBuilder builder = new StringBuilder();

        if (isLeft)
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_CMD_MYTEAM);
        }
        else
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_CMD_ENEMYTEAM);
        }

        builder.Append(cmdName);
        builder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return builder.ToString();
    }

    /// <summary>
    /// Targets 1 and 11 use localized labels whose choice depends on the side; any other target
    /// uses the commander's colored name.
    /// </summary>
    public string MakeTargetName(BuffLogData data, bool isLeft)
    {
        StringBuilder builder = new StringBuilder();

        if (isLeft)
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_CMD_MYTEAM);
        }
        else
        {
            builder.Append(CSReadOnly.LBL_COLOR_HEX_CMD_ENEMYTEAM);
        }

        // Target 1 shows key __3 on the left and __4 on the right; target 11 swaps them.
        if (data.target == 1)
        {
            if (isLeft)
            {
                builder.Append(CSUtils.GetLocalString("CSBattleLogManager__3"));
            }
            else
            {
                builder.Append(CSUtils.GetLocalString("CSBattleLogManager__4"));
            }
        }
        else if (data.target == 11)
        {
            if (isLeft)
            {
                builder.Append(CSUtils.GetLocalString("CSBattleLogManager__4"));
            }
            else
            {
                builder.Append(CSUtils.GetLocalString("CSBattleLogManager__3"));
            }
        }
        else
        {
            string cmdName = CSCMDBasicInfo.Instance.GetCMDName(data.cmdID);
            builder.Append(MakeCommanderName(cmdName, isLeft));
        }

        builder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return builder.ToString();
    }

    /// <summary>
    /// Reads seven varints in a fixed order that must match the sender's layout.
    /// </summary>
    public void AddBuffLog(int length, byte[] buffer)
    {
        CInputBuffer inputBuffer = new CInputBuffer(buffer);

        long cmdUID = inputBuffer.ReadVarint64();
        long target = inputBuffer.ReadVarint64();
        long buffID = inputBuffer.ReadVarint64();
        long type1 = inputBuffer.ReadVarint64();
        long type1Value = inputBuffer.ReadVarint64();
        long type2 = inputBuffer.ReadVarint64();
        long type2Value = inputBuffer.ReadVarint64();

        BuffLogData data = new BuffLogData();
        data.cmdID = cmdUID;
        data.target = target;
        data.buffID = buffID;
        data.type1 = type1;
        data.type1Value = type1Value;

        // Events arriving before Init are decoded and then dropped.
        if (isInit)
        {
            AddLog(data);
            PlayQueue();
        }
    }

    /// <summary>
    /// Does nothing for an unknown commander. Otherwise it enqueues a tactic line and posts it to
    /// chat; before Init the entry is still queued, but PlayQueue will not display it.
    /// </summary>
    public void AddTacticsLog(long ae_id, long cmdUID)
    {
        CSBattleObject cmdObject = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);

        if (cmdObject == null)
        {
            return;
        }

        StringBuilder builder = new StringBuilder();

        bool isLeftTeam = CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID);
        string cmdName = CSCMDBasicInfo.Instance.GetCMDName(cmdUID);
        builder.Append(MakeCommanderName(cmdName, isLeftTeam));
        builder.Append(" : ");

        string tacticsName = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", ae_id);
        // The localized format string receives the tactic name read from the CAE_NAME column.
        tacticsName = string.Format(CSUtils.GetLocalString("CSBattleLogManager__5"), tacticsName);
        builder.Append(tacticsName);

        LogStrItem item;
        item.buffID = ae_id;
        item.strData = builder.ToString();
        item.isLeftTeam = isLeftTeam;
        mLogStrQueue.Enqueue(item);

        PlayQueue();

        CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.BATTLE, builder.ToString(), LanvoTra.AccountUserGrade.Com_None, false, true);
    }

    /// <summary>
    /// Branches on buffID: zero logs the type1 value, a positive ID logs the buff fields in chunks,
    /// and a negative ID queues nothing and posts no chat.
    /// </summary>
    public void AddLog(BuffLogData data)
    {
        bool isLeftTeam = CSBattleObjectMgr.Instance.IsLeftCommander(data.cmdID);

        StringBuilder builder = new StringBuilder();

        string logStr = string.Empty;

        if (data.buffID == 0)
        {
            // A type1 of zero or below, or an unknown type, yields no entry.
            if (data.type1 > 0)
            {
                string etcStr = MakeStringEtcValue(data.type1, data.type1Value);
                if (!string.IsNullOrEmpty(etcStr))
                {
                    string str = string.Empty;
                    str = MakeTargetName(data, isLeftTeam);
                    builder.Length = 0;
                    builder.Append(str);
                    builder.Append(": ");
                    builder.Append(etcStr);

                    string fullStr = builder.ToString();

                    LogStrItem item;
                    item.buffID = data.buffID;
                    item.strData = fullStr;
                    item.isLeftTeam = isLeftTeam;
                    mLogStrQueue.Enqueue(item);

                    logStr = fullStr;
                }
            }
        }
        else if (data.buffID > 0)
        {
            long aeType = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", data.buffID);
            // Buffs whose CAE_TYPE is 8 are skipped entirely, with no popup and no chat line.
            if (aeType == 8)
            {
                return;
            }

            // Chat receives this single full line, while popups receive the chunks built below.
            logStr = MakeBuffLog(data);

            int strCount = 0;
            int fieldCnt = 0;
            int stringLength = 0;
            for (BTLBuff.AE_Field i = BTLBuff.AE_Field.CAE_PATK; i < BTLBuff.AE_Field.CAE_END; i++)
            {
                long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", i.ToString(), data.buffID);
                if (value != 0)
                {
                    if (fieldCnt > 0)
                    {
                        builder.Append(", ");
                    }

                    string valueText = TSingleton<CSBattleLogManager>.Instance.MakeStringBuffFieldValue(data.buffID, i);
                    builder.Append(valueText);
                    fieldCnt++;

                    // A full chunk is prefixed with the target name and queued. The builder is
                    // then replaced, and since fieldCnt is back to 0, the next field starts
                    // without a leading comma.
                    if (fieldCnt >= mFieldCountLimit)
                    {
                        fieldCnt = 0;
                        stringLength = 0;

                        string str = string.Empty;
                        str = MakeTargetName(data, isLeftTeam);
                        string updateStr = builder.ToString();

                        builder.Length = 0;
                        builder.Append(str);
                        builder.Append(": ");
                        builder.Append(updateStr);

                        string fullStr = builder.ToString();

                        LogStrItem item;
                        item.buffID = data.buffID;
                        item.strData = fullStr;
                        item.isLeftTeam = isLeftTeam;
                        mLogStrQueue.Enqueue(item);

                        strCount++;

                        builder = new StringBuilder();
                    }
                }
            }

            // Flushes the fields left after the last full chunk; with 8 fields and a limit of 4,
            // fieldCnt ends at 0, so no third entry is made.
            if (fieldCnt > 0) 
            {
                fieldCnt = 0;
                stringLength = 0;

                string str = string.Empty;
                str = MakeTargetName(data, isLeftTeam);
                string updateStr = builder.ToString();
                
                builder.Length = 0;
                builder.Append(str);
                builder.Append(": ");
                builder.Append(updateStr);
                
                string fullStr = builder.ToString();

                strCount++;
                {
                    LogStrItem item = default(LogStrItem);
                    item.strData = fullStr;
                    item.isLeftTeam = isLeftTeam;
                    mLogStrQueue.Enqueue(item);
                }

                builder = new StringBuilder();
            }
        }

        // Posts to chat only when one of the branches produced a line.
        if (!string.IsNullOrEmpty(logStr)) 
        {
            CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.BATTLE, logStr, LanvoTra.AccountUserGrade.Com_None, false, true);
        }
    }

    /// <summary>
    /// Several calls while the coroutine runs start nothing new; the running loop picks up the new
    /// queue items.
    /// </summary>
    public void PlayQueue()
    {
        if (!isInit)
        {
            return;
        }

        if (!mIsUpdate)
        {
            mIsUpdate = true;
            StartCoroutine("OnUpdateQueue");
        }
    }

    private IEnumerator OnUpdateQueue()
    {
        // Starting at the interval means the first frame that has an item shows it at once.
        float delayTime = mQueueInterval;

        while (mIsUpdate)
        {
            if (mLogStrQueue.Count > 0)
            {
                // Time builds up only while items wait and resets after each dequeue, so an item
                // queued after an idle spell waits a full interval.
                delayTime += Time.deltaTime;

                if (delayTime > mQueueInterval)
                {
                    delayTime = 0;

                    LogStrItem strItem = mLogStrQueue.Dequeue();

                    // The entry is dequeued even when the player hides the battle log, so hidden
                    // entries are discarded rather than kept for later.
                    bool enable = PlayerPrefsInfo.Instance.GetBattleLogVisible();
                    if (enable)
                    {
                        UpdateLog(strItem.strData, strItem.isLeftTeam);
                    }
                }
            }
            else if (mLogPool.GetActiveCount() == 0)
            {
                // The loop ends only when the queue is empty and the pool reports no active
                // objects, so items queued while popups are still out are still handled.
                mIsUpdate = false;
            }

            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Takes a pooled object and sets its pool, text and side before starting its movement.
    /// </summary>
    private void UpdateLog(string strData, bool isLeft)
    {
        GameObject logGo = mLogPool.PopObject();
        CSG5_11 log = logGo.GetComponent<CSG5_11>();

        log.SetPool(mLogPool);
        log.SetText(strData);
        log.SetPositionLR(isLeft);
        log.ActMove();
    }
}
