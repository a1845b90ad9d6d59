/*
 * Client-side chat hub kept as a lazily created singleton. It buffers received messages per output
 * tab, draws the current tab through two delegates bound to the s1_1 view, and turns typed text
 * into server requests. Incoming messages enter through OnReceiveChat. They are parsed, mapped
 * from channel to output tab and copied by OnAdd into several tab buffers; bold lines also go to
 * the s1_7 label. Outgoing text goes through Request_Chat, which handles slash commands and
 * otherwise runs the ban and rate checks and the filter before sending on m_ChannelNumber.
 * Set_ChatController must run before the view delegates and css1_1 exist, and Release drops the
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSChatManager
{
    #region Delegate

    private delegate void UI_SetActive(bool flag);

    private delegate void UI_UpdateText(string text);

    #endregion Delegate

    #region public : Chatting

    /// <summary>
    /// Set by OnUpdateChattingInputTypeUI, which OnUpdateInputUI calls only after
    /// IsUpdateChattingInputUI allows the change.
    /// </summary>
    public CSEnum.CHAT.INPUT_TYPE m_InputType;                 // Input
    /// <summary>
    /// Tab whose buffer OnUpdateChat and Set_Active_ChatUI redraw; set by
    /// OnUpdateChattingOutputTypeUI.
    /// </summary>
    public CSEnum.CHAT.OUTPUT_TYPE m_OutputType;               // Output

    #endregion public : Chatting

    #region private : Chatting

    /// <summary>
    /// Backing field of Instance; Release sets it to null so the next Instance access creates and
    /// initializes a new manager.
    /// </summary>
    private static CSChatManager _instance;

    /// <summary>
    /// Send rate limiter built in OnInitialize and consulted by IsSendableChatting; Release
    /// refreshes it and then drops it.
    /// </summary>
    private CSRequestTimeout _reqTimeout;

    /// <summary>
    /// View callbacks bound to css1_1 in Set_ChatController. Both stay null until then, which is
    /// why OnActiveOutputUI and OnUpdateOutputUI check them before calling.
    /// </summary>
    private CSChatManager.UI_SetActive _ui_SetActive;
    private CSChatManager.UI_UpdateText _ui_UpdateText;
    private bool _IsContinuousChat = false;                     // 연속으로 채팅쳐지나
    /// <summary>
    /// Set to true in OnClicked_ChatLInk just before a user-info request for another player;
    /// nothing in this class sets it back.
    /// </summary>
    public bool IsRequestUserInfo = false;

    /// <summary>
    /// Chat output view from Set_ChatController. While it is null, OnUpdateChat skips buffering and
    /// the type-update methods skip forwarding to the view.
    /// </summary>
    private CSS1_1 css1_1;
    /// <summary>
    /// Bold-line view opened by Set_ChatController; OnUpdateChat looks s1_7 up again through
    /// UIPrefabManager rather than reading this field.
    /// </summary>
    private CSS1_7 css1_7;

    /// <summary>
    /// One text buffer per output tab, filled for every value from DEFAULT through ALL in
    /// OnInitialize; OnReset and OnAdd index it directly and rely on that full set of keys.
    /// </summary>
    private Dictionary<CSEnum.CHAT.OUTPUT_TYPE, ChatTextInfo> m_DicOutput = new Dictionary<CSEnum.CHAT.OUTPUT_TYPE, ChatTextInfo>(); // Output Container

    /// <summary>
    /// Channel that plain text goes out on. It starts at Normal and changes through
    /// OnUpdateInputUI. When it is Guild, the send paths substitute the player's guild ID.
    /// </summary>
    private LanvoTra.ChannelNumber m_ChannelNumber = LanvoTra.ChannelNumber.Normal;

    #endregion private : Chatting

    #region Constructor & Distructor

    public CSChatManager()
    {
    }

    #endregion Constructor & Distructor

    #region Property

    /// <summary>
    /// Creates the manager on first access and runs OnInitialize right after construction, so the
    /// buffers and rate limiter exist before any caller uses them.
    /// </summary>
    public static CSChatManager Instance
    {
        get
        {
            if (CSChatManager._instance == null)
            {
                CSChatManager._instance = new CSChatManager();
                CSChatManager._instance.OnInitialize();
            }
            return CSChatManager._instance;
        }
    }

    public bool IsContinuousChat { get; set; }          // 연속 채팅기능을 사용하는가?

    public string WhisperUserName { get; set; }        // 귓속말 유저의  이름 -> UI에서 TextBox에 넣어야 한다.

    public long WhisperUserAID { get; set; }            // 귓속말 유저의  AccountID -> 항상 업데이트 해야 한다. 귓속말로 Input Type변경이 일어나는 등 모든 경우.

    #endregion Property

    #region Public

    /// <summary>
    /// Builds the chat view: if s1_1 is already a UI manager it returns at once, and nothing
    /// happens when AssistRoot is null. Otherwise it opens s1_1 through AssistOpen, binds both view
    /// delegates to it, draws the current tab, hides and closes it, then opens s1_7. The delegate
    /// bindings and css1_1 stay set after the UIClose call, so later show and redraw calls still go
    /// to that component.
    /// </summary>
    public void Set_ChatController()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s1_1") == true)
        {
            return;
        }

        GameObject topRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot;
        if (topRoot != null)
        {
            css1_1 = (CSS1_1)TSingleton<UIPrefabManager>.Instance.AssistOpen("s1_1", 0L, 0L);
            if (css1_1)
            {
                // OnActiveOutputUI and OnUpdateOutputUI invoke whatever handlers are added here.
                _ui_SetActive += css1_1.Set_Active;
                _ui_UpdateText += css1_1.Update_Text;
                // The view's own initialization runs only after both delegates are bound.
                css1_1.OnInitialize();
            }

            // Pushes the current tab's buffered text into the view and hides it before the UI is
            // closed.
            OnUpdateOutputUI(m_OutputType);
            OnActiveOutputUI(false);

            TSingleton<UIPrefabManager>.Instance.UIClose("s1_1");

            // s1_7 stays open; OnUpdateChat later writes bold lines to it.
            css1_7 = (CSS1_7)TSingleton<UIPrefabManager>.Instance.AssistOpen("s1_7", 0L, 0L);
        }
    }

    /// <summary>
    /// Order matters: the s1_1 UI is opened or closed first, then the flag reaches the view through
    /// _ui_SetActive, then the current tab's text is redrawn.
    /// </summary>
    public void Set_Active_ChatUI(bool flag)
    {
        OnCreateOutputUI(flag);
        OnActiveOutputUI(flag);
        OnUpdateOutputUI(m_OutputType);
    }

    public void OnCreateOutputUI(bool a_IsCreate)
    {
        if (a_IsCreate == false)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s1_1");
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("s1_1", true, false);
        }
    }

    /// <summary>
    /// Does nothing until Set_ChatController has bound _ui_SetActive.
    /// </summary>
    public void OnActiveOutputUI(bool a_IsActive)
    {
        if (_ui_SetActive != null)
        {
            _ui_SetActive(a_IsActive);
        }
    }

    /// <summary>
    /// Clears every buffer and the whisper name through OnReset, refreshes and drops the rate
    /// limiter, then clears the singleton so the next Instance access starts from a freshly
    /// initialized manager.
    /// </summary>
    public void Release()
    {
        OnReset();

        if (_reqTimeout != null)
        {
            _reqTimeout.Refresh();
            _reqTimeout = null;
        }

        _instance = null;
    }

    /// <summary>
    /// Walks the same DEFAULT..ALL range that OnInitialize filled, so every index lookup finds its
    /// buffer; the indexer would throw KeyNotFoundException for a key never added. WhisperUserAID
    /// and m_ChannelNumber are left as they are.
    /// </summary>
    public void OnReset()
    {
        for (CSEnum.CHAT.OUTPUT_TYPE i = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT; i <= CSEnum.CHAT.OUTPUT_TYPE.ALL; ++i)
            m_DicOutput[i].Clear_Text();

        if (_reqTimeout != null)
            _reqTimeout.Refresh();

        WhisperUserName = null;
    }

    /// <summary>
    /// 타입 텍스트 
    /// </summary>
    public void ClearText(CSEnum.CHAT.OUTPUT_TYPE type)
    {
        // Unknown types are ignored instead of throwing.
        if (m_DicOutput.ContainsKey(type) == true)
            m_DicOutput[type].Clear_Text();
    }

    /// <summary>
    /// Returns the buffered text for one tab, or an empty string when the type has no buffer.
    /// </summary>
    public string GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        string a_OutputString = string.Empty;
        if(m_DicOutput.ContainsKey(a_Type) == true)
            a_OutputString = m_DicOutput[a_Type].GetString();

        return a_OutputString;
    }

    /// <summary>
    /// A send is refused when the BANCHAT player value equals the BAN code, or when the limiter's
    /// Check_ReqTime fails. The ban is checked first, so the limiter is not consulted for a banned
    /// player.
    /// </summary>
    public bool IsSendableChatting(string chat)
    {
        long banVal = CSPlayer.Instance.GetPlayerData(0, LanvoTra.PlayerDataControlRevision.BANCHAT);
        if (banVal == (long)CSEnum.GROWTH.BanAccount.BAN)
        {
            return false;
        }

        // _reqTimeout exists only between OnInitialize and Release.
        if (_reqTimeout.Check_ReqTime() == false)
        {
            if (CSUtils.IsDebug() == true)
                Debug.Log("6번 횟수 초과.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handles one incoming message. It chooses the output tab from the channel, parses the text
    /// into display form, and stores and shows it through OnUpdateChat. In the guild area it also
    /// raises a speech bubble. Whispers from other players also update WhisperUserName.
    /// </summary>
    public void OnReceiveChat(long a_AID, long a_ChannelID, long a_ParType, long a_parValueTID, long a_parValueUID, long a_BeforePar1, long a_AfterPar1, string a_ChatText, string a_Name)
    {
        long channelid = a_ChannelID;
        // A message on the player's own guild ID is mapped through the fixed channel value 1000000
        // instead of the raw ID before the output tab is chosen; the parser below still receives
        // the original a_ChannelID.
        if (a_ChannelID == CSPlayer.Instance.Get_GuildID_Me())
            channelid = 1000000;

        CSEnum.CHAT.OUTPUT_TYPE a_Type = GetChattingOutputType(channelid);
        string a_UserData = ChatParser.Parsing_UserInfo(a_AID, a_Type, a_Name);
        string a_Chat;
        // a_Chat receives the formatted line that goes into the buffers; the raw a_ChatText is
        // kept for the speech bubble below.
        ChatParser.Parsing_Chat(a_AID, a_ChannelID, a_ParType, a_parValueTID, a_parValueUID, a_BeforePar1, a_AfterPar1, a_ChatText, a_Name, a_Type, out a_Chat);

        bool a_Bold = IsBoldText((LanvoTra.Chatting_ParType)a_ParType);                             // 강조 문자열인가?
        bool a_Single = IsSingleLineText((LanvoTra.Chatting_ParType)a_ParType, a_parValueTID);      // 한줄 문자열 문자열인가?
        a_Bold = true;

        if (a_Type == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
        {
            OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.GUILD, a_Chat, default(LanvoTra.AccountUserGrade), a_Bold, a_Single);
        }
        else if (a_Type == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
        {
            //  [귓속말] 채팅 대상 업데이트
            if (a_AID != CSPlayer.Instance.GetMyAID())
            {
                // Only messages sent by another player change WhisperUserName, and only when the
                // lookup finds a non-empty name.
                string name = CSUsersInfo.Instance.GetPlayerName(a_AID);
                if (string.IsNullOrEmpty(name) == false)
                {
                    WhisperUserName = name;
                }
            }

            OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.WHISPER, a_Chat, default(LanvoTra.AccountUserGrade), a_Bold, a_Single);
        }
        else
        {
            OnUpdateChat(a_Type, a_Chat, default(LanvoTra.AccountUserGrade), a_Bold, a_Single);
        }
        // Speech bubbles appear only in the guild area and only for plain text (ParType NONE), so
        // link messages never get one; the bubble shows the unparsed text.
        if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDAREA)
        {
            if (a_ParType == (int)LanvoTra.Chatting_ParType.NONE)
            {
                CSCharacterObjectInfoManager.Instance.OnUpdateSpeechBubbleUI(a_AID, a_ChatText, a_Type);
            }
        }
    }

    /// <summary>
    /// Sends a commander link to the current channel, only for a commander the player owns;
    /// GetCommander returning null ends the call before the chat UI is opened.
    /// </summary>
    public void Request_ChatLink_Commander(long a_CmdUID)
    {
        LanvoTra.PlayerData.Commander tCommander = CSPlayer.Instance.GetCommander(a_CmdUID);
        if (tCommander == null)
        {
            return;
        }

        CSChatManager.Instance.Set_Active_ChatUI(true);

        // Guild chat is addressed by the player's guild ID, not by the Guild channel number; other
        // channels send their enum value as is.
        long rChannelId = (long)m_ChannelNumber;
        if (rChannelId == (long)LanvoTra.ChannelNumber.Guild)
        {
            rChannelId = (long)CSPlayer.Instance.Get_GuildID_Me();
        }

        // The second argument 0 marks a commander link, against 1 for items in
        // Request_ChatLink_Item; the UID goes out as the link parameter.
        CSGameConnector.Instance.SendChattingLinkNew(rChannelId, 0, a_CmdUID);
    }

    /// <summary>
    /// Same flow as Request_ChatLink_Commander, keyed on an owned item's UID.
    /// </summary>
    public void Request_ChatLink_Item(long a_ItemUID)
    {
        LanvoTra.PlayerData.ItemComponent tFind_Item = CSPlayer.Instance.GetItemByUID(a_ItemUID);
        if (tFind_Item == null)
        {
            return;
        }
        CSChatManager.Instance.Set_Active_ChatUI(true);

        long rChannelId = (long)m_ChannelNumber;
        if (rChannelId == (long)LanvoTra.ChannelNumber.Guild)
        {
            rChannelId = (long)CSPlayer.Instance.Get_GuildID_Me();
        }

        CSGameConnector.Instance.SendChattingLinkNew(rChannelId, 1, a_ItemUID);
    }

    /// <summary>
    /// Text starting with "/" is handled as a command. Of the commands, only whisper aliases are
    /// checked by the ban and rate limiter and filtered. All other text is filtered and sent on
    /// the current channel.
    /// </summary>
    public void Request_Chat(string chat)
    {
        // Null and empty text are ignored, so the Length check below always holds.
        if (string.IsNullOrEmpty(chat) == true)
            return;
        
        if (chat.Length > 0)
        {
            //[GM] 추가 명령어
            if (chat.Substring(0, 1) == "/")
            {
                // Splits on single spaces: ct[0] is the command and later words are arguments.
                // "/banchat abc" gives cmd "/banchat" and ct[1] "abc"; the GM actions ignore words
                // after ct[1].
                string[] ct = chat.Split(' ');
                string cmd = ct[0];

                // /lua takes a file name and optional integer arguments parsed by
                // CSVStream.GetInt. For example "/lua test 3 4" sends file "test" with args [3,
                // 4]; with no file name nothing is sent.
                if (cmd.Equals("/lua"))
                {
                    int index = 1;
                    string luaFile = ct.Length > index ? ct[index] : string.Empty;

                    List<long> argList = new List<long>();
                    ++index;
                    for (; index < ct.Length; ++index)
                    {
                        argList.Add(LanvoTra.CSVStream.GetInt(ct[index]));
                    }

                    if (luaFile.Length > 0)
                        CSGameConnector.Instance.RequestCallLS(luaFile, argList);
                }
                else
                {
                    // Commands in this block run only for a GM; the whisper check after it runs
                    // for every player, GM or not.
                    if (CSPlayer.Instance.IsGM() == true)
                    {
                        if (cmd == "/useronline")
                        {
                            // Each GM action needs a target word; without one the command does
                            // nothing and the text is not sent as chat either.
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.GetUserOnline;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/setsummon")
                        {
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.SetSummonZero;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/kickoffuser")
                        {
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.KickOff;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/unkickoffuser")
                        {
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.UnKickOff;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/banchat")
                        {
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.BanChat;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/unbanchat")
                        {
                            if (ct.Length > 1)
                            {
                                long command = LanvoTra.PB.GMActionType.UnBanChat;
                                string cmdString = ct[1];

                                CSGameConnector.Instance.RequestGMUserAction(cmdString, command);
                            }
                        }
                        else if (cmd == "/gm")
                        {
                            // Strips only the "/gm" prefix, so "/gm hello" goes out as " hello"
                            // with its leading space, on the raw m_ChannelNumber with no guild-ID
                            // swap.
                            chat = chat.Substring("/gm".Length);
                            CSGameConnector.Instance.SendChattingNew(chat.Replace("\n", string.Empty), (int)m_ChannelNumber);
                        }
                        else if (cmd == "/name")
                        {
                            // Opens the g11_4 UI and leaves at once.
                            CSG11_4 g11_4 = (CSG11_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g11_4", true, false);
                            g11_4.InitUI(0);
                            return;
                        }

                        //TestCode 대화 테스트.
                        else if (cmd == "/utest")
                        {
                            // Needs an argument that parses above zero. It queues that dialog ID,
                            // runs the queue check and closes the chat window; "/utest 0" does
                            // nothing.
                            if (ct.Length > 1)
                            {
                                string ts = ct[1];
                                long tid = LanvoTra.CSVStream.GetInt(ts);
                                if (0 < tid)
                                {
                                    long extArg = 0;
                                    TSingleton<QuestDialogManager>.Instance.EnqueMsg(tid, 0d, 0, extArg, 0);
                                    TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();

                                    CloseChatUI();
                                }
                            }
                        }
                        //TestCode 가이드 업데이트
                        else if (cmd == "/guide")
                        {
                            TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
                        }
                    }

                    // Whisper aliases need the command, a target and at least one word (ct.Length
                    // > 2), and the ban and rate checks must pass.
                    if(cmd == "/ㄱ" || cmd == "/귓말" || cmd == "/귓속말")
                    {
                        if (ct.Length > 2 && IsSendableChatting(chat))
                        {
                            string target = ct[1];

                            StringBuilder sb = new StringBuilder();
                            // Rejoins words 2 onward with single spaces, so "/ㄱ abc hi there"
                            // yields target "abc" and text "hi there".
                            for (int i = 2; i < ct.Length; i++)
                            {
                                sb.Append(ct[i]);
                                if (i != ct.Length - 1)
                                {
                                    sb.Append(" ");
                                }
                            }

                            // The target is not part of the sent text. It is stored in
                            // WhisperUserName, and the text goes out on the Whisper channel after
                            // newline removal and ban-string filtering.
                            Instance.WhisperUserName = target;
                            CSGameConnector.Instance.SendChattingNew(CSBanString.Instance.GetFiltedContainingBanChatField(sb.Replace("\n", string.Empty).ToString()), (int)LanvoTra.ChannelNumber.Whisper);
                        }
                    }
                }
            }
            else
            {
                // Plain text containing both a slash and "lua" anywhere is dropped without
                // sending, e.g. "a/b lua".
                if (chat.Contains("/") && chat.Contains("lua"))
                {
                    return;
                }

                if (IsSendableChatting(chat))
                {
                    // Filtering runs only after the ban and rate checks pass; newlines are
                    // stripped at send time below.
                    chat = CSBanString.Instance.GetFiltedContainingBanChatField(chat);        // 금지 문자열 처리

                    // Same guild-ID substitution as the link requests.
                    long rChannelId = (long)m_ChannelNumber;
                    if (m_ChannelNumber == LanvoTra.ChannelNumber.Guild)
                    {
                        rChannelId = CSPlayer.Instance.Get_GuildID_Me();
                    }
                    CSGameConnector.Instance.SendChattingNew(chat.Replace("\n", string.Empty), rChannelId);
                }
            }
        }
    }

    /// <summary>
    /// Closes the chat window through the CSS1_1 exit-button handler; does nothing when s1_1 has no
    /// UI manager or no CSS1_1 component.
    /// </summary>
    private void CloseChatUI()
    {
        UIManager2 s1_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_1");
        if (s1_1 != null)
        {
            CSS1_1 cSS1_1 = s1_1.gameObject.GetComponent<CSS1_1>() as CSS1_1;
            if (cSS1_1 != null)
            {
                cSS1_1.OnClick_s1_1_4_0_ExitBtn();
            }
        }
    }

    /// <summary>
    /// Resolves a clicked link key into sender AID, link type and parameter IDs; a key that fails
    /// to parse does nothing.
    /// </summary>
    public void OnClicked_ChatLInk(string a_StrkeyData)
    {
        long pAID = 0;
        long pType = 0;
        long pParTID = 0;
        long pParUID = 0;

        bool a_Valid = ChatParser.Parsing_GetValue(a_StrkeyData, out pAID, out pType, out pParTID, out pParUID);
        if (a_Valid == false)
            return;

        switch ((LanvoTra.Chatting_ParType)pType)
        {
            case LanvoTra.Chatting_ParType.COMMANDER:
                // Commander and item links request details by the sender's AID and the linked UID.
                CSGameConnector.Instance.Request_ChatLInkInfo_Champion(pAID, pParUID);
                break;
            case LanvoTra.Chatting_ParType.ITEM:
                CSGameConnector.Instance.Request_ChatLInkInfo_Item(pAID, pParUID);
                break;
            default:
                {
                    // Any other link type counts as a user link; info is requested only for
                    // someone else, so clicking your own entry does nothing.
                    if (CSPlayer.Instance.GetMyAID() != pAID)
                    {
                        IsRequestUserInfo = true;
                        CSGameConnector.Instance.Request_ChatLInkInfo_User(pAID);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// A positive aid switches input to whisper with that target, taking the name from targetName
    /// or, when that is null or empty, from CSUsersInfo. Zero or a negative aid clears the target
    /// and returns input to NORMAL.
    /// </summary>
    public void SetChannelWhisper(long aid, string targetName = null)
    {
        if (aid > 0)
        {
            string t = targetName;
            if (string.IsNullOrEmpty(t))
            {
                t = CSUsersInfo.Instance.GetPlayerName(aid);
            }

            WhisperUserName = t;
            WhisperUserAID = aid;
            // WHISPER input always passes IsUpdateChattingInputUI, so m_ChannelNumber becomes
            // Whisper here.
            OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.WHISPER);
        }
        else
        {
            WhisperUserName = string.Empty;
            WhisperUserAID = 0;
            OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
        }
    }

    #endregion Public

    #region private : Initialize

    /// <summary>
    /// Must run once per instance: Dictionary.Add throws ArgumentException for a key already
    /// present, so a second call on the same manager fails. Instance calls it right after
    /// construction.
    /// </summary>
    public void OnInitialize()
    {
        // The loop steps through every integer from DEFAULT to ALL, giving each output type its
        // own empty buffer.
        for (CSEnum.CHAT.OUTPUT_TYPE i = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT; i <= CSEnum.CHAT.OUTPUT_TYPE.ALL; ++i)
        {
            m_DicOutput.Add(i, new ChatTextInfo());
        }

        // The limiter built with 6 and 5 is what IsSendableChatting checks on every send.
        _reqTimeout = new CSRequestTimeout(6, 5);
        WhisperUserName = null;
    }

    /// <summary>
    /// Stores the line and redraws only when css1_1 exists, so text arriving before
    /// Set_ChatController is not kept in any buffer. Bold lines also go to the s1_7 label, which is
    /// activated first when it is inactive.
    /// </summary>
    public void OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE a_Type, string a_ChatData, LanvoTra.AccountUserGrade userGrade, bool a_IsBold, bool a_IsSingleLine)
    {
        if (css1_1 != null)
        {
            OnAdd(a_Type, a_ChatData);
            // Redraws m_OutputType, not a_Type, so the new line shows at once only when the
            // current tab is one of the buffers OnAdd wrote to.
            OnUpdateOutputUI(m_OutputType);
        }

        if (a_IsBold == true)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s1_7") == false)
            {
                TSingleton<UIPrefabManager>.Instance.UIActivate("s1_7");
            }

            CSS1_7 cSS1_7 = (CSS1_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_7");
            if (cSS1_7 != null)
            {
                cSS1_7.UpdateChatLabel(a_ChatData);
            }
        }
    }

    #endregion private : Initialize

    #region Util : Public

    /// <summary>
    /// Changes the input kind only if IsUpdateChattingInputUI allows it. For example, GUILD for a
    /// player with guild ID 0 or less leaves m_ChannelNumber and m_InputType unchanged. Otherwise
    /// the channel is set before the view learns the new type.
    /// </summary>
    public void OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        if (IsUpdateChattingInputUI(a_Type) == true)
        {
            long a_ChannelID = Instance.GetChattingInputChannel(a_Type);

            SetChattingChannelNumber(a_ChannelID);
            OnUpdateChattingInputTypeUI(a_Type);
        }
    }

    /// <summary>
    /// Pushes one tab's buffered text into the view; a no-op until the view delegate is bound.
    /// </summary>
    public void OnUpdateOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        if (_ui_UpdateText != null)
        {
            _ui_UpdateText(GetChatOutputString(a_Type));
        }
    }

    /// <summary>
    /// 채널 변경 업데이트 : Input
    /// </summary>
    public void OnUpdateChattingChannel(LanvoTra.ChannelNumber a_ChannelNumber)
    {
        CSEnum.CHAT.CHANNEL_TYPE a_ChannelType = GetChattingChannelType(a_ChannelNumber);

        switch (a_ChannelType)
        {
            case CSEnum.CHAT.CHANNEL_TYPE.DEFAULT:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.NORMAL:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.GUILD:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.WHISPER:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.SYSTEM:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.WORLD:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.AREA:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.DUNGEON:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.NATION:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.GM:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.ALL:
                break;
            default:
                break;
        }
    }

    #endregion Util : Public

    #region Util : Private

    /// <summary>
    /// 입력 타입에 따른 채널 번호
    /// </summary>
    public long GetChattingInputChannel(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        long a_ChannelID = 0;

        // SYSTEM sends on Normal, and GUILD yields the Guild enum value, with the guild ID swapped
        // in only at send time. DEFAULT, GM, ALL and any unlisted value read the saved ChatChannel
        // player data.
        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                a_ChannelID = (long)LanvoTra.ChannelNumber.Normal;
                break;
            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                a_ChannelID = (long)LanvoTra.ChannelNumber.Guild;
                break;
            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                a_ChannelID = (long)LanvoTra.ChannelNumber.Whisper;
                break;
            case CSEnum.CHAT.INPUT_TYPE.SYSTEM:
                a_ChannelID = (long)LanvoTra.ChannelNumber.Normal;
                break;
            default:
                a_ChannelID = CSPlayer.Instance.GetPlayerData(0, LanvoTra.PlayerDataControlRevision.ChatChannel);
                break;
        }

        return a_ChannelID;
    }

    /// <summary>
    /// 채팅 Type 업데이트 : Input
    /// </summary>
    public void OnUpdateChattingInputTypeUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // The type is stored even when css1_1 is null; only the view update is skipped.
        m_InputType = a_Type;
        if (css1_1 != null)
        {
            css1_1.OnUpdateChattingInputTypeUI(a_Type);
        }
    }

    /// <summary>
    /// 채팅 Type 업데이트 : Output
    /// </summary>
    public void OnUpdateChattingOutputTypeUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // After storing and forwarding the tab, it redraws it, so switching tabs shows that tab's
        // buffer at once.
        m_OutputType = a_Type;
        if (css1_1 != null)
        {
            css1_1.OnUpdateChattingOutputTypeUI(a_Type);
        }

        OnUpdateOutputUI(a_Type);
    }

    /// <summary>
    /// 채팅 Input용
    /// </summary>
    public bool IsUpdateChattingInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // Every listed type is allowed except GUILD for a player whose guild ID is 0 or less;
        // values outside the switch return false.
        bool a_IsUpdate = false;

        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.DEFAULT:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                {
                    long a_GuildUID = CSPlayer.Instance.Get_GuildID_Me();
                    if (a_GuildUID > 0)
                    {
                        a_IsUpdate = true;
                    }
                    else
                    {
                        a_IsUpdate = false;
                    }
                }
                break;
            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.SYSTEM:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.GM:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.ALL:
                a_IsUpdate = true;
                break;
            default:
                break;
        }

        return a_IsUpdate;
    }

    /// <summary>
    /// 채팅 Output용
    /// </summary>
    public bool IsUpdateChattingOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Same rule as IsUpdateChattingInputUI applied to output tabs, with BATTLE also allowed.
        bool a_IsUpdate = false;

        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                {
                    long a_GuildUID = CSPlayer.Instance.Get_GuildID_Me();
                    if (a_GuildUID > 0)
                    {
                        a_IsUpdate = true;
                    }
                    else
                    {
                        a_IsUpdate = false;
                    }
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
                a_IsUpdate = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                a_IsUpdate = true;
                break;
            default:
                break;
        }

        return a_IsUpdate;
    }

    /// <summary>
    /// 채팅 Type 업데이트 용 Output -> input
    /// </summary>
    public void OnUpdateInputByOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // GUILD and WHISPER tabs select their own input kind, and DEFAULT, NORMAL, SYSTEM, GM and
        // ALL select NORMAL. BATTLE and unlisted tabs leave input unchanged, and GUILD still meets
        // the guild check in OnUpdateInputUI.
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.GUILD);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.WHISPER);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 채팅 Type 업데이트 용 Input -> Output
    /// </summary>
    public void OnUpdateOutputByInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // Starts from ALL and keeps the current tab only when it fits the new input: NORMAL keeps
        // a NORMAL tab, GUILD keeps a GUILD tab, WHISPER keeps a NORMAL or GUILD tab. GUILD input
        // while the NORMAL tab is shown switches to ALL. Without css1_1, or for other input kinds,
        // the result is ALL.
        CSEnum.CHAT.OUTPUT_TYPE a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.ALL;

        if (css1_1 != null)
        {
            switch (a_Type)
            {
                case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                    {
                        switch (css1_1.GetCurrentOutputType())
                        {
                            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case CSEnum.CHAT.INPUT_TYPE.GUILD:
                    {
                        switch (css1_1.GetCurrentOutputType())
                        {
                            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                    {
                        switch (css1_1.GetCurrentOutputType())
                        {
                            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                                break;
                            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                                break;
                        }
                    }
                    break;
            }
        }

        // Always called, so the tab is redrawn even when it did not change.
        OnUpdateChattingOutputTypeUI(a_OutputType);
    }

    /// <summary>
    /// 채널번호에 따른 채널 타입
    /// </summary>
    CSEnum.CHAT.CHANNEL_TYPE GetChattingChannelType(LanvoTra.ChannelNumber a_ChannelNumber)
    {
        // Only Guild, Whisper and Normal get a channel type of their own; every other channel
        // number yields DEFAULT.
        CSEnum.CHAT.CHANNEL_TYPE a_ChannelType = CSEnum.CHAT.CHANNEL_TYPE.DEFAULT;

        switch (a_ChannelNumber)
        {
            case LanvoTra.ChannelNumber.Account:
                break;
            case LanvoTra.ChannelNumber.Area:
                break;
            case LanvoTra.ChannelNumber.Dungeon:
                break;
            case LanvoTra.ChannelNumber.GM:
                break;
            case LanvoTra.ChannelNumber.Guild:
                a_ChannelType = CSEnum.CHAT.CHANNEL_TYPE.GUILD;
                break;
            case LanvoTra.ChannelNumber.Nation:
                break;
            case LanvoTra.ChannelNumber.Whisper:
                a_ChannelType = CSEnum.CHAT.CHANNEL_TYPE.WHISPER;
                break;
            case LanvoTra.ChannelNumber.World:
                break;
            case LanvoTra.ChannelNumber.Normal:
                a_ChannelType = CSEnum.CHAT.CHANNEL_TYPE.NORMAL;
                break;
            case LanvoTra.ChannelNumber.System:
                break;
            default:
                break;
        }

        return a_ChannelType;
    }

    void SetChattingChannelNumber(long a_ChannelID)
    {
        // Casts the raw value without a range check, so a number read from ChatChannel player data
        // becomes whatever enum value it equals.
        m_ChannelNumber = (LanvoTra.ChannelNumber)a_ChannelID;
    }

    /// <summary>
    /// 강조 표시
    /// </summary>
    bool IsBoldText(LanvoTra.Chatting_ParType a_ParType)
    {
        // Commander and item links are emphasized; plain text and other link types are not.
        bool a_Result = false;

        if (a_ParType == LanvoTra.Chatting_ParType.COMMANDER)
        {
            // 지휘관일 경우
            a_Result = true;
        }
        else if (a_ParType == LanvoTra.Chatting_ParType.ITEM)
        {
            // 장비일 경우
            a_Result = true;
        }

        return a_Result;
    }

    /// <summary>
    /// 한줄 강조 표시
    /// </summary>
    bool IsSingleLineText(LanvoTra.Chatting_ParType a_ParType, long a_ParTID)
    {
        bool a_Result = false;

        // Looks up the commander grade from the Commander table's CMD_GRADE, or the item rarity
        // from the Item table's ITEM_RARITY, by the link's template ID and compares it with Epic.
        if (a_ParType == LanvoTra.Chatting_ParType.COMMANDER)
        {
            long a_Grade = CSVDataParser.Instance.GetIntData("Commander", "CMD_GRADE", a_ParTID);
            if (a_Grade < (long)LanvoTra.Strategy_CommanderGrade.Epic)
            {
                a_Result = false;
            }
        }
        else if (a_ParType == LanvoTra.Chatting_ParType.ITEM)
        {
            long a_Rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_ParTID);
            if ((LanvoTra.Strategy_ItemRarity)a_Rarity < LanvoTra.Strategy_ItemRarity.Epic)
            {
                a_Result = false;
            }
        }

        return a_Result;
    }

    /// <summary>
    /// Copies one line into every buffer whose tab should show it. DEFAULT and NORMAL go to NORMAL,
    /// WHISPER and ALL. GUILD goes to GUILD, WHISPER and ALL, while WHISPER and ALL go to NORMAL,
    /// GUILD, WHISPER and ALL. SYSTEM and BATTLE stay in their own buffer, so they never appear in
    /// the ALL tab, and GM goes only to ALL.
    /// </summary>
    private void OnAdd(CSEnum.CHAT.OUTPUT_TYPE a_Type, string chat)
    {
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.SYSTEM].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.BATTLE].Update_Text(chat);
                }
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                {
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                    m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Guild, Whisper, Normal and GM channels map to their own tab; any other value maps to ALL.
    /// </summary>
    private CSEnum.CHAT.OUTPUT_TYPE GetChattingOutputType(long a_ChannelID)
    {
        CSEnum.CHAT.OUTPUT_TYPE a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT;

        switch((LanvoTra.ChannelNumber)a_ChannelID)
        {
            case LanvoTra.ChannelNumber.GM:
                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GM;
                break;
            case LanvoTra.ChannelNumber.Guild:
                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                break;
            case LanvoTra.ChannelNumber.Whisper:
                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.WHISPER;
                break;
            case LanvoTra.ChannelNumber.Normal:
                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                break;
            default:
                a_OutputType = CSEnum.CHAT.OUTPUT_TYPE.ALL;
                break;
        }

        return a_OutputType;
    }

    #endregion Util : Private

}
