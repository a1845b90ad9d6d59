/// <summary>
/// One row of the table that CSAnimationListTableData reads.
/// </summary>
public struct AnimationList_Table
{
    public int ANI_ID;
    public string ANI_NAME;

    public void Init()
    {
        ANI_ID = 0;
        ANI_NAME = string.Empty;
    }
}
