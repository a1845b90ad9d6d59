namespace LanvoTra
{
    /// <summary>
    /// A dropped thing's grade by its number (the Item table's grade, 1 up; 0 for none). The drop
    /// list casts the grades to it and names none (ItemComponent's grade is on the 10-70 scale).
    /// </summary>
    public enum ItemGradeGlobalInfo
    {
    }
}
