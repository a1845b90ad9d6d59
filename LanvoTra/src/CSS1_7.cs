/*
 * Shows incoming chat text in a bubble that hides itself after 30 seconds, and each new message
 * restarts that timer. While the bubble is visible, UpdatePosition runs every 0.2 seconds. It
 * places and sizes the bubble for battle or non-battle screens, hides the close button in battle
 * and shows an ellipsis when the text is wider than the panel. The close button sets isAvailable
 * to false, so messages are ignored for five seconds. Disabling the object deletes the s1_3 to
 * s1_6 popups and hides the bubble.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

#region CSS1_7

public class CSS1_7 : UIManager2
{
    GameObject mChatWindow;
    UIPanel mLabelPanel;
    UILabel mEllipsis;
    UILabel mChatLabel;
    UILabel mEmoticonLabel;
    Transform m_HighGrade;
    Transform mCloseBtn;

    bool isAvailable = true;

    public void OnDisable()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_3");
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_4");
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_5");
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_6");

        SetActiveWindow(false);
    }

    /// <summary>
    /// Coroutines stop when the object is disabled, so a pending close-button block starts its
    /// five seconds again here.
    /// </summary>
    public void OnEnable()
    {
        if (isAvailable == false)
        {
            StartCoroutine(AutoAvailable());
        }
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        InitButtonHandler();

        // These lookups use the result directly, so each named control must exist. Later methods
        // use these fields without null checks.
        mChatWindow = GetUIGameObject("s1_7_0_Center").gameObject;
        mLabelPanel = GetUIGameObject("s1_7_0_1_LabelPanel").GetComponent<UIPanel>();
        mEllipsis = GetUIGameObject("s1_7_0_0_Ellipsis").GetComponent<UILabel>();
        mChatLabel = GetUIGameObject("s1_7_0_1_0_Label").GetComponent<UILabel>();
        mEmoticonLabel = GetUIGameObject("s1_7_0_1_1_Label").GetComponent<UILabel>();
        m_HighGrade = GetUIGameObject("s1_7_0_3_Deco").GetComponent<Transform>();
        mCloseBtn = GetUIGameObject("s1_7_0_2_CloseBtn").transform;
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s1_7_0_Center", "OnClickBG");
        EventButtonAdder("s1_7_0_2_CloseBtn", "OnClickDeactive");
    }

    private void OnClickDeactive()
    {
        isAvailable = false;

        SetActiveWindow(false);

        StartCoroutine(AutoAvailable());
    }

    /// <summary>
    /// Unlike the close button, this leaves isAvailable unchanged, so new messages still show. It
    /// hides the bubble and opens the full chat UI.
    /// </summary>
    private void OnClickBG()
    {
        SetActiveWindow(false);

        StartCoroutine(AutoAvailable());

        CSChatManager.Instance.Set_Active_ChatUI(true);
    }

    /// <summary>
    /// UpdatePosition is started and stopped by name because Unity's StopCoroutine(string) only
    /// stops coroutines that were started with the string form.
    /// </summary>
    public void SetActiveWindow(bool isActive)
    {
        if (mChatWindow != null)
        {
            mChatWindow.SetActive(isActive);

            if (isActive)
            {
                StartCoroutine("UpdatePosition");
            }
            else
            {
                StopCoroutine("UpdatePosition");
            }
        }
    }

    public bool IsActive()
    {
        if (mChatWindow == null)
        {
            return false;
        }

        return mChatWindow.activeInHierarchy;
    }

    /// <summary>
    /// Messages are dropped while isAvailable is false. The same text goes to both labels.
    /// AutoDeactive is stopped and restarted so that the 30-second hide counts from the latest
    /// message.
    /// </summary>
    public void UpdateChatLabel(string str)
    {
        if (isAvailable == true)
        {
            SetActiveWindow(true);
            
            mChatLabel.text = str;
            mEmoticonLabel.text = str;

            m_HighGrade.gameObject.SetActive(false);
            
            StopCoroutine("AutoDeactive");
            StartCoroutine("AutoDeactive");
        }
    }

    IEnumerator AutoAvailable()
    {
        yield return new WaitForSeconds(5.0f);

        isAvailable = true;
    }


    IEnumerator AutoDeactive()
    {
        yield return new WaitForSeconds(30.0f);

        SetActiveWindow(false);
    }

    IEnumerator UpdatePosition()
    {
        WaitForSeconds wait = new WaitForSeconds(0.2f);

        while (true)
        {
            SetPosition();
            SetCloseBtn();
            SetEllipse();

            yield return wait;
        }
    }

    /// <summary>
    /// In battle the window ends at (424, 220) with width 300, because the second assignment
    /// replaces the first. Outside battle it goes to (470, 200) with width 386. Without a UISprite
    /// nothing moves.
    /// </summary>
    void SetPosition()
    {
        Transform transform = mChatWindow.transform;

        UISprite sprite = mChatWindow.GetComponent<UISprite>();
        if (sprite == null)
        {
            return;
        }

        if (CSBattleObjectMgr.Instance.IsBattleStarted == true)
        {
            transform.localPosition = new Vector3(53f, -6f, 0);
            transform.localPosition = new Vector3(424f, 220f, 0);

            sprite.width = 300;
        }
        else
        {
            transform.localPosition = new Vector3(470f, 200f, 0);
            sprite.width = 386;
        }
    }

    void SetCloseBtn()
    {
        if (CSBattleObjectMgr.Instance.IsBattleStarted == true)
        {
            // Scale 0 hides the button during battle while the object stays active.
            mCloseBtn.localScale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            mCloseBtn.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows '...' when the printed text is wider than the panel; for example, text 340 wide in a
    /// 300-wide panel gets the ellipsis.
    /// </summary>
    void SetEllipse()
    {
        float maxWidth = mLabelPanel.width;
        float currWidth = mChatLabel.printedSize.x;

        if (currWidth > maxWidth)
        {
            mEllipsis.text = "...";
        }
        else
        {
            mEllipsis.text = string.Empty;
        }
    }
}
#endregion
