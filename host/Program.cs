using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XInputDotNetPure;

/// <summary>
/// The start: does the part of the engine that Unity played. It installs the build list and the
/// scene builders, opens "Menu", runs frames at 1/60 s and reads typed commands (README lists them).
/// </summary>
public static class Program
{
    [DllImport("user32.dll")] static extern bool GetCursorPos(out Input.POINT point);
    [DllImport("user32.dll")] static extern int StandIn_ClickCount();

    public static void Main(string[] args)
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Start(Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer"));
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            try
            {
                string answer = Run(line);
                if (answer != null) Console.WriteLine(answer);
            }
            catch (Exception e)
            {
                // As Unity logs a script's exception and plays on.
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>Sets the data folder, installs the scenes and opens the Menu.</summary>
    public static void Start(string dataPath)
    {
        Directory.CreateDirectory(dataPath);
        EngineLoop.Reset();
        Application.persistentDataPath = dataPath;
        PlayerPrefs.Reload();
        Scenes.Install();
        SceneManager.LoadSceneNow("Menu");
        EngineLoop.Frame();
    }

    /// <summary>Runs one typed command; answers the status line, or an error text.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        string scene = SceneManager.GetActiveScene().name;
        int n = w.Length > 2 && w[0] != "set" ? int.Parse(w[2]) : (w[0] == "wait" && w.Length > 1 ? int.Parse(w[1]) : 1);
        switch (w[0])
        {
            case "key":
                KeyCode k = Key(w[1]);
                UnityEngine.Input.SetKey(k, true);
                EngineLoop.Frames(n);
                UnityEngine.Input.SetKey(k, false);
                EngineLoop.Frame();
                break;
            case "hold":
            case "release":
                UnityEngine.Input.SetKey(Key(w[1]), w[0] == "hold");
                EngineLoop.Frame();
                break;
            case "pad":
                GamePad.SetState(Pad(w[1]));
                EngineLoop.Frames(n);
                // The buttons are let go a frame before the stick, as a thumb leaves A before the stick springs back.
                GamePad.SetState(Pad(string.Join("+", w[1].ToUpper().Split('+').Where(b => b.StartsWith("STICK")))));
                EngineLoop.Frame();
                GamePad.SetState(Pad(""));
                EngineLoop.Frame();
                break;
            case "tap":
                if (!Tap(w[1], n)) return "no button " + w[1] + " on screen";
                break;
            case "swipe":
                if (!Swipe(w[1].ToUpper())) return "no swipe area on screen";
                break;
            case "set":
                GameObject slider = FindActive(w[1]);
                if (!slider || !slider.GetComponent<Slider>()) return "no slider " + w[1] + " on screen";
                slider.GetComponent<Slider>().value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
                EngineLoop.Frame();
                break;
            case "wait":
                EngineLoop.Frames(n);
                break;
            case "status":
                break;
            default:
                return "commands: key NAME [frames] | hold NAME | release NAME | pad BUTTON[+BUTTON...] [frames] | tap BUTTON [frames] | swipe UP|DOWN|LEFT|RIGHT | set SLIDER VALUE | wait FRAMES | status | quit";
        }
        // A scene that has just loaded gets its first frame, so its scripts have started.
        if (SceneManager.GetActiveScene().name != scene) EngineLoop.Frame();
        return Status();
    }

    /// <summary>An action of keys.csv (JUMP, LEFT, ...) is its first key; else a KeyCode name.</summary>
    public static KeyCode Key(string name)
    {
        foreach (string row in File.ReadAllText("keys.csv").Split('\n'))
            if (row.Split(';')[0] == name.ToUpper()) name = row.Split(';')[1].Split(',')[0];
        Dictionary<string, string> names = new Dictionary<string, string> { { "LEFT", "LeftArrow" }, { "RIGHT", "RightArrow" }, { "UP", "UpArrow" }, { "DOWN", "DownArrow" }, { "SPACE", "Space" }, { "ENTER", "Return" }, { "ESC", "Escape" } };
        if (names.ContainsKey(name)) name = names[name];
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>A pad state with the buttons, d-pad directions and full stick directions joined by "+" held (empty: none).</summary>
    public static GamePadState Pad(string buttons)
    {
        string[] held = buttons.ToUpper().Split('+');
        Func<string, ButtonState> s = b => held.Contains(b) ? ButtonState.Pressed : ButtonState.Released;
        return new GamePadState(
            new GamePadButtons(s("A"), s("B"), s("X"), s("Y"), s("LB"), s("RB"), s("START"), s("BACK"), s("LS"), s("RS")),
            new GamePadDPad(s("DPADUP"), s("DPADDOWN"), s("DPADLEFT"), s("DPADRIGHT")),
            new GamePadTriggers(s("LT") == ButtonState.Pressed ? 1 : 0, s("RT") == ButtonState.Pressed ? 1 : 0),
            new GamePadThumbSticks(new GamePadThumbSticks.StickValue(held.Contains("STICKRIGHT") ? 1 : held.Contains("STICKLEFT") ? -1 : 0, held.Contains("STICKUP") ? 1 : held.Contains("STICKDOWN") ? -1 : 0), new GamePadThumbSticks.StickValue(0, 0)));
    }

    /// <summary>
    /// A touch on an on-screen button: a button the scripts serve by press and release (the hero's
    /// controls) is held for the frames given; any other active button is clicked.
    /// </summary>
    public static bool Tap(string name, int frames)
    {
        GameObject go = FindActive(name);
        if (!go || !go.GetComponent<Button>() || !go.GetComponent<Button>().enabled || !go.GetComponent<Button>().interactable) return false;
        Scenes.Touch touch = go.GetComponent<Scenes.Touch>();
        if (touch) { touch.Held = true; touch.Down.Invoke(); } else go.GetComponent<Button>().onClick.Invoke();
        EngineLoop.Frames(frames);
        if (touch) { touch.Held = false; touch.Up.Invoke(); EngineLoop.Frame(); }
        return true;
    }

    /// <summary>
    /// A finger dragged 150 px across the level's swipe area from the middle of the screen: it
    /// begins, drags, stays a frame and is lifted.
    /// </summary>
    static bool Swipe(string direction)
    {
        GameObject area = FindActive("DragArea");
        if (!area || !new[] { "UP", "DOWN", "LEFT", "RIGHT" }.Contains(direction)) return false;
        EventTrigger drag = area.GetComponent<EventTrigger>();
        Vector2 from = new Vector2(400, 300);
        Vector2 to = from + new Vector2(direction == "RIGHT" ? 150 : direction == "LEFT" ? -150 : 0, direction == "UP" ? 150 : direction == "DOWN" ? -150 : 0);
        drag.OnBeginDrag(new PointerEventData { position = from });
        drag.OnDrag(new PointerEventData { position = to });
        EngineLoop.Frame();
        drag.OnEndDrag(new PointerEventData { position = to });
        EngineLoop.Frame();
        return true;
    }

    static GameObject FindActive(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found) return found;
        foreach (GameObject root in new[] { GameObject.Find("Canvas"), GameObject.Find("MenuCanvas"), GameObject.Find("CanvasCinematic") })
        {
            if (!root) continue;
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                if (t.name == name) return t.gameObject;
        }
        return null;
    }

    /// <summary>What a player reads on the screen, on one line.</summary>
    public static string Status()
    {
        List<string> s = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        GameObject p = GameObject.Find("Player");
        GameObject canvas = GameObject.Find("Canvas") ?? GameObject.Find("MenuCanvas");
        if (p && p.GetComponent<Player>())
        {
            Player pl = p.GetComponent<Player>();
            s.Add(string.Format("hero ({0:0.0}, {1:0.0})", Math.Round(p.transform.position.x, 1) + 0.0, Math.Round(p.transform.position.y, 1) + 0.0));
            s.Add("life " + pl.Life + " mana " + Math.Max(pl.ManaIndex, 0) + " golden " + pl.Golden + " keys " + pl.KeysNumber + " arrows " + pl.NArrow);
            if (pl.IsDead) s.Add("DEAD");
        }
        if (canvas)
        {
            Transform coins = Build.FindDeep(canvas.transform, "Coins");
            if (coins && coins.GetComponent<TextMeshProUGUI>()) s.Add("coins " + coins.GetComponent<TextMeshProUGUI>().text);
            List<string> open = new List<string>();
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                GameObject c = canvas.transform.GetChild(i).gameObject;
                if (c.activeSelf && (c.name.Contains("anel") || c.name.Contains("annel") || c.name == "Message" || c.name == "LevelComplete")) open.Add(c.name);
            }
            if (open.Count > 0) s.Add("open " + string.Join(",", open));
            Transform msg = Build.FindDeep(canvas.transform, "Message");
            if (msg && msg.gameObject.activeInHierarchy && msg.childCount > 0 && msg.GetChild(0).GetComponent<TMP_Text>()) s.Add("message \"" + msg.GetChild(0).GetComponent<TMP_Text>().text + "\"");
        }
        if (Time.timeScale == 0) s.Add("PAUSED");
        // The PC cursor that the game pad drives (src/Input.cs), once it has been moved or clicked.
        GetCursorPos(out Input.POINT cursor);
        int clicks = StandIn_ClickCount();
        if (cursor.X != 0 || cursor.Y != 0 || clicks > 0) s.Add("cursor (" + cursor.X + ", " + cursor.Y + ") clicks " + clicks);
        return string.Join(" | ", s);
    }
}
