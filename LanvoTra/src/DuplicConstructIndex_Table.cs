/// <summary>
/// One row of the table that CSDuplicConstructIndexTableData reads.
/// </summary>
public struct DuplicConstructIndex_Table
{
    public int TEMPLE_LV;
    public int UID_1;
    public int UID_2;
    public int UID_3;
    public int UID_4;
    public int UID_5;
    public int UID_6;

    public void Init()
    {
        TEMPLE_LV = 0;
        UID_1 = 0;
        UID_2 = 0;
        UID_3 = 0;
        UID_4 = 0;
        UID_5 = 0;
        UID_6 = 0;
    }
}
