/*
 * Builds the text for a guild skill use popup and handles its two buttons. InitUIManager registers
 * string-producing handlers in SpecialControlHandler, keyed by control name; each handler sets
 * resultType to StringName, and the skill-dependent ones read the skill id from keyValue. The use
 * button reads the skill id from the clicked button's UIContents and asks GuildManager to use that
 * skill. It then refreshes the g1_30 window's timer if that window is open, and deletes this
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG1_32 : UIManager2
{
    #region overrides
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Base initialisation runs before any handlers are added to SpecialControlHandler.
        base.InitUIManager();

        SpecialControlHandler.Add("g1_32_1_0_0_Label", Onxxx_TitleLabel);
        // Each key is a control name in this prefab, and the handler builds that control's text;
        // the three skill labels depend on keyValue, while the others only return fixed local
        // strings.
        SpecialControlHandler.Add("g1_32_1_2_PriceLabel", Onxxx_g1_31_1_2_PriceLabel);
        SpecialControlHandler.Add("g1_32_1_3_Label", Onxxx_g1_31_1_3_Label);
        SpecialControlHandler.Add("g1_32_1_4_DescLabel", Onxxx_g1_31_1_4_DescLabel);
        SpecialControlHandler.Add("g1_32_1_5_0_Label", Onxxx_UpgradeBtnLabel);
        SpecialControlHandler.Add("g1_32_1_6_0_Label", Onxxx_CancelBtnLabel);

        InitButtonHandler();
    }
    #endregion overrides




    #region button event
    private void InitButtonHandler()
    {
        EventButtonAdder("g1_32_1_6_Btn", "OnClick_CloseBtn");
        // This variant passes the clicked GameObject to the handler, which is how OnClick_UseBtn
        // gets at its UIContents; the handler is named by string, so the string must match the
        // method name.
        EventButtonAdder_ParamGameObject("g1_32_1_5_Btn", "OnClick_UseBtn");
    }
    
		
    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;

	
		Name = CSUtils.GetLocalString("CSG1_32__1");		
        return Name;
    }


    string Onxxx_UpgradeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;

	
		Name = CSUtils.GetLocalString("CSG1_32__2");
        return Name;
    }

    string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;


		Name = CSUtils.GetLocalString("CSG1_32__3");
        return Name;
    }

    string Onxxx_g1_31_1_2_PriceLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 레벨업 한번에 필요한 문파 공헌도를 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;

        // A keyValue of zero or less leaves the label empty.
        if (keyValue > 0)
        {
            // Example: if GLDSKL_REQ_PRES for this skill row is 500, the label becomes "500", then
            // the gold colour code in brackets, then the CSG1_32__4 local string.
            long reqValue = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", keyValue);
            Name = Name + reqValue;
            Name = Name + "[" + CSReadOnly.COLOR_HEX_GOLD_BRIGHT + "]";
            Name += CSUtils.GetLocalString("CSG1_32__4");
        }

        return Name;
    }

    string Onxxx_g1_31_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 문파 기술 명칭을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            // The skill name is followed directly by the CSG1_32__5 local string.
            Name = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", keyValue);
            Name += CSUtils.GetLocalString("CSG1_32__5");
        }
        return Name;
    }

    string Onxxx_g1_31_1_4_DescLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 문파 기술 설명을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            // Produces two lines, for example "Lv.3" then "-" followed by the GLDSKL_DESC text on
            // the next line.
            long lv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", keyValue);
            string desc = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue);
            Name = "Lv." + lv;
            Name = Name + "\n-" + desc;
        }
        return Name;
    }

    void OnClick_CloseBtn()
    {
        OnBackButton();
    }

    void OnClick_UseBtn(GameObject go)
    {
        UIContents contents;
        contents = go.GetComponent<UIContents>();
        // The skill to use is the key value of the UIContents on the clicked button.
        long skillID = contents.GetKeyValue();

        LanvoTra.PlayerData.GuildManager.Instance.ActUseGuildSkill(skillID);

        // 문파창의 타이머도 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30") == true)
        {
            // The cast assumes the manager registered as "g1_30" is a CSG1_30.
            CSG1_30 csG1_30 = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");
            csG1_30.UpdateSkillTimer(skillID);

            // The GuildSkillUseBtn notice on g1_30 is turned off through OnAdd with false, and
            // only when it is currently set.
            if (TSingleton<CSNoticeWrapper>.Instance.IsNotice("g1_30", "GuildSkillUseBtn") == true)
            {
                TSingleton<CSNoticeWrapper>.Instance.OnAdd("g1_30", "GuildSkillUseBtn", false);
            }
        }

        // The popup deletes itself by GameObject name after every use, whether or not g1_30 was
        // open.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
    }
    #endregion button event
}
