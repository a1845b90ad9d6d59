using System.Collections.Generic;
using UnityEngine;


#if MIGRATION_NGUI
public class CSS2_1 : UIManager2
{
    private float m_FadeTime = 1f;
    private float m_LoopTime = 1.0f;



    #region MonoBehaviour

    protected override void OnDestroy()
    {
        Release();
    }

    #endregion // MonoBehaviour



    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s2_1_1_1_Type", Onxxx_s2_1_1_1_Type);
        SpecialControlHandler.Add("s2_1_1_1_0_BG", Onxxx_s2_1_1_1_0_BG);
        SpecialControlHandler.Add("s2_1_1_1_1_Icon", Onxxx_s2_1_1_1_1_Icon);
        SpecialControlHandler.Add("s2_1_1_2_Type", Onxxx_s2_1_1_2_Type);
        SpecialControlHandler.Add("s2_1_1_2_0_BG", Onxxx_s2_1_1_2_0_BG);
    }
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    private string Onxxx_s2_1_1_1_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        CSEnum.LOADING.WINDOW_TYPE winType = (CSEnum.LOADING.WINDOW_TYPE)((int)a_KeyName);
        if (winType == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    private string Onxxx_s2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string ret = CSReadOnly.DEF_NAME_UI_1072;

        CSEnum.LOADING.WINDOW_TYPE winType = (CSEnum.LOADING.WINDOW_TYPE)((int)a_KeyName);
        if (winType == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            CSEnum.LOADING.ACTION_TYPE actType = (CSEnum.LOADING.ACTION_TYPE)((int)a_KeyValue);
            if (actType == CSEnum.LOADING.ACTION_TYPE.FADE_IN)
            {
                LeanTween.alpha(a_GO, 0f, 0.0f);
                LeanTween.alpha(a_GO, 1f, m_FadeTime);
            }
            else if (actType == CSEnum.LOADING.ACTION_TYPE.FADE_OUT)
            {
                LeanTween.alpha(a_GO, 1f, 0.0f);
                LeanTween.alpha(a_GO, 0f, m_FadeTime);
            }
        }

        return ret;
    }

    private string Onxxx_s2_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string ret = CSReadOnly.DEF_NAME_UI_1332;

        CSEnum.LOADING.WINDOW_TYPE winType = (CSEnum.LOADING.WINDOW_TYPE)((int)a_KeyName);
        if (winType == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            LeanTween.rotateZ(a_GO, -720f, m_LoopTime).setRepeat(-1);
        }

        return ret;
    }

    private string Onxxx_s2_1_1_2_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        CSEnum.LOADING.WINDOW_TYPE winType = (CSEnum.LOADING.WINDOW_TYPE)((int)a_KeyName);
        if (winType == CSEnum.LOADING.WINDOW_TYPE.BG_BASE
            || winType == CSEnum.LOADING.WINDOW_TYPE.BG_RANDOM)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    private string Onxxx_s2_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string ret = CSReadOnly.DEF_NAME_UI_1072;

        CSEnum.LOADING.WINDOW_TYPE winType = (CSEnum.LOADING.WINDOW_TYPE)((int)a_KeyName);
        if (winType == CSEnum.LOADING.WINDOW_TYPE.BG_BASE
            || winType == CSEnum.LOADING.WINDOW_TYPE.BG_RANDOM)
        {
            CSEnum.LOADING.ACTION_TYPE actType = (CSEnum.LOADING.ACTION_TYPE)((int)a_KeyValue);
            if (actType == CSEnum.LOADING.ACTION_TYPE.FADE_IN)
            {
                LeanTween.alpha(a_GO, 0f, 0.0f);
                LeanTween.alpha(a_GO, 1f, m_FadeTime);
            }
            else if (actType == CSEnum.LOADING.ACTION_TYPE.FADE_OUT)
            {
                LeanTween.alpha(a_GO, 1f, 0.0f);
                LeanTween.alpha(a_GO, 0f, m_FadeTime);
            }
        }

        return ret;
    }

    private void OnReset()
    {
        m_FadeTime = 1f;
        m_LoopTime = 1.0f;
    }

    public void OnOpenUI(CSEnum.LOADING.WINDOW_TYPE a_WinType, CSEnum.LOADING.ACTION_TYPE a_ActType, float a_FadeTime = 0f)
    {
        m_FadeTime = a_FadeTime;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, (int)a_WinType, (int)a_ActType, this.gameObject.name);
    }

    public void OnCloseUI()
    {
        OnReset();
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }
}
#endif
