using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests
{
    // A new game sent straight to the boss level; the hero walks into the arena's trigger.
    static Player Enter(string level)
    {
        Play.NewGame();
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
}
