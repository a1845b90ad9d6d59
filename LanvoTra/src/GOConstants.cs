/// <summary>
/// Names of UI prefabs and of controls inside them.
/// </summary>
public static class GOConstants
{
    /// <summary>
    /// Every value is spelled exactly like its constant name, so the name in code shows the literal
    /// string; changing only one of the two makes them differ.
    /// </summary>
    public const string g13_3 = "g13_3";
    public const string g1_29 = "g1_29";
    public const string g1_17 = "g1_17";
    /// <summary>
    /// A control name begins with its prefab's name and an underscore, then a digit path and a role
    /// word: g1_17_2_0_0_Flag begins with g1_17, and g1_16_0_0_0_Icon begins with g1_16.
    /// </summary>
    public const string g1_17_2_0_0_Flag = "g1_17_2_0_0_Flag";
    public const string g1_16 = "g1_16";
    public const string g1_16_0_0_0_Icon = "g1_16_0_0_0_Icon";
    public const string g18_1 = "g18_1";
    public const string g11_4 = "g11_4";
    public const string g4_1 = "g4_1";
    public const string g2_1 = "g2_1";
    public const string g2_1_1_1_2_1_Name = "g2_1_1_1_2_1_Name";
    public const string g5_1 = "g5_1";
    public const string g10_1 = "g10_1";
    public const string g9_1 = "g9_1";
    public const string g9_1_2_1_ItemList = "g9_1_2_1_ItemList";
    public const string g9_1_3_1_Btn = "g9_1_3_1_Btn";
    public const string g9_1_3_2_Btn = "g9_1_3_2_Btn";
    public const string g17_1 = "g17_1";
    /// <summary>
    /// The two g17_1 item lists each share a path prefix with one page label: 0_1_ItemList with
    /// 0_2_5_PageLabel, and 1_1_ItemList with 1_2_4_PageLabel.
    /// </summary>
    public const string g17_1_2_4_0_1_ItemList = "g17_1_2_4_0_1_ItemList";
    public const string g17_1_2_4_0_2_5_PageLabel = "g17_1_2_4_0_2_5_PageLabel";
    public const string g17_1_2_4_1_1_ItemList = "g17_1_2_4_1_1_ItemList";
    public const string g17_1_2_2_1_1_Value = "g17_1_2_2_1_1_Value";
    public const string g17_1_2_4_1_2_4_PageLabel = "g17_1_2_4_1_2_4_PageLabel";
    public const string g17_3 = "g17_3";
    public const string g17_3_1_3_1_0_Grid = "g17_3_1_3_1_0_Grid";
    public const string g1_17_2_0_6_ResourceList = "g1_17_2_0_6_ResourceList";
    public const string g1_17_2_2_0_Contribution = "g1_17_2_2_0_Contribution";
    public const string g1_16_0_5_ResourceList = "g1_16_0_5_ResourceList";
    public const string g1_16_0_6_AttendBtn = "g1_16_0_6_AttendBtn";
    public const string g1_21 = "g1_21";
    public const string g1_17_2_0_Top = "g1_17_2_0_Top";
    public const string g1_17_3_ManageWindow = "g1_17_3_ManageWindow";
    public const string g30_4 = "g30_4";
    public const string g30_5 = "g30_5";
    public const string g29_8 = "g29_8";
}
