/// <summary>
/// One row of the table that CSAttachNodeTableData reads.
/// </summary>
public struct AttachNode_Data
{
    public int Index;
    public string NodeName;

    public void Init()
    {
        Index = 0;
        NodeName = string.Empty;
    }
}
