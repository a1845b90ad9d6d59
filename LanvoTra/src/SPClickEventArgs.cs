/// <summary>What a click on a character sprite carries: the mouse button (0 left, 1 right, 2 middle; -1 none).</summary>
public class SPClickEventArgs : System.EventArgs
{
    public int Button { get; private set; }

    public SPClickEventArgs(int button)
    {
        Button = button;
    }
}
