/// <summary>
/// One row of the table that CSBuildingStateIndexTableData reads.
/// </summary>
public struct BuildingStateIndex_Table
{
    public int UID;
    /// <summary>
    /// There are four state-index and animation pairs, numbered 0 to 3, and each index field is
    /// followed by its ANIM field.
    /// </summary>
    public int BLD_STATE_INDEX0;
    public int ANIM0;
    public int BLD_STATE_INDEX1;
    public int ANIM1;
    public int BLD_STATE_INDEX2;
    public int ANIM2;
    public int BLD_STATE_INDEX3;
    public int ANIM3;

    /// <summary>
    /// Init zeroes all nine fields, which leaves a row with UID 0.
    /// </summary>
    public void Init()
    {
        UID = 0;
        BLD_STATE_INDEX0 = 0;
        ANIM0 = 0;
        BLD_STATE_INDEX1 = 0;
        ANIM1 = 0;
        BLD_STATE_INDEX2 = 0;
        ANIM2 = 0;
        BLD_STATE_INDEX3 = 0;
        ANIM3 = 0;
    }
}
