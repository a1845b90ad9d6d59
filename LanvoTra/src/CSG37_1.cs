/*
 * Shows a support window that writes a bug report e-mail. InitUIManager registers text providers
 * for the labels, plus a provider that fills the category popup with four localized entries and
 * selects the first one. OnChangeCategory copies the popup's current text into mCategoryStr. The
 * confirm button combines that category with player and device data, builds a mailto: URL with an
 * escaped subject and body, passes it to Application.OpenURL and then deletes this window. Both
 * close buttons only delete the window by its own name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class CSG37_1 : UIManager2 
{
    /// <summary>
    /// Holds the text of the selected category item and is written only by OnChangeCategory; until
    /// that runs it is empty, and the empty value still goes into the subject and body.
    /// </summary>
    private string mCategoryStr = string.Empty;


    #region 베이스 메소드
    public CSG37_1()
    {

    }
    //----------------------------------------------------------------------
    // 소멸
    //---------------------------------------------------------------------- 
    protected override void OnDestroy()
    {
        Release();
    }      
    //--------------------------------------------------------------------
    // Unity 상에서 UI컨트롤 이름은 반드시 규칙에 의거하여 작성되어있어야 되며, 컨트롤 타입에 따라, 각각의 "이벤트 핸들러"가 상이함(Button, List, Input Box ...)
    //--------------------------------------------------------------------
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g37_1_1_0_1_Label", this.Onxxx_g37_1_1_0_1_Label);      // 제목
        SpecialControlHandler.Add("g37_1_1_1_0_Label", this.Onxxx_g37_1_1_1_0_Label);      // 확인 버튼
        SpecialControlHandler.Add("g37_1_1_4_1_Label", this.Onxxx_g37_1_1_4_1_Label);      // 카테고리
        SpecialControlHandler.Add("g37_1_1_5_1_Label", this.Onxxx_g37_1_1_5_1_Label);      // 레이블1
        SpecialControlHandler.Add("g37_1_1_5_3_0_Label", this.Onxxx_g37_1_1_5_3_0_Label);    // 레이블
        SpecialControlHandler.Add("g37_1_1_6_0_Label", this.Onxxx_g37_1_1_6_0_Label);      // 메일 닫기 버튼
        // This provider fills the popup items instead of returning text, so it is registered under
        // the popup control's own name.
        SpecialControlHandler.Add("g37_1_1_4_2_Category", this.Onxxx_g37_1_1_4_2_Category);
        SpecialControlHandler.Add("g37_1_1_4_2_0_Label", this.Onxxx_g37_1_1_4_2_0_Label);

        InitButtonHandler();
        InitPopupListHandler();
    }
    //---------------------------------------------------------------------- 
    // 버튼 초기화
    //----------------------------------------------------------------------
    protected void InitButtonHandler()
    {
        EventButtonAdder("g37_1_1_1_Btn", "OnClick_ConfirmBtn");
        EventButtonAdder("g37_1_1_2_Btn", "OnClick_CloseBtn");
        EventButtonAdder("g37_1_1_6_Btn", "OnClick_CloseBtn");
    }
    //---------------------------------------------------------------------- 
    // 팝업 리스트 초기화
    //----------------------------------------------------------------------
    protected void InitPopupListHandler()
    {
        // Like the button bindings, the handler is named by a string that must stay equal to
        // OnChangeCategory.
        EventPopupListAdder("g37_1_1_4_2_Category", "OnChangeCategory");
    }
    #endregion

    #region 핸들러 함수

    private void OnClick_CloseBtn()
    {
        // name is this component's GameObject name, so the window deletes itself; both
        // g37_1_1_2_Btn and g37_1_1_6_Btn come here.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    private void OnClick_ConfirmBtn()
    {
        long myAID = CSPlayer.Instance.GetMyAID();
        long myGender = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)(enPlayerInfoEx.Gender));

        // 받을 주소
        string toAddr = CSUtils.GetLocalString("CSG37_1__Mail");

        // 모바일 모델 기종, ...
        StringBuilder sb = new StringBuilder();
        // Model, OS and app version are joined by newlines, with none after the version, and
        // become the last format argument.
        sb.AppendLine(SystemInfo.deviceModel);
        sb.AppendLine(SystemInfo.operatingSystem);
        sb.Append(UnityEngine.Application.version);

        string subject = CSUtils.GetLocalString("CSG37_1__Title");        
        string strBody = CSUtils.GetLocalString("CSG37_1__9");                
        string body = string.Empty;
         
        // CSG37_1__9 is also the fourth popup entry, and both sides come from GetLocalString, so
        // picking that entry selects the Body2 template while the other three use Body1.
        if (mCategoryStr == strBody)
        {
            body = CSUtils.GetLocalString("CSG37_1__Body2");
        }
        else
        {
            body = CSUtils.GetLocalString("CSG37_1__Body1");
        }
        // The template gets six arguments: {0} category, {1} server name, {2} player name, {3} the
        // gender value as digits, {4} myAID, {5} device text; a placeholder above {5} would make
        // string.Format throw.
        body = string.Format(body, mCategoryStr, GlobalConfig.Instance.CurGameServerName, CSUsersInfo.Instance.GetPlayerName(myAID), myGender, myAID, sb.ToString());


        // Only the address, subject and body pieces are escaped; the mailto:, ?subject= and &body=
        // separators are added raw so the URL keeps its structure.
        StringBuilder stbEmail = new StringBuilder();
        stbEmail.Append("mailto:");
        stbEmail.Append(EscapeURL(toAddr));
        stbEmail.Append("?subject=");
        stbEmail.Append(EscapeURL(subject));
        // The subject runs title, category, " : " and player name together with no separator
        // between title and category; the escaped " : " becomes %20%3A%20.
        stbEmail.Append(EscapeURL(mCategoryStr));
        stbEmail.Append(EscapeURL(" : "));
        stbEmail.Append(EscapeURL(CSUsersInfo.Instance.GetPlayerName(myAID)));
        stbEmail.Append("&body=");
        stbEmail.Append(EscapeURL(body));

        // The window is deleted right after OpenURL returns, whether or not a mail app opened.
        Application.OpenURL(stbEmail.ToString());
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    private string EscapeURL(string url)
    {
        // EscapeDataString percent-encodes spaces as %20 and line breaks as %0A or %0D%0A, which
        // mail clients decode back, and it throws on a null argument.
        return System.Uri.EscapeDataString(url);
    }
    private void OnChangeCategory( GameObject a_GO )
    {
        UIContents cont = a_GO.GetComponent<UIContents>();
        long unKeyValue = cont.GetKeyValue();

        UIPopupList list = a_GO.GetComponent<UIPopupList>();
        // Only the displayed text of the selection is kept, which is what OnClick_ConfirmBtn
        // compares and formats.
        string strValue = list.value;

        mCategoryStr = strValue;
    }
    #endregion

    #region 컨트롤에 속성 셋팅
    ///////////// 제목
    private string Onxxx_g37_1_1_0_1_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;
        szResult = CSUtils.GetLocalString("CSG37_1__5");        // 게임내 물어보기

        return szResult;
    }

    ///////////// 확인 버튼
    private string Onxxx_g37_1_1_1_0_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;
        szResult = CSUtils.GetLocalString("CSG37_1__16");        // 확인

        return szResult;
    }

    ///////////// 카테고리
    private string Onxxx_g37_1_1_4_1_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;
        szResult = CSUtils.GetLocalString("CSG37_1__10");       // 카테고리

        return szResult;
    }

    ///////////// 레이블1
    private string Onxxx_g37_1_1_5_1_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;
        szResult = CSUtils.GetLocalString("CSG37_1__11");        // 1:1고객센터

        return szResult;
    }

    ///////////// 레이블
    private string Onxxx_g37_1_1_5_3_0_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;

        // Four localized lines are joined with newlines, and the last one has no trailing newline.
        System.Text.StringBuilder sbStr = new System.Text.StringBuilder();
        sbStr.AppendLine (CSUtils.GetLocalString("CSG37_1__12"));
        sbStr.AppendLine (CSUtils.GetLocalString("CSG37_1__13"));
        sbStr.AppendLine (CSUtils.GetLocalString("CSG37_1__14"));
        sbStr.Append (CSUtils.GetLocalString("CSG37_1__15"));


        szResult = sbStr.ToString();

        return szResult;

    }

    ///////////// 닫기 버튼
    private string Onxxx_g37_1_1_6_0_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string szResult = string.Empty;
        szResult = CSUtils.GetLocalString("CSG37_1__17");        // 닫기

        return szResult;
    }

    ///////////// 카테고리 팝업 문자열 설정
    private string Onxxx_g37_1_1_4_2_Category( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        // None with an empty string means no text is applied; the work is done directly on the
        // popup component.
        a_ResultType = ScriptNameType.None;

        string szResult = string.Empty;

        UIPopupList comp = a_GO.GetComponent<UIPopupList>();
        if(comp) 
        {
            // Clearing first keeps the list from collecting duplicate entries if this provider
            // runs more than once.
            comp.Clear();

            //팝업 리스트(카테고리)에 문자열 삽입 (버그 리포트 항목)
            comp.AddItem(CSUtils.GetLocalString("CSG37_1__6"));         // 게임 접속장애
            comp.AddItem(CSUtils.GetLocalString("CSG37_1__7"));         // 아이템 지급장애
            comp.AddItem(CSUtils.GetLocalString("CSG37_1__8"));         // 마켓 결제장애
            // After the four entries are added, the first is selected with NGUI's notify flag set
            // to true, so change listeners can run and set mCategoryStr without any user input.
            comp.AddItem(CSUtils.GetLocalString("CSG37_1__9"));         // 기타 버그리포트

            // 항목이 존재하는 경우에만
            if(comp.items.Count > 0)  
            {
                // 리스트의 첫번째 항목 설정
                comp.Set(comp.items[0], true);           
            }
        }

        return szResult;
    }

    ///////////// 카테고리 팝업 리스트
    private string Onxxx_g37_1_1_4_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns an empty string with None, so this provider applies nothing to the label inside
        // the popup.
        a_ResultType = ScriptNameType.None;
        string szResult = string.Empty;

        return szResult;
    }
    #endregion


    #region SetUI
    public void InitUI()
    {
    }
    #endregion
}
