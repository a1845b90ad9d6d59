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
                foreach (AE_Field each in System.Enum.GetValues(typeof(AE_Field)))
                {
                    if (each != AE_Field.CAE_END)
                        m_AllFields.Add(each);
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

    // Fields kept as plain numbers, and fields kept in permille; every other field is a percent.
    private static readonly AE_Field[] AbsoluteFields = { AE_Field.CAE_PATK, AE_Field.CAE_PDEF, AE_Field.CAE_TATK, AE_Field.CAE_TDEF, AE_Field.CAE_SPD, AE_Field.CAE_GRD, AE_Field.CAE_TBTL_ASPE, AE_Field.CAE_TBTL_LEN };
    private static readonly AE_Field[] PermillageFields = { AE_Field.CAE_CRI, AE_Field.CAE_CATK, AE_Field.CAE_PDOD, AE_Field.CAE_TDOD, AE_Field.CAE_HIT, AE_Field.CAE_CURE };

    /// <summary>A field's value as shown: "125" for plain fields, "12.5%" for permille ones, "12%" for the rest.</summary>
    public string GetStringOfSupprotBuffValue(AE_Field field, long value)
    {
        if (System.Array.IndexOf(AbsoluteFields, field) >= 0)
            return value.ToString();
        if (System.Array.IndexOf(PermillageFields, field) >= 0)
            return (value / 1000.0f * 100).ToString() + "%";
        return value.ToString() + "%";
    }

    /// <summary>The two buffs a supporting commander at a support position (10 to 12) gives, as CSCMDBasicInfo works them out.</summary>
    public void GetSupportorBuf(int position, LanvoTra.PlayerData.Commander cmd, out long support1_type, out long support1_val, out long support2_type, out long support2_val)
    {
        CSCMDBasicInfo.Instance.GetSupporterBuf(position, cmd, out support1_type, out support1_val, out support2_type, out support2_val);
    }
}
