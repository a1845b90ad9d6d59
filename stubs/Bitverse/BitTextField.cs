// Stands in for the Bitverse Unity GUI's BitTextField: a one-line text input; nothing is drawn.
public class BitTextField : BitControl
{
    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public override string GetTypeName() { return "TextField"; }
    public override void DoDraw() { }
}
