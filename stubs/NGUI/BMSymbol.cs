// Stands in for NGUI's BMSymbol: a symbol (emoticon) of a bitmap font, printed for its sequence of characters.
public class BMSymbol
{
    /// <summary>The characters that stand for the symbol.</summary>
    public string sequence;
}
