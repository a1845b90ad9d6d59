/*
 * Maps Korean source text and fonts to the active language area through a lazily created
 * singleton. The first access to Instance registers the two Japanese string table names and
 * initializes CSFontManager. GetString and GetLocalString look the Korean text up in the
 * FOREIGNLANGUAGE column of one of those tables through CSVDataParser, and return the Korean text
 * when no translation comes back. The font getters turn an area into "korean" or "japanese" and
 * ask CSFontManager. Any area other than Japan is treated as Korean.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra
{
    public class MultiLangManager
    {
        private static MultiLangManager instance;

        // 씬마다처리가 아니므로 엥간해서는 초기화 시키지 말자.
        public List<string> m_foreignFileList = new List<string>();

        public MultiLangManager()
        {

        }

        /// <summary>
        /// Builds the instance on first access and runs OnCreated once. The constructor is public,
        /// so an instance made directly skips OnCreated and has an empty list and no font setup.
        /// </summary>
        public static MultiLangManager Instance
        {
            get
            {
                if( instance == null ) {
                    instance = new MultiLangManager();
                    instance.OnCreated();
                }
                return instance;
            }
        }

        private void OnCreated()
        {
            // Clearing first means the list holds exactly these two table names.
            m_foreignFileList.Clear();

            m_foreignFileList.Add( "StringJP" );
            m_foreignFileList.Add( "LocalStringJP" );

            TSingleton<CSFontManager>.Instance.Init();
        }

        public void Init()
        {
        }

        /// <summary>
        /// Called by CSVStream.GetStringData for STR_STRING_KR cells. In the Japan area, a row
        /// keyed by the Korean text returns its FOREIGNLANGUAGE cell. A null result breaks out of
        /// the switch and the Korean text is returned.
        /// </summary>
        public string GetString( string kor )
        {
            switch( GlobalConfig.Instance.MyLanguageArea ) {
                case LanguageArea.KOREAN:
                    {
                        return kor;
                    }
                case LanguageArea.JAPAN:
                    {
                        string jpString = CSVDataParser.Instance.GetCSVData(
                            "StringJP",
                            "FOREIGNLANGUAGE",
                            kor );

                        if (jpString != null)
                        {
                            return jpString;
                        }
                    }
                    break;

                default:
                    return kor;
            }

            return kor;
        }

        /// <summary>
        /// Same flow as GetString, but looks up the LocalStringJP table; GetStringData routes
        /// LOCAL_STRING_VALUE cells here.
        /// </summary>
        public string GetLocalString( string kor )
        {
            switch( GlobalConfig.Instance.MyLanguageArea ) {
                case LanguageArea.KOREAN:
                    {
                        return kor;
                    }
                case LanguageArea.JAPAN:
                    {
                        string jpString = CSVDataParser.Instance.GetCSVData(
                            "LocalStringJP",
                            "FOREIGNLANGUAGE",
                            kor );

                        if (jpString != null)
                        {
                            return jpString;
                        }
                    }
                    break;

                default:
                    return kor;
            }

            return kor;
        }


        /// <summary>
        /// Turns an area into the language name CSFontManager uses, with unknown areas falling back
        /// to "korean". The font getters below repeat this mapping inline.
        /// </summary>
        public string GetLanguageStr( LanguageArea area )
        {
            string language = string.Empty;

            switch( area ) {
                case LanguageArea.KOREAN:
                    {
                        language = "korean";
                    }
                    break;
                case LanguageArea.JAPAN:
                    {
                        language = "japanese";
                    }
                    break;
                default:
                    {
                        language = "korean";
                    }
                    break;
            }

            return language;
        }

        /// <summary>
        /// Uses the configured language area, so the font follows the current language setting.
        /// </summary>
        public Font GetDefaultFont()
        {
            Font font = null;

            string language = string.Empty;
            switch( GlobalConfig.Instance.MyLanguageArea ) {
                case LanguageArea.KOREAN:
                    {
                        language = "korean";
                    }
                    break;
                case LanguageArea.JAPAN:
                    {
                        language = "japanese";
                    }
                    break;
                default:
                    {
                        language = "korean";
                    }
                    break;
            }

            font = TSingleton<CSFontManager>.Instance.GetDefaultFont( language );

            return font;
        }


        /// <summary>
        /// Passes the standard font name together with the configured language, so CSFontManager
        /// can pick that font's variant for the language.
        /// </summary>
        public Font GetFont( string standardFontName )
        {
            Font font = null;

            string language = string.Empty;
            switch( GlobalConfig.Instance.MyLanguageArea ) {
                case LanguageArea.KOREAN:
                    {
                        language = "korean";
                    }
                    break;
                case LanguageArea.JAPAN:
                    {
                        language = "japanese";
                    }
                    break;
                default:
                    {
                        language = "korean";
                    }
                    break;
            }

            font = TSingleton<CSFontManager>.Instance.GetFont( language, standardFontName );

            return font;
        }

        /// <summary>
        /// Takes the area explicitly, so it can return a font for a language other than the
        /// configured one.
        /// </summary>
        public Font GetFont( LanguageArea area, string standardFontName )
        {
            Font font = null;

            string language = string.Empty;
            switch( area ) {
                case LanguageArea.KOREAN:
                    {
                        language = "korean";
                    }
                    break;
                case LanguageArea.JAPAN:
                    {
                        language = "japanese";
                    }
                    break;
                default:
                    {
                        language = "korean";
                    }
                    break;
            }

            font = TSingleton<CSFontManager>.Instance.GetFont( language, standardFontName );

            return font;
        }
    }
}
