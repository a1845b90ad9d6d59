/// <summary>
/// One row of the table that CSBuildingBtnIndexTableData reads.
/// </summary>
public struct BuildingBtnIndex_Table
{
    public int BLD_BTN_UID;
    public string BLD_BTN_STR;
    public string BLD_BTN_PATH;
    public string BLD_BTN_UI;

    public void Init()
    {
        BLD_BTN_UID = 0;
        BLD_BTN_STR = string.Empty;
        BLD_BTN_PATH = string.Empty;
        BLD_BTN_UI = string.Empty;
    }
}
