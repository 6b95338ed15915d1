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

    // Walks up to the boss's hit box, faces it and swings, until the boss is gone or n swings.
    static void Fight(Object boss, Transform target, int n, System.Func<bool> done = null)
    {
        for (int i = 0; i < n && boss && (done == null || !done()); i++)
        {
            float dx = target.position.x - Play.Hero.transform.position.x;
            string walk = dx > 0 ? "key RIGHT " : "key LEFT ";
            if (System.Math.Abs(dx) > 2.5f) Play.Do(walk + 6);
            else Play.Do(walk + 1, "key ATTAK 2", "wait 10");
        }
    }

    // A save with the life and invincibility upgrades, to outlast a whole attack cycle.
    static void Upgraded(SaveLoad s)
    {
        s.TempLife = 1;
        s.TempInvTime = 1;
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
        Fight(golem, golem.transform.Find("Body"), 40);
        Assert.False(golem, Program.Status() + " " + (golem ? golem.GetComponentInChildren<BodyEvilGolen>().Life : -1));
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void EvilSnakeRainsLasersTiresAndFlamesUntilItsHeadTakesTenHits()
    {
        Player hero = Enter("Level_B_008_Labirinto", Upgraded);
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
        Fight(snake, snake.ColliderHead.transform, 200, () => snake.Death);
        Assert.True(snake.Death, Program.Status());
        Assert.True(hero.Life < 4);
        Play.Do("wait 60");
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void GiantBeetleBecomesTheUltraWhoseDeathDropsCoinsAndOpensTheDoor()
    {
        Player hero = Enter("Level_A_Boss", Upgraded);
        GiantBeetle beetle = Play.On<GiantBeetle>("Boss/GiantBeetle");
        Play.Do("wait 150");
        Fight(beetle, beetle.transform, 100);
        Assert.False(beetle, Program.Status());
        GameObject ultra = GameObject.Find("GiantBeetleUltra(Clone)");
        Play.Do("wait 200");
        Assert.True(ultra);
        Fight(ultra, ultra.transform, 100);
        Assert.False(ultra, Program.Status());
        Assert.True(GameObject.Find("GoldCoin(Clone)"), Program.Status());
        Assert.True(hero.Life < 4);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void GoatHeadThrowsRocksAndColumnsAndDropsCoinsAtDeath()
    {
        Player hero = Enter("Level_B_010", Upgraded);
        GoatHead goat = Play.On<GoatHead>("Boss/GoatHead");
        bool rock = false, colun = false, spikes = false;
        Fight(goat, goat.transform, 400, () =>
        {
            rock |= GameObject.Find("RockProjectile(Clone)");
            colun |= GameObject.Find("ColunRock(Clone)");
            spikes |= GameObject.Find("SpikeColun(Clone)");
            return false;
        });
        Assert.False(goat, Program.Status());
        Assert.True(GameObject.Find("GoldCoin(Clone)"));
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
        Assert.True(rock && colun && spikes, rock + " " + colun + " " + spikes);
        Assert.True(hero.Life < 4);
    }
}
