// Stands in for Unity's immediate-mode GUI (GUI, GUIContent, GUIStyle, Font, Event): buttons (placed within the open groups and scroll views) answer the current mouse event and are listed per OnGUI pass; nothing is drawn.
using System.Collections.Generic;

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

    public enum FontStyle { Normal }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
        public RectOffset margin = new RectOffset();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
    }

    public struct CharacterInfo
    {
        /// <summary>Pixels the pen moves on after the glyph.</summary>
        public int advance;
    }

    /// <summary>A dynamic font without glyph data: a glyph is known once requested, half the size wide
    /// (a full size for Hangul, kana and CJK ideographs).</summary>
    public class Font : Object
    {
        private readonly HashSet<(char, int, FontStyle)> m_Requested = new HashSet<(char, int, FontStyle)>();

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            foreach (char ch in characters) m_Requested.Add((ch, size, style));
        }

        /// <summary>False for a glyph not yet requested at this size and style.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            if (!m_Requested.Contains((ch, size, style))) return false;
            info.advance = ch >= '\u1100' ? size : (size + 1) / 2;
            return true;
        }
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
        /// <summary>The origin of the open groups and scroll views, in screen coordinates.</summary>
        private static readonly Stack<Vector2> s_Origins = new Stack<Vector2>();

        private static Vector2 Origin { get { return s_Origins.Count > 0 ? s_Origins.Peek() : Vector2.zero; } }

        /// <summary>Controls inside are placed relative to the group's corner.</summary>
        public static void BeginGroup(Rect position, GUIContent content) { s_Origins.Push(Origin + new Vector2(position.x, position.y)); }
        public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) { BeginGroup(position, content); }
        public static void EndGroup() { s_Origins.Pop(); }

        /// <summary>Controls inside are placed relative to the view's corner, moved by the scroll position;
        /// nothing scrolls here, so the position comes back unchanged.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            s_Origins.Push(Origin + new Vector2(position.x, position.y) - scrollPosition);
            return scrollPosition;
        }

        public static void EndScrollView() { s_Origins.Pop(); }

        /// <summary>Keyboard focus: no keyboard is attached, so naming and focusing change nothing.</summary>
        public static void SetNextControlName(string name) { }
        public static void FocusControl(string name) { }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }

        public static bool Button(Rect position, string text) { return Clicked(position, text); }
        public static bool Button(Rect position, GUIContent content) { return Clicked(position, content.text); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(position, content.text); }

        #region OnGUI pass
        private static List<KeyValuePair<string, Rect>> s_Drawing = new List<KeyValuePair<string, Rect>>();
        private static List<KeyValuePair<string, Rect>> s_Drawn = new List<KeyValuePair<string, Rect>>();

        /// <summary>The buttons drawn in the last frame's OnGUI pass: each one's text and place on the screen.</summary>
        public static IList<KeyValuePair<string, Rect>> DrawnButtons { get { return s_Drawn.AsReadOnly(); } }

        internal static void BeginPass() { s_Drawing = new List<KeyValuePair<string, Rect>>(); }

        /// <summary>The pass's buttons become the drawn ones; the event it answered is spent.</summary>
        internal static void EndPass()
        {
            s_Drawn = s_Drawing;
            Event.current = null;
        }

        /// <summary>A tap on the button drawn last frame with this text: the next OnGUI pass gets a mouse
        /// release at its centre. False if no such button was drawn.</summary>
        public static bool Press(string text)
        {
            foreach (KeyValuePair<string, Rect> button in s_Drawn)
                if (button.Key == text)
                {
                    Rect r = button.Value;
                    Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(r.x + r.width / 2, r.y + r.height / 2) };
                    return true;
                }
            return false;
        }
        #endregion

        /// <summary>True when the current event is a mouse release inside the rectangle.</summary>
        private static bool Clicked(Rect r, string text)
        {
            Event e = Event.current;
            r = new Rect(r.x + Origin.x, r.y + Origin.y, r.width, r.height);
            s_Drawing.Add(new KeyValuePair<string, Rect>(text, r));
            return e != null && e.type == EventType.MouseUp && e.mousePosition.x >= r.x && e.mousePosition.x < r.x + r.width
                && e.mousePosition.y >= r.y && e.mousePosition.y < r.y + r.height;
        }
    }
}
