// Stand-in for UnityEngine.Input and KeyCode: keys held, pressed and released this frame, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Quote = 39, Plus = 43, Comma = 44,
        Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        // Unity's default virtual buttons that map to keys; any other button name has no key.
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
        {
            { "Jump", KeyCode.Space }, { "Submit", KeyCode.Return }, { "Cancel", KeyCode.Escape },
            { "Fire1", KeyCode.LeftControl }, { "Fire2", KeyCode.LeftAlt }, { "Fire3", KeyCode.LeftShift }
        };


        /// <summary>Stand-in only: holds or releases a key; the change shows as down/up in the next frame.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key)) down.Add(key);
            else if (!isHeld && held.Remove(key)) up.Add(key);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static bool GetButton(string name) { KeyCode k; return buttons.TryGetValue(name, out k) && GetKey(k); }
        public static bool GetButtonDown(string name) { KeyCode k; return buttons.TryGetValue(name, out k) && GetKeyDown(k); }
        public static bool GetButtonUp(string name) { KeyCode k; return buttons.TryGetValue(name, out k) && GetKeyUp(k); }

        // No game pad is plugged in by name: the pad is read through XInput.
        public static string[] GetJoystickNames() { return new string[0]; }

        // End of a frame: the presses and releases of this frame become plain held/unheld state.
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        // Releases every key and the game pad.
        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            XInputDotNetPure.GamePad.SetState(new XInputDotNetPure.GamePadState());
        }
    }
}
