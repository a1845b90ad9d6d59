/*
 * Drives a detail popup for one special-mission group: OnMsg2 stores the group id,
 * UpdateGridControls fills the mission grid with that group's mission TIDs, and handlers
 * registered in InitUIManager return an image name or text for each named control. Each grid row
 * uses its list index as key and keeps a mission TID in par1. Row handlers read that TID back by
 * row key and ask the player nation data for reward type, TID, amount and completion for one of
 * four reward columns (GROUP01 to GROUP04). The gain button either requests the pending
 * conditional reward from the server or starts a purchase, depending on whether the group's reward
 * is active. Pressing a reward icon opens a detail popup chosen by reward type, and releasing it
 * closes any such popup that is open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;


//===========================================================
// <T>특수임무 상세 팝업 스크립트</T>
//===========================================================
public class CSG29_7 : UIManager2
{
    /// <summary>
    /// Builder of the mission grid, set the first time UpdateGridControls sees that grid. Until
    /// then it is null, and every row handler and the mask leave their control empty or untouched.
    /// </summary>
    private NGUIGridBuilder                 m_GridBuilder           = null;             // 특수임무 미션 리스트 그리드 빌더
    /// <summary>
    /// Group id shown by the popup. It starts at CSReadOnly.DEF_INIT_VALUE and is overwritten by
    /// every message in OnMsg2. The grid fill, the gain button click, the price label and the
    /// completion mask all read it, so a message must have set it before the grid is built.
    /// </summary>
    private long                            m_SelectGID             = CSReadOnly.DEF_INIT_VALUE;      // 선택 GID

    /// <summary>
    /// 소멸자.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Binds each control name to the handler that returns its content, then wires the gain button
    /// click. Each row has four reward slots, and each slot gets a RarityBG, an Icon and an Amount
    /// handler. The slot's digit in the control name matches the column (GROUP01 to GROUP04) that
    /// the handler passes on.
    /// </summary>
    protected override void InitUIManager()
    {
    // ++
    // - 특수임무 공통
        // 특수임무 배너 BG
        SpecialControlHandler.Add("g29_7_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_0_BG));
        // 특수임무 배너 타이틀
        SpecialControlHandler.Add("g29_7_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_1_Title));
        // 특수임무 획득 타입 버튼
        SpecialControlHandler.Add("g29_7_1_1_2_GainBtn", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_2_GainBtn));
        // 특수임무 획득 타입 텍스트
        SpecialControlHandler.Add("g29_7_1_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_2_1_Name));
        // 특수임무 내용
        SpecialControlHandler.Add("g29_7_1_1_3_Desc", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_3_Desc));
        // 특수임무 기간
        SpecialControlHandler.Add("g29_7_1_1_4_Date", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_4_Date));

    // ++
    // - 미션 리스트
        // 미션 성공 마스크
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_2_Mask", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_2_Mask));
        // 미션 성공 텍스트
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_2_2_Label", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_2_2_Label));
        // 미션 텍스트(미션, miss)
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_3_Name", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_3_Name));
        // 보상 레어도 BG
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_1_RarityBG));
        // The remaining three slots use the same rarity handler shape and differ only in the slot
        // digit of the control name.
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_1_RarityBG));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_1_RarityBG));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_1_RarityBG));
        // 보상 아이콘
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_2_Icon));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_2_Icon));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_2_Icon));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_2_Icon));
        // 보상 갯수
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_3_Amount));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_3_Amount));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_3_Amount));
        SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_3_Amount));

        // The click handler is added after all content handlers are registered.
        InitButtonHandler();
    }

    /// // ++
    /// <summary>
    /// UI 메시지 처리.
    /// </summary>
    public override void     OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // The group id is stored before the base call, so any handler that the base call reaches
        // already reads the new group.
        m_SelectGID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void   UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue) 
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the mission grid is filled here. The base call above handles every grid, including
        // this one.
        if (a_GO.name == "g29_7_2_1_1_1_Grid")
        {
            if (a_GridBuilder != null)
            {
                // If a builder was kept from an earlier fill, InitDataWithoutDelete is run on it
                // before the reference is replaced, so that rows from the previous group are not
                // carried over.
                if (m_GridBuilder != null)
                {
                    m_GridBuilder.InitDataWithoutDelete(this);
                }
                m_GridBuilder = a_GridBuilder;

                // 해당 특수임무에 해당하는 미션 리스트.
                List<long> specialMissionTIDList = GetSpecialMissionTIDList(m_SelectGID);                 

                // Rows get their list index as key and the mission TID as par1. For example, a
                // list [t0, t1, t2] gives keys 0, 1, 2 with par1 t0, t1, t2. Row handlers later
                // recover the TID with GetSortData_Par1((int)a_KeyValue). An empty list adds no
                // rows, but AddMakeTable still runs.
                for (int i = 0; i < specialMissionTIDList.Count; ++i)
                {
                    LanvoTra.SortingData2 SortData = new LanvoTra.SortingData2();
                    SortData.KeyValue = i;
                    SortData.par1 = specialMissionTIDList[i];

                    m_GridBuilder.AddData(i, SortData);
                }

                // The table is made only once every row has been added.
                m_GridBuilder.AddMakeTable(this, false);
            }
        }
    }

    /// <summary>
    /// 버튼을 누를 때 하는 처리.
    /// ex) 컨텍스트 처리
    /// </summary>
    public override void OnBackButton()
    {
        // Going back also deletes the g29_1 prefab before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
        base.OnBackButton();
    }

    // ++
    // [ 버튼 이벤트 함수 ]
    /// <summary>
    /// 버튼 이벤트 추가.
    /// </summary>
    protected void      InitButtonHandler()
    {
        // The click handler is named by a string, so renaming OnClick_g29_7_1_1_2_GainBtn requires
        // changing this literal as well.
        EventButtonAdder_ParamGameObject("g29_7_1_1_2_GainBtn", "OnClick_g29_7_1_1_2_GainBtn");
    }



    /// <summary>
    /// 특수임무 공통 - 획득 타입 버튼 클릭! (조건부 보상미수령 / 과금형 보상 받기)
    /// </summary>
    private void        OnClick_g29_7_1_1_2_GainBtn(GameObject a_GO)
    {
        //===========================================================
        // 해당 특수임무 그룹을 클라 저장에서 가져옴.
        bool isRewardActive = CSPlayer.Instance.GetPlayerNation().IsRewardActive(m_SelectGID);

        // An active reward means a conditional reward can be claimed. Otherwise the button starts
        // a paid purchase. The button state handler uses the same test on the control's key value
        // to decide whether the button is enabled.
        if (isRewardActive)
        {
            // 조건부 보상미수령 상태(보상 활성화).
            long gainSpecialMissinTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);

            // 특수임무 보상 획득.
            if (gainSpecialMissinTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The server request is sent only for a TID above DEF_INIT_VALUE. With no pending
                // TID, the click does nothing.
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(gainSpecialMissinTID);
            }
        }
        else
        {
            // 과금형 보상 받기.
            long gainBillID = 0;

            // Group 700 is mapped to bill 105, and every other group leaves the bill id at 0. The
            // price label below uses the same mapping, so the two must stay in step.
            if (m_SelectGID == 700L)
            {
                gainBillID = 105L;
            }

            TSingleton<SGBillingManager>.Instance.PurchaseStart(gainBillID);
            //===========================================================
        }
    }

    // ++
    /// <summary>
    /// 특수임무 배너 BG.
    /// </summary>
    private string      Onxxx_g29_7_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns the banner image name from the S_MISSION_BANNER_BG column of SpecialMission for
        // the key. A key of zero or less returns an empty name.
        a_ResultType    =   ScriptNameType.ImageName;
        string retValue = string.Empty;

        if (a_KeyValue > 0)
        {
            retValue = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
        }

        return retValue;
    }

    /// <summary>
    /// 특수임무 배너 타이틀.
    /// </summary>
    private string      Onxxx_g29_7_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns the intro text from the S_MISSION_INTRO column through GetKoreanName. A key of
        // zero or less returns an empty string.
        a_ResultType    =   ScriptNameType.StringName;
        string retValue = string.Empty;

        if (a_KeyValue > 0L)
        {
            // 로컬 텍스트 없음.
            retValue = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
        }

        return retValue;
    }

    /// <summary>
    /// 특수임무 타입별 버튼.
    /// </summary>
    private string      Onxxx_g29_7_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Produces no text; it only sets the button's alpha and enabled state. There are three
        // cases. A new unclaimed TID gives alpha 1 and enabled. An active reward with nothing new
        // to claim gives alpha 0 and disabled. An inactive reward gives alpha 1 and enabled, which
        // is the purchase case. A key of zero or less leaves the button untouched.
        a_ResultType    =   ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            //===========================================================
            // 해당 특수임무 그룹을 클라 저장에서 가져옴.
            bool specialMissionExistGainTID = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue);

            if (specialMissionExistGainTID)
            {
                // 조건부 보상 새로운 미수령 있음.
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
            }
            else
            {
                // This point is reached only when no new unclaimed TID exists.
                bool rewardAllGainActive = CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue);

                if (rewardAllGainActive)
                {
                    // 조건부 보상 미수령 있지만 미수령 보상이 없는 경우.
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
                }
                else
                {
                    // 과금형 보상 받기.
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
                }
            }
            //===========================================================
        }
        return string.Empty;
    }
    /// <summary>
    /// 특수임무 타입별 특수임무 별
    /// </summary>
    private string      Onxxx_g29_7_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Follows the same three cases as the button state. A new unclaimed TID shows the
        // CSG29_4__1 string. An active reward with nothing new shows no text. An inactive reward
        // shows a product name and price, but only for the mapped group.
        a_ResultType    =   ScriptNameType.StringName;

        string retValue = string.Empty;

        if (a_KeyValue > 0L)
        {
            //===========================================================
            // 해당 특수임무 그룹을 클라 저장에서 가져옴.
            bool specialMissionExistGainTID = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue);
            
            if (specialMissionExistGainTID)
            {
                // 조건부 보상 새로운 미수령 있음.
                retValue = CSUtils.GetLocalString("CSG29_4__1");
            }
            else
            {
                bool rewardAllGainActive = CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue);

                if (!rewardAllGainActive)
                {
                    // 과금형 보상 받기.
                    long gainBillID = 0;

                    // The group is checked through m_SelectGID rather than the control's key
                    // value, so the label relies on OnMsg2 having run.
                    if (m_SelectGID == 700L)
                    {
                        gainBillID = 105L;

                        // 현금화 상품 칸반 명칭.
                        string cashName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", gainBillID);

                        // 현금화 상품 BillTID로 과금 가격 가져옴.
                        long cashPrice = CSPlayer.Instance.GetPriceOnBilling(gainBillID);

                        // A price of zero or less leaves the label empty. Otherwise the text is
                        // the bill's name, a space, and GetString_Currency of the price.
                        if (cashPrice > 0L)
                        {
                            // 현금화 칸반명 + 현금 가격 표시.
                            retValue = cashName + " " + CSUtils.Instance.GetString_Currency(cashPrice);
                        }
                    }
                }            
            }
            //===========================================================
        }
        return retValue;
    }

    /// <summary>
    /// 특수임무 타입별 특수임무 기간 표시.
    /// </summary>
    private string      Onxxx_g29_7_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        // Shows the CSG29_7__2 string only when S_MISSION_AUTOGAIN for the key is exactly 1. Any
        // other value, or a key of zero or less, gives an empty string.
        a_ResultType    =   ScriptNameType.StringName;

        string retValue = string.Empty;

        if (a_KeyValue > 0L)
        {
            long autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);

            if (autoGain == 1L)
            {
                // 달성기간 특수임무.
                retValue = CSUtils.GetLocalString("CSG29_7__2");
            }
        }

        return retValue;
    }
    /// <summary>
    /// 특수임무 타입별 특수임무 기간 표시.
    /// </summary>
    private string      Onxxx_g29_7_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        // Builds "begin ~ end" from two global variables, each formatted by
        // GetTimeSTR_MM_dd_HH_mm. This happens only when S_MISSION_ACTIVETYPE is 1; any other
        // value returns an empty string.
        a_ResultType    =   ScriptNameType.StringName;
        StringBuilder retValue = new StringBuilder();

        if (a_KeyValue > 0L)
        {

            long activeType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);

            if (activeType == 1L)
            {
                long activeBegin    = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209L);    // 시작 시간.
                long activeEnd      = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211L);      // 종료 시간.

                retValue.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(activeBegin));
                retValue.Append(" ~ ");
                retValue.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(activeEnd));
            }
        }

        return retValue.ToString();
    }

    /// <summary>
    /// 미션 성공 마스크.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        // Controls visibility through alpha only and returns no text. A completed reward for this
        // group and mission gives alpha 1, otherwise alpha 0. A row without a valid mission TID
        // leaves the alpha as it was.
        a_ResultType    =   ScriptNameType.None;

        if (m_GridBuilder != null)
        {
            // a_KeyValue is the row key set in UpdateGridControls, narrowed to an int index.
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, missionTID))
                {
                    // 보충 보상 획득 완료.
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
                }
                else
                {
                    // 보충 보상 미획득.
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 미션 성공 텍스트.
    /// </summary>
    private string      Onxxx_g29_7_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType    a_ResultType, List<long> a_Par)
    {
        // The same localized string is returned for every row, whatever the key.
        a_ResultType    =   ScriptNameType.StringName;

        return   CSUtils.GetLocalString("CSG29_7__3");
    }

    /// <summary>
    /// 미션 텍스트.
    /// </summary>
    private string      Onxxx_g29_7_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType    a_ResultType, 
        List<long> a_Par)
    {
        a_ResultType    =   ScriptNameType.StringName;
        string retValue = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The mission text comes from the SR_MISSION_STR column of SpecialMissionReturn,
                // keyed by the row's mission TID.
                retValue = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", missionTID);
            }
        }

        return retValue;
    }

    /// <summary>
    /// The four BG wrappers differ only in the column that they pass to the shared handler.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP01, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP02, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP03, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP04, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    /// <summary>
    /// COMMANDER and ITEM rewards both return DEF_NAME_UI_1079, and RESOURCE returns
    /// DEF_NAME_UI_1369. Any other type, or a row without a valid TID, returns an empty string.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    =   ScriptNameType.None;

        string retValue = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            retValue = CSReadOnly.DEF_NAME_UI_1079;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            retValue = CSReadOnly.DEF_NAME_UI_1079;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            retValue = CSReadOnly.DEF_NAME_UI_1369;
                        }
                        break;
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// The four rarity wrappers differ only in the column that they pass on.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP01, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP02, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP03, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP04, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, 
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    =   ScriptNameType.ImageName;

        string retValue = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                CSEnum.SPECIAL_MISSION.REWARD_TYPE missionRewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                // Only ITEM rewards get a grade background. Commander and resource slots return an
                // empty image name.
                if ((missionRewardType == CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) == false)
                    return retValue;
                
                long tid = CSPlayer.Instance.GetPlayerNation().GetRewardTID(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
                // The background name comes from the item's grade, looked up by the reward TID of
                // this column.
                retValue = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tid);
            }
        }

        return retValue;
    }

    /// <summary>
    /// The four icon wrappers differ only in the column that they pass on.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP01, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP02, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP03, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP04, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    /// <summary>
    /// For a reward with a valid TID, registers press and release events on the icon, with the
    /// column as the event index, and returns an image by reward type: a commander portrait, an
    /// item icon, or a money icon. Unmatched types get neither events nor an image.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    =   ScriptNameType.ImageName;

        string retValue = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long missionRewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                if (missionRewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                retValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", missionRewardTID);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                retValue = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", missionRewardTID);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                                TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                                // For resources, the reward TID is cast to MoneyType, so resource
                                // reward TIDs must hold MoneyType values.
                                retValue = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)missionRewardTID);
                            }
                            break;
                    }
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// The four amount wrappers differ only in the column that they pass on.
    /// </summary>
    private string  Onxxx_g29_7_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP01, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP02, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP03, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, (long)CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.GROUP04, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string  Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,
        List<long> a_Par)
    {
        a_ResultType    =   ScriptNameType.StringName;

        string retValue = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long rewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                // Amounts of 1 or less show nothing, so a single reward has no count label. For
                // example, 1500 is formatted with N0 and shows with the current culture's group
                // separator, such as "1,500". Types outside the three switch cases also leave the
                // text empty.
                if (rewardAmount > 1L)
                {
                    string amount = string.Format("{0:N0}", rewardAmount);

                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                retValue = amount;
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                retValue = amount;
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                retValue = amount;
                            }
                            break;
                    }
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// 특수임무 리스트 리턴.
    /// </summary>
    private List<long>     GetSpecialMissionTIDList(long a_GID)
    {
        // Delegates to CSDicDataManager. UpdateGridControls reads Count from the returned list
        // directly.
        return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }

    /// <summary>
    /// 보상 UI - 선택시.
    /// </summary>
    public void         OnPressSelectUI(GameObject a_GO, long a_Index)
    {
        // The row key is read from the UIContents component of the pressed object rather than from
        // a handler argument. Only keys above DEF_BASE_VALUE go on to the lookup.
        UIContents contents = a_GO.GetComponent<UIContents>();
        long gridKey = contents.GetKeyValue();

        if (gridKey > CSReadOnly.DEF_BASE_VALUE)
        {
            long specialMissionTID = m_GridBuilder.GetSortData_Par1((int)gridKey);

            if (specialMissionTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The reward column name is built from the index; for example, an index of 2 reads
                // SR_MISSION_ITEM_2 from SpecialMissionReturn.
                string strMissionType = "SR_MISSION_ITEM_" + a_Index.ToString();

                long rewardTID = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", strMissionType, specialMissionTID);

                // A reward TID of DEF_INIT_VALUE or less opens no popup.
                if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(specialMissionTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                // Commander rewards open s4_4 and item rewards open s4_6, each
                                // with the reward TID. Resources open s4_1 and set its text from
                                // the resource description.
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0L, rewardTID, false);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, rewardTID, false);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                                CSS4_1 script = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                                if (script != null)
                                {
                                    script.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardTID));
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Closes each of s4_4, s4_5, s4_6 and s4_1 that is currently open, so a release tidies up
    /// whichever popup the press opened without tracking which one it was.
    /// </summary>
    private void        OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }
}
