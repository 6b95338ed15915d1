/*
 * Wraps an XInput gamepad for player one and Unity's keyboard input behind string names. Start
 * must run before any query: it seeds the button and axis tables and reads keys.csv into a map
 * from upper-cased action names to two key names. Every gamepad query polls the pad again and
 * refreshes its whole table before reading the one entry asked for. Press and release edges for
 * pad buttons are tracked in two lists keyed by button name plus a caller tag. Keyboard queries
 * look the name up in the csv map first and otherwise treat it as a key name; both paths end in
 * getKeyCode.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using XInputDotNetPure;
using System.Linq;
using System.IO;

//-----------------------gamepad-------------------
//isButtonDown : bool -> returns button status
//GetButtonDown : bool -> returns if button has been pressed once
//GetButtonUp : bool -> returns if button has been unpressed once
//----------------------keyboard----------------
//GetKey : bool -> returns key status (it can return whether the key indicated or the one in the file of configurations)
//GetKeyDown : bool -> returns if key has been pressed once
//GetKeyUp : bool -> returns if key has been unpressed once
//
public class InputManager : object
{
    /// <summary>
    /// Last polled pad state, overwritten by each call to isButtonDown or getAxis.
    /// </summary>
    XInputDotNetPure.GamePadState state;
    /// <summary>
    /// Only the names added in Start exist here, and lookups are case-sensitive, so "a" is not "A".
    /// </summary>
    Dictionary<string, bool> Buttons = new Dictionary<string, bool>();
    /// <summary>
    /// "Lt" and "Rt" appear both here, as raw trigger values, and in Buttons, as thresholded
    /// presses.
    /// </summary>
    Dictionary<string, float> Axis = new Dictionary<string, float>();
    /// <summary>
    /// An entry (button name + tag) means the press was already reported to that tag and must be
    /// released before it is reported again.
    /// </summary>
    List<string> Btd = new List<string>();
    /// <summary>
    /// An entry (button name + tag) means that tag has seen the button held and its release has not
    /// been reported yet.
    /// </summary>
    List<string> Btu = new List<string>();
    /// <summary>
    /// Maps an upper-cased action name to exactly two key names taken from keys.csv.
    /// </summary>
    Dictionary<string, List<string>> keys = new Dictionary<string, List<string>>();
    private PlayerIndex Controle;
    /// <summary>
    /// Must run once before any query; a second call throws, because Dictionary.Add rejects the
    /// keys it already holds.
    /// </summary>
    public void Start()
    {
        Controle = PlayerIndex.One;
        Buttons.Add("Left", false);
        Buttons.Add("Up", false);
        Buttons.Add("Down", false);
        Buttons.Add("Right", false);
        Buttons.Add("A", false);
        Buttons.Add("B", false);
        Buttons.Add("X", false);
        Buttons.Add("Y", false);
        Buttons.Add("Rb", false);
        Buttons.Add("Lb", false);
        Buttons.Add("Rt", false);
        Buttons.Add("Lt", false);
        Buttons.Add("Start", false);
        Buttons.Add("Back", false);
        Buttons.Add("Ls", false);
        Buttons.Add("Rs", false);
        Axis.Add("Lx", 0);
        Axis.Add("Ly", 0);
        Axis.Add("Rx", 0);
        Axis.Add("Ry", 0);
        Axis.Add("Lt", 0);
        Axis.Add("Rt", 0);
        // The path is relative to the working directory. If the file is missing this throws after
        // Buttons and Axis are filled, so keys stays empty and every name goes straight to
        // getKeyCode.
        string[] LKeys = System.IO.File.ReadAllLines("keys.csv");      
        for (int i=0;i<LKeys.Length;i++)
        {
            // Replace already strips every space in one pass, so this loop runs at most once per
            // line.
            while(LKeys[i].Contains(" "))// formatting string
            {
                LKeys[i] = LKeys[i].Replace(" ", "");
            }
            // Expected line format is NAME;KEY1,KEY2. For example, "jump;SPACE,W" gives
            // keys["JUMP"] = ["SPACE","W"]. Only the name is upper-cased, and any comma parts
            // after the second are ignored. A repeated name, or a line lacking ';' or ',', throws
            // and skips all later lines.
            keys.Add(LKeys[i].Split(';')[0].ToUpper(), new List<string>());
            keys[LKeys[i].Split(';')[0].ToUpper()].Add(LKeys[i].Split(';')[1].Split(',')[0]);
            keys[LKeys[i].Split(';')[0].ToUpper()].Add(LKeys[i].Split(';')[1].Split(',')[1]);
        }
    }
    /// <summary>
    /// An unknown name returns false without polling. A known name polls the pad, rewrites all
    /// sixteen entries and returns the one asked for.
    /// </summary>
    public bool isButtonDown(string Button) // returns the button status
    {
        if (Buttons.ContainsKey(Button))
        {
            state = XInputDotNetPure.GamePad.GetState(Controle);
            Buttons["Left"] = (state.DPad.Left == ButtonState.Pressed);
            Buttons["Up"] = (state.DPad.Up == ButtonState.Pressed);
            Buttons["Down"] = (state.DPad.Down == ButtonState.Pressed);
            Buttons["Right"] = (state.DPad.Right == ButtonState.Pressed);
            Buttons["A"] = (state.Buttons.A == ButtonState.Pressed);
            Buttons["B"] = (state.Buttons.B == ButtonState.Pressed);
            Buttons["X"] = (state.Buttons.X == ButtonState.Pressed);
            Buttons["Y"] = (state.Buttons.Y == ButtonState.Pressed);
            Buttons["Rb"] = (state.Buttons.RightShoulder == ButtonState.Pressed);
            Buttons["Lb"] = (state.Buttons.LeftShoulder == ButtonState.Pressed);
            // A trigger counts as pressed once its analog value passes 0.5; getAxis reports the
            // raw value.
            Buttons["Rt"] = (state.Triggers.Right > 0.5f);
            Buttons["Lt"] = (state.Triggers.Left > 0.5f);
            Buttons["Start"] = (state.Buttons.Start == ButtonState.Pressed);
            Buttons["Back"] = (state.Buttons.Back == ButtonState.Pressed);
            Buttons["Ls"] = (state.Buttons.LeftStick == ButtonState.Pressed);
            Buttons["Rs"] = (state.Buttons.RightStick == ButtonState.Pressed);
            return Buttons[Button];
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Reports true to the first call for a given tag that sees the button held, then false while
    /// it stays held. A call that sees it released clears the entry. Held over three calls, then
    /// released, then held again gives true, false, false, false, true. The tag lets separate
    /// callers each get their own edge for the same button. If no call happens while the button is
    /// up, the entry is never cleared and the next press is missed.
    /// </summary>
    public bool GetButtonDown(string Button, string tag = "") // returns if the button has been pressed once
    {
        try
        {
            if (isButtonDown(Button) && !Btd.Contains(Button + tag))
            {
                Btd.Add(Button + tag);
                return true;
            }
            else if (!isButtonDown(Button) && Btd.Contains(Button + tag))
            {
                Btd.Remove(Button + tag);
                return false;
            }
            return false;
        }
        catch (System.Exception)
        {
            // Any exception during polling is reported as no press.
            return false;
        }
    }
    /// <summary>
    /// Mirrors GetButtonDown. The first call that sees the button held records the tag and returns
    /// false. The first later call that sees it released removes the tag and returns true. Held,
    /// held, released gives false, false, true.
    /// </summary>
    public bool GetButtonUp(string Button, string tag = "") // returns if the button has been unpressed once
    {
        try
        {
            if (isButtonDown(Button) && !Btu.Contains(Button + tag))
            {
                Btu.Add(Button + tag);
                return false;
            }
            else if (!isButtonDown(Button) && Btu.Contains(Button + tag))
            {
                Btu.Remove(Button + tag);
                return true;
            }
            return false;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    /// <summary>
    /// An unknown name returns 0 without polling. Otherwise all six axes are refreshed: the
    /// thumbsticks as XInput's signed X/Y values, and the triggers as their analog pull.
    /// </summary>
    public float getAxis(string Axi) // return axis status
    {
        if (Axis.ContainsKey(Axi))
        {
            state = XInputDotNetPure.GamePad.GetState(Controle);
            Axis["Lx"] = state.ThumbSticks.Left.X;
            Axis["Ly"] = state.ThumbSticks.Left.Y;
            Axis["Rx"] = state.ThumbSticks.Right.X;
            Axis["Ry"] = state.ThumbSticks.Right.Y;
            Axis["Lt"] = state.Triggers.Left;
            Axis["Rt"] = state.Triggers.Right;
            return Axis[Axi];
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// A mapped action reads true if either of its two bound keys is held. The map lookup matches
    /// only the upper-cased name as stored, so "jump" bypasses a "JUMP" line and is passed to
    /// getKeyCode instead.
    /// </summary>
    public bool GetKey(string key) // returns the bool of the key(the key will be GetKey(key) or will be the values in the keys.csv, if there be one)
    {
        if (keys.ContainsKey(key))
        {
            return Input.GetKey(getKeyCode(keys[key][0])) || Input.GetKey(getKeyCode(keys[key][1]));
        }
        else
        {
            return Input.GetKey(getKeyCode(key));
        }
    }

    /// <summary>
    /// Unity's Input.GetKeyDown already gives a one-frame edge, so unlike GetButtonDown no tag is
    /// needed.
    /// </summary>
    public bool GetKeyDown(string key) // return if the key has been pressed once (the key will be GetKey(key) or will be the values in the keys.csv, if there be one)
    {
        if (keys.ContainsKey(key))
        {
            return Input.GetKeyDown(getKeyCode(keys[key][0])) || Input.GetKeyDown(getKeyCode(keys[key][1]));
        }
        else
        {
            return Input.GetKeyDown(getKeyCode(key));
        }
    }
    /// <summary>
    /// True in the frame either bound key, or the named key itself, is released.
    /// </summary>
    public bool GetKeyUp(string key) // returns if the button has been unpressed once (the key will be GetKey(key) or will be the values in the keys.csv, if there be one)
    {
        if (keys.ContainsKey(key))
        {
            return Input.GetKeyUp(getKeyCode(keys[key][0])) || Input.GetKeyUp(getKeyCode(keys[key][1]));
        }
        else
        {
            return Input.GetKeyUp(getKeyCode(key));
        }
    }
    /// <summary>
    /// Turns a key name into a KeyCode by exact, case-sensitive comparison, in the order listed.
    /// Letters match only in upper case.
    /// </summary>
    KeyCode getKeyCode(string key)
    {
        if (key == "A")//Maiusculo(s) !
        {
            return KeyCode.A;
        }
        else if (key == "B")
        {
            return KeyCode.B;
        }
        else if (key == "C")
        {
            return KeyCode.C;
        }
        else if (key == "D")
        {
            return KeyCode.D;
        }
        else if (key == "E")
        {
            return KeyCode.E;
        }
        else if (key == "F")
        {
            return KeyCode.F;
        }
        else if (key == "G")
        {
            return KeyCode.G;
        }
        else if (key == "H")
        {
            return KeyCode.H;
        }
        else if (key == "I")
        {
            return KeyCode.I;
        }
        else if (key == "J")
        {
            return KeyCode.J;
        }
        else if (key == "K")
        {
            return KeyCode.K;
        }
        else if (key == "L")
        {
            return KeyCode.L;
        }
        else if (key == "M")
        {
            return KeyCode.M;
        }
        else if (key == "N")
        {
            return KeyCode.N;
        }
        else if (key == "O")
        {
            return KeyCode.O;
        }
        else if (key == "P")
        {
            return KeyCode.P;
        }
        else if (key == "Q")
        {
            return KeyCode.Q;
        }
        else if (key == "R")
        {
            return KeyCode.R;
        }
        else if (key == "S")
        {
            return KeyCode.S;
        }
        else if (key == "T")
        {
            return KeyCode.T;
        }
        else if (key == "U")
        {
            return KeyCode.U;
        }
        else if (key == "V")
        {
            return KeyCode.V;
        }
        else if (key == "W")
        {
            return KeyCode.W;
        }
        else if (key == "X")
        {
            return KeyCode.X;
        }
        else if (key == "Y")
        {
            return KeyCode.Y;
        }
        else if (key == "Z")
        {
            return KeyCode.Z;
        }//==========
            else if (key == "1")
        {
            return KeyCode.Alpha1;
        }
        else if (key == "2")
        {
            return KeyCode.Alpha2;
        }
        else if (key == "3")
        {
            return KeyCode.Alpha3;
        }
        else if (key == "4")
        {
            return KeyCode.Alpha4;
        }
        else if (key == "5")
        {
            return KeyCode.Alpha5;
        }
        else if (key == "6")
        {
            return KeyCode.Alpha6;
        }
        else if (key == "7")
        {
            return KeyCode.Alpha7;
        }
        else if (key == "8")
        {
            return KeyCode.Alpha8;
        }
        else if (key == "9")
        {
            return KeyCode.Alpha9;
        }
        else if (key == "0")
        {
            return KeyCode.Alpha0;
        }//==========
        else if (key == "F1")
        {
            return KeyCode.F1;
        }
        else if (key == "F2")
        {
            return KeyCode.F2;
        }
        else if (key == "F3")
        {
            return KeyCode.F3;
        }
        else if (key == "F4")
        {
            return KeyCode.F4;
        }
        else if (key == "F5")
        {
            return KeyCode.F5;
        }
        else if (key == "F6")
        {
            return KeyCode.F6;
        }
        else if (key == "F7")
        {
            return KeyCode.F7;
        }
        else if (key == "F8")
        {
            return KeyCode.F8;
        }
        else if (key == "F9")
        {
            return KeyCode.F9;
        }
        else if (key == "F10")
        {
            return KeyCode.F10;
        }
        else if (key == "F11")
        {
            return KeyCode.F11;
        }
        else if (key == "F12")
        {
            return KeyCode.F12;
        }
        else if (key == "F13")
        {
            return KeyCode.F13;
        }
        else if (key == "F14")
        {
            return KeyCode.F14;
        }
        else if (key == "F15")
        {
            return KeyCode.F15;
        }//==========
            else if (key == "LEFT")
        {
            return KeyCode.LeftArrow;
        }
        else if (key == "RIGHT")
        {
            return KeyCode.RightArrow;
        }
        else if (key == "DOWN")
        {
            return KeyCode.DownArrow;
        }
        else if (key == "UP")
        {
            return KeyCode.UpArrow;
        }//==========
            else if (key == "N1")
        {
            return KeyCode.Keypad1;
        }
        else if (key == "N2")
        {
            return KeyCode.Keypad2;
        }
        else if (key == "N3")
        {
            return KeyCode.Keypad3;
        }
        else if (key == "N4")
        {
            return KeyCode.Keypad4;
        }
        else if (key == "N5")
        {
            return KeyCode.Keypad5;
        }
        else if (key == "N6")
        {
            return KeyCode.Keypad6;
        }
        else if (key == "N7")
        {
            return KeyCode.Keypad7;
        }
        else if (key == "N8")
        {
            return KeyCode.Keypad8;
        }
        else if (key == "N9")
        {
            return KeyCode.Keypad9;
        }
        else if (key == "N0")
        {
            return KeyCode.Keypad0;
        }//==========
            else if (key == "LALT")
        {
            return KeyCode.LeftAlt;
        }
        else if (key == "RALT")
        {
            return KeyCode.RightAlt;
        }
        else if (key == "SPACE")
        {
            return KeyCode.Space;
        }
        else if (key == "LCTRL")
        {
            return KeyCode.LeftControl;
        }
        else if (key == "RCTRL")
        {
            return KeyCode.RightControl;
        }
        else if (key == "LSHIFT")
        {
            return KeyCode.LeftShift;
        }
        else if (key == "RSHIFT")
        {
            return KeyCode.RightShift;
        }
        //==========
        else if (key == "DELETE")
        {
            return KeyCode.Delete;
        }
        else if (key == "END")
        {
            return KeyCode.End;
        }
        else if (key == "HOME")
        {
            return KeyCode.Home;
        }
        else if (key == "PGDOWN")
        {
            return KeyCode.PageDown;
        }
        else if (key == "PGUP")
        {
            return KeyCode.PageUp;
        }
        else if (key == "ESC")
        {
            return KeyCode.Escape;
        }
        //===========
        else if (key == "BACKSPACE")
        {
            return KeyCode.Backspace;
        }
        else if (key == "ENTER")
        {
            return KeyCode.Return;
        }//----------
        else if (key == "COMMA")
        {
            return KeyCode.Comma;
        }
        //----------
        else if (key == "NCOMMA")
        {
            return KeyCode.KeypadPeriod;
        }
        //----------
        else if (key == "NDOT")
        {
            return KeyCode.KeypadEquals;
        }
         //----------
        else if (key == "DIVIDE")
        {
            return KeyCode.KeypadDivide;
        }
        //----------
        else if (key == "MULTPLY")
        {
            return KeyCode.KeypadMultiply;
        }
        //----------
        else if (key == "MINUS")
        {
            return KeyCode.Minus;
        }
        //----------
        else if (key == "PLUS")
        {
            // "PLUS" is the keypad plus, while the "+" character maps to the Plus key code.
            return KeyCode.KeypadPlus;
        }
        else if (key == "+")
        {
            return KeyCode.Plus;
        }
        //----------
        else if (key == "/")
        {
            return KeyCode.Slash;
        }
        //----------
        else if (key == "´" || key == "`")
        {
            return KeyCode.BackQuote;
        }
        //----------
        else if (key == "'")
        {
            return KeyCode.Quote;
        }
        //----------
        else if (key == "~")
        {
            return KeyCode.Tilde;
        }
        // Any name not matched above, including a typo in keys.csv, falls through to the period
        // key.
        return KeyCode.Period;
    }
}
