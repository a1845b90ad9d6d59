/// <summary>
/// One row of the table that CSBackGroundTableData reads.
/// </summary>
public struct BackGround_Data
{
    public int Index;
    public string Path;
    public string FileName;

    public void Init()
    {
        Index = 0;
        Path = string.Empty;
        FileName = string.Empty;
    }
}
