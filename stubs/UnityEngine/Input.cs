// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: no device is attached, so nothing is pressed and
// nothing is touched but a tap the host puts on the screen (Input.Tap).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

    /// <summary>The keys the game reads, with Unity's values.</summary>
    public enum KeyCode
    {
        Tab = 9, Plus = 43, Minus = 45, KeypadMinus = 269, KeypadPlus = 270, F1 = 282, ScrollLock = 302
    }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public float deltaTime { get; }
        public TouchPhase phase { get; }

        internal Touch(Vector2 position, TouchPhase phase) : this() { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        private static Touch[] s_Touches = new Touch[0];
        private static int s_TouchFrame = -1;
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        public static Touch[] touches { get { return Time.frameCount == s_TouchFrame ? (Touch[])s_Touches.Clone() : new Touch[0]; } }
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        /// <summary>A finger lifted at a screen point (pixels from the bottom-left): the next frame has this one touch, phase Ended.</summary>
        public static void Tap(Vector2 position)
        {
            s_Touches = new[] { new Touch(position, TouchPhase.Ended) };
            s_TouchFrame = Time.frameCount + 1;
        }

        /// <summary>True in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
    }
}
