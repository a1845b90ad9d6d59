// Stands in for Myevan's Korean josa helper: puts in the particle that fits the last syllable of the word before each marker.
using System.Text.RegularExpressions;

namespace Myevan
{
    public static class Korean
    {
        // Marker, form after a final consonant, form after a vowel.
        private static readonly string[,] s_Josa =
        {
            { "(이)가", "이", "가" }, { "(을)를", "을", "를" }, { "(은)는", "은", "는" }, { "(과)와", "과", "와" },
            { "(와)과", "과", "와" }, { "(아)야", "아", "야" }, { "(이)여", "이여", "여" }, { "(이)라", "이라", "라" },
            { "(으)로", "으로", "로" },
        };

        private static readonly Regex s_Marker = new Regex(@"\((?:이|을|은|과|와|아|으)\)(?:가|를|는|와|과|야|여|라|로)");

        /// <summary>Replaces each marker such as "(이)가" by the particle that fits the syllable before it;
        /// a marker after no Hangul syllable keeps the form after a vowel.</summary>
        public static string ReplaceJosa(string src)
        {
            if (string.IsNullOrEmpty(src)) return src;
            return s_Marker.Replace(src, m =>
            {
                for (int i = 0; i < s_Josa.GetLength(0); i++)
                {
                    if (s_Josa[i, 0] != m.Value) continue;
                    int final = FinalConsonant(m.Index > 0 ? src[m.Index - 1] : ' ');
                    // "(으)로" takes 로 after the final consonant ㄹ (index 8) as after a vowel.
                    bool consonant = final > 0 && !(s_Josa[i, 0] == "(으)로" && final == 8);
                    return consonant ? s_Josa[i, 1] : s_Josa[i, 2];
                }
                return m.Value;
            });
        }

        /// <summary>The final-consonant index (0 for none) of a Hangul syllable, or 0 for any other character.</summary>
        private static int FinalConsonant(char c)
        {
            return c >= '\uAC00' && c <= '\uD7A3' ? (c - 0xAC00) % 28 : 0;
        }
    }
}
