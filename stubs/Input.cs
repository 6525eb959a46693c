// Stand-in for Unity's Input: the pointer, keys and touches are state that the host sets between frames
// (SetMouseButton, SetKey and the setters); Down and Up are this frame's changes (engine stand-in; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The device's gyroscope: a device stand-in holding a fixed attitude.</summary>
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.Euler(0f, 0f, 90f); } }
    }

    public static class Input
    {
        private static readonly bool[] buttons = new bool[3], lastButtons = new bool[3];
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>This frame's wheel movement; back to zero after the frame.</summary>
        public static Vector2 mouseScrollDelta { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static void SetMouseButton(int button, bool held) { buttons[button] = held; }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key); else keys.Remove(key);
        }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }

        /// <summary>"Mouse ScrollWheel" is a tenth of the wheel's delta per frame; other axes rest at zero.</summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? mouseScrollDelta.y * 0.1f : 0f;
        }

        internal static void EndFrame()
        {
            buttons.CopyTo(lastButtons, 0);
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            mouseScrollDelta = Vector2.zero;
        }
    }
}
