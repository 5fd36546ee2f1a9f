// Stand-in for Unity's Input, Time, Screen, TouchScreenKeyboard and the touch types: state that the host sets,
// read by the game as Unity's would be. Keys and buttons pressed "down" or "up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static string[] JoystickNames = new string[0];
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static HashSet<string> Buttons = new HashSet<string>(), ButtonsDown = new HashSet<string>(), ButtonsUp = new HashSet<string>();
        public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static HashSet<int> Mouse = new HashSet<int>(), MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int Index) { return touches[Index]; }
        public static bool GetKeyDown(KeyCode Key) { return KeysDown.Contains(Key); }
        public static bool anyKeyDown { get { return KeysDown.Count > 0 || ButtonsDown.Count > 0; } }
        public static string[] GetJoystickNames() { return JoystickNames; }
        public static float GetAxis(string Name) { float Value; return Axes.TryGetValue(Name, out Value) ? Value : 0; }
        public static bool GetButton(string Name) { return Buttons.Contains(Name); }
        public static bool GetButtonDown(string Name) { return ButtonsDown.Contains(Name); }
        public static bool GetButtonUp(string Name) { return ButtonsUp.Contains(Name); }
        public static bool GetMouseButton(int Button) { return Mouse.Contains(Button); }
        public static bool GetMouseButtonDown(int Button) { return MouseDown.Contains(Button); }
        public static bool GetMouseButtonUp(int Button) { return MouseUp.Contains(Button); }

        // The host presses and releases a joystick button.
        public static void PressButton(string Name) { Buttons.Add(Name); ButtonsDown.Add(Name); }
        public static void ReleaseButton(string Name) { Buttons.Remove(Name); ButtonsUp.Add(Name); }

        internal static void EndFrame()
        {
            ButtonsDown.Clear(); ButtonsUp.Clear(); KeysDown.Clear(); MouseDown.Clear(); MouseUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            touches = new Touch[0]; JoystickNames = new string[0];
            Axes.Clear(); Buttons.Clear(); Mouse.Clear();
            EventSystems.EventSystem.current.PointersOverUI.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Screen
    {
        public static int width = 960, height = 640;
        public static bool lockCursor;
    }

    public class TouchScreenKeyboard
    {
        public bool active;
    }
}
