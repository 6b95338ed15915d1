using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game through host/ as the program does, in a fresh data folder, and types commands.
/// </summary>
public static class Play
{
    public static string Data;

    public static void Start()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Steamworks.SteamUserStats.Reset();
        // Standard error again, should the last test have caught it (Errors).
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Program.Start(Data);
    }

    /// <summary>Catches standard error from here on, where the engine reports a script's exception.</summary>
    public static StringWriter Errors()
    {
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        return errors;
    }

    /// <summary>Runs each command as typed; answers the last status line.</summary>
    public static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string c in commands) answer = Program.Run(c);
        return answer;
    }

    /// <summary>From the Menu: a new game, the intro skipped, in Level_A_001.</summary>
    public static Player NewGame()
    {
        Start();
        Do("tap BtnNewGame", "tap BtnSkip", "tap BtnSkip", "wait 30");
        return Hero;
    }

    /// <summary>
    /// A new game, its slot's save changed as asked (as a player's could be) and written, then
    /// straight into the named level.
    /// </summary>
    public static Player Level(string name, Action<SaveLoad> save = null)
    {
        NewGame();
        if (save != null)
        {
            SaveLoad slot = On<SaveLoad>("Canvas");
            save(slot);
            slot.SaveFile(On<PlayerPrefsManager>("Canvas").SlotInUse);
        }
        UnityEngine.SceneManagement.SceneManager.LoadSceneNow(name);
        Do("wait 5");
        return Hero;
    }

    /// <summary>Slot 0 as saved on disk.</summary>
    public static SaveLoad Saved()
    {
        SaveLoad s = new SaveLoad();
        s.LoadFile(0);
        return s;
    }

    public static Player Hero
    {
        get { GameObject p = GameObject.Find("Player"); return p ? p.GetComponent<Player>() : null; }
    }

    public static T On<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
