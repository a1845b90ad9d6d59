// Stands in for Unity's immediate-mode GUI (GUI, GUIContent, GUIStyle, Font, Event): buttons answer the current mouse event; nothing is drawn.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public Texture image;
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
    }

    public class Font : Object
    {
    }

    public enum EventType { MouseUp, Used }

    /// <summary>The input event being handled; a host sets current before drawing the controls.</summary>
    public class Event
    {
        public static Event current;

        public EventType type;
        public int button;
        public Vector2 mousePosition;

        /// <summary>Marks the event handled, so no later control answers it.</summary>
        public void Use() { type = EventType.Used; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }

        public static bool Button(Rect position, GUIContent content) { return Clicked(position); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(position); }

        /// <summary>True when the current event is a mouse release inside the rectangle.</summary>
        private static bool Clicked(Rect r)
        {
            Event e = Event.current;
            return e != null && e.type == EventType.MouseUp && e.mousePosition.x >= r.x && e.mousePosition.x < r.x + r.width
                && e.mousePosition.y >= r.y && e.mousePosition.y < r.y + r.height;
        }
    }
}
