// Stands in for the Bitverse Unity GUI's events and enums: mouse buttons, click and value-change arguments and handlers, window modes, depths and layout sizes.
namespace Bitverse.Unity.Gui
{
    public enum MouseButton { Left, Right, Middle }

    public enum WindowMode { Modeless, Modal }

    public enum WindowDepth { Bottom, Top }

    /// <summary>The layer a control (or form) is drawn on; Default is a form not yet pushed back.</summary>
    public enum GUIDepth { Default, Bottom, Middle, Top, MostTop }

    /// <summary>The kinds of touch the input tells apart; the containers only pass it on.</summary>
    public enum ClickType { }

    public enum SortType { Normal }

    public struct Point
    {
        public Point(float x, float y) { X = x; Y = y; }

        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct Size
    {
        public Size(float width, float height) { Width = width; Height = height; }

        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class ValueChangedEventArgs : System.EventArgs
    {
    }

    public class ClickEventArgs : System.EventArgs
    {
        public ClickEventArgs(MouseButton button) { Button = button; }

        public MouseButton Button { get; private set; }
    }

    public delegate void ClickEventHandler(BitControl sender, ClickEventArgs e);

    public delegate void MouseEventHandler(BitControl sender, ClickEventArgs e);
}
