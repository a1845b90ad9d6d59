/*
 * Declares two enums, each with a single member set to 0.
 */
namespace SGDefine
{
    public enum ETurnType
    {
        TT_DF = 0
    }

    public enum VAR_TYPE
    {
        PC_CMD_EXP = 0
    }
}
