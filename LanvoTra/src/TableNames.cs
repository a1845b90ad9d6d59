/// <summary>
/// Table names (the member name is the table name).
/// </summary>
public enum eTABLE
{
    AE_Commander = 0
}

/// <summary>
/// Column names (the member name is the column name).
/// </summary>
public enum eCSV
{
    CAE_USE_TURN_TYPE = 0
}
