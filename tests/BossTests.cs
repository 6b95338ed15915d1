using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests
{
    // A new game sent straight to the boss level; the hero walks into the arena's trigger.
    static Player Enter(string level, System.Action<SaveLoad> save = null)
    {
        Play.NewGame();
        if (save != null)
        {
            SaveLoad slot = Play.On<SaveLoad>("Canvas");
            save(slot);
            slot.SaveFile(0);
        }
        SceneManager.LoadSceneNow(level);
        Play.Do("wait 5", "key RIGHT 90");
        return Play.Hero;
    }

    // Swings the club (or the weapon in hand) until the boss is gone, at most n times.
    static void Attack(GameObject boss, int n, string between = "wait 20")
    {
        for (int i = 0; i < n && boss; i++) Play.Do("key ATTAK 2", between);
    }

    static ManagerUI UI { get { return Play.On<ManagerUI>("Canvas"); } }

    [Fact]
    public void EvilGolenFiresAtTheHeroAndItsDeathOpensTheMetalDoor()
    {
        Player hero = Enter("Level_C_002_Elevator");
        MetalDoor entrance = Play.On<MetalDoor>("EntranceDoor");
        Assert.True(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<CameraPos>("Main CameraFortress").FixedCamera);
        GameObject golem = GameObject.Find("Boss/EvilGolen");
        Play.Do("key RIGHT 75", "wait 200");
        Assert.False(entrance.Opened);
        Assert.True(hero.Life < 3);
        Attack(golem, 40);
        Assert.False(golem, Program.Status() + " " + (golem ? golem.GetComponentInChildren<BodyEvilGolen>().Life : -1));
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void EvilSnakeRainsLasersTiresAndFlamesUntilItsHeadTakesTenHits()
    {
        // A save with the life and invincibility upgrades, to outlast a whole cycle.
        Player hero = Enter("Level_B_008_Labirinto", s => { s.TempLife = 1; s.TempInvTime = 1; });
        EvilSnake snake = Play.On<EvilSnake>("Boss/EvilSnake");
        Play.Do("wait 2");
        Assert.True(UI.Message.activeSelf && hero.Talking);
        Assert.Equal("Defeat the demon snake!", UI.Message.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Play.Do("wait 200", "key RIGHT 65");
        Assert.False(UI.Message.activeSelf);
        Assert.True(snake.AttackRain && GameObject.Find("BulletRain(Clone)"));
        bool laser = false, tired = false;
        for (int i = 0; i < 200 && !snake.AttackFlame; i++)
        {
            Assert.True(snake, Program.Status());
            Play.Do("wait 10");
            laser |= snake.AttackLaser;
            tired |= snake.Tired;
        }
        Assert.True(laser && tired && snake.AttackFlame);
        for (int i = 0; i < 200 && !snake.Death; i++) Play.Do("key ATTAK 2", "wait 15");
        Assert.True(snake.Death, Program.Status());
        Assert.True(hero.Life < 4);
        Play.Do("wait 60");
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }
}
