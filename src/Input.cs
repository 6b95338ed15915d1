/*
 * Replaces UnityEngine.Input with a static facade that merges keyboard bindings read from keys.csv
 * with a gamepad InputManager. Every public query first calls load when keys is null; load starts
 * the InputManager and fills keys. Each query then ORs UnityEngine.Input checks on fields 1 and 2
 * of a binding row with InputManager button or axis checks. Names that are not mapped here fall
 * through to the matching UnityEngine.Input call. For the "fakeMouse" axis, GetAxis also moves the
 * Windows cursor and sends clicks through user32.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

public static class Input {

    /// <summary>
    /// Movement results shared across calls; GetAxis resets both to zero and rebuilds them on every
    /// call, whichever axis is asked for.
    /// </summary>
    static float h;
    static float v;

    /// <summary>
    /// Maps the first CSV field of a row to the whole row of fields, so index 0 is the action name
    /// and indexes 1 and 2 are key names for getKeyCode; null until load runs.
    /// </summary>
    static Dictionary<string, string[]> keys;
    private static InputManager inputManager = null;
    /// <summary>
    /// Reused buffer holding the cursor position read from GetCursorPos and then shifted before
    /// SetCursorPos.
    /// </summary>
    private static Vector2 MousePos = new Vector2(0.0f,0.0f);

    /// <summary>
    /// Flag bits for mouse_event; GetAxis ORs LEFTDOWN and LEFTUP so one call sends a full left
    /// click.
    /// </summary>
    private const int MOUSEEVENTF_LEFTDOWN = 0x02;
    private const int MOUSEEVENTF_LEFTUP = 0x04;
    private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
    private const int MOUSEEVENTF_RIGHTUP = 0x10;

    private static Process process = new Process();
    private static ProcessStartInfo startInfo = new ProcessStartInfo();


    /// <summary>
    /// Two sequential ints, laid out to receive the screen position written by GetCursorPos.
    /// </summary>
    public struct POINT
    {
        public int X;
        public int Y;
    }

    [DllImport("user32.dll")]
    private static extern bool SetCursorPos(int X, int Y);

    [DllImport("User32.Dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

    [DllImport("user32.dll")]
    public static extern bool GetCursorPos(out POINT lpPoint);


    /// <summary>
    /// Sets the frame rate to 60, creates and starts the InputManager, then reads every line of
    /// keys.csv. A missing file or two rows with the same first field make File.ReadAllLines or
    /// Dictionary.Add throw.
    /// </summary>
    static void load() {
        Application.targetFrameRate = 60;

        inputManager = new InputManager();
        inputManager.Start();
        MonoBehaviour.print(inputManager);

        keys = new Dictionary<string,string[]>();
        foreach (string line in File.ReadAllLines("keys.csv"))
        {
            // Semicolons become commas, so either separator works; "JUMP;SPACE;W" is stored under
            // "JUMP" as ["JUMP","SPACE","W"].
            string newline = line.Replace(";",",");
            MonoBehaviour.print(newline);
            keys.Add(newline.Split(',')[0], newline.Split(','));
        }
    }

    /// <summary>
    /// Ensures loading, then always reports false whatever key is asked for; GetKey below behaves
    /// the same.
    /// </summary>
    public static bool GetKeyUp(KeyCode key) {
        if (keys == null) load();

        return false;
    }

    public static bool GetKey(KeyCode key) {
        if (keys == null) load();

        return false;
    }

    public static bool GetKeyDown(KeyCode key) {
        if (keys == null) load();
        // Only Q and E are mapped. Q is true when the SPELL row's first key goes down, or when the
        // gamepad reports an Lb press that is also held. E does the same with the WEAPON row and
        // Rb. A missing row throws KeyNotFoundException.
        if (key == KeyCode.Q) return UnityEngine.Input.GetKeyDown(getKeyCode(keys["SPELL"][1])) || (inputManager.GetButtonDown("Lb", "SPELL") && inputManager.isButtonDown("Lb")) ;
        else if (key == KeyCode.E) return UnityEngine.Input.GetKeyDown(getKeyCode(keys["WEAPON"][1])) || (inputManager.GetButtonDown("Rb", "WEAPON") && inputManager.isButtonDown("Rb"));
        else return false;
    }

    /// <summary>
    /// JoystickFire0 to 3 map to the JUMP, SHOOT, ATTAK and GOLDEN rows and to pad buttons A, B, X
    /// and Y. Each is true on release of either bound key or the pad button, and tag is passed
    /// through to the InputManager.
    /// </summary>
    public static bool GetButtonUp(string buttonName, string tag = "") {
        if (keys == null) load();
        if (buttonName == "JoystickFire0")   return UnityEngine.Input.GetKeyUp(getKeyCode(keys["JUMP"][1])) || UnityEngine.Input.GetKeyUp(getKeyCode(keys["JUMP"][2])) || inputManager.GetButtonUp("A", tag);
        if (buttonName == "JoystickFire1")   return UnityEngine.Input.GetKeyUp(getKeyCode(keys["SHOOT"][1])) || UnityEngine.Input.GetKeyUp(getKeyCode(keys["SHOOT"][2])) || inputManager.GetButtonUp("B", tag);
        if (buttonName == "JoystickFire2")   return UnityEngine.Input.GetKeyUp(getKeyCode(keys["ATTAK"][1])) || UnityEngine.Input.GetKeyUp(getKeyCode(keys["ATTAK"][2])) || inputManager.GetButtonUp("X", tag);
        if (buttonName == "JoystickFire3")   return UnityEngine.Input.GetKeyUp(getKeyCode(keys["GOLDEN"][1])) || UnityEngine.Input.GetKeyUp(getKeyCode(keys["GOLDEN"][2])) || inputManager.GetButtonUp("Y", tag);

        return UnityEngine.Input.GetButtonUp(buttonName);
    }

    public static bool GetButtonDown(string buttonName) {
        if (keys == null) load();
        // While Lb is held, this reports false for every button name, including Start and names
        // passed on to Unity. This also stops the fakeMouse click in GetAxis.
        if (inputManager.isButtonDown("Lb")) return false;
        if (buttonName == "JoystickFire0")   return UnityEngine.Input.GetKeyDown(getKeyCode(keys["JUMP"][1])) || UnityEngine.Input.GetKeyDown(getKeyCode(keys["JUMP"][2])) || inputManager.GetButtonDown("A", "");
        if (buttonName == "JoystickFire1")   return UnityEngine.Input.GetKeyDown(getKeyCode(keys["SHOOT"][1])) || UnityEngine.Input.GetKeyDown(getKeyCode(keys["SHOOT"][2])) || inputManager.GetButtonDown("B", "");
        if (buttonName == "JoystickFire2")   return UnityEngine.Input.GetKeyDown(getKeyCode(keys["ATTAK"][1])) || UnityEngine.Input.GetKeyDown(getKeyCode(keys["ATTAK"][2])) || inputManager.GetButtonDown("X","");
        if (buttonName == "JoystickFire3")   return UnityEngine.Input.GetKeyDown(getKeyCode(keys["GOLDEN"][1])) || UnityEngine.Input.GetKeyDown(getKeyCode(keys["GOLDEN"][2])) || inputManager.GetButtonDown("Y","");
        // Start uses fixed keys, Return or Escape, rather than a row from keys.csv.
        if (buttonName == "Start")           return UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKeyDown(KeyCode.Escape) || inputManager.GetButtonDown("Start","");

        return UnityEngine.Input.GetButtonDown(buttonName);
    }

    /// <summary>
    /// Only JoystickFire0 is mapped, as a held state: either JUMP key held or pad A down. Other
    /// names go to Unity's GetButton.
    /// </summary>
    public static bool GetButton(string buttonName) {
        if (keys == null) load();
        if (buttonName == "JoystickFire0") return UnityEngine.Input.GetKey(getKeyCode(keys["JUMP"][1])) || UnityEngine.Input.GetKey(getKeyCode(keys["JUMP"][2])) || inputManager.isButtonDown("A");

        return UnityEngine.Input.GetButton(buttonName);
    }

    /// <summary>
    /// Both axes are summed from keyboard rows, the pad d-pad and the left stick, then clamped. For
    /// example, holding the LEFT row's first key with Lx at 0.5 gives -1 + 0.5 = -0.5. Holding both
    /// LEFT keys and the d-pad gives -3, which is clamped to -1.
    /// </summary>
    public static float GetAxis(string axisName) {
        if (keys == null) load();

        h = 0;
        v = 0;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["LEFT"][1]))) h--;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["RIGHT"][1]))) h++;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["UP"][1]))) v++;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["DOWN"][1]))) v--;

        if (UnityEngine.Input.GetKey(getKeyCode(keys["LEFT"][2]))) h--;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["RIGHT"][2]))) h++;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["UP"][2]))) v++;
        if (UnityEngine.Input.GetKey(getKeyCode(keys["DOWN"][2]))) v--;

        if (inputManager.isButtonDown("Left")) h--;
        if (inputManager.isButtonDown("Right")) h++;
        if (inputManager.isButtonDown("Up")) v++;
        if (inputManager.isButtonDown("Down")) v--;


        h += inputManager.getAxis("Lx");
        v += inputManager.getAxis("Ly");
        h = Mathf.Clamp(h, -1, 1);
        v = Mathf.Clamp(v, -1, 1);

        // Any other axis name hides the cursor, so polling "Horizontal" after "fakeMouse" hides it
        // again. The fakeMouse call itself returns 0.
        if (axisName == "fakeMouse") {
            POINT p;
            GetCursorPos(out p);
            MousePos.x = p.X;
            MousePos.y = p.Y;
            Cursor.visible = true;
            // Right stick and movement both move the cursor 10 pixels per unit per call. With Rx
            // at 0.5 and h at 1, x grows by 15. The y value is subtracted because screen y grows
            // downward while positive v means up.
            if (inputManager.getAxis("Rx") != 0 || inputManager.getAxis("Ry") != 0 || h != 0.0f || v != 0.0f)
            {
                MousePos.x += inputManager.getAxis("Rx") * 10 + h * 10;
                MousePos.y -= inputManager.getAxis("Ry") * 10 + v * 10;
                SetCursorPos((int)MousePos.x, (int)MousePos.y);
            }

            // A JUMP press sends an immediate left click at the cursor's current position, after
            // any move made above.
            if (GetButtonDown("JoystickFire0"))
            {
                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, 0, 0, 0, 0);
            }     
        }
        else Cursor.visible = false;

        // The two movement names return the clamped values; every other name returns 0.
        if (axisName == "Horizontal") return h;
        if (axisName == "Vertical") return v;

         return 0.0f; 
    }

    /// <summary>
    /// Loads the bindings as a side effect, then passes straight through to Unity.
    /// </summary>
    public static string[] GetJoystickNames() {
        if (keys == null) load();
        return UnityEngine.Input.GetJoystickNames();
    }

    /// <summary>
    /// Turns a key name from keys.csv into a KeyCode by exact, case-sensitive comparison, testing
    /// the names in order. Any name not listed falls through to KeyCode.Period.
    /// </summary>
    private static KeyCode getKeyCode(string key) {
        if (key == "A") return KeyCode.A;
        if (key == "B") return KeyCode.B;
        if (key == "C") return KeyCode.C;
        if (key == "D") return KeyCode.D;
        if (key == "E") return KeyCode.E;
        if (key == "F") return KeyCode.F;
        if (key == "G") return KeyCode.G;
        if (key == "H") return KeyCode.H;
        if (key == "I") return KeyCode.I;
        if (key == "J") return KeyCode.J;

        if (key == "K") return KeyCode.K;
        if (key == "L") return KeyCode.L;
        if (key == "M") return KeyCode.M;
        if (key == "N") return KeyCode.N;
        if (key == "O") return KeyCode.O;
        if (key == "P") return KeyCode.P;
        if (key == "Q") return KeyCode.Q;
        if (key == "R") return KeyCode.R;
        if (key == "S") return KeyCode.S;
        if (key == "T") return KeyCode.T;

        if (key == "U") return KeyCode.U;
        if (key == "V") return KeyCode.V;
        if (key == "W") return KeyCode.W;
        if (key == "X") return KeyCode.X;
        if (key == "Y") return KeyCode.Y;
        if (key == "Z") return KeyCode.Z;


        // Plain digits select the top-row Alpha keys; N-prefixed digits select the keypad keys.
        if (key == "1") return KeyCode.Alpha1;
        if (key == "2") return KeyCode.Alpha2;
        if (key == "3") return KeyCode.Alpha3;
        if (key == "4") return KeyCode.Alpha4;
        if (key == "5") return KeyCode.Alpha5;
        if (key == "6") return KeyCode.Alpha6;
        if (key == "7") return KeyCode.Alpha7;
        if (key == "8") return KeyCode.Alpha8;
        if (key == "9") return KeyCode.Alpha9;
        if (key == "0") return KeyCode.Alpha0;

        if (key == "F1") return KeyCode.F1;
        if (key == "F2") return KeyCode.F2;
        if (key == "F3") return KeyCode.F3;
        if (key == "F4") return KeyCode.F4;
        if (key == "F5") return KeyCode.F5;
        if (key == "F6") return KeyCode.F6;
        if (key == "F7") return KeyCode.F7;
        if (key == "F8") return KeyCode.F8;
        if (key == "F9") return KeyCode.F9;
        if (key == "F10") return KeyCode.F10;

        if (key == "F11") return KeyCode.F11;
        if (key == "F12") return KeyCode.F12;
        if (key == "F13") return KeyCode.F13;
        if (key == "F14") return KeyCode.F14;
        if (key == "F15") return KeyCode.F15;

        // These arrow names match the UP, DOWN, LEFT and RIGHT action names, but here they are
        // read as key fields from a row.
        if (key == "LEFT") return KeyCode.LeftArrow;
        if (key == "RIGHT") return KeyCode.RightArrow;
        if (key == "DOWN") return KeyCode.DownArrow;
        if (key == "UP") return KeyCode.UpArrow;

        if (key == "N1") return KeyCode.Keypad1;
        if (key == "N2") return KeyCode.Keypad2;
        if (key == "N3") return KeyCode.Keypad3;
        if (key == "N4") return KeyCode.Keypad4;
        if (key == "N5") return KeyCode.Keypad5;
        if (key == "N6") return KeyCode.Keypad6;
        if (key == "N7") return KeyCode.Keypad7;
        if (key == "N8") return KeyCode.Keypad8;
        if (key == "N9") return KeyCode.Keypad9;
        if (key == "N0") return KeyCode.Keypad0;

        if (key == "LALT") return KeyCode.LeftAlt;
        if (key == "RALT") return KeyCode.RightAlt;
        if (key == "SPACE") return KeyCode.Space;
        if (key == "LCTRL") return KeyCode.LeftControl;
        if (key == "RCTRL") return KeyCode.RightControl;
        if (key == "LSHIFT") return KeyCode.LeftShift;
        if (key == "RSHIFT") return KeyCode.RightShift;

        if (key == "DELETE") return KeyCode.Delete;
        if (key == "END") return KeyCode.End;
        if (key == "HOME") return KeyCode.Home;
        if (key == "PGDOWN") return KeyCode.PageDown;
        if (key == "PGUP") return KeyCode.PageUp;
        if (key == "ESC") return KeyCode.Escape;
        if (key == "BACKSPACE") return KeyCode.Backspace;
        if (key == "ENTER") return KeyCode.Return;

        if (key == "COMMA") return KeyCode.Comma;
        if (key == "NCOMMA") return KeyCode.KeypadPeriod;
        if (key == "NDOT") return KeyCode.KeypadEquals;      
        if (key == "DIVIDE") return KeyCode.KeypadDivide;
        if (key == "MULTPLY") return KeyCode.KeypadMultiply;
        if (key == "MINUS") return KeyCode.Minus;
        if (key == "PLUS") return KeyCode.KeypadPlus;
        if (key == "+") return KeyCode.Plus;
        if (key == "/") return KeyCode.Slash;
        // Both accent characters resolve to the same BackQuote key.
        if (key == "´") return KeyCode.BackQuote;
        if (key == "`") return KeyCode.BackQuote;
        if (key == "'") return KeyCode.Quote;
        if (key == "~") return KeyCode.Tilde;
        // Fallback for unrecognised names, so a misspelled binding quietly listens to the Period
        // key instead of failing.
        return KeyCode.Period;
    }
}
