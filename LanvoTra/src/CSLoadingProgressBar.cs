/*
 * Loading-screen overlay built on CSLoadingBase. Awake finds its sprites, textures and tip label
 * by child path, resets them and hides the object. OnStart is guarded by IsOnLoading, so repeated
 * calls do nothing. It may start a rotating tip text and a cross-fading background slideshow,
 * always starts the ping-pong fill animation of the progress sprite, and registers with the UI
 * depth manager. IsOnTip and IsOnRandomImage must be set before OnStart, because they choose the
 * image count and which coroutines run. OnEnded stops every coroutine, resets widgets and flags,
 * and releases the UI depth.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LanvoTra;

public class CSLoadingProgressBar : CSLoadingBase
{
    private UISprite _Background;
    private UISprite _BackgroundSub;

    private UISprite m_ProgressBG;
    private UISprite m_ProgressFG;

    private UITexture _BGTexture;
    private UITexture _BGSubTexture;
    private UILabel _TipLabel;

    private GameObject _TipObj;
    
    private float _ImageSpeed = 2f;
    private float _DelayTimer = 0.5f;

    /// <summary>
    /// This is the number of background images to shuffle. OnStart replaces the initial 3 with 15
    /// when tips are shown and 7 otherwise.
    /// </summary>
    private int m_MaxBGCount = 3;
    
    public bool IsOnRandomImage
    {
        get;
        set;
    }

    public bool IsOnTip
    {
        get;
        set;
    }

    public bool IsOnLoading
    {
        get;
        set;
    }
    
    #region Routines
    void Awake()
    {
        m_ProgressBG = UtilHelper.Find<UISprite>(this.transform, "0000_7_Progress/0000_7_0_BG");
        m_ProgressFG = UtilHelper.Find<UISprite>(this.transform, "0000_7_Progress/0000_7_1_FG");

        _BGTexture = UtilHelper.Find<UITexture>(this.transform, "0000_5_Image/0000_5_0_FG");
        _BGSubTexture = UtilHelper.Find<UITexture>(this.transform, "0000_5_Image/0000_5_1_BG");

        _TipLabel = UtilHelper.Find<UILabel>(this.transform, "0000_6_Tip/0006_1_TipLabel");
        _TipObj = UtilHelper.Find<Transform>(this.transform, "0000_6_Tip").gameObject;

        OnReset();
        // The whole overlay is deactivated right after reset, so it starts hidden.
        ImageActive(false);
    }

    protected override void OnReset()
    {
        base.OnReset();

        _TipObj.SetActive(false);

        // Both options are cleared on every reset, including the one inside OnEnded, so callers
        // must set them again before each OnStart.
        IsOnRandomImage = false;
        IsOnTip = false;

        if (m_ProgressFG != null)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(m_ProgressFG.gameObject, "Common_1045");

            // An empty fill mirrored on Y is the state OnUpdate starts from: its rotateY is 180
            // and it begins by filling up from 0.
            m_ProgressFG.fillAmount = 0f;
            m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }
    }

    public override void OnStart()
    {
        base.OnStart();

        // Without this guard, a second OnStart during loading would start duplicate coroutines and
        // open the UI depth twice.
        if (IsOnLoading == true)
        {
            return;
        }
        
        IsOnLoading = true;

        if (IsOnTip == true)
        {
            _TipObj.SetActive(true);

            // Coroutines are started by name because StopCoroutine with a string only stops
            // coroutines that were started by name.
            StartCoroutine("RandomChangeTip");

            m_MaxBGCount = 15;
        }
        else
        {
            m_MaxBGCount = 7;
        }
        
        if (IsOnRandomImage == true)
        {
            // With tips, images come from a per-language folder built from MyLanguageArea; without
            // tips they come from a fixed internal folder (see RandomChangeBG).
            StartCoroutine("RandomChangeBG");
        }

        StartCoroutine("OnUpdate");

        TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(this.gameObject);
    }

    public override void OnEnded()
    {
        base.OnEnded();
        
        StopAllCoroutines();
        StopCoroutine("OnUpdate");
        
        OnReset();

        TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(this.gameObject);
        
        IsOnLoading = false;

        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("OnEnded");
        }
    }
    
    public override void SetBackground(string a_Name)
    {
        base.SetBackground(a_Name);

        // Unity's object bool check skips the load when the foreground texture was not found in
        // Awake.
        if (_BGTexture)
        {
            _BGTexture.mainTexture = Resources.Load<Texture>(a_Name);
        }
    }
    #endregion
    
    public override void OnFadeStart()
    {
        base.OnFadeStart();
        
        StartCoroutine("FadeStartCoroutine");
    }

    public override void OnFadeEnded()
    {
        base.OnFadeEnded();

        StartCoroutine("FadeEndedCoroutine");
    }
    
    private void ImageActive(bool a_IsActive)
    {
        gameObject.SetActive(a_IsActive);
    }

    private void SetFadeImage(GameObject a_GO, float a_Duration, float a_Alpha)
    {
        TweenAlpha.Begin(a_GO, a_Duration, a_Alpha);
    }

    private IEnumerator OnUpdate()
    {
        // If the fill sprite is missing, the coroutine ends at once and no bar animation runs.
        if (m_ProgressFG != null)
        {
            float rotateY = 180f;
            // The fill moves 0.125 every 0.05 s, so eight steps (0.4 s) take it from 0 to 1. At 1
            // the direction flips and the sprite turns to Y 0 while it drains, and at 0 it flips
            // back to Y 180. This loops until the coroutine is stopped. 0.125 is exact in binary,
            // so the fill lands exactly on 1 and 0.
            float interval = 0.125f; 
            
            while (true)
            {
                m_ProgressFG.fillAmount += interval;

                yield return new WaitForSeconds(0.05f);
                if (m_ProgressFG.fillAmount >= 1f)
                {
                    rotateY = 0f;
                    interval = -interval;

                    m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, rotateY, 0f);
                }
                else if (m_ProgressFG.fillAmount <= 0f)
                {
                    rotateY = 180f;
                    interval = -interval;

                    m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, rotateY, 0f);
                }
            }
        }
    }
    
    private IEnumerator RandomChangeBG()
    {
        ResourceMgr cResMgr = TSingleton<ResourceMgr>.Instance;
        
        int[] randomIndex = GetRandomIndexList(m_MaxBGCount);

        int _BGSort = 0;
        while (true)
        {
            UITexture backBuffer1;
            UITexture backBuffer2;

            // The two textures swap roles each step: even steps fade in the front texture over the
            // sub texture, and odd steps do the reverse.
            if (_BGSort % 2 == 0)
            {
                backBuffer1 = _BGTexture;
                backBuffer2 = _BGSubTexture;
            }
            else
            {
                backBuffer1 = _BGSubTexture;
                backBuffer2 = _BGTexture;
            }

            string language = string.Empty;
            string preStr = string.Empty;

            if (IsOnTip == true)
            {
                language = GlobalConfig.Instance.MyLanguageArea.ToString();
                preStr = "External/UI/Image/Localize/" + language + "/Loading/Loading_";
            }
            else
            {
                preStr = "Internal/UI/Image/Webtoon/Loading_";
            }

            // From the second step of a cycle on, the outgoing texture is reloaded with the
            // previous image so that its fade-out shows it. On step 0 it keeps whatever it already
            // holds.
            if (_BGSort < randomIndex.Length && _BGSort > 0)
            {
                int preIndex = randomIndex[_BGSort - 1];
                // The 0-based shuffled index becomes a 1-based two-digit suffix: index 4 loads the
                // file ending in Loading_05.
                string strPreIndex = string.Format("{0:D2}", (preIndex + 1));
                backBuffer2.mainTexture = cResMgr.OnLoad<Texture>(preStr + strPreIndex);
            }

            int index = randomIndex[_BGSort];

            string strIndex = string.Format("{0:D2}", (index + 1));
            backBuffer1.mainTexture = cResMgr.OnLoad<Texture>(preStr + strIndex);

            // Both fades last 1 s. The outgoing texture goes to alpha 0 and the incoming one to
            // alpha 1.
            SetFadeImage(backBuffer2.gameObject, 1f, 0f);
            SetFadeImage(backBuffer1.gameObject, 1f, 1f);

            _BGSort++;
            // After the last image of a cycle a new shuffle starts the next cycle, so one image
            // can show twice in a row across the boundary.
            if (_BGSort >= randomIndex.Length)
            {
                randomIndex = GetRandomIndexList(m_MaxBGCount);
                _BGSort = 0;
            }

            // Each image stays for 10 s before the next cross-fade.
            yield return new WaitForSeconds(10f);
        }
    }

    private IEnumerator RandomChangeTip()
    {
        List<string> tipList = GetTipList();

        int[] randomIndex = GetRandomIndexList(tipList.Count);

        int tipCount = 0;
        while (true)
        {
            // Tips follow a shuffled order that is reshuffled after each full pass, and a new one
            // is shown every 5 s.
            int index = randomIndex[tipCount];
            string keyValue = tipList[index];
            string tipStr = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", keyValue);

            _TipLabel.text = tipStr;

            tipCount++;
            if (tipCount >= randomIndex.Length)
            {
                tipCount = 0;
                randomIndex = GetRandomIndexList(tipList.Count);
            }

            if (CSUtils.IsDebug() == true)
            {
                Debug.Log(tipStr);
            }

            yield return new WaitForSeconds(5f);
        }
    }

    private List<string> GetTipList()
    {
        List<string> tipList = new List<string>();

        CSVStream m_cCsvTable = CSVDataParser.Instance.GetCSVTable("MessageSystem");
        if (m_cCsvTable != null)
        {
            // 모든 key값을 구한다.
            List<string> keyList = m_cCsvTable.GetKeyList();
            int keyCount = keyList.Count;

            for (int index = 0; index < keyCount; index++)
            {
                string keyValue = keyList[index];

                string typeValue = m_cCsvTable.GetStringData(keyValue, "MESGS_TYPE");

                // Only rows whose MESGS_TYPE reads exactly "10" count as tips. A missing table
                // gives an empty list.
                if (typeValue == "10")
                {
                    tipList.Add(keyValue);
                }
            }
        }

        return tipList;
    }

    private int[] GetRandomIndexList(int length)
    {
        // A length of 0 gives an empty array.
        int[] randomIndex = new int[length];
        for (int index = 0; index < length; index++)
        {
            randomIndex[index] = index;
        }

        // Each pass swaps slot index with a random slot from 0 to length-1, since the integer
        // Random.Range excludes its upper bound. Because only swaps are made, the result is always
        // a permutation: for length 3, {0,1,2} might become {2,0,1}, with each value appearing
        // once.
        for (int index = 0, indexCount = length; index < indexCount; index++)
        {
            int randomValue = UnityEngine.Random.Range(0, length);
            int preValue = randomIndex[index];
            randomIndex[index] = randomIndex[randomValue];
            randomIndex[randomValue] = preValue;
        }

        return randomIndex;
    }
}
