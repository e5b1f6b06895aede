// Stands in for the engine's Input: the keys and mouse buttons the host sets for one frame
// (Runner.PressKey, Runner.Click); there is no touch screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<int> s_PendingButtons = new HashSet<int>();
        static readonly HashSet<int> s_Buttons = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }

        // Key names as in "escape", "return", "left shift".
        public static bool GetKey(string name)
        {
            KeyCode key;
            return Enum.TryParse(name.Replace(" ", ""), true, out key) && GetKey(key);
        }

        // A click is a press and a release within the same frame.
        public static bool GetMouseButtonDown(int button) { return s_Buttons.Contains(button); }

        public static bool GetMouseButtonUp(int button) { return s_Buttons.Contains(button); }

        internal static void Press(KeyCode key) { s_PendingKeys.Add(key); }

        internal static void Click(int button) { s_PendingButtons.Add(button); }

        internal static void BeginFrame()
        {
            s_Keys.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
            s_Buttons.UnionWith(s_PendingButtons);
            s_PendingButtons.Clear();
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Buttons.Clear();
        }

        internal static void Reset()
        {
            s_PendingKeys.Clear();
            s_PendingButtons.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
