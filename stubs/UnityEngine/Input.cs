// Stand-in for Unity's input: the legacy Input class, the Input System's Keyboard.current and
// Screen. All of it reads the input the host set in Host (HeldKeys, KeysDown, mouse buttons and
// position); Screen's size is a setting of the host (1920x1080 unless set).
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static bool GetKey(KeyCode key) { return Host.HeldKeys.Contains(key) || Host.KeysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Host.MouseButtonsDown.Contains(button); }

        /// <summary>"Mouse X"/"Mouse Y": the mouse movement since the last frame, at Unity's default sensitivity (0.1).</summary>
        public static float GetAxis(string axisName)
        {
            Vector3 delta = Host.MousePosition - Host.lastMousePosition;
            if (axisName == "Mouse X") return delta.x * 0.1f;
            if (axisName == "Mouse Y") return delta.y * 0.1f;
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        static Screen() { Host.Resets.Add(() => { width = 1920; height = 1080; }); }
    }
}

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public Controls.KeyControl escapeKey { get; } = new Controls.KeyControl(KeyCode.Escape);
        public Controls.KeyControl enterKey { get; } = new Controls.KeyControl(KeyCode.Return);
        public Controls.KeyControl tabKey { get; } = new Controls.KeyControl(KeyCode.Tab);
        public Controls.KeyControl spaceKey { get; } = new Controls.KeyControl(KeyCode.Space);
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl
    {
        readonly KeyCode key;
        internal KeyControl(KeyCode key) { this.key = key; }
        public bool isPressed { get { return Input.GetKey(key); } }
        public bool wasPressedThisFrame { get { return Input.GetKeyDown(key); } }
    }
}
