using System.Collections;
using System.Collections.Generic;
using UnityEngine;


#if MIGRATION_NGUI


public class CSS2_2 : UIManager2
{
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }


    
    #region MonoBehaviour
    protected override void OnDestroy()
    {
        Release();

        StopCoroutine("OnUpdateProgress");
        StopCoroutine("OnUpdateProgressLabel");
    }
    #endregion // MonoBehaviour

    #region Override Method

    protected override void InitUIManager()
    {
        InitButtonHandler();
    }
 

    private void InitButtonHandler()
    {
        EventButtonAdder("s2_2_1_0_0_BG", "OnClickCancelBtn");
    }
    #endregion // Override Method





    #region Button Event
    private void OnClickCancelBtn()
    {
        MsgSystem2.Instance.OnMessage("SYS_DOWNLOAD_CANCEL", 0, 0, null, null, null); 
    }
    #endregion // Button Event

    #region Bar

    IEnumerator OnUpdateProgressLabel()
    {
        GameObject labelObj = GetGameObject("s2_2_1_1_Label");
        UILabel label = labelObj.GetComponent<UILabel>();

        float progressValue = 0;
        label.text = "0%";

        WaitForSeconds wait = new WaitForSeconds(0.5f);

        while (true)
        {
            progressValue = ((float)TSingleton<CSBundleManager>.Instance.CurrentDownloadedSize / (float)TSingleton<CSBundleManager>.Instance._totalSize);
            label.text = (int)(progressValue * 100) + "%";

            if (progressValue >= 1f)
            {
                break;
            }
            yield return wait;
        }

        yield return null;

        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    IEnumerator OnUpdateProgress()
    {
        GameObject sprObj = GetGameObject("s2_2_1_0_1_FG");
        UISprite sprite = sprObj.GetComponent<UISprite>();
    
        float interval = 0.1f;
        sprite.fillAmount = 0;
        sprite.invert = false;

        WaitForSeconds wait = new WaitForSeconds(0.05f);

        while ( true )
        {
            sprite.fillAmount += interval;
            if (sprite.fillAmount >= 1f)
            {
                interval = -interval;
                sprite.invert = true;
            }
            else if (sprite.fillAmount <= 0f)
            {
                interval = -interval;
                sprite.invert = false;
            }

            yield return wait;
        }
    }



    #endregion // Bar





    #region Public
    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
        StartCoroutine("OnUpdateProgress");
        StartCoroutine("OnUpdateProgressLabel");
    }
    #endregion // Public
}
#endif
