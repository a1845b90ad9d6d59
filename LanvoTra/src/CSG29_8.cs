/*
 * Runs a coupon entry window. InitUIManager registers text providers for the background, title,
 * guide and button labels, binds the gain button and caches the input field. When the button is
 * clicked, the typed code is read from that cached field, the field is cleared, the button is
 * disabled and the code is sent with CSGameConnector.RequestUseCoupon. The button stays disabled
 * until something calls the public SetButtonActive(true), which nothing in this class does.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG29_8: UIManager2 
{
    /// <summary>
    /// Set in InitUIManager from the g29_8_1_1_1_Input object, so it is null until then; it also
    /// stays null if that object has no UIInput, and then clicks do nothing.
    /// </summary>
    private UIInput mInput;

    #region 베이스 메소드
    public CSG29_8()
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
        // Each entry maps a control name to a method that returns a value and its type (image or
        // string) for that control, so the keys must match the UI object names exactly.
        SpecialControlHandler.Add("g29_8_0_0_0_BG", this.Onxxx_g29_8_0_0_0_BG);
        SpecialControlHandler.Add("g29_8_1_1_0_Label", this.Onxxx_g29_8_1_1_0_Label);
        SpecialControlHandler.Add("g29_8_1_1_1_0_Label", this.Onxxx_g29_8_1_1_1_0_Label);
        SpecialControlHandler.Add("g29_8_1_2_0_Name", this.Onxxx_g29_8_1_2_0_Name);

        InitButtonHandler();

        mInput = GetUIGameObject("g29_8_1_1_1_Input").GetComponent<UIInput>();
    }
    //----------------------------------------------------------------------
    // 뒤로가기 버튼
    //----------------------------------------------------------------------
    public override void OnBackButton()
    {
        // Removes the g29_1 window before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
        base.OnBackButton();
    }
    //---------------------------------------------------------------------- 
    // 버튼 초기화
    //----------------------------------------------------------------------
    protected void InitButtonHandler()
    {
        // The handler is given by its method name as a string, so renaming OnClick_GainBtn needs
        // the same change here.
        EventButtonAdder("g29_8_1_2_GainBtn", "OnClick_GainBtn"); //쿠폰 사용 버튼

    }
    #endregion

    #region 핸들러 함수
    private void OnClick_GainBtn()
    {
        if (mInput == null)
            return;

        // The code is read before the field is cleared; swapping these two lines would send an
        // empty string.
        string couponCode = mInput.value;
        mInput.value = string.Empty;

        // The button is disabled before the request is sent, so repeated clicks cannot send the
        // same code again; turning it back on is left to callers of SetButtonActive.
        SetButtonActive(false);        
        CSGameConnector.Instance.RequestUseCoupon(couponCode);
    }
    #endregion



    #region 컨트롤에 속성 셋팅
    // 배경 이미지
    private string Onxxx_g29_8_0_0_0_BG( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        // ImageName marks the returned text as an image name, and the key is returned as is rather
        // than passed through GetLocalString like the labels below.
        a_ResultType = ScriptNameType.ImageName;
        string sResult = string.Empty;
        sResult = "LOCALIZE_SpecialMarket_1004";
        return sResult;
    }

    // 제목
    private string Onxxx_g29_8_1_1_0_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;
        string sResult = string.Empty;
        sResult = CSUtils.GetLocalString ("CSG29_8__2");
        return sResult;
    }


    // 안내 문구
    private string Onxxx_g29_8_1_1_1_0_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;
        string sResult = string.Empty;
        sResult = CSUtils.GetLocalString ("CSG29_8__3");
        return sResult;
    }

    // 버튼 이름
    private string Onxxx_g29_8_1_2_0_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par ) 
    {
        a_ResultType = ScriptNameType.StringName;
        string sResult = string.Empty;
        sResult = CSUtils.GetLocalString ("CSG29_8__4");
        return sResult;
    }

    public void SetButtonActive(bool isActive)
    {
        // Looks the button up by name on every call instead of caching it, and does nothing if the
        // object or its UIButton is missing.
        Transform tf = GetUIGameObject("g29_8_1_2_GainBtn");
        if (tf == null)
            return;

        UIButton btn = tf.GetComponent<UIButton>();
        if (btn == null)
            return;

        btn.isEnabled = isActive;
    }
    #endregion

}
