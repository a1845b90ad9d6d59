// Stands in for NGUI's UIFont: a bitmap font with its symbols (emoticons).
using System.Collections.Generic;
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public List<BMSymbol> symbols = new List<BMSymbol>();

    /// <summary>The longest symbol whose sequence starts at the offset, within textLength characters of the text, or null.</summary>
    public BMSymbol MatchSymbol(string text, int offset, int textLength)
    {
        BMSymbol best = null;
        foreach (BMSymbol sym in symbols)
        {
            string seq = sym.sequence;
            if (string.IsNullOrEmpty(seq) || offset + seq.Length > textLength) continue;
            if (string.CompareOrdinal(text, offset, seq, 0, seq.Length) != 0) continue;
            if (best == null || seq.Length > best.sequence.Length) best = sym;
        }
        return best;
    }
}
