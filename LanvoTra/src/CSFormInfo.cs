/// <summary>Formation slots; the support slots hold the supporting commanders.</summary>
public class CSFormInfo
{
    public enum Position_Def
    {
        SUP_1 = 10,
        SUP_2 = 11,
        SUP_3 = 12,
    }
}
