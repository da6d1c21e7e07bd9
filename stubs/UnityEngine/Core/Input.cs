// Stand-in for the engine's legacy Input: keys, mouse buttons, axes, the mouse position and the
// joystick names are what the host set (EngineHost.SetKey/SetAxis/...), taken at the start of each
// frame; a key is "down" in the first frame it is held and "up" in the first frame after release.
// Unset axes "Horizontal"/"Vertical" follow the arrow keys and WASD.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_HostHeld = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_HostAxes = new Dictionary<string, float>(), s_Axes = new Dictionary<string, float>();
        static Vector3 s_HostMouse, s_Mouse;
        internal static string[] s_Joysticks = new string[0];

        internal static void SetKey(KeyCode key, bool held) { if (held) s_HostHeld.Add(key); else s_HostHeld.Remove(key); }
        internal static void SetAxis(string name, float value) => s_HostAxes[name] = value;
        internal static void SetMousePosition(Vector3 p) => s_HostMouse = p;

        internal static void NewFrame()
        {
            s_Prev.Clear(); s_Prev.UnionWith(s_Held);
            s_Held.Clear(); s_Held.UnionWith(s_HostHeld);
            s_Axes.Clear();
            foreach (var kv in s_HostAxes) s_Axes[kv.Key] = kv.Value;
            s_Mouse = s_HostMouse;
        }

        internal static void Reset()
        {
            s_HostHeld.Clear(); s_Held.Clear(); s_Prev.Clear(); s_HostAxes.Clear(); s_Axes.Clear();
            s_HostMouse = s_Mouse = Vector3.zero;
            s_Joysticks = new string[0];
        }

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Held.Contains(key) && !s_Prev.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !s_Held.Contains(key) && s_Prev.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));

        /// <summary>
        /// This stub has GetMouseButtonDown and GetMouseButtonUp but no GetMouseButton, which Unity
        /// provides; GetKey(KeyCode.Mouse0 + button) gives the held state instead.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => s_Mouse;
        public static string[] GetJoystickNames() => (string[])s_Joysticks.Clone();

        // The default input manager's buttons.
        static KeyCode[] ButtonKeys(string name)
        {
            switch (name)
            {
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0, KeyCode.JoystickButton0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1, KeyCode.JoystickButton1 };
                case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2, KeyCode.JoystickButton2 };
                case "Jump": return new[] { KeyCode.Space, KeyCode.JoystickButton3 };
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space, KeyCode.JoystickButton0 };
                case "Cancel": return new[] { KeyCode.Escape, KeyCode.JoystickButton1 };
                default: throw new ArgumentException("Input Button " + name + " is not setup.");
            }
        }
        /// <summary>
        /// There is no GetButtonUp here, unlike Unity's Input.
        /// </summary>
        public static bool GetButton(string name) => Array.Exists(ButtonKeys(name), GetKey);
        public static bool GetButtonDown(string name) => Array.Exists(ButtonKeys(name), GetKeyDown);

        /// <summary>
        /// There is no smoothing: GetAxis returns the raw value, where Unity eases keyboard axes
        /// towards their target by the axis's sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
        public static float GetAxisRaw(string name)
        {
            if (s_Axes.TryGetValue(name, out float v)) return v;
            switch (name)
            {
                case "Horizontal": return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
                // An axis name that the host has not set and that is not Horizontal or Vertical
                // gives 0 here, including Unity's default "Mouse X", "Mouse Y" and "Mouse
                // ScrollWheel"; Unity throws an ArgumentException for an axis that is not set up.
                default: return 0f;
            }
        }
        static float Keys(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;

        // The engine's key names: "a", "1", "[1]", "space", "left ctrl", "up", "f1", "mouse 0", "joystick button 3"...
        static KeyCode KeyFromName(string name)
        {
            // Unity names punctuation keys by their characters, such as "-" or "=", and names
            // keypad keys such as "[+]"; here those names fall through every case and throw.
            string n = (name ?? "").Trim().ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.KeypadEnter;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left cmd": return KeyCode.LeftCommand;
                case "right cmd": return KeyCode.RightCommand;
            }
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m)) return KeyCode.Mouse0 + m;
            if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int j)) return KeyCode.JoystickButton0 + j;
            if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
