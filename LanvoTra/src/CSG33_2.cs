/*
 * Plays back the quest-message dialogue for one Replay row. OnOpenUI turns the row into a list of
 * stage-level replays, collects their message groups into m_DicQuestMessageGID, picks the first
 * message and sends a children refresh to the UI root carrying that message's TID. The registered
 * Onxxx handlers read that value as keyValue and fill the left or right speaker panel, the speech
 * bubble and the typewriter text from the QuestMessage table. Background taps move one message at
 * a time and cross into the next group when a group ends, skip jumps a whole group, and both close
 * the screen when nothing is left. Closing opens g33_1, sets it up from the Replay row and deletes
 * this screen.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class CSG33_2 : UIManager2
{
    // Member
    //////////////////////////////////////////////////////////////////////////
    private long m_ReplayTID;
    /// <summary>
    /// Group id of the message on screen. IsNextQuestMessage and SetNextQuestMessage index
    /// m_DicQuestMessageGID with it directly, so it must already be a key before a background tap
    /// is handled.
    /// </summary>
    private long m_QuestMessageGID;
    /// <summary>
    /// QuestMessage row id of the message on screen. Every refresh sends it as the key value, so
    /// all handlers read the same row.
    /// </summary>
    private long m_QuestMessageTID;
    /// <summary>
    /// Cached on the first text refresh that finds a TypewriterEffect on the label. Until then,
    /// SetReadSpeed changes only the stored speed.
    /// </summary>
    private TypewriterEffect m_TypeWriterCT = null;
    /// <summary>
    /// Maps a group id to an inner map from message TID to the stage-level Replay TID the group
    /// came from. Entries are added in replay-list order and, within a replay, in ascending group
    /// order. The next-message searches walk this enumeration order, and the quit button closes
    /// with the inner value.
    /// </summary>
    private Dictionary<long, Dictionary<long, long>> m_DicQuestMessageGID = new Dictionary<long, Dictionary<long, long>>();

    // 읽기 속도 증감
    private int m_SpeedInterval = 2;
    /// <summary>
    /// Inclusive bounds for the shared characters-per-second. SetReadSpeed rejects a step that
    /// would land outside 4..36; it does not clamp to the bound.
    /// </summary>
    private int m_SpeedMax = 36;
    private int m_SpeedMin = 4;
    //////////////////////////////////////////////////////////////////////////

    //////////////////////////////////////////////////////////////////////////

    // Unity Event 
    //////////////////////////////////////////////////////////////////////////
    protected override void OnDestroy()
    {
        Release();
    }
    //////////////////////////////////////////////////////////////////////////

    // 초기화
    //////////////////////////////////////////////////////////////////////////
    protected override void InitUIManager()
    {
        // 스페셜 컨트롤 초기화
        SpecialControlHandler.Add("g33_2_0_BG", new ProcessSpecialControlFn(Onxxx_g33_2_0_BG));
        // Each key is a control name. Every handler reports through resultType whether its return
        // value is an image name (ImageName), a text (StringName) or unused (None). The message
        // handlers read keyValue as a QuestMessage TID and leave the control alone when it is 0 or
        // less.
        SpecialControlHandler.Add("g33_2_1_LeftUI", new ProcessSpecialControlFn(Onxxx_g33_2_1_LeftUI));
        SpecialControlHandler.Add("g33_2_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g33_2_1_1_1_Icon));
        SpecialControlHandler.Add("g33_2_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g33_2_1_3_0_BG));
        SpecialControlHandler.Add("g33_2_1_3_1_Name", new ProcessSpecialControlFn(Onxxx_g33_2_1_3_1_Name));
        SpecialControlHandler.Add("g33_2_1_4_LeftUIBG", new ProcessSpecialControlFn(Onxxx_g33_2_1_4_LeftUIBG));
        SpecialControlHandler.Add("g33_2_2_RightUI", new ProcessSpecialControlFn(Onxxx_g33_2_2_RightUI));
        SpecialControlHandler.Add("g33_2_2_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g33_2_2_1_1_Icon));
        SpecialControlHandler.Add("g33_2_2_3_0_BG", new ProcessSpecialControlFn(Onxxx_g33_2_2_3_0_BG));
        SpecialControlHandler.Add("g33_2_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g33_2_2_3_1_Name));
        SpecialControlHandler.Add("g33_2_2_4_RightUIBG", new ProcessSpecialControlFn(Onxxx_g33_2_2_4_RightUIBG));
        SpecialControlHandler.Add("g33_2_3_CenterUI", new ProcessSpecialControlFn(Onxxx_g33_2_3_CenterUI));
        SpecialControlHandler.Add("g33_2_3_1_0_BG", new ProcessSpecialControlFn(Onxxx_g33_2_3_1_0_BG));
        SpecialControlHandler.Add("g33_2_3_1_1_Text", new ProcessSpecialControlFn(Onxxx_g33_2_3_1_1_Text));
        // The skip button has both a special control, which sets its state for each message, and a
        // click handler registered in InitButtonHandler.
        SpecialControlHandler.Add("g33_2_4_1_SkipBtn", new ProcessSpecialControlFn(Onxxx_g33_2_4_1_SkipBtn));
        SpecialControlHandler.Add("g33_2_4_1_1_Name", new ProcessSpecialControlFn(Onxxx_g33_2_4_1_1_Name));
        SpecialControlHandler.Add("g33_2_4_2_1_Name", new ProcessSpecialControlFn(Onxxx_g33_2_4_2_1_Name));

        // 버튼 이벤트 핸들러 초기화
        InitButtonHandler();
    }
    //////////////////////////////////////////////////////////////////////////

    // UIMainProess에서 보낸 메시지 처리
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Only forwards to the base class; this screen adds no message handling of its own.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    //////////////////////////////////////////////////////////////////////////

    // 버튼 이벤트
    //////////////////////////////////////////////////////////////////////////
    protected void InitButtonHandler()
    {
        // Tapping the full-screen background is the way to advance line by line, so its click is
        // routed to OnClick_Common.
        EventButtonAdder("g33_2_0_BG", "OnClick_Common");
        EventButtonAdder("g33_2_4_1_SkipBtn", "OnClick_g33_2_4_1_SkipBtn");
        // The quit button has a click handler but no special control; only its label,
        // g33_2_4_2_1_Name, is filled by a handler.
        EventButtonAdder("g33_2_4_2_QuitBtn", "OnClick_g33_2_4_2_QuitBtn");
    }

    // 이전 화면
    public override void OnBackButton()
    {
        // Back opens g2_12 directly. Unlike OnCloseUI, it neither calls UIDelete on this object
        // nor opens g33_1.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
    }

    // 텍스트 읽기 속도 설정
    private void SetReadSpeed(int a_Speed)
    {
        // The step is added to the shared speed and kept only if the sum is in range. For example,
        // 34 + 2 = 36 is stored, while 36 + 2 = 38 fails the test and nothing changes.
        int readSpeed = (TSingleton<CSUtilManager>.Instance.CharsPerSecond + a_Speed);
        if (m_SpeedMax >= readSpeed
            && m_SpeedMin <= readSpeed)
        {
            // The running typewriter takes the new speed at once. The shared value is what the
            // next text refresh applies to later messages.
            if (null != m_TypeWriterCT)
                m_TypeWriterCT.charsPerSecond = readSpeed;
            TSingleton<CSUtilManager>.Instance.CharsPerSecond = readSpeed;
        }
    }

    // UIQuest 전체 버튼
    private void OnClick_Common()
    {
        // A tap on the background either advances one line and redraws the whole screen, or, after
        // the last line of the last group, closes the replay and reopens the selection screen.
        if (IsNextQuestMessage())
        {
            // Advance before sending the refresh so the message carries the new TID.
            SetNextQuestMessage();
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, (UIMessage)UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_QuestMessageTID, gameObject.name);
        }
        else
        {
            // Closes with m_ReplayTID, so g33_1 is set up for the replay that opened this screen,
            // not for the stage of the last line shown.
            OnCloseUI(m_ReplayTID);
        }
    }

    // 건너뛰기
    private void OnClick_g33_2_4_1_SkipBtn()
    {
        // Jumps to the first message of the group after the current one and drops the remaining
        // lines of this group. The loop keeps running after the jump, but the iterator already
        // sits on the new group, so no later key can match again.
        bool isNextQuestMessage = false;
        var iterQuestMessageGID = m_DicQuestMessageGID.GetEnumerator();
        while (iterQuestMessageGID.MoveNext())
        {
            long questMessageGID = iterQuestMessageGID.Current.Key;
            if (m_QuestMessageGID == questMessageGID)
            {
                // Inner dictionaries are only created together with their first entry, so the
                // first-key loop below always finds a TID.
                if (iterQuestMessageGID.MoveNext())
                {
                    m_QuestMessageGID = iterQuestMessageGID.Current.Key;
                    var iterQuestMessageTID = m_DicQuestMessageGID[m_QuestMessageGID].GetEnumerator();
                    while (iterQuestMessageTID.MoveNext())
                    {
                        m_QuestMessageTID = iterQuestMessageTID.Current.Key;
                        isNextQuestMessage = true;
                        break;
                    }
                }
            }
        }

        // With no later group, skip behaves like reaching the end of the replay and closes the
        // screen.
        if (isNextQuestMessage)
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, (UIMessage)UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_QuestMessageTID, gameObject.name);
        }
        else
        {
            OnCloseUI(m_ReplayTID);
        }
    }

    // 종료
    private void OnClick_g33_2_4_2_QuitBtn()
    {
        // Closes only when both the current group and the current message are present; otherwise
        // the press does nothing.
        if (null != m_DicQuestMessageGID
            && m_DicQuestMessageGID.ContainsKey(m_QuestMessageGID)
            && null != m_DicQuestMessageGID[m_QuestMessageGID]
            && m_DicQuestMessageGID[m_QuestMessageGID].ContainsKey(m_QuestMessageTID))
        {
            // Passes the stage replay stored for this message. In a chapter-wide or stage-wide
            // replay, g33_1 is therefore set up for the stage being shown.
            OnCloseUI(m_DicQuestMessageGID[m_QuestMessageGID][m_QuestMessageTID]);
        }
    }

    // 속도 조정
    private void OnClick_g33_2_4_3_LowerBtn()
    {
        // Slows the text by 2 characters per second; the step is ignored if the result would fall
        // below 4.
        SetReadSpeed(-m_SpeedInterval);
    }

    private void OnClick_g33_2_4_4_UpperBtn()
    {
        // Speeds the text up by 2 characters per second; the step is ignored if the result would
        // exceed 36.
        SetReadSpeed(m_SpeedInterval);
    }

    //////////////////////////////////////////////////////////////////////////

    // 스페셜 컨트롤
    //////////////////////////////////////////////////////////////////////////

    // 배경
    private string Onxxx_g33_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Nothing is returned for display; this handler only changes the background's opacity.
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            // QUEST_MSG_ALPHA is read on a 0..255 scale and divided by 255 to get Unity's 0..1.
            // For example, 128 gives about 0.502. Values outside that range are not clamped here.
            long alpha = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_ALPHA", questMessageTID);

            UISprite uiSprite = cgo.GetComponent<UISprite>();
            if (null != uiSprite)
            {
                uiSprite.alpha = (float)alpha / 255.0f;
            }

            UIButton uiButton = cgo.GetComponent<UIButton>();
            if (null != uiButton)
            {
                // Hover, pressed and disabled colours keep their RGB and take the same alpha, and
                // the default colour becomes white with that alpha, so every button state carries
                // the sprite's opacity.
                uiButton.hover.a = (float)alpha / 255.0f;
                uiButton.pressed.a = (float)alpha / 255.0f;
                uiButton.disabledColor.a = (float)alpha / 255.0f;
                uiButton.defaultColor = new Color(1.0f, 1.0f, 1.0f, (float)alpha / 255.0f);
            }
        }
        return string.Empty;
    }

    // 좌측 UI
    private string Onxxx_g33_2_1_LeftUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            // A QUEST_MSG_CONTROL value of 0 drives this left panel and 1 drives the right one.
            // Any other value leaves both panels' positions untouched.
            long direction = GetQuestMessageDirection(questMessageTID);

            if (0 == direction)
            {
                if (null != cgo)
                {
                    // Stops an unfinished slide from the previous message before the position is
                    // reset, so two tweens never move the panel at once.
                    LeanTween.cancel(cgo);

                    long cmdAnimation = GetQuestMessageCommanderAnimation(questMessageTID);
                    // With no commander animation the panel snaps to its rest position. Otherwise
                    // it starts 100 units to the left and slides to 0 over 0.1 seconds.
                    if (0 == cmdAnimation)
                    {
                        cgo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        cgo.transform.localPosition = new Vector3(-100.0f, 0.0f, 0.0f);
                        LeanTween.moveLocalX(cgo, 0.0f, 0.1f);
                    }
                }
            }
        }
        return string.Empty; ;
    }

    // 좌측 UI 챔피언 아이콘
    private string Onxxx_g33_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns an empty image name when the message belongs to the right side or keyValue is 0
        // or less.
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (0 == GetQuestMessageDirection(questMessageTID))
            {
                // The champion image name from the row is returned unchanged as the icon.
                imageName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
            }
        }
        return imageName;
    }

    // 좌측 UI 캐릭터 BG
    private string Onxxx_g33_2_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Same side test as the icon, but the champion image only decides whether a fixed frame
        // sprite is shown.
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (0 == GetQuestMessageDirection(questMessageTID))
            {
                string champImgPath = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
                // Presence of a champion image is judged by IsEmptyData, not by
                // string.IsNullOrEmpty.
                if (!CSVDataParser.Instance.IsEmptyData(champImgPath))
                    imageName = "Memorandum_1016";
            }
        }
        return imageName;
    }

    // 좌측 UI 캐릭터 명
    private string Onxxx_g33_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns text rather than an image, so resultType is StringName.
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (0 == GetQuestMessageDirection(questMessageTID))
            {
                name = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_MSG_CHAMPNAME", questMessageTID);
                // Whatever IsEmptyData counts as empty becomes an empty label, so no placeholder
                // text reaches the screen.
                if (CSVDataParser.Instance.IsEmptyData(name))
                    name = string.Empty;
            }
        }
        return name;
    }

    // 좌측 UI 캐릭터 배경
    private string Onxxx_g33_2_1_4_LeftUIBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (0 == GetQuestMessageDirection(questMessageTID))
            {
                // The image value serves only as a presence test; when it is present, the fixed
                // CSReadOnly name is returned instead.
                imageName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
                if (CSVDataParser.Instance.IsEmptyData(imageName))
                    imageName = string.Empty;
                else
                    imageName = CSReadOnly.DEF_NAME_UI_1541;
            }
        }
        return imageName;
    }

    // 우측 UI
    private string Onxxx_g33_2_2_RightUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            long direction = GetQuestMessageDirection(questMessageTID);

            // Mirrors the left panel for a QUEST_MSG_CONTROL value of 1.
            if (1 == direction)
            {
                if (null != cgo)
                {
                    LeanTween.cancel(cgo);

                    long cmdAnimation = GetQuestMessageCommanderAnimation(questMessageTID);
                    if (0 == cmdAnimation)
                    {
                        cgo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        cgo.transform.localPosition = new Vector3(100.0f, 0.0f, 0.0f);
                        // The right panel enters from +100 and takes 0.2 seconds, twice as long as
                        // the left panel's 0.1.
                        LeanTween.moveLocalX(cgo, 0.0f, 0.2f);
                    }
                }
            }
        }

        return string.Empty;
    }

    // 우측 UI 챔피언 아이콘
    private string Onxxx_g33_2_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            // Right-side counterpart of the left icon; empty unless the direction is 1.
            if (1 == GetQuestMessageDirection(questMessageTID))
            {
                imageName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
            }
        }
        return imageName;
    }

    // 우측 UI 캐릭터 BG
    private string Onxxx_g33_2_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (1 == GetQuestMessageDirection(questMessageTID))
            {
                string champImgPath = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
                // The right frame sprite appears only when the right-side message has a champion
                // image.
                if (!CSVDataParser.Instance.IsEmptyData(champImgPath))
                    imageName = "Memorandum_1016";
            }
        }
        return imageName;
    }

    // 우측 UI 캐릭터 명
    private string Onxxx_g33_2_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (1 == GetQuestMessageDirection(questMessageTID))
            {
                // The right-side name follows the same empty-data rule as the left.
                name = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_MSG_CHAMPNAME", questMessageTID);
                if (CSVDataParser.Instance.IsEmptyData(name))
                    name = string.Empty;
            }
        }
        return name;
    }

    // 우측 UI 캐릭터 배경
    private string Onxxx_g33_2_2_4_RightUIBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (1 == GetQuestMessageDirection(questMessageTID))
            {
                imageName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
                // As on the left, the image only decides whether the fixed background from
                // CSReadOnly is returned.
                if (CSVDataParser.Instance.IsEmptyData(imageName))
                    imageName = string.Empty;
                else
                    imageName = CSReadOnly.DEF_NAME_UI_1541;
            }
        }
        return imageName;
    }

    // 중앙 UI
    private string Onxxx_g33_2_3_CenterUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            // When the dialog is not active, the centre panel keeps whatever position it already
            // had.
            if (IsActiveQuestMessageDialog(questMessageTID))
            {
                // Sets x to 30 and resets y and z to 0; nothing here returns the panel to another
                // x.
                cgo.transform.localPosition = new Vector3(30.0f, 0f, 0f);
            }
        }

        return string.Empty;
    }

    // 중앙 UI 배경
    private string Onxxx_g33_2_3_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        // Tweens are cancelled before any check, so this happens even when keyValue is 0.
        LeanTween.cancel(cgo);
        string imageName = string.Empty;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            if (IsActiveQuestMessageDialog(questMessageTID))
            {
                // The bubble sprite name is returned only for a displayed message; otherwise an
                // empty name goes back.
                imageName = "Memorandum_1015";

                UISprite uiSprite = cgo.GetComponent<UISprite>();
                if ((bool)uiSprite)
                {
                    // Only a direction of 1 leaves the sprite unflipped; 0 or any other value
                    // mirrors it horizontally.
                    if (1 == GetQuestMessageDirection(questMessageTID))
                    {
                        uiSprite.flip = UIBasicSprite.Flip.Nothing;
                    }
                    else
                    {
                        uiSprite.flip = UIBasicSprite.Flip.Horizontally;
                    }
                }
            }
        }

        return imageName;
    }

    // 중앙 UI 텍스트
    private string Onxxx_g33_2_3_1_1_Text(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            UILabel uiLabel = cgo.GetComponent<UILabel>();
            if (null != uiLabel)
            {
                // Finishing the previous typewriter first keeps it from writing into the label
                // after the label is cleared.
                if (null != m_TypeWriterCT)
                    m_TypeWriterCT.Finish();
                // Cleared on every positive key, so a hidden message leaves an empty label.
                uiLabel.text = string.Empty;

                long questMessageTID = keyValue;
                if (IsActiveQuestMessageDialog(questMessageTID))
                {
                    // QUEST_MSG_DESC holds an id into the String table. That row's STR_STRING_KR
                    // text is expanded through MakeString.
                    long questMessageDescID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DESC", questMessageTID);
                    ScriptNameType resultTypeSub;
                    string questDesc = LanvoTra.StringManager.Instance.MakeString(CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", questMessageDescID), null, 0, 0, out resultTypeSub);

                    UIWidget uiWidget = cgo.GetComponent<UIWidget>();
                    if (null != uiWidget)
                    {
                        string[] breakLine = questDesc.Split('\n');
                        // Height of the text block: one spacing, plus one font size and one
                        // spacing for each line after the first. For example, fontSize 20,
                        // spacingY 4 and three lines give 4 + 2 × 24 = 52, so y becomes 26. Only
                        // '\n' counts as a break.
                        float height = uiLabel.spacingY + ((breakLine.Length - 1) * (uiLabel.fontSize + uiLabel.spacingY));

                        cgo.transform.localPosition = new Vector3(cgo.transform.localPosition.x, height / 2.0f, 0.0f);
                    }

                    TypewriterEffect typeWriterCT = cgo.GetComponent<TypewriterEffect>();
                    if (null != typeWriterCT)
                    {
                        // Cached once; later refreshes keep using the first effect found, and
                        // SetReadSpeed updates that same one.
                        if (null == m_TypeWriterCT)
                        {
                            m_TypeWriterCT = typeWriterCT;
                        }

                        // Applies the shared speed, which SetReadSpeed may have changed since the
                        // last message.
                        m_TypeWriterCT.charsPerSecond = TSingleton<CSUtilManager>.Instance.CharsPerSecond;

                        long questMessageAni = GetQuestMessageAnimation(questMessageTID);
                        if (1 == questMessageAni)
                        {
                            uiLabel.text = questDesc;
                            // Calling ResetToBeginning after the new text is set makes the effect
                            // type the line again from its first character.
                            m_TypeWriterCT.ResetToBeginning();
                        }
                        else
                        {
                            uiLabel.text = questDesc;
                            m_TypeWriterCT.ResetToBeginning();
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    // 건너뛰기 버튼
    private string Onxxx_g33_2_4_1_SkipBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            long questMessageTID = keyValue;
            // QUEST_MSG_SKIP set to 1 gives the button state 1.0; any other value, including a
            // missing one, gives 0.0. Both calls pass true.
            if (IsActiveQuestMessageSkipBtn(questMessageTID))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1.0f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.0f, true);
            }
        }
        return string.Empty;
    }

    // 건너뛰기 텍스트
    private string Onxxx_g33_2_4_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Both button labels are fixed localized strings and do not depend on keyValue.
        return CSUtils.GetLocalString("CSG33_2__1");
    }

    // 종료 텍스트
    private string Onxxx_g33_2_4_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG33_2__2");
    }

    //////////////////////////////////////////////////////////////////////////

    // 일반 함수
    //////////////////////////////////////////////////////////////////////////
    private void Initialize(long a_ReplayTID)
    {
        // Clears state first so groups from an earlier opening do not mix with the new replay's
        // data.
        OnResetData();

        m_ReplayTID = a_ReplayTID;
        // Both calls resolve the replay list on their own. The first sets the starting group and
        // message, and the second fills the dictionary that later navigation reads.
        SetQuestMessageID(a_ReplayTID);
        SetQuestMessageData(a_ReplayTID);
    }

    // 데이터 초기화
    private void OnResetData()
    {
        m_ReplayTID = 0;
        m_QuestMessageGID = 0;
        m_QuestMessageTID = 0;

        if (null != m_DicQuestMessageGID)
        {
            m_DicQuestMessageGID.Clear();
        }
    }

    // 현재 퀘스트 메시지 리스트 ID 세팅
    private void SetQuestMessageID(long a_ReplayTID)
    {
        if (0 < a_ReplayTID)
        {
            // Starts at the first replay in the list whose start group is positive and has at
            // least one message.
            List<long> replayList = GetReplayTIDList(a_ReplayTID);
            if (null != replayList)
            {
                for (int i = 0; i < replayList.Count; i++)
                {
                    // Assigned on every pass, so if no replay qualifies, the group keeps the last
                    // value read and m_QuestMessageTID stays 0. The opening refresh then sends 0,
                    // which every handler ignores.
                    m_QuestMessageGID = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_START_MSGGID", replayList[i]);
                    if (0 < m_QuestMessageGID)
                    {
                        List<long> questMsgTIDList = TSingleton<CSDicDataManager>.Instance.GetQuestMessageTIDList(m_QuestMessageGID);
                        if (null != questMsgTIDList && 0 < questMsgTIDList.Count)
                        {
                            // This is also the first key inserted into that group's inner
                            // dictionary, so navigation starts from it.
                            m_QuestMessageTID = questMsgTIDList[0];
                            break;
                        }
                    }
                }
            }
        }
    }

    // 퀘스트 메시지 데이터
    private void SetQuestMessageData(long a_ReplayTID)
    {
        if (0 < a_ReplayTID)
        {
            List<long> replayList = GetReplayTIDList(a_ReplayTID);
            if (null != replayList)
            {
                // Only the start and end of each replay's range are read; the groups between them
                // are derived below.
                long questMessageGIDStart = 0;
                long questMessageGIDEnd = 0;
                for (int i = 0; i < replayList.Count; i++)
                {
                    questMessageGIDStart = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_START_MSGGID", replayList[i]);
                    questMessageGIDEnd = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_END_MSGGID", replayList[i]);
                    if (0 < questMessageGIDStart && 0 < questMessageGIDEnd)
                    {
                        // Group ids are taken every 100 from start to end inclusive. For example,
                        // start 1000 and end 1300 give 1000, 1100, 1200 and 1300. A replay with a
                        // start or end of 0 or less is skipped.
                        for (int j = (int)questMessageGIDStart; j <= questMessageGIDEnd; j += 100)
                        {
                            List<long> questMsgTIDList = TSingleton<CSDicDataManager>.Instance.GetQuestMessageTIDList(j);
                            // A null list is skipped and an empty list adds no group, so every
                            // inner dictionary holds at least one message.
                            if (null != questMsgTIDList)
                            {
                                for (int k = 0; k < questMsgTIDList.Count; k++)
                                {
                                    if (null != m_DicQuestMessageGID)
                                    {
                                        if (m_DicQuestMessageGID.ContainsKey(j))
                                        {
                                            // Dictionary.Add throws if the same TID already sits
                                            // under this group, which happens when two replays'
                                            // ranges cover the same group.
                                            m_DicQuestMessageGID[j].Add(questMsgTIDList[k], replayList[i]);
                                        }
                                        else
                                        {
                                            Dictionary<long, long> QuestMessageTID = new Dictionary<long, long>();
                                            QuestMessageTID.Add(questMsgTIDList[k], replayList[i]);
                                            m_DicQuestMessageGID.Add(j, QuestMessageTID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private List<long> GetReplayTIDList(long a_ReplayTID)
    {
        // Always returns a list, never null. Replay types that add nothing give an empty list, and
        // the screen then has no messages.
        List<long> replayTIDList = new List<long>();

        if (0 < a_ReplayTID)
        {
            // EPISODE_ALL, EPISODE_SINGLE and CHAPTER_SINGLE add nothing; only CHAPTER_ALL,
            // STAGE_ALL and STAGE_SINGLE fill the list.
            CSEnum.REPLAY.PART_TYPE type = (CSEnum.REPLAY.PART_TYPE)CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_TYPE", a_ReplayTID);
            switch (type)
            {
                case CSEnum.REPLAY.PART_TYPE.EPISODE_ALL:
                    {
                    }
                    break;
                case CSEnum.REPLAY.PART_TYPE.EPISODE_SINGLE:
                    {
                    }
                    break;
                case CSEnum.REPLAY.PART_TYPE.CHAPTER_ALL:
                    {
                        {
                            long episodeType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_EPISODE_TYPE", a_ReplayTID);

                            // 챕터
                            List<long> replayTIDChapterList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Chapter(episodeType);
                            for (int k = 0; k < replayTIDChapterList.Count; k++)
                            {
                                // A chapter counts only when IsClearTroopsPosition passes and its
                                // REPLAY_TYPE is 21. Its stages then need the same check and a
                                // REPLAY_TYPE of 31. Order follows CSDicDataManager's lists.
                                if (TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(replayTIDChapterList[k]))
                                {
                                    long chapterType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_TYPE", replayTIDChapterList[k]);
                                    if (21 == chapterType)
                                    {
                                        // 스테이지
                                        List<long> replayTIDStageList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(episodeType, replayTIDChapterList[k]);
                                        for (int l = 0; l < replayTIDStageList.Count; l++)
                                        {
                                            if (TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(replayTIDStageList[l]))
                                            {
                                                long stageType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_TYPE", replayTIDStageList[l]);
                                                if (31 == stageType)
                                                {
                                                    replayTIDList.Add(replayTIDStageList[l]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case CSEnum.REPLAY.PART_TYPE.CHAPTER_SINGLE:
                    {
                    }
                    break;
                case CSEnum.REPLAY.PART_TYPE.STAGE_ALL:
                    {
                        {
                            long episodeType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_EPISODE_TYPE", a_ReplayTID);
                            long chapterType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_CHAPTER_TYPE", a_ReplayTID);

                            // 스테이지
                            List<long> replayTIDStageList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(episodeType, chapterType);
                            // Same stage filter as above, limited to the single chapter named by
                            // this row's REPLAY_CHAPTER_TYPE.
                            for (int l = 0; l < replayTIDStageList.Count; l++)
                            {
                                if (TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(replayTIDStageList[l]))
                                {
                                    long stageType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_TYPE", replayTIDStageList[l]);
                                    if (31 == stageType)
                                    {
                                        replayTIDList.Add(replayTIDStageList[l]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case CSEnum.REPLAY.PART_TYPE.STAGE_SINGLE:
                    {
                        // A single stage is used as it is, without the clear check.
                        replayTIDList.Add(a_ReplayTID);
                    }
                    break;
                default:
                    break;
            }
        }

        return replayTIDList;
    }

    // 퀘스트 메시지 다이얼로그 창 활성화
    private bool IsActiveQuestMessageDialog(long a_QuestMessageTID)
    {
        bool isActive = false;

        if (0 < a_QuestMessageTID)
        {
            long activeValue = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DISPLAY", a_QuestMessageTID);
            // Only the exact value 1 counts as displayed; anything else, and any TID of 0 or less,
            // gives false.
            if (1 == activeValue)
            {
                isActive = true;
            }
        }
        return isActive;
    }

    // 퀘스트 메시지 건너뛰기
    private bool IsActiveQuestMessageSkipBtn(long a_QuestMessageTID)
    {
        bool isActive = false;

        if (0 < a_QuestMessageTID)
        {
            long activeValue = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_SKIP", a_QuestMessageTID);
            // Same rule as the display flag: only 1 enables skip.
            if (1 == activeValue)
            {
                isActive = true;
            }
        }
        return isActive;
    }

    // 퀘스트 메시지 방향
    private long GetQuestMessageDirection(long a_QuestMessageTID)
    {
        long questMessageDirection = 0;

        if (0 < a_QuestMessageTID)
        {
            // A TID of 0 or less yields 0, which the handlers treat as the left side.
            questMessageDirection = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_CONTROL", a_QuestMessageTID);
        }
        return questMessageDirection;
    }

    // 퀘스트 메시지 애니메이션
    private long GetQuestMessageAnimation(long a_QuestMessageTID)
    {
        long questMessageAnimation = 0;

        if (0 < a_QuestMessageTID)
        {
            // Read as 0 for a TID of 0 or less, like the other row getters.
            questMessageAnimation = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_ANIMATION", a_QuestMessageTID);
        }
        return questMessageAnimation;
    }

    // 퀘스트 메시지 커맨더 애니메이션
    private long GetQuestMessageCommanderAnimation(long a_QuestMessageTID)
    {
        long questMessageCmdAnimation = 0;

        if (0 < a_QuestMessageTID)
        {
            // Any nonzero value makes the matching side panel slide in instead of snapping into
            // place.
            questMessageCmdAnimation = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_CMD_ANIMATION", a_QuestMessageTID);
        }
        return questMessageCmdAnimation;
    }

    // 퀘스트 메시지 출력 위치
    private long GetQuestMessagePosition(long a_QuestMessageTID)
    {
        long questMessagePosition = 0;

        if (0 < a_QuestMessageTID)
        {
            // Dialog position from the row; 0 for a TID of 0 or less.
            questMessagePosition = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DIALOGPOSITION", a_QuestMessageTID);
        }
        return questMessagePosition;
    }

    // 다음 퀘스트 메시지 유무
    private bool IsNextQuestMessage()
    {
        // Runs the same search as SetNextQuestMessage without changing state. It is true when the
        // current TID has a successor in its group or a later group exists. The indexer below
        // throws KeyNotFoundException if m_QuestMessageGID is not a key, as after an opening that
        // found no messages.
        bool isNextQuestMessage = false;

        // 같은 GID에서 다음 메시지가 있는지
        var iterQuestMessageTID = m_DicQuestMessageGID[m_QuestMessageGID].GetEnumerator();
        while (iterQuestMessageTID.MoveNext())
        {
            long questMessageTID = iterQuestMessageTID.Current.Key;
            if (m_QuestMessageTID == questMessageTID)
            {
                // 있으면 넘어감
                if (iterQuestMessageTID.MoveNext())
                {
                    isNextQuestMessage = true;
                }
                // 없으면 다음 GID에서 메시지 있는지
                else
                {
                    // Reached only for a group's last message. Because inner dictionaries are
                    // never empty, a later group guarantees a next message.
                    var iterQuestMessageGID = m_DicQuestMessageGID.GetEnumerator();
                    while (iterQuestMessageGID.MoveNext())
                    {
                        long questMessageGID = iterQuestMessageGID.Current.Key;
                        if (m_QuestMessageGID == questMessageGID)
                        {
                            // 있으면 넘어감
                            if (iterQuestMessageGID.MoveNext())
                            {
                                isNextQuestMessage = true;
                            }
                        }
                    }
                }
            }
        }
        return isNextQuestMessage;
    }

    // 같은 GID에서 다음 메시지가 있는지
    private void SetNextQuestMessage()
    {
        // Example: groups 1000 {a, b} and 1100 {c}. From a it moves to b, and from b to group 1100
        // and c. From c nothing changes, which OnClick_Common avoids by checking
        // IsNextQuestMessage first.
        var iterQuestMessageTID = m_DicQuestMessageGID[m_QuestMessageGID].GetEnumerator();
        while (iterQuestMessageTID.MoveNext())
        {
            long questMessageTID = iterQuestMessageTID.Current.Key;
            if (m_QuestMessageTID == questMessageTID)
            {
                // 있으면 넘어감
                if (iterQuestMessageTID.MoveNext())
                {
                    // The loop keeps running, but the iterator is already on this new TID, so no
                    // later key equals it and only one step is taken.
                    m_QuestMessageTID = iterQuestMessageTID.Current.Key;
                }
                // 없으면 다음 GID에서 메시지 있는지
                else
                {
                    var iterQuestMessageGID = m_DicQuestMessageGID.GetEnumerator();
                    while (iterQuestMessageGID.MoveNext())
                    {
                        long questMessageGID = iterQuestMessageGID.Current.Key;
                        if (m_QuestMessageGID == questMessageGID)
                        {
                            // 있으면 넘어감
                            if (iterQuestMessageGID.MoveNext())
                            {
                                // The same one-step guarantee holds for groups: after the switch,
                                // the outer iterator is past the new group.
                                m_QuestMessageGID = iterQuestMessageGID.Current.Key;
                                var iter = m_DicQuestMessageGID[m_QuestMessageGID].GetEnumerator();
                                while (iter.MoveNext())
                                {
                                    // The first key of the next group is its first inserted
                                    // message, matching where SetQuestMessageID starts.
                                    m_QuestMessageTID = iter.Current.Key;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    //////////////////////////////////////////////////////////////////////////


    /************************************************************************/
    /* 외부 호출 함수                                                        */
    /************************************************************************/
    public void OnOpenUI(long a_ReplayTID)
    {
        // Initialize must run before the refresh so that m_QuestMessageTID already holds the
        // starting message.
        Initialize(a_ReplayTID);
        // The current TID travels as the key value, and the handlers read it as keyValue.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, (UIMessage)UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_QuestMessageTID, gameObject.name);
    }

    public void OnCloseUI(long a_ReplayTID)
    {
        // Opens g33_1 first and, if that succeeds, sets it up from the Replay row before this
        // screen is removed.
        UIManager2 UIPrefab = TSingleton<UIPrefabManager>.Instance.UIOpen("g33_1", true, false);
        if (null != UIPrefab)
        {
            long replayTID = a_ReplayTID;
            // With a TID of 0 or less, g33_1 is opened but no OnOpenUI call is made on it.
            if (0 < replayTID)
            {
                long episodeType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_EPISODE_TYPE", replayTID);
                // Examples: episode 2 and chapter 3 give OnOpenUI(2, 3, replayTID); episode 2 and
                // chapter 0 give OnOpenUI(2, replayTID, 0); episode 0 gives OnOpenUI(0, 0, 0).
                if (0 < episodeType)
                {
                    long chapterType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_CHAPTER_TYPE", replayTID);
                    if (0 < chapterType)
                    {
                        ((CSG33_1)UIPrefab).OnOpenUI(episodeType, chapterType, replayTID);
                    }
                    else
                    {
                        ((CSG33_1)UIPrefab).OnOpenUI(episodeType, replayTID, 0);
                    }
                }
                else
                {
                    ((CSG33_1)UIPrefab).OnOpenUI(0, 0, 0);
                }
            }
        }
        // Runs whether or not g33_1 opened, so this screen is deleted on every close.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }
}
