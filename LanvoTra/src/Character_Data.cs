/// <summary>
/// One row of the table that CSCharacterTableData reads.
/// </summary>
public struct Character_Data
{
    public int Index;
    public string Path;
    public string FileName;
    public string IconName;

    public void Init()
    {
        Index = 0;
        Path = string.Empty;
        FileName = string.Empty;
        IconName = string.Empty;
    }
}
