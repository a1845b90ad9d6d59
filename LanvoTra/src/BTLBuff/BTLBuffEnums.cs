/*
 * Enumerations used by battle buffs: the buff fields whose values are property table ids, a buff
 * property set whose only member is END, and the kinds of buff information.
 */
namespace BTLBuff
{
    /// <summary>
    /// Buff fields; the value is the field's AEProperty table id. CAE_END closes the
    /// range.
    /// </summary>
    public enum AE_Field
    {
        CAE_PATK = 100008,
        CAE_PER_PATK = 100009,
        CAE_CRI = 100010,
        CAE_PDEF = 100011,
        CAE_PER_PDEF = 100012,
        CAE_CATK = 100013,
        CAE_PDOD = 100014,
        CAE_TDOD = 100015,
        CAE_TATK = 100016,
        CAE_PER_TATK = 100017,
        CAE_TDEF = 100018,
        CAE_PER_TDEF = 100019,
        CAE_SPD = 100020,
        CAE_CURE = 100021,
        CAE_GRD = 100022,
        CAE_PDMG_COR = 100023,
        CAE_TDMG_COR = 100024,
        CAE_HIT = 100025,
        CAE_TBTL_ASPE = 100026,
        CAE_REF_ASPE = 100027,
        CAE_TBTL_LEN = 100028,
        CAE_DROP_ITEM_PRO = 100029,
        CAE_DROP_EXP_PRO = 100030,
        /// <summary>
        /// The ids jump from 100030 to 100036, so casting 100031 to 100035 gives an unnamed
        /// AE_Field value.
        /// </summary>
        CAE_PPASS = 100036,
        CAE_TPASS = 100037,
        CAE_CCRI = 100038,
        CAE_CCATK = 100039,
        CAE_ACT = 100040,
        CAE_MAX_FORCE = 100041,
        CAE_END = 100042
    }

    public enum BBuffProperty
    {
        /// <summary>
        /// END is the only member, so this enum names no property.
        /// </summary>
        END = 0
    }

    public enum BBuffinfoType
    {
        /// <summary>
        /// DEFAULT is 0, the value a field of this type holds until it is set.
        /// </summary>
        DEFAULT = 0,
        _CMD_ACTIVE = 1,
        _DMG_COR = 2,
        _SPECIAL = 3,
        _TACTICS = 4
    }
}
