/*
 * Shows a commander's equipped items as a six-row grid and opens an item detail panel when a row
 * is toggled on. UpdateGridControls fills the equip list with one row per slot value, in a fixed
 * order. The special-control handlers registered in InitUIManager take each row's commander ID
 * (keyValue) and slot type (KeyVar), find the item the commander has in that slot, and return its
 * background, icon, stars or enchant text. Selecting a row stores its toggle in mCurrToggle.
 * ResetToggle later switches that toggle off, and CSG25_3 calls it when its detail panel is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG25_2 : UIManager2
{
    /// <summary>
    /// The toggle of the last selected row, kept so ResetToggle can switch it off once the detail
    /// panel closes; it stays null until a row is selected.
    /// </summary>
    UIToggle mCurrToggle = null;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each entry links a control name in the prefab to the method that produces its content,
        // so a renamed control stops being filled until its key here is updated to match.
        SpecialControlHandler.Add("g25_2_0_0_1_0_2_Rarity", new ProcessSpecialControlFn(Onxxx_g25_2_0_0_1_0_2_Rarity));
        SpecialControlHandler.Add("g25_2_0_0_1_0_3_Icon", new ProcessSpecialControlFn(Onxxx_g25_2_0_0_1_0_3_Icon));
        SpecialControlHandler.Add("g25_2_0_0_1_0_4_Lock", new ProcessSpecialControlFn(Onxxx_g25_2_0_0_1_0_4_Lock));
        SpecialControlHandler.Add("g25_2_0_0_1_0_5_Grade", new ProcessSpecialControlFn(Onxxx_g25_2_0_0_1_0_5_Grade));
        SpecialControlHandler.Add("g25_2_0_0_1_0_6_Enchant", new ProcessSpecialControlFn(Onxxx_g25_2_0_0_1_0_6_Enchant));
    }

    /// <summary>
    /// Runs for every grid toggle event but acts only when the toggle has just turned on and
    /// belongs to group 2521; turning off, or toggles of other groups, change nothing.
    /// </summary>
    void OnSelectItem(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle pToggle = go.GetComponent<UIToggle>();
            if (pToggle != null && pToggle.value == true && pToggle.group == 2521)
            {
                mCurrToggle = pToggle;
                UIContents pCont = go.GetComponent<UIContents>() as UIContents;

                // The row's contents carry the commander ID as the key value and the slot type as
                // the key name, the same pair the row handlers receive as keyValue and KeyVar.
                long CMDID = pCont.GetKeyValue();
                long KEYVAR= pCont.GetKeyname();

                long itemEID = 0;

                LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(CMDID);
                if (pCMD != null)
                {
                    LanvoTra.PlayerData.ItemComponent pItem = pCMD.GetItemByType(KEYVAR);
                    if (pItem != null)
                    {
                        itemEID = pItem.GetItemUID();
                        // Closes g25_5 before opening the g25_3 detail panel for the item's UID;
                        // if the commander or the slot's item is missing, no panel opens.
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g25_5");
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g25_3", 0, itemEID, false);
                    }
                }
            }
        }
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        // The base handler runs first, then the selection logic, so anything the base class does
        // to the toggle has already happened when OnSelectItem reads its value.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        OnSelectItem(a_Param, a_go);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Only the equip list control is rebuilt here; calls for any other grid object are
        // ignored.
        if (a_GO != null && a_GO.name == "g25_2_0_0_1_EquipList")
        {
            // Rows are added in this list's order, not in sorted order, so the display sequence is
            // 10, 40, 20, 30, 60, 50; reordering these entries reorders the rows.
            List<long> arrSlotOrder = new List<long>();
            arrSlotOrder.Add(10);
            arrSlotOrder.Add(40);
            arrSlotOrder.Add(20);
            arrSlotOrder.Add(30);
            arrSlotOrder.Add(60);
            arrSlotOrder.Add(50);

            // The old rows are destroyed before new data is added, so repeated calls never stack
            // duplicate rows.
            a_GridBuilder.ClearAndDestroy(this);
            for (int i = 0; i < arrSlotOrder.Count; i++)
            {
                LanvoTra.SortingData2 pSlotKey = new LanvoTra.SortingData2();
                pSlotKey.KeyValue = a_KeyValue;
                pSlotKey.VarName = arrSlotOrder[i];
                // Index i fixes the row position, and every row shares the same commander key
                // while only the slot value differs.
                a_GridBuilder.AddData(i, pSlotKey);
            }
            // The table is built only after all six entries are added.
            a_GridBuilder.ReMakeTable(this, false);
        }
    }

    string Onxxx_g25_2_0_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        return string.Empty;
    }

    string Onxxx_g25_2_0_0_1_0_2_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strRes = string.Empty;

        // A commander ID of zero or less leaves the result empty, so the slot shows no rarity
        // background.
        long pCommanderEID = keyValue;
        if (pCommanderEID > 0)
        {
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(pCommanderEID);
            if (pCMD != null)
            {
                LanvoTra.PlayerData.ItemComponent pItem = pCMD.GetItemByType(KeyVar);
                if (pItem != null)
                {
                    long nTID = 0;
                    // The rarity background is chosen by the item's template ID read from the item
                    // data, not by its unique ID.
                    pItem.GetData((long)ItemEnum.ItemComponent_TID, out nTID);
                    strRes = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(nTID);
                }
            }
        }
        return strRes;
    }

    string Onxxx_g25_2_0_0_1_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strRes = string.Empty;
        long pCommanderEID = keyValue;

        if (pCommanderEID > 0)
        {
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(pCommanderEID);
            if (pCMD != null)
            {
                LanvoTra.PlayerData.ItemComponent pItem = pCMD.GetItemByType(KeyVar);
                if (pItem != null)
                {
                    long nTID = 0;
                    pItem.GetData((long)ItemEnum.ItemComponent_TID, out nTID);
                    strRes = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", nTID);
                }
            }
        }
        return strRes;
    }

    /// <summary>
    /// With a valid commander ID the first child of the control is hidden; with an ID of zero or
    /// less it is left in whatever state it already had.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_4_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strRes = string.Empty;

        long pCommanderEID = keyValue;
        if (pCommanderEID > 0)
        {
            // Relies on the lock control having at least one child, and takes the first one as the
            // button.
            GameObject pLockBTN = cgo.transform.GetChild(0).gameObject;
            pLockBTN.SetActive(false);
        }

        return strRes;
    }

    /// <summary>
    /// Grade and awakening come from the item's unique ID, so they reflect that particular item
    /// rather than its template.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_5_Grade(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        long nGrade = 0;
        long nAwake = 0;

        long pCommanderEID = keyValue;
        if (pCommanderEID > 0)
        {
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(pCommanderEID);
            if (pCMD != null)
            {
                LanvoTra.PlayerData.ItemComponent pItem = pCMD.GetItemByType(KeyVar);
                if (pItem != null)
                {
                    nGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(pItem.GetItemUID());
                    nAwake = CSItemBasicInfo.Instance.GetItemAwakening(pItem.GetItemUID());
                }
            }
        }

        // Runs even when no item was found, passing grade 0 and awakening 0, so an empty slot
        // clears any stars left from an earlier refresh.
        TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, nGrade, nAwake, string.Empty, string.Empty);

        return string.Empty;
    }

    string Onxxx_g25_2_0_0_1_0_6_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strRes = string.Empty;

        long pCommanderEID = keyValue;
        if (pCommanderEID > 0)
        {
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(pCommanderEID);
            if (pCMD != null)
            {
                LanvoTra.PlayerData.ItemComponent pItem = pCMD.GetItemByType(KeyVar);
                if (pItem != null)
                {
                    long nEnchantLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(pItem.GetItemUID());
                    // Only a positive enchant level produces text; level 0 gives an empty string.
                    if (nEnchantLv > 0)
                    {
                        // N0 inserts group separators and no decimals, so level 7 gives "+7", and
                        // 1500 gives "+1,500" under a culture that uses commas.
                        strRes = string.Format("+{0:N0}", nEnchantLv);
                    }
                }
            }
        }

        return strRes;
    }

    /// <summary>
    /// Called by CSG25_3 when its panel is destroyed, so the row that opened it is shown as not
    /// selected again.
    /// </summary>
    public void ResetToggle()
    {
        TSingleton<CSUtilManager>.Instance.ToggleOff(mCurrToggle);
    }

    /// <summary>
    /// Only type 3 moves the window, tweening it to a fixed local position over 0.2 seconds; any
    /// other type leaves it where it is.
    /// </summary>
    public void SetWindowPos(long type)
    {
        Transform tWnd = GetUIGameObject("g25_2_0_Window");

        if (type == 3)
            LeanTween.moveLocal(tWnd.gameObject, new Vector3(316.0f, 108.0f, 0.0f), 0.2f);
    }
}
