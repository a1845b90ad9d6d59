/// <summary>
/// One row of the table that CSBuildingTableData reads.
/// </summary>
public struct BuildingData_Table
{
    public int BLD_UID;
    public int BLD_NAME_STR;
    public int BLD_SIZE;
    public string BLD_PREF_PATH;
    public string BLD_PREF;
    public int BLD_STATE_INDEX;
    public int BLD_DSTR_CHCK;
    /// <summary>
    /// BLD_TIME is the only float field and is reset to 0f rather than 0.
    /// </summary>
    public float BLD_TIME;
    public int BLD_COST;
    public int BLD_ADD_PSSB;
    /// <summary>
    /// As plain int fields, the five button slots are copied with the struct, so no array is shared
    /// between copies of a row.
    /// </summary>
    public int BLD_BTN_SLOT_1;
    public int BLD_BTN_SLOT_2;
    public int BLD_BTN_SLOT_3;
    public int BLD_BTN_SLOT_4;
    public int BLD_BTN_SLOT_5;
    public int BLD_MNG_GOLD;
    public int BLD_MNG_FOOD;
    public int BLD_GPS;
    public int BLD_CAP_GOLD;
    public int BLD_CAP_FOOD;

    /// <summary>
    /// Init returns every number to zero and both prefab strings to empty, so an unfilled row has
    /// UID 0 and empty prefab path and name.
    /// </summary>
    public void Init()
    {
        BLD_UID = 0;
        BLD_NAME_STR = 0;
        BLD_SIZE = 0;
        BLD_PREF_PATH = string.Empty;
        BLD_PREF = string.Empty;
        BLD_STATE_INDEX = 0;
        BLD_DSTR_CHCK = 0;
        BLD_TIME = 0f;
        BLD_COST = 0;
        BLD_ADD_PSSB = 0;
        BLD_BTN_SLOT_1 = 0;
        BLD_BTN_SLOT_2 = 0;
        BLD_BTN_SLOT_3 = 0;
        BLD_BTN_SLOT_4 = 0;
        BLD_BTN_SLOT_5 = 0;
        BLD_MNG_GOLD = 0;
        BLD_MNG_FOOD = 0;
        BLD_GPS = 0;
        BLD_CAP_GOLD = 0;
        BLD_CAP_FOOD = 0;
    }
}
