namespace BTLBuff
{
    /// <summary>
    /// Buff fields, in table order; CAE_END closes the range.
    /// </summary>
    public enum AE_Field
    {
        CAE_PATK = 0,
        CAE_PER_PATK = 1,
        CAE_CRI = 2,
        CAE_PDEF = 3,
        CAE_PER_PDEF = 4,
        CAE_CATK = 5,
        CAE_PDOD = 6,
        CAE_TDOD = 7,
        CAE_TATK = 8,
        CAE_PER_TATK = 9,
        CAE_TDEF = 10,
        CAE_PER_TDEF = 11,
        CAE_SPD = 12,
        CAE_CURE = 13,
        CAE_GRD = 14,
        CAE_PDMG_COR = 15,
        CAE_TDMG_COR = 16,
        CAE_HIT = 17,
        CAE_TBTL_ASPE = 18,
        CAE_REF_ASPE = 19,
        CAE_TBTL_LEN = 20,
        CAE_DROP_ITEM_PRO = 21,
        CAE_DROP_EXP_PRO = 22,
        CAE_PPASS = 23,
        CAE_TPASS = 24,
        CAE_CCRI = 25,
        CAE_CCATK = 26,
        CAE_ACT = 27,
        CAE_MAX_FORCE = 28,
        CAE_END = 29
    }

    public enum BBuffinfoType
    {
        DEFAULT = 0,
        _CMD_ACTIVE = 1,
        _DMG_COR = 2,
        _SPECIAL = 3,
        _TACTICS = 4
    }
}
