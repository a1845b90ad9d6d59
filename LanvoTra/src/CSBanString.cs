/*
 * Checks user text against ban lists held in CSV tables from CSVDataParser. IsContainingBanName
 * tests a candidate name against the "BanID" table. The two GetFiltedContainingBanChat methods
 * mask the words of a chat line that match the "BanChat" table. IsContainingJamo looks for lone
 * Hangul jamo. One lazily created instance owns two reusable StringBuilders and an array of
 * per-word builders, which the filter methods share: each method resets the single builders before
 * use, and the chat filters clear every word slot on exit so the next call starts empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;

public class CSBanString
{    
    private static CSBanString instance;

    /// <summary>
    /// 채팅 문자열과 주어진 스트링이랑 비교목적
    /// </summary>
    private StringBuilder m_strB = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);

    /// <summary>
    /// 필터링 스트링과 게임에 등록된 비교목적의 스트링
    /// </summary>
    private StringBuilder m_strfilterB = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);

    /// <summary>
    /// 채팅똥침에 똥침이 될대마다 비교하주기싫어 미리 채팅 문자열을 띄어쓰기로 구분하여 놓은 문자 목록 스트링 etc) 이단나 ㄱㅓ
    /// </summary>
    private StringBuilder[] m_strBList = new StringBuilder[GlobalVar.CONST_CHATBUILDER_MINLENGTH];


    public CSBanString()
    {
        Init();
    }

    public static CSBanString Instance
    {
        get
        {
            // Created on first access, and the constructor fills the word slots, so the instance
            // can be used at once.
            if (instance == null)
                instance = new CSBanString();

            return instance;
        }
    }

    public void Init()
    {
        InitStringBuilder();
    }

    private bool IsVaildCharNameStr(string strText)
    {

        bool isSuccessfulStringFilter = true;

        return isSuccessfulStringFilter;
    }


    public bool IsVaildCharNameStrAlphabet(string strText)
    {

        bool isSuccessfulStringFilter = true;

        return isSuccessfulStringFilter;
    }


    public bool IsContainingBanName(string contents)
    {
        if (contents == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("contents is null ");
            }
            return false;
        }

        // Both the name and each entry are lowercased, so case is ignored: name "AbcX" against
        // entry "BC" tests "abcx".Contains("bc"), which is true.
        string lowercontents = contents.ToLower();

        CSVStream BanIDCSV = CSVDataParser.Instance.GetCSVTable("BanID");
        List<string> keylist = BanIDCSV.GetKeyList();

        for (int i = 0, imax = keylist.Count; i < imax; i++)
        {
            m_strfilterB.Length = 0;
            m_strfilterB.Append(BanIDCSV.GetStringData(keylist[i], "BANID_NAME").ToLower());
            // Blank and single-space entries are skipped because string.Contains("") is true for
            // any string, so an empty entry would reject every name.
            if (!string.IsNullOrEmpty(m_strfilterB.ToString()) && m_strfilterB.ToString() != " ")
            {
                if (lowercontents.Contains(m_strfilterB.ToString()) == true)
                {
                    //                                                이름에는 욕설이나 불합리한 단어를 사용할 수 없습니다.
                    MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_CHAR_AVAILABLE", 0, 0, null, null, null);
                    // Returns at the first matching entry, after the failure message key has been
                    // posted.
                    return true;
                }
            }
        }

        keylist = null;
        BanIDCSV = null;
        return false;
    }


    /// <summary>
    /// 초기화
    /// </summary>
    private void InitStringBuilder()
    {
        // Puts a fresh builder in every slot. It also runs right after the array is reallocated,
        // whose new slots are null until then.
        for (int i = 0; i < m_strBList.Length; i++)
        {
            m_strBList[i] = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void ReleseStringBuilder()
    {
        for (int i = 0; i < m_strBList.Length; i++)
        {
            // Emptying the slots keeps the words of one call out of the next, because the filters
            // append words to the slots rather than overwrite them.
            m_strBList[i].Length = 0;
        }
    }

    public string GetFiltedContainingBanChat(string contents)
    {
        m_strB.Length = 0;
        // The input is copied unchanged so that masking acts on its original casing and spacing.
        // Only the word copies are lowercased.
        m_strB.Append(contents);
        // Split keeps empty pieces, so "a  b" (two spaces) gives the words "a", "" and "b". An
        // empty word never contains a non-empty entry.
        string[] strList = contents.Split(' ');    // 띄어 쓰기로 나누어서 문장을 분리

        if (strList != null)
        {
            // A slot for each word, so that no word goes unchecked.
            if (strList.Length > m_strBList.Length)
            {
                m_strBList = new StringBuilder[strList.Length];
                InitStringBuilder();
            }
            // 채팅 문장을 똥침 목록 배열에 뿌림
            for (int i = 0; i < strList.Length; ++i)
            {
                // Slot i matches strList[i], which lets a match found in a lowercased slot be
                // traced back to the original word for Replace.
                m_strBList[i].Append(strList[i].ToLower());
            }

            CSVStream BanChatCSV = CSVDataParser.Instance.GetCSVTable("BanChat");
            List<string> keylist = BanChatCSV.GetKeyList();

            // 모조리 똥침 게시판 X 2 똥침
            for (int j = 0, jmax = keylist.Count; j < jmax; j++)
            {
                m_strfilterB.Length = 0;
                m_strfilterB.Append(BanChatCSV.GetStringData(keylist[j], "BANCHAT_NAME"));
                if (!string.IsNullOrEmpty(m_strfilterB.ToString()) && m_strfilterB.ToString() != " ")
                {
                    for (int i = 2; i < m_strBList.Length; ++i)
                    {
                        // Slots past the last word are empty and never match a non-empty entry, so
                        // strList[i] is only read for slots that hold a word.
                        if (m_strBList[i].ToString().Contains(m_strfilterB.ToString()) == true)
                        {
                            m_strB.Append(' ');
                            // StringBuilder.Replace changes every occurrence of the word in the
                            // output, including occurrences inside other words.
                            m_strB.Replace(strList[i], "???");
                        }
                    }
                }
            }
            keylist = null;
            BanChatCSV = null;
        }
        // Runs whether or not any word matched and leaves every slot empty. The returned string is
        // a separate copy, so later calls do not change it.
        ReleseStringBuilder();
        return m_strB.ToString();
    }

    public string GetFiltedContainingBanChatField(string contents)
    {
        m_strB.Length = 0;
        m_strB.Append(contents);
        string[] strList = contents.Split(' ');    // 띄어 쓰기로 나누어서 문장을 분리

        if (strList != null)
        {
            // A slot for each word, so that no word goes unchecked.
            if (strList.Length > m_strBList.Length)
            {
                m_strBList = new StringBuilder[strList.Length];
                InitStringBuilder();
            }
            // 채팅 문장을 똥침 목록 배열에 뿌림
            for (int i = 0; i < strList.Length; ++i)
            {
                m_strBList[i].Append(strList[i].ToLower());
            }

            CSVStream BanChatCSV = CSVDataParser.Instance.GetCSVTable("BanChat");
            List<string> keylist = BanChatCSV.GetKeyList();

            // 모조리 똥침 게시판 X 2 똥침
            for (int j = 0, jmax = keylist.Count; j < jmax; j++)
            {
                m_strfilterB.Length = 0;
                m_strfilterB.Append(BanChatCSV.GetStringData(keylist[j], "BANCHAT_NAME"));
                if (!string.IsNullOrEmpty(m_strfilterB.ToString()) && m_strfilterB.ToString() != " ")
                {
                    // Here every word is checked, starting at index 0.
                    for (int i = 0; i < m_strBList.Length; ++i)
                    {
                        if (m_strBList[i].ToString().Contains(m_strfilterB.ToString()) == true)
                        {
                            m_strB.Append(' ');
                            // With the entry "bad", the line "so BadGuy" gives the slots "so" and
                            // "badguy". The second contains "bad", so every "BadGuy" in the output
                            // becomes "???".
                            m_strB.Replace(strList[i], "???");
                        }
                    }
                }
            }
            keylist = null;
            BanChatCSV = null;
        }
        ReleseStringBuilder();
        return m_strB.ToString();
    }

    // 유니코드 한글 호환 자모 범위 12593 ~ 12686
    /// <summary>
    /// 문자열 확인하여 한글에서 발생할 수 있는 불완전 음소(자음 모음 단일 음소)가 있는지 확인 
    /// </summary>
    /// <param name="contents"></param>
    /// <returns></returns>
    public bool IsContainingJamo(string contents)
    {
        bool res = false;
        char uniCode;

        string text = contents;
        for (int i = 0; i < text.Length; i++)
        {
            uniCode = text[i];
            // Compares UTF-16 code units: 'ㄱ' (12593) gives true, while a full syllable such as
            // '가' (44032) lies outside the range and does not.
            if (uniCode >= 12593 && uniCode <= 12686)
            {
                res = true;
                break;
            }
        }
        return res;
    }
}
