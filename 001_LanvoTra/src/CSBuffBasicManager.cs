using System.Collections.Generic;
using BTLBuff;

/// <summary>
/// How battle buff fields (AE_Field) group into the buff icons of the battle screen
/// (BBuffinfoType): which fields each icon shows, the icon of each, and how a field's value reads.
/// </summary>
public class CSBuffBasicManager
{
    private static CSBuffBasicManager instance = null;
    public static CSBuffBasicManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSBuffBasicManager();
            return instance;
        }
    }

    private static readonly List<AE_Field> DmgCorFields = new List<AE_Field> { AE_Field.CAE_PDMG_COR, AE_Field.CAE_TDMG_COR };
    private List<AE_Field> m_AllFields;

    private List<AE_Field> AllFields
    {
        get
        {
            if (m_AllFields == null)
            {
                m_AllFields = new List<AE_Field>();
                foreach (AE_Field field in System.Enum.GetValues(typeof(AE_Field)))
                {
                    if (field != AE_Field.CAE_END)
                        m_AllFields.Add(field);
                }
            }
            return m_AllFields;
        }
    }

    /// <summary>The fields an icon lists: damage correction has its two fields, the others every field.</summary>
    public List<AE_Field> GetBattleAeField(BBuffinfoType type)
    {
        return type == BBuffinfoType._DMG_COR ? DmgCorFields : AllFields;
    }

    /// <summary>
    /// The icon a buff row (AE_Commander CAE_BUFF_DIVD) goes under: 2 special, 1 damage
    /// correction (its fields only), 0 the commander's active buffs; DEFAULT when none fits.
    /// </summary>
    public BBuffinfoType GetBattleBuffType(AE_Field field, long buffDivd)
    {
        switch (buffDivd)
        {
            case 0: return DmgCorFields.Contains(field) ? BBuffinfoType.DEFAULT : BBuffinfoType._CMD_ACTIVE;
            case 1: return DmgCorFields.Contains(field) ? BBuffinfoType._DMG_COR : BBuffinfoType.DEFAULT;
            case 2: return BBuffinfoType._SPECIAL;
            default: return BBuffinfoType.DEFAULT;
        }
    }

    /// <summary>The field whose total an icon shows.</summary>
    public AE_Field GetFieldByBuffType(BBuffinfoType type)
    {
        switch (type)
        {
            case BBuffinfoType._DMG_COR: return AE_Field.CAE_PDMG_COR;
            case BBuffinfoType._CMD_ACTIVE: return AE_Field.CAE_ACT;
            default: return AE_Field.CAE_END;
        }
    }

    public string GetIconOfBBuffinfoType(BBuffinfoType type)
    {
        return "Buff_Icon_" + (int)type;
    }

    /// <summary>"+12%" for rate fields (per, correction, probability), "+12" for the others; negatives keep their sign.</summary>
    public string GetStringOfSupprotBuffValue(AE_Field field, long value)
    {
        string name = field.ToString();
        bool isRate = name.Contains("_PER_") || name.EndsWith("_COR") || name.EndsWith("_PRO");
        return (value >= 0 ? "+" : string.Empty) + value + (isRate ? "%" : string.Empty);
    }

    /// <summary>
    /// The two buffs a supporting commander at a support position (10 to 12) gives. The client
    /// holds no table of them, so none is given (both values 0).
    /// </summary>
    public void GetSupportorBuf(int position, LanvoTra.PlayerData.Commander cmd, out long support1_type, out long support1_val, out long support2_type, out long support2_val)
    {
        support1_type = 0;
        support1_val = 0;
        support2_type = 0;
        support2_val = 0;
    }
}
