using System.Collections.Generic;
using UnityEngine;


#if MIGRATION_NGUI
public class CSHiddenManager : UIManager2
{
    private GameObject mButtonA;
    private GameObject mButtonB;
    private GameObject mButtonC;
    private GameObject mButtonD;
    private GameObject mHitObj;

    private Vector3 mSelectedCenterPos;
    private Vector3 mFirstTouchPos;

    private bool mIsAllOn;

    private Dictionary<GameObject, bool> mTriggerDic = new Dictionary<GameObject, bool>();



    #region MonoBehaviour

    protected override void OnDestroy()
    {
        Release();
    }

    #endregion // MonoBehaviour



    protected override void InitUIManager()
    {
        mButtonA = GetGameObject("0007_0_A");
        mButtonB = GetGameObject("0007_1_B");
        mButtonC = GetGameObject("0007_2_C");
        mButtonD = GetGameObject("0007_3_D");

        mTriggerDic[mButtonA] = false;
        mTriggerDic[mButtonB] = false;
        mTriggerDic[mButtonC] = false;
        mTriggerDic[mButtonD] = false;
    }


    protected void InitButtonHandler()
    {
        EventButtonAdder("0006_Info_1_2_1_SubmitBtn", "OnClick_SubmitBtn");
        EventButtonAdder("0006_Info_2_Popup_4_Btn", "OnClick_RequestBtn");
        EventButtonAdder("0006_Info_2_Popup_3_Btn", "OnClick_ExitBtn");
    }



    public void Update()
    {
        if (true == mIsAllOn)
        {
            return;
        }

        Vector3 touchPos = Vector3.zero;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            touchPos.x = t.position.x;
            touchPos.y = t.position.y;
        }


        Vector3 curTouchPos = Vector3.zero;
        Ray ray = TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenPointToRay(touchPos);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit))
        {
            if (mHitObj == raycastHit.collider.gameObject)
            {
                curTouchPos = TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenToWorldPoint(touchPos);
            }
            else if (true == mTriggerDic.ContainsKey(raycastHit.collider.gameObject))
            {
                mHitObj = raycastHit.collider.gameObject;
                mFirstTouchPos = TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenToWorldPoint(touchPos);
                curTouchPos = mFirstTouchPos;
                mSelectedCenterPos = mHitObj.transform.position;
            }
            else
            {
                if (null != mHitObj)
                {
                    mHitObj = null;
                }
            }
        }

        if (null != mHitObj  && true == mTriggerDic.ContainsKey(mHitObj))
        {
            if (false == mTriggerDic[mHitObj])
            {
                Vector3 firstDir = mFirstTouchPos - mSelectedCenterPos;
                float dotRslt = Vector3.Dot(firstDir.normalized, (curTouchPos - mSelectedCenterPos).normalized);

                Vector3 relDir = curTouchPos - mSelectedCenterPos;
                float relDirLen = relDir.magnitude;
                if (relDirLen <= 0.15f)
                {
                    mHitObj = null;
                    return;
                }

                if (dotRslt < -0.9f)
                {
                    mTriggerDic[mHitObj] = true;
                }
            }
        }

        if (true == CheckAllTrigger())
        {
            mIsAllOn = true;

            if (eGameScene.INTRO == TSingleton<CSSceneManager>.Instance.eCurrentScene)
            {
                IntroScene introScene = (IntroScene)TSingleton<CSSceneManager>.Instance.GetScene(eGameScene.INTRO);
                introScene.ForcedProcess();
            }
            else
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete ( "Internal/UI/2D/0004_popup");
                TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/0007_Hidden");
            }
        }
    }


    private bool CheckAllTrigger()
    {
        bool isAllTrigger = true;
        List<bool> dictValList = new List<bool>(mTriggerDic.Values);
        for (int i = 0; i < dictValList.Count; ++i)
        {
            if (false == dictValList[i])
            {
                isAllTrigger = false;
                break;
            }
        }

        return isAllTrigger;
    }
}
#endif
