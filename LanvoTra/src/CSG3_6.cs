/*
 * Shows a tooltip window for one skill. InitUI stores a commander UID, a skill ID and a skill
 * type, then asks the UI system to refresh the window and rebuild its description table. Controls
 * are filled by handlers that InitUIManager registers by control name. Most of these handlers read
 * the stored fields and look up either the active or the passive skill table, as IsActiveSkill
 * decides. UpdateGridControls splits the skill description into cleaned lines and builds one table
 * row per line. It then resizes the background and places the window. The row handlers read
 * m_DescList and m_DicNewLine by row key, so both are filled before the table is remade.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG3_6 : UIManager2
{
    /// <summary>
    /// Commander UID. When CSPlayer knows this commander, description placeholders are expanded for
    /// it; otherwise the parenthesised parts are stripped.
    /// </summary>
    private long m_ChampionUID = 0;
    /// <summary>
    /// Skill row ID. Most handlers return empty text while it is zero or negative.
    /// </summary>
    private long m_SkillTID = 0;
    /// <summary>
    /// Skill type. IsActiveSkill treats values below 6 as active and all others as passive.
    /// </summary>
    private long m_SkillType = 0;

    /// <summary>
    /// Base height that is added to the measured height of the description table when the
    /// background sprite is resized.
    /// </summary>
    private int m_SpriteH = 200;

    /// <summary>
    /// Cleaned description lines. The row key of each table row is its index in this list.
    /// </summary>
    private List<string> m_DescList = new List<string>();
    /// <summary>
    /// Flag per row index: true when the line had no double space, which gives its sprite alpha 1;
    /// false when a double space was removed, which gives alpha 0.
    /// </summary>
    private Dictionary<long, bool> m_DicNewLine = new Dictionary<long, bool>();

    protected override void OnDestroy()
    {
        // 매니저 종료시 릴리즈
        Release();
    }
    /// <summary>
    /// Handlers are bound by the registered control-name string, not by the handler method's name.
    /// For example, control "g3_6_1_1_0_1_Icon" is filled by Onxxx_g3_6_1_2_1_5_Icon, so a renamed
    /// prefab control needs its key changed here.
    /// </summary>
    protected override void InitUIManager()
    {
        // 스페셜 컨트롤 핸들러 추가
        SpecialControlHandler.Add("g3_6_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_g3_6_1_1_1_Name));
        SpecialControlHandler.Add("g3_6_1_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_5_Icon));
        SpecialControlHandler.Add("g3_6_1_1_3_UseType", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_6_UseType));

        SpecialControlHandler.Add("g3_6_1_2_0_0_0_Label", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_1_1_Title));
        SpecialControlHandler.Add("g3_6_1_2_0_0_1_Value", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_8_0_Value));

        SpecialControlHandler.Add("g3_6_1_2_0_0_2_Label", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_2_1_Title));
        SpecialControlHandler.Add("g3_6_1_2_0_0_3_Value", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_8_1_Value));

        SpecialControlHandler.Add("g3_6_1_2_0_0_4_Label", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_3_1_Title));
        SpecialControlHandler.Add("g3_6_1_2_0_0_5_Value", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_8_2_Value));

        SpecialControlHandler.Add("g3_6_1_2_0_1_0_Label", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_4_1_Title));
        SpecialControlHandler.Add("g3_6_1_2_0_1_1_Value", new ProcessSpecialControlFn(Onxxx_g3_6_1_2_1_8_3_Value));

        SpecialControlHandler.Add("g3_6_1_2_0_0_Detail", new ProcessSpecialControlFn(Onxxx_ActiveDetail));
        SpecialControlHandler.Add("g3_6_1_2_0_1_Detail", new ProcessSpecialControlFn(Onxxx_PassiveDetail));
        SpecialControlHandler.Add("g3_6_1_3_BottomUI", new ProcessSpecialControlFn(Onxxx_BottomUI));
        SpecialControlHandler.Add("g3_6_1_3_0_0_0_Sprite", new ProcessSpecialControlFn(Onxxx_g3_6_1_3_0_0_0_Sprite));
        SpecialControlHandler.Add("g3_6_1_3_0_0_1_Label", new ProcessSpecialControlFn(Onxxx_g3_6_1_3_0_0_1_Label));
            
        InitButtonHandler();
    }

    public long Skilltype
    {
        get { return m_SkillType; }
    }

    #region -- Button Handler ---
    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_6_0_BG", "OnClick_g3_6_0_BG");
    }

    /// <summary>
    /// Clicking the background closes the window, which is found under this GameObject's name.
    /// </summary>
    void OnClick_g3_6_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

    #endregion

    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, Int64 a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        if (gridBuilder != null)
        {
            // Only the description table is rebuilt here; other grids get just the base update.
            if (uigo.name == "g3_6_1_3_0_Table")
            {
                gridBuilder.ClearAndDestroy(this);

                // Both collections are cleared together so that list indices and dictionary keys
                // stay aligned. Without the clear, Dictionary.Add would throw on the duplicate
                // keys of a second refresh.
                m_DescList.Clear();
                m_DicNewLine.Clear();
                string stringDesc = string.Empty;
                string desc = string.Empty;

                // The description column comes from the active or the passive table, depending on
                // the stored type.
                if (IsActiveSkill(m_SkillType))
                    desc = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_DESC", m_SkillTID);
                else
                    desc = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", m_SkillTID);

                if (desc != null && desc != "")
                {
                    ScriptNameType t;
                    if (CSPlayer.Instance.GetCommander(m_ChampionUID) != null)
                        stringDesc = LanvoTra.StringManager.Instance.MakeString(desc, null, 0, m_ChampionUID, out t);
                    else
                        stringDesc = CSUtilManager.RemoveInternalSTR(desc, "(", ")"); // 소대장 관련 문자열 제거
                    // The "{N}" marker becomes a real newline, so the split below breaks the text
                    // there.
                    stringDesc = stringDesc.Replace("{N}", "\n");
                }

                // When desc is null or empty, stringDesc stays empty. Split then yields one empty
                // entry, which is skipped, so the table gets no rows.
                string[] splitString = stringDesc.Split('\n');

                for (int i = 0; i != splitString.Length; i++)
                {
                    if (!string.IsNullOrEmpty(splitString[i]))
                    {
                        // "· " is removed before a bare "·" so that the space after the dot also
                        // goes.
                        if (splitString[i].Contains("· "))
                            splitString[i] = splitString[i].Replace("· ", string.Empty);
                        if (splitString[i].Contains("·"))
                            splitString[i] = splitString[i].Replace("·", string.Empty);
                        // Example: "  Heals allies" becomes "Heals allies" and is flagged false,
                        // so its sprite is hidden; "· Deals damage" becomes "Deals damage" and is
                        // flagged true.
                        if (splitString[i].Contains("  "))
                        {
                            splitString[i] = splitString[i].Replace("  ", string.Empty);
                            // The key is the index this line is about to take in m_DescList, which
                            // is the same value as the row key used later.
                            m_DicNewLine.Add(m_DescList.Count, false);
                        }
                        else
                        {
                            m_DicNewLine.Add(m_DescList.Count, true);
                        }

                        m_DescList.Add(splitString[i]);
                    }
                }

                // With only one line, nothing is prefixed and no "[-]" is appended.
                if (m_DescList.Count > 1)
                {
                    // The first line gets a closing "[-]" tag. Every later line is then prefixed
                    // with the first line's own text up to and including its first ']'. If the
                    // first line begins with a colour tag such as "[C0504D]", every row takes that
                    // colour. If the first line has no ']', IndexOf returns -1 and the prefix is
                    // empty.
                    string firsData = m_DescList[0];
                    m_DescList[0] += "[-]";
                    int index = firsData.IndexOf(']');
                    string color = firsData.Substring(0, index + 1);

                    for (int i = 1; i != m_DescList.Count; i++)
                    {
                        m_DescList[i] = color + m_DescList[i];
                    }
                }

                // Each row's key is its list index, and the sprite and label handlers use that key
                // to look up the line.
                for (int i = 0; i != m_DescList.Count; i++)
                {
                    SortingData2 s = new SortingData2();
                    s.KeyValue = i;

                    gridBuilder.AddData(i, s);
                }

                gridBuilder.ReMakeTable(this, false);

                UITable table = uigo.GetComponent<UITable>();
                if (table != null)
                {
                    // The table is laid out before its bounds are measured, so the measured height
                    // covers the newly built rows.
                    table.Reposition();
                }

                Transform BGT = GetUIGameObject("g3_6_1_0_BG");

                if (BGT != null)
                {
                    UISprite sprite = BGT.GetComponent<UISprite>();
                    if (sprite != null)
                    {
                        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(uigo.transform, false);
                        // Example: a table 150 units tall gives the background 200 + 150 = 350.
                        sprite.height = m_SpriteH + (int)(b.size.y);
                    }
                }

                Transform window = GetUIGameObject("g3_6_1_Window");
                // The window is positioned only after the background has its final height.
                TSingleton<CSUtilManager>.Instance.SetTooltipPosition(window);
            }
        }
    }

    /// <summary>
    /// Returns the skill name from the active or passive table, or empty text when m_SkillTID is
    /// not positive.
    /// </summary>
    private string Onxxx_g3_6_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
                name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", m_SkillTID);
            else
                name = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", m_SkillTID);
        }

        return name;
    }

    /// <summary>
    /// Builds "Lv. " followed by the level column of the matching table, for example "Lv. 3".
    /// </summary>
    private string Onxxx_g3_6_1_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string level = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
                level = "Lv. " + CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_LV", m_SkillTID);
            else
                level = "Lv. " + CSVDataParser.Instance.GetCSVIntData("Skill_Passive", "PSK_LV", m_SkillTID);
        }

        return level;
    }

    /// <summary>
    /// Marked as ImageName, so the control receives the icon path rather than display text.
    /// </summary>
    private string Onxxx_g3_6_1_2_1_5_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string iconPath = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
                iconPath = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", m_SkillTID);
            else
                iconPath = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", m_SkillTID);
        }

        return iconPath;
    }

    /// <summary>
    /// For an active skill the text depends on KeyVar: below 4 gives one string, 4 or 5 another,
    /// and 6 or more stays empty. A passive skill always gets CSG3_6__3.
    /// </summary>
    private string Onxxx_g3_6_1_2_1_6_UseType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string useType = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                if (KeyVar < 4)
                    useType = CSUtils.GetLocalString("CSG3_6__1");
                else if (KeyVar < 6)
                    useType = CSUtils.GetLocalString("CSG3_6__2");
            }
            else
                useType = CSUtils.GetLocalString("CSG3_6__3");
        }

        return useType;
    }

    /// <summary>
    /// Picks on m_SkillType: below 4 gives one string, 4 or 5 another, and anything else stays
    /// empty.
    /// </summary>
    private string Onxxx_g3_6_1_2_1_7_SkillType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string useType = string.Empty;

        if (m_SkillTID > 0)
        {
            if (m_SkillType < 4)
                useType = CSUtils.GetLocalString("CSG3_6__4");
            else if (m_SkillType < 6)
                useType = CSUtils.GetLocalString("CSG3_6__5");
        }

        return useType;
    }

    private string Onxxx_g3_6_1_2_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_6__6");
    }

    /// <summary>
    /// Only active skills have this value, so for a passive skill the cell stays blank.
    /// </summary>
    private string Onxxx_g3_6_1_2_1_8_0_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                value = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", m_SkillTID).ToString();
            }
        }

        return value;
    }

    private string Onxxx_g3_6_1_2_1_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_6__7");
    }

    private string Onxxx_g3_6_1_2_1_8_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                long bullet = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_USE_BACT", m_SkillTID);
                // A negative count shows a localized text instead of the number; zero and positive
                // counts are shown as digits.
                if (bullet < 0)
                    value = CSUtils.GetLocalString("CSG3_6__27");
                else
                    value = bullet.ToString();
            }
        }

        return value;
    }

    private string Onxxx_g3_6_1_2_1_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_6__8");
    }

    private string Onxxx_g3_6_1_2_1_8_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (m_SkillTID > 0)
        {
            if(IsActiveSkill(m_SkillType))
                value = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_MAX_DIST", m_SkillTID) + CSUtils.GetLocalString("CSG3_6__9");
        }

        return value;
    }

    private string Onxxx_g3_6_1_2_1_4_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string type = string.Empty;

        // Unlike the value handlers, this title does not check m_SkillTID.
        if (IsActiveSkill(m_SkillType))
            type = CSUtils.GetLocalString("CSG3_6__10");
        else
            type = CSUtils.GetLocalString("CSG3_6__11");

        return type;
    }

    private string Onxxx_g3_6_1_2_1_8_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strValue = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                long value = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_RANGETYPE", m_SkillTID);
                // Integer division picks the colour. 1 and 10–19 get the first tag. 20–39 get the
                // second, because for example 33/20 is 1. Other values get no tag.
                if (value == 1 || (value / 10) == 1)
                    strValue = "[4BACC6]";
                else if ((value / 20) == 1)
                    strValue = "[C0504D]";

                // Example: 21 gives "[C0504D]" + CSG3_6__16 + "[-]". 15 gets the colour but
                // matches no text, so it gives "[4BACC6][-]".
                switch (value)
                {
                    case 20:
                        strValue += CSUtils.GetLocalString("CSG3_6__15");
                        break;

                    case 21:
                        strValue += CSUtils.GetLocalString("CSG3_6__16");
                        break;

                    case 22:
                        strValue += CSUtils.GetLocalString("CSG3_6__17");
                        break;

                    case 23:
                        strValue += "??";
                        break;

                    case 30:
                        strValue += CSUtils.GetLocalString("CSG3_6__18");
                        break;

                    case 31:
                        strValue += CSUtils.GetLocalString("CSG3_6__19");
                        break;

                    case 32:
                        strValue += CSUtils.GetLocalString("CSG3_6__20");
                        break;

                    case 33:
                        strValue += CSUtils.GetLocalString("CSG3_6__21");
                        break;

                    default:
                        if (value == 10)
                            strValue += CSUtils.GetLocalString("CSG3_6__13");
                        else if (value == 11)
                            strValue += CSUtils.GetLocalString("CSG3_6__14");
                        else if (value == 1)
                            strValue += CSUtils.GetLocalString("CSG3_6__12");
                        break;
                }
                // The closing tag is appended even when no colour tag was added, so 5 yields just
                // "[-]".
                strValue += "[-]";
            }
            else
            {
                long value = CSVDataParser.Instance.GetIntData("Skill_Passive", "PSK_TARGET", m_SkillTID);
                // Passive target codes 0–4 each map to a localized string; any other code leaves
                // the text empty.
                switch (value)
                {
                    case 0:
                        strValue += CSUtils.GetLocalString("CSG3_6__22");
                        break;

                    case 1:
                        strValue += CSUtils.GetLocalString("CSG3_6__23");
                        break;

                    case 2:
                        strValue += CSUtils.GetLocalString("CSG3_6__24");
                        break;

                    case 3:
                        strValue += CSUtils.GetLocalString("CSG3_6__25");
                        break;

                    case 4:
                        strValue += CSUtils.GetLocalString("CSG3_6__26");
                        break;
                }
            }
        }

        return strValue;
    }

    private string Onxxx_ActiveDetail(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // The active detail block is shown only for active skills.
        if (IsActiveSkill(m_SkillType))
            cgo.SetActive(true);
        else
            cgo.SetActive(false);
        
        return null;
    }

    private string Onxxx_PassiveDetail(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // When the active block is visible, this block is moved 60 units down; otherwise it sits
        // at the origin.
        if (IsActiveSkill(m_SkillType))
            cgo.transform.localPosition = new Vector3(0f, -60f, 0f);
        else
            cgo.transform.localPosition = new Vector3(0f, 0f, 0f);

        return null;
    }

    private string Onxxx_BottomUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // Uses the same 60-unit offset rule as the passive block, so the bottom area follows the
        // detail blocks.
        if (IsActiveSkill(m_SkillType))
            cgo.transform.localPosition = new Vector3(0f, -60f, 0f);
        else
            cgo.transform.localPosition = new Vector3(0f, 0f, 0f);

        return null;
    }

    private string Onxxx_g3_6_1_3_0_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // The key is checked against both collections, so a row with no stored flag keeps its
        // current alpha.
        if (m_DescList.Count > keyValue && m_DicNewLine.ContainsKey(keyValue))
        {
            if (m_DicNewLine[keyValue])
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            else
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
        }
        
        return string.Empty;
    }

    private string Onxxx_g3_6_1_3_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        string strValue = string.Empty;

        // A key beyond the list gives an empty label. The bounds check also keeps the int cast in
        // range.
        if(m_DescList.Count > keyValue)
            strValue = m_DescList[(int)keyValue];

        return strValue;
    }


    #region private
    /// <summary>
    /// Any type below 6 counts as active, including 0 (the field's default) and negative values.
    /// </summary>
    private bool IsActiveSkill(long a_SkillIndex)
    {
        bool result = false;

        if (a_SkillIndex < 6)
            result = true;

        return result;
    }

    #endregion

    #region public
    /// <summary>
    /// Each window info type has a fixed local offset. Types not listed leave the window where it
    /// is.
    /// </summary>
    public void OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE a_Type)
    {
        Transform window = GetUIGameObject("g3_6_1_Window");

        if (window != null)
        {
            switch (a_Type)
            {
                case CSEnum.COMMANDER.WINDOW_INFO_TYPE.NONE:
                    window.localPosition = Vector3.zero;
                    break;
                case CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_LEFT:
                    window.localPosition = new Vector3(-66, -53, 0);
                    break;
                case CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_RIGHT:
                    window.localPosition = new Vector3(66, -53, 0);
                    break;
                case CSEnum.COMMANDER.WINDOW_INFO_TYPE.USER_INFO:
                    window.localPosition = new Vector3(-10, 70, 0);
                    break;
                case CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER:
                    window.localPosition = new Vector3(-104, -135, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// The fields are set first because every handler and the table rebuild read them during the
    /// refresh calls that follow. The window update is sent before the table grid is rebuilt for
    /// key 0.
    /// </summary>
    public void InitUI(long cmdUID, long skillTID, long skillType)
    {
        m_ChampionUID = cmdUID;
        m_SkillTID = skillTID;
        m_SkillType = skillType;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_6", UIMessage.UI_UPDATE, 0, 0, "g3_6");
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_6", "g3_6_1_3_0_Table", 0);
    }
    #endregion
}
