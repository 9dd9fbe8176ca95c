// Stand-in for Unity's input: the mouse, the keys that src/ names, and the system cursor. MoveMouse,
// PressMouse, ReleaseMouse and PressKey are host-side: they take effect for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        DownArrow
    }

    public static class Input
    {
        static bool held, pressedThisFrame, releasedThisFrame;
        static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is tracked, so any other index gives false, where Unity reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keysThisFrame.Contains(key);

        public static void MoveMouse(Vector3 screenPosition) => mousePosition = screenPosition;

        public static void PressMouse()
        {
            held = true;
            pressedThisFrame = true;
        }

        public static void ReleaseMouse()
        {
            held = false;
            releasedThisFrame = true;
        }

        public static void PressKey(KeyCode key) => keysThisFrame.Add(key);

        internal static void EndFrame()
        {
            pressedThisFrame = false;
            releasedThisFrame = false;
            keysThisFrame.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
