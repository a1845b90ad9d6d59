/*
 * A grid cell that shows one commander. Register keeps the grid manager, InitSettings finds the
 * child widgets by name, and only then can SetData fill the portrait, the Mos icon, the enchant
 * number and the grade sprites from player data and CSV tables. Widget changes are passed to
 * CSUIProcessor delegates rather than set on the components directly. SetActiveMask and
 * SetActiveCollider switch the mask sprite and the touch collider on or off.
 */
using LanvoTra.PlayerData;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CSChild_9701 : CSChildItem
{
    private CSGridManagement m_Management;

    private BoxCollider m_BoxCollider;

    private UISprite m_9701_0_BG;

    private UISprite m_9701_0_FG;

    private UISprite m_9701_1_Icon;

    private UISprite m_9701_2_Mask;

    private UISprite m_9701_3_Mos;

    private UILabel m_9701_4_Enchant;

    private UIGrid m_9701_5_Grade;


    public override void Register(CSChildManagement a_Management)
    {
        base.Register(a_Management);

        // A cast, so a manager of any other type throws InvalidCastException here.
        m_Management = (CSGridManagement)a_Management;
    }

    public override void InitSettings()
    {
        base.InitSettings();

        // The collider is found on the same child as the background sprite.
        m_BoxCollider = UtilHelper.Find<BoxCollider>(base.transform, "9701_0_BG");
        m_9701_0_BG = UtilHelper.Find<UISprite>(base.transform, "9701_0_BG");
        m_9701_0_FG = UtilHelper.Find<UISprite>(base.transform, "9701_0_FG");
        m_9701_1_Icon = UtilHelper.Find<UISprite>(base.transform, "9701_1_Icon");
        m_9701_2_Mask = UtilHelper.Find<UISprite>(base.transform, "9701_2_Mask");
        m_9701_3_Mos = UtilHelper.Find<UISprite>(base.transform, "9701_3_Mos");
        m_9701_4_Enchant = UtilHelper.Find<UILabel>(base.transform, "9701_4_Enchant");
        m_9701_5_Grade = UtilHelper.Find<UIGrid>(base.transform, "9701_5_Grade");
    }

    public override void SetData(long a_ID)
    {
        base.SetData(a_ID);

        SetIcon(a_ID);
        SetMos(a_ID);
        SetEnchant(a_ID);
        SetGrade(a_ID);
    }

    public override void UpdateData(long a_ID)
    {
        base.UpdateData(a_ID);
    }

    public override long GetID()
    {
        return base.GetID();
    }

    public override void SetID(long a_ID)
    {
        base.SetID(a_ID);
    }

    private void SetIcon(long a_ID)
    {
        // A TID of 0 leaves the portrait untouched.
        long l_TID = CSPlayer.Instance.GetCMD_TID(a_ID);

        if (l_TID != 0L)
        {
            // The portrait name comes from the CMD_PORTRAIT_MR column of CommanderTID, keyed by
            // the TID; an empty result keeps whatever sprite was there.
            string l_Icon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", l_TID);

            if (string.IsNullOrEmpty(l_Icon)!= true)
                TSingleton<CSUIProcessor>.Instance.SetDelegate(m_9701_1_Icon.gameObject, l_Icon, new DelegateUI(TSingleton<CSUIProcessor>.Instance.Set_Image));
        }
    }

    private void SetMos(long a_ID)
    {
        Commander l_Commander = CSPlayer.Instance.GetCommander(a_ID);
        if (l_Commander != null)
        {
            long l_MOS = 0L;
            // The commander's field 125 becomes the row key into the Mos table.
            l_Commander.GetData(125L, out l_MOS);

            string l_Icon = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", l_MOS);

            if (string.IsNullOrEmpty(l_Icon) != true)
                TSingleton<CSUIProcessor>.Instance.SetDelegate(m_9701_3_Mos.gameObject, l_Icon, new DelegateUI(TSingleton<CSUIProcessor>.Instance.Set_Image));
        }
    }

    private void SetEnchant(long a_ID)
    {
        Commander l_Commander = CSPlayer.Instance.GetCommander(a_ID);
        if (l_Commander != null)
        {
            long l_Enchant = 0L;
            // Field 114 is shown as plain digits with no empty check, so a value of 0 is displayed
            // as "0".
            l_Commander.GetData(114L, out l_Enchant);

            TSingleton<CSUIProcessor>.Instance.SetDelegate(m_9701_4_Enchant.gameObject, l_Enchant.ToString(), new DelegateUI(TSingleton<CSUIProcessor>.Instance.Set_Text));
        }
    }

    private void SetGrade(long a_ID)
    {
        if (m_9701_5_Grade != null)
        {
            // Existing grade sprites are removed first, then new ones are built for the current
            // grade and awakening.
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(m_9701_5_Grade.transform);

            long l_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_ID);
            long l_Awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_ID);

            m_9701_5_Grade.cellWidth = 8f;
            // The current grade is passed as both grade arguments.
            TSingleton<CSUtilManager>.Instance.SetGradeSprite(m_9701_5_Grade.transform, l_Grade, l_Grade, l_Awakening, new Vector2(12, 12), 14, -1f);

            // Makes the NGUI grid lay out its new children on its next update.
            m_9701_5_Grade.repositionNow = true;
        }
    }

    /// <summary>
    /// Returns each child of a_GO to the 9902_globalsprite pool by its name.
    /// </summary>
    private void RemoveGradeIcon(GameObject a_GO)
    {
        for (int l_Index = 0; l_Index < a_GO.transform.childCount; ++l_Index)
        {
            if (a_GO != null)
            {
                Transform l_Child = a_GO.transform.GetChild(l_Index);
                if (l_Child != null)
                    CS2DAssetManager.Instance.DestroyClone("9902_globalsprite", l_Child.name);
            }
        }
    }

    /// <summary>
    /// Only affects the mask when it was found in InitSettings.
    /// </summary>
    public void SetActiveMask(bool a_IsActive)
    {
        // Mask on/off
        if (m_9701_2_Mask != null)
            TSingleton<CSUIProcessor>.Instance.SetDelegate(m_9701_2_Mask.gameObject, a_IsActive, new DelegateActive(TSingleton<CSUIProcessor>.Instance.SetActive_UI<UISprite>));
    }

    /// <summary>
    /// Switching the collider off stops touches on this cell.
    /// </summary>
    public void SetActiveCollider(bool a_IsActive)
    {
        // Collider on/off
        if (m_BoxCollider != null)
            TSingleton<CSUIProcessor>.Instance.SetDelegate(m_BoxCollider.gameObject, a_IsActive, new DelegateActive(TSingleton<CSUIProcessor>.Instance.SetActive_Collider<BoxCollider>));
    }
}
