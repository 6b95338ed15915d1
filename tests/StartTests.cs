/*
 * Drives the game through the Play helper and checks the menu, the first level, walking, key
 * bindings read from keys.csv, level-name lookup and achievement reporting. Each test starts the
 * game or a new game itself before acting, and Play.Do runs scripted steps such as "key RIGHT 30"
 * or "wait 30".
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithTheSlotCoins()
    {
        Play.Start();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Contains("coins 400", Program.Status());
    }

    [Fact]
    public void NewGameReachesTheFirstLevelStandingWithTheHud()
    {
        Player hero = Play.NewGame();
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
        float y = hero.transform.position.y;
        Play.Do("wait 30");
        // The last argument rounds both heights to one decimal, so the hero must stay at the same
        // height while waiting.
        Assert.Equal(y, hero.transform.position.y, 1);
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        // Of the hearts, only the third is required to show and only the fourth to be hidden.
        Assert.True(ui.Hearts[2].activeSelf && !ui.Hearts[3].activeSelf);
        Assert.Equal("400", ui.CoinsText.text);
    }

    [Fact]
    public void HoldingRightMovesTheHeroRight()
    {
        Player hero = Play.NewGame();
        float x = hero.transform.position.x;
        Play.Do("key RIGHT 30");
        Assert.True(hero.transform.position.x > x + 3);
    }

    [Fact]
    public void KeysCsvWithWindowsLineEndsAndAFinalNewLineKeepsBothKeysOfEachAction()
    {
        Play.NewGame();
        // Every line now ends in CR LF, and the added CR LF leaves an empty last line; A and W
        // must still move the hero afterwards.
        File.WriteAllText(Path.Combine(Play.Data, "keys.csv"), File.ReadAllText("keys.csv").Replace("\n", "\r\n") + "\r\n");
        // The game reads keys.csv from the working folder once, at its first input query.
        FieldInfo keys = typeof(Input).GetField("keys", BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            Directory.SetCurrentDirectory(Play.Data);
            // Clearing the cached static field makes the next input query read the rewritten file.
            // The finally block clears it again after restoring the folder, so later tests load
            // the normal bindings.
            keys.SetValue(null, null);
            Play.Do("key A 20");
            Assert.True(Play.Hero.transform.position.x < -2);
            Play.Do("key W 10", "wait 2");
            Assert.True(Play.Hero.transform.position.y > 3);
        }
        finally
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            keys.SetValue(null, null);
        }
    }

    [Fact]
    public void GetLeMapsIndexesToLevelNames()
    {
        IndexLevels levels = new IndexLevels();
        Assert.Equal("Level_A_001", levels.GetLe(0));
        Assert.Equal("Level_A_Boss", levels.GetLe(10));
        // Index 32 still names a level, while 33 and -1 both fall back to Menu.
        Assert.Equal("Menu", levels.GetLe(33));
        Assert.Equal("Menu", levels.GetLe(-1));
        Assert.Equal("Level_C_Boss", levels.GetLe(32));
    }

    [Fact]
    public void AchievementsReachSteamOncePerIdAndStatsReadBack()
    {
        Play.Start();
        Achievements.SetAchievement("TEST_ONCE");
        Steamworks.SteamUserStats.Achievements.Clear();
        // The list was emptied after the first call, so it stays empty only if the repeated id is
        // not sent again.
        Achievements.SetAchievement("TEST_ONCE");
        Assert.Empty(Steamworks.SteamUserStats.Achievements);
        Achievements.SetStat("KILLS", 7);
        Achievements.GetStatus();
        Assert.Equal(7, Achievements.Kills);
    }
}
