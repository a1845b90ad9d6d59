// Stands in for the Bitverse Unity GUI's events: mouse buttons, click arguments and handlers, window modes and depths.
namespace Bitverse.Unity.Gui
{
    public enum MouseButton { Left, Right, Middle }

    public enum WindowMode { Modeless, Modal }

    public enum WindowDepth { Bottom, Top }

    public class ClickEventArgs : System.EventArgs
    {
        public ClickEventArgs(MouseButton button) { Button = button; }

        public MouseButton Button { get; private set; }
    }

    public delegate void ClickEventHandler(BitControl sender, ClickEventArgs e);

    public delegate void MouseEventHandler(BitControl sender, ClickEventArgs e);
}
